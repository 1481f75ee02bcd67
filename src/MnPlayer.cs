/*
 * Holds the local player's persistent data. PlayerSave keeps name, money, score and settings, and
 * Profile keeps a login flag and a picture; both are stored as serialized bytes through
 * StPlayerPrefs under fixed keys. Awake sets a random name and then loads, so a stored name
 * replaces it; it then applies quality and picks a language. Saves run on quit and after each
 * money or score change. The ISerializable constructors read fields by name, and GetObjectData
 * writes the same names.
 */
using UnityEngine;
using System.Runtime.Serialization;

public class MnPlayer : Singleton<MnPlayer>
{
	public PlayerSave playerSave;
	public Profile profile;

	new void Awake()
	{
		base.Awake();
		// Set before Load so a first run with no stored save keeps a random name such as GS482117.
		playerSave.pName = "GS"+Random.Range(0, 1000000);
		Load();
		MnApplication.ins.SetQualityLevel(playerSave.quality);
		SetInitialLanguage();
	}

	void OnApplicationQuit()
	{
		Save ();
	}

	public void Save()
	{
		playerSave.Save ();
		profile.Save ();
	}

	public void Load()
	{
		// Load copies stored values into the existing instance and returns it, so these
		// assignments keep the same objects.
		playerSave = playerSave.Load ();
		profile= profile.Load ();
	}

	public void ResetGame()
	{
		playerSave = new PlayerSave();
		playerSave.pName = "GS"+Random.Range(0, 1000000);
		// Profile keeps its picture; only the login flag is cleared.
		profile.fbLog = false;
		MnAssets.ins.LoadSaves();
	}

	public bool AddMoney(int value)
	{
		MnDebug.ins.Log ("AddMoney: "+value);
		// Negative values spend money. With 300 held, AddMoney(-500) would give -200, so it fails,
		// shows a popup and changes nothing.
		if(playerSave.money+value>=0)
		{
			playerSave.money += value;
			playerSave.Save ();
			return true;
		}
		else
		{
			MnPopup.ins.Show("notEnoughCash", null);
			return false;
		}
	}

	public void AddScore(int value)
	{
		playerSave.tScore += value;
		playerSave.Save ();

		// Submits the running total, not the amount just added.
		UM_GameServiceManager.instance.SubmitScore("Leaderboard", playerSave.tScore);
	}

	public void SetInitialLanguage()
	{
		MnDebug.ins.Log(Application.systemLanguage.ToString().ToUpper());
		// The LangSet flag limits this to the first launch, so later language choices are not
		// overwritten.
		if(PlayerPrefs.GetInt("LangSet", 0)==0)
		{
			PlayerPrefs.SetInt("LangSet", 1);

			string lang=Application.systemLanguage.ToString().ToUpper();
			int langIndex = -1;
			string[] knownLang = Localization.knownLanguages;

			if (langIndex == -1)
			{
				for (int i = 0; i < knownLang.Length; ++i)
				{
					// Compares exactly against the upper-cased system language name, for example
					// ENGLISH.
					if (knownLang[i] == lang)
					{
						langIndex = i;
						Localization.language = knownLang[i];
						break;
					}
				}
			}

			if (langIndex == -1)
			{
				// Unknown system languages fall back to the first known language.
				langIndex = 0;
				Localization.language = knownLang[0];
				Debug.LogWarning("Language not found: " + lang);
			}
		}
	}
}

[System.Serializable]
public class PlayerSave : ISerializable
{
	public string pName;
	public int money = 5000;
	public int tScore=0;
	public long pTime;
	public int premium = 0;
	public byte lastCar;

	public bool music = true;
	public bool effects = true;
	public string cam = "normal";
	public string control = "gyro";
	public string layout = "left";
	public string quality = "medium";

	public PlayerSave() {}

