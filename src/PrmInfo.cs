/*
 * Shows one premium tier's price and state and lets the player buy it for 30 days. The lock shows
 * when the player's level is at or above this tier, and the "current" text only when it equals it.
 */
using UnityEngine;

public class PrmInfo : MonoBehaviour 
{
        public int prem;
        public int price;
        public UILabel priceLabel;
        public UILabel infoLabel;
        public GameObject lockSprite;
        public GameObject currentText;

        void Awake ()
        {
                priceLabel.text = "$" + price.ToString();
        }

        void OnEnable ()
        {
                if(MnPlayer.ins.playerSave.premium >= prem)
                {
                        lockSprite.SetActive(true);
                }
                currentText.SetActive(false);
                if(MnPlayer.ins.playerSave.premium == prem)
                {
                        currentText.SetActive(true);
                }
        }

        public void TryBuy ()
        {
                if(MnPlayer.ins.AddMoney(-price))
                {
                        MnPlayer.ins.playerSave.premium = prem;
                        // The expiry is stored as a DateTime binary value that
                        // MnMainMenu.CheckPremium compares against the current time.
                        MnPlayer.ins.playerSave.pTime = UnbiasedTime.Instance.Now().AddDays(30d).ToBinary();
                        MnPlayer.ins.Save();
                }
                // The panel closes and the menu refreshes whether or not the payment succeeded.
                MnMainMenu.ins.premPanel.SetActive(false);
                MnMainMenu.ins.UpdateAll();
                OnEnable();
        }
}
