/*
 * Builds a random car on start: a body picked from randomCar, part 1 built with the value 255, a
 * random color from the color database and decal 0.
 */
using UnityEngine;

public class MenuBuilder : MonoBehaviour 
{
        public BuilderAll builderAll;
        public byte[] randomCar;

        void Start ()
        {
                BuildMenuCar();

        }

        public void BuildMenuCar ()
        {
                // Random.Range with int arguments excludes the upper bound, so any index of
                // randomCar can be picked; randomCar must hold at least one id.
                byte carId = randomCar[Random.Range(0, randomCar.Length)];
                builderAll.BuildPart(0, carId);
                builderAll.BuildPart(1, 255);
                AssetColor assetColor = (AssetColor)MnAssets.ins.dbColors.GetRandom();
                builderAll.BuildPaint(0, assetColor.color);
                builderAll.BuildDecal(0);
        }
}
