/*
 * Starts a store purchase for one item id and gives a fixed money reward when the purchase reports
 * success.
 */
using UnityEngine;
using System.Collections.Generic;

public class PurchaseButton : MonoBehaviour
{
        public string id;
        public int reward;

        public void OnClick ()
        {
                // Existing handlers are cleared and the list is replaced, so only the last clicked
                // button receives the success callback.
                MnPurchase.ins.onSuccess.Clear();
                List<EventDelegate> temp = new List<EventDelegate>();
                EventDelegate.Set(temp, delegate {
                        OnSuccess();
                });
                MnPurchase.ins.onSuccess = temp;
                MnPurchase.ins.PurchaseItem(id);
        }

        public void OnSuccess ()
        {
                MnPlayer.ins.AddMoney(reward);
                MnPopup.ins.Show("+$" + reward);
        }
}