	public PlayerSave(SerializationInfo info, StreamingContext context)
	{
		GetValue.MyGetString(info, ref pName, "pName");
		GetValue.MyGetInt(info, ref money, "money");
		GetValue.MyGetInt(info, ref tScore, "tScore");
		GetValue.MyGetLong(info, ref pTime, "pTime");
		GetValue.MyGetInt(info, ref premium, "premium");
		GetValue.MyGetByte(info, ref lastCar, "lastCar");

		GetValue.MyGetBool(info, ref music, "music");
		GetValue.MyGetBool(info, ref effects, "effects");
		GetValue.MyGetString(info, ref cam, "cam");
		GetValue.MyGetString(info, ref control, "control");
		GetValue.MyGetString(info, ref layout, "layout");
		GetValue.MyGetString(info, ref quality, "quality");
	}
	
	public void Save()
	{
		byte[] serialObj = StSerializer.SerializeObj(this);
		StPlayerPrefs.Set("PlayerSave", serialObj);
	}

	public PlayerSave Load()
	{
		byte[] byteObj = StPlayerPrefs.Get("PlayerSave");
		PlayerSave temp = (PlayerSave)StSerializer.DeserializeObj(byteObj);

		// Fields are copied only when stored bytes existed; otherwise the current values stay.
		if(byteObj!=null)
		{
			pName=temp.pName;
			money=temp.money;
			tScore=temp.tScore;
			pTime=temp.pTime;
			premium=temp.premium;
			lastCar=temp.lastCar;
			
			music=temp.music;
			effects=temp.effects;
			cam=temp.cam;
			control=temp.control;
			layout=temp.layout;
			quality=temp.quality;
		}
		return this;
	}
	
	public void GetObjectData(SerializationInfo info, StreamingContext context)
	{
		info.AddValue("pName", pName);
		info.AddValue("money", money);
		info.AddValue("tScore", tScore);
		info.AddValue("pTime", pTime);
		info.AddValue("premium", premium);
		info.AddValue("lastCar", lastCar);
		
		info.AddValue("music", music);
		info.AddValue("effects", effects);
		info.AddValue("cam", cam);
		info.AddValue("control", control);
		info.AddValue("layout", layout);
		info.AddValue("quality", quality);
	}
}

[System.Serializable]
public class Profile : ISerializable
{
	public bool fbLog;
	public Sprite pPicS;
	public Texture2D pPic;
	/// <summary>
	/// Picture bytes as read from storage; GetObjectData writes a fresh JPG encoding of pPic
	/// instead.
	/// </summary>
	byte[] pPicB;

	public Profile() {}

	public Profile(SerializationInfo info, StreamingContext context)
	{
		GetValue.MyGetBool(info, ref fbLog, "fbLog");
		GetValue.MyGetObject<byte[]>(info, ref pPicB, "pPicB");
	}
	
	public void SetProfilePicture(Texture2D pic)
	{
		if(pic!=null)
		{
			pPic = pic;
		}
	}

	public void Save()
	{
		byte[] serialObj = StSerializer.SerializeObj(this);
		StPlayerPrefs.Set("Profile", serialObj);
		// Rebuilds the sprite so it matches the picture just saved; pPic must be set.
		pPicS=Sprite.Create(pPic, new Rect(0f, 0f, pPic.width, pPic.height), new Vector2(0.5f, 0.5f));
	}
	
	public Profile Load()
	{
		byte[] byteObj = StPlayerPrefs.Get("Profile");
		Profile temp = (Profile)StSerializer.DeserializeObj(byteObj);
		
		if(byteObj!=null)
		{
			fbLog=temp.fbLog;
			pPicB=temp.pPicB;
			// 2x2 is only a starting size; LoadImage resizes the texture to the stored image.
			pPic = new Texture2D(2, 2, TextureFormat.RGB24, false);
			pPic.LoadImage(pPicB);
			pPic.Apply();
		}
		// Runs even without stored data, so pPic must already hold a texture.
		pPicS=Sprite.Create(pPic, new Rect(0f, 0f, pPic.width, pPic.height), new Vector2(0.5f, 0.5f));
		return this;
	}
	
	public void GetObjectData(SerializationInfo info, StreamingContext context)
	{
		info.AddValue("fbLog", fbLog);
		byte[] temp=pPic.EncodeToJPG();
		info.AddValue("pPicB", temp);
	}
}
