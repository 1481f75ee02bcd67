/*
 * Drives the main menu. On start it reconnects the game service if a PlayerPrefs flag says the
 * player was logged in, drops an expired premium level, and then refreshes its labels once a
 * second. Connecting and disconnecting set that flag and refresh the UI. Score display keeps the
 * higher of the local and leaderboard scores.
 */
using UnityEngine;

public class MnMainMenu : Singleton<MnMainMenu> 
{
        public UILabel moneyLabel;
        public UILabel playerName;
        public UI2DSprite memberSprite;
        public UI2DSprite avatarIcon;
        public GameObject fbConnect;
        public GameObject gConnect;
        public GameObject rankboard;

        public GameObject spOffer;
        public UILabel spOfferTimer;

        public GameObject premPanel;
        public UILabel rankLabel;
        public UILabel scoreLabel;

        void Start ()
        {
                AutoLogin();
                CheckPremium();
                UpdateInterval();
        }

        void UpdateInterval ()
        {
                UpdateAll();
                // Invoke reschedules this method, so the menu refreshes every second for as long
                // as this object is active.
                Invoke("UpdateInterval", 1f);
        }

        public void GarageButton ()
        {
                MnLoader.ins.LoadLevel(3, true);
        }

        public void UpdateAll ()
        {
                moneyLabel.text = "$" + MnPlayer.ins.playerSave.money.ToString();
                playerName.text = MnPlayer.ins.playerSave.pName;
                avatarIcon.sprite2D = MnPlayer.ins.profile.pPicS;
                memberSprite.sprite2D = MnAssets.ins.memberIcons[MnPlayer.ins.playerSave.premium];
                fbConnect.SetActive(!SPFacebook.instance.IsLoggedIn);
                // The connect button and the rank board are opposite: one is shown for each
                // connection state.
                bool gconnected = UM_GameServiceManager.instance.ConnectionSate == UM_ConnectionState.CONNECTED;
                gConnect.SetActive(!gconnected);
                rankboard.SetActive(gconnected);
                CheckScores();
        }

        public void AutoLogin ()
        {
                int socLog = PlayerPrefs.GetInt("SocialLogin", 0);
                if(socLog == 1)
                {
                        SocialLogin();
                }
        }

        public void FacebookLogin ()
        {
                MnDebug.ins.Log("FacebookLogin");
                MnFacebook.ins.Login();
        }

        public void SocialLogin ()
        {
                MnDebug.ins.Log("SocialLogin");
                // Handlers are removed before being added so repeated calls do not attach them
                // twice.
                UM_GameServiceManager.OnPlayerConnected -= OnPlayerConnected;
                UM_GameServiceManager.OnPlayerDisconnected -= OnPlayerDisconnected;
                UM_GameServiceManager.OnPlayerConnected += OnPlayerConnected;
                UM_GameServiceManager.OnPlayerDisconnected += OnPlayerDisconnected;
                UM_GameServiceManager.instance.Connect();
        }

        /// <summary>
        /// The service events are static, so unsubscribing here stops them calling into a destroyed
        /// menu.
        /// </summary>
        void OnDestroy ()
        {
                UM_GameServiceManager.OnPlayerConnected -= OnPlayerConnected;
                UM_GameServiceManager.OnPlayerDisconnected -= OnPlayerDisconnected;
        }

        private void OnPlayerConnected()
        {          
                Debug.Log("Player Connected");
                PlayerPrefs.SetInt("SocialLogin", 1);
                MnPlayer.ins.playerSave.pName = UM_GameServiceManager.instance.player.Name;
                MnPlayer.ins.profile.SetProfilePicture(UM_GameServiceManager.instance.player.Avatar);
                CheckScores();
                MnPlayer.ins.Save();
                UpdateAll();
        }

        private void OnPlayerDisconnected()
        {          
                Debug.Log("Player Disconnected");
                PlayerPrefs.SetInt("SocialLogin", 0);
                UpdateAll();
        }

        void CheckScores ()
        {
                if(UM_GameServiceManager.instance.ConnectionSate == UM_ConnectionState.CONNECTED)
                {
                        // The leaderboard score is rounded up and kept only if it is higher than
                        // the local one; for example local 120 and leaderboard 150 give 150.
                        int socScore = Mathf.CeilToInt((float) UM_GameServiceManager.Instance.GetCurrentPlayerScore("Leaderboard"));
                        if(MnPlayer.ins.playerSave.tScore < socScore)
                        {
                                MnPlayer.ins.playerSave.tScore = socScore;
                        }
                        MnPlayer.ins.AddScore(0);
                        rankLabel.text = UM_GameServiceManager.Instance.GetCurrentPlayerRank("Leaderboard").ToString();
                        // A rank of -1 is shown as 1.
                        if(rankLabel.text == "-1")
                        {
                                rankLabel.text = "1";
                        }
                        scoreLabel.text = MnPlayer.ins.playerSave.tScore.ToString();
                }
        }

        public void CheckLeaderBoard ()
        {
                if(UM_GameServiceManager.instance.ConnectionSate == UM_ConnectionState.CONNECTED)
                {
                        UM_GameServiceManager.Instance.ShowLeaderBoardUI("Leaderboard");
                }
                else
                {
                        SocialLogin();
                }
        }

        void CheckPremium ()
        {
                if(MnPlayer.ins.playerSave.premium > 0)
                {
                        // pTime holds the expiry time as a DateTime binary value, written by
                        // PrmInfo.TryBuy.
                        System.DateTime premDate = System.DateTime.FromBinary(MnPlayer.ins.playerSave.pTime);
                        // TimeSpan.Days truncates toward zero, so expiry is detected only once a
                        // full day has passed; 23 hours past the expiry still gives 0.
                        if((premDate - UnbiasedTime.Instance.Now()).Days < 0)
                        {
                                MnPlayer.ins.playerSave.premium = 0;
                                MnPlayer.ins.Save();
                                MnPopup.ins.Show("premiumEnded");
                        }
                }
        }

        public void WatchVideo ()
        {
                MnUnity.ins.TryShowRewarded();
                UpdateAll();
        }
}
