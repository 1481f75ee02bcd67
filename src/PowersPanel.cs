/*
 * Shows a car body's name, tier and three stat bars, with labels that turn each stat into a speed,
 * acceleration or steering figure scaled from the racing-car defaults.
 */
using UnityEngine;

public class PowersPanel : MonoBehaviour 
{
        public UILabel[] infos;
        public UISprite[] sprites;
        public UILabel[] labels;

        public void Set (AssetBody assetBody)
        {
                infos[0].text = assetBody.assetName;
                infos[1].text = "T:" + assetBody.tier;
                // fillAmount covers 0 to 1, so the stats are used directly as bar lengths.
                sprites[0].fillAmount = assetBody.speed;
                sprites[1].fillAmount = assetBody.acceleration;
                sprites[2].fillAmount = assetBody.steerSpeed;

                // Speed label is maxSpeed * 2 * (1 + speed); for example maxSpeed 100 and speed
                // 0.5 give "300 Km/h".
                labels[0].text = (DefaultValues.RacingCar.maxSpeed * 2f * (1f + assetBody.speed)).ToString("F0") + " Km/h";
                // Acceleration is scaled by 100 and shown with one decimal.
                labels[1].text = ((DefaultValues.RacingCar.acceleration * (1f + assetBody.acceleration)) * 100f).ToString("F1");
                labels[2].text = (DefaultValues.RacingCar.steerSpeed * (1f + assetBody.steerSpeed)).ToString("F1");

        }
}
