/*
 * Builds the wheel button list from category 1 of the parts database, refreshes every button's
 * lock state for the current car, and selects a wheel by id.
 */
using UnityEngine;

public class WheelSelect : MonoBehaviour 
{
        public GameObject wheelButtonPrefab;
        [HideInInspector]
        public WheelButton[] wheelButtons;
        public UIGrid grid;

        void Awake ()
        {
                CreateButtons();
        }

        void CreateButtons ()
        {
                wheelButtons = new WheelButton[MnAssets.ins.dbParts.db0[1].assets.Length];
                for(int i = 0, n = wheelButtons.Length; i < n; i++)
                {
                        WheelButton wheelButton = ((GameObject)GameObject.Instantiate(wheelButtonPrefab)).GetComponent<WheelButton>();
                        wheelButton.transform.SetParent(transform);
                        wheelButton.transform.Reset();
                        AssetWheel assetWheel = MnAssets.ins.dbParts.db0[1].GetByIndex(i) as AssetWheel;
                        wheelButton.SetButton(assetWheel.id, assetWheel.name);
                        wheelButton.SetPrice(assetWheel.price);
                        // Buttons are stored at the wheel's id, not at the loop index, so
                        // SelectWheel can look them up by id; ids must lie within the array
                        // length.
                        wheelButtons[assetWheel.id] = wheelButton;
                }
                grid.Reposition();
        }

        public void UpdateButtons ()
        {
                for(int i = 0, n = wheelButtons.Length; i < n; i++)
                {
                        wheelButtons[i].UpdateButton();
                }
        }

        public void SelectWheel (byte id)
        {
                // Runs the button's full select path, which also calls GarageRoot.ChangeWheel.
                wheelButtons[id].Select();
        }
}
