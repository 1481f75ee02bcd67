/*
 * Holds shared asset databases and prefabs for the game. On Awake it creates one car save per car
 * body and loads each save from storage into carSaves at the body's id. SelectMap picks a level by
 * random weighted tries, and OnDisable clears the saves.
 */
using UnityEngine;

public class MnAssets : Singleton<MnAssets>
{
        public GameObject baseRacingCar;
        public GameObject mainCam;
        public GameObject botDriver;
        public DB0 carSaves;
        public DBM1 dbParts;
        public DBM0 dbColors;
        public DBM0 dbLights;
        public DBM0 dbDecals;
        public GameObject audioSources;
        public DBM0 dbEngineSounds;
        public DBM0 dbTraffic;
        public Sprite[] memberIcons;
        public byte mapMin;
        public byte[] levels;
        public Sprite defaultSprite;
        public Texture2D defaultTexture;

        void Awake ()
        {
                base.Awake();
                LoadSaves();
        }

        public void LoadSaves ()
        {
                // Category 0 of dbParts holds the car bodies; each save is stored at its body's
                // id, so carSaves lookups by car id match these entries.
                foreach(AssetBody assetBody in dbParts.db0[0].assets)
                {
                        AssetCarSave carSave = new AssetCarSave();
                        carSave.id = assetBody.id;
                        ArrayEx.Set<AssetMain>(ref carSaves.assets, assetBody.id, carSave, false);
                        carSave.Load();
                }
        }

        /// <summary>
        /// Draws r in 0 to 99, then up to five times picks a level in mapMin to levels.Length - 1
        /// and accepts it when r is below that level's value; if all five fail, mapMin is returned.
        /// For example r = 42 accepts a level whose value is 60 but rejects one whose value is 30.
        /// </summary>
        public byte SelectMap ()
        {
                int r = Random.Range(0, 100);
                byte b = mapMin;
                for(byte i = 0; i < 5; i++)
                {
                        b = (byte)Random.Range(mapMin, levels.Length);
                        if(r < levels[b])
                        {
                                return b;
                        }
                }
                return mapMin;
        }

        void OnDisable ()
        {
                carSaves.assets = new AssetCarSave[0];   
        }
}
