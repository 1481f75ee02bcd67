/*
 * One wheel choice in the garage list. It stores the wheel's id and price and shows lock and price
 * marks for wheels the current car does not own. On click it swaps the wheel model, lets
 * GarageRoot decide between buy and select, and shows the select mark if the button is unlocked.
 */
using UnityEngine;

public class WheelButton : MonoBehaviour
{
        public UISprite sprite;
        public GameObject lockIcon;
        public GameObject selectIcon;
        int price;
        public GameObject priceObj;
        public UILabel priceLabel;
        byte assetId;

        public void SetButton (byte id, string spriteName)
        {
                assetId = id;
                sprite.spriteName = spriteName;
        }

        public void SetPrice (int value)
        {
                price = value;
                priceLabel.text = "$" + price.ToString();
                // Each button starts unlocked; UpdateButton later locks it by the current car's
                // ownership.
                SetLocked(false);
        }

        void SetLocked (bool value)
        {
                // Free wheels are never shown as locked, whatever value is passed.
                if(price != 0)
                {
                        lockIcon.SetActive(value);
                        priceObj.SetActive(value);
                }
                else
                {
                        lockIcon.SetActive(false);
                        priceObj.SetActive(false);
                }
        }

        void SetSelect ()
        {
                // Only unlocked buttons show the select mark; the broadcast goes out before this
                // button's own mark is turned on.
                if(!lockIcon.activeSelf)
                {
                        Messenger<string, bool>.Broadcast("Toggle", "WheelButton", false);
                        selectIcon.SetActive(true);
                }
        }

        public void Select ()
        {
                GaragePoint.ins.SwapWheel(assetId);
                GarageRoot.ins.ChangeWheel(assetId);
                SetSelect();
        }

        public void UpdateButton ()
        {
                // Reads the ownership flag from GarageRoot.lastCarSave, so a car must be loaded
                // before this runs.
                if(GarageRoot.ins.lastCarSave.wheels.Get(assetId))
                {
                        SetLocked(false);
                }
                else
                {
                        SetLocked(true);
                }
        }
}
