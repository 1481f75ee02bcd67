/*
 * Wraps Facebook login through the SPFacebook plugin. Login and each load step attach a callback
 * that removes itself when it runs, so each request gets one response. A successful login records
 * a PlayerPrefs flag, loads the user's name and then the profile picture into the player profile,
 * and saves and refreshes the main menu when one exists.
 */
using UnityEngine;
using System.Collections.Generic;//Needed for Lists and Dictionaries

public class MnFacebook : Singleton<MnFacebook>
{
        void Start () 
        {
                SPFacebook.instance.Init();
        }

        public void Login ()
        {
                // OnAuth removes itself when called, so each Login call attaches one handler for
                // one result.
                SPFacebook.instance.OnAuthCompleteAction += OnAuth;
                SPFacebook.instance.Login();
        }

        public void Logout ()
        {
                SPFacebook.instance.Logout();
                PlayerPrefs.SetInt("FacebookLogin", 0);
        }

        void OnAuth (FBResult result)
        {
                SPFacebook.instance.OnAuthCompleteAction -= OnAuth;
                if(SPFacebook.instance.IsLoggedIn)
                {
                        SA_StatusBar.text = "user Login -> true";
                        LoadUserData();
                        PlayerPrefs.SetInt("FacebookLogin", 1);
                } 
                else
                {
                        Debug.Log("Failed to log in" );
                }
                // Set on success and failure alike, so the profile flag follows the plugin's login
                // state.
                MnPlayer.ins.profile.fbLog = SPFacebook.instance.IsLoggedIn;
        }

        public void LoadUserData ()
        {
                SPFacebook.instance.OnUserDataRequestCompleteAction += OnUserDataLoaded;
                SPFacebook.instance.LoadUserData();
        }

        void OnUserDataLoaded (FBResult result)
        {
                SPFacebook.instance.OnUserDataRequestCompleteAction -= OnUserDataLoaded;
                // Only an error-free result updates the player's name and requests the profile
                // picture.
                if(result.Error == null)
                {
                        SA_StatusBar.text = "User data loaded";
                        MnPlayer.ins.playerSave.pName = SPFacebook.instance.userInfo.name;
                        SPFacebook.instance.userInfo.OnProfileImageLoaded += ProfileImageLoaded;
                        SPFacebook.instance.userInfo.LoadProfileImage(FacebookProfileImageSize.normal);
                       
                        // Saving and refreshing happen only when the main menu exists, so a name
                        // loaded elsewhere is held in memory until a later save.
                        if(MnMainMenu.ins)
                        {
                                 MnPlayer.ins.Save();
                                MnMainMenu.ins.UpdateAll();
                        }
                }
                else
                {
                       SA_StatusBar.text = "Opps, user data load failed, something was wrong";
                        Debug.Log("Opps, user data load failed, something was wrong");
                }
        }

        void ProfileImageLoaded (FacebookUserInfo userInfo)
        {
                SPFacebook.instance.userInfo.OnProfileImageLoaded -= ProfileImageLoaded;
                MnPlayer.ins.profile.SetProfilePicture(userInfo.GetProfileImage(FacebookProfileImageSize.normal));
                
                if(MnMainMenu.ins)
                {
                        MnPlayer.ins.Save();
                        MnMainMenu.ins.UpdateAll();
                }
        }
}
