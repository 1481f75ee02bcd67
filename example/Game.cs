// The engine's part: builds the prefab assets, the persistent managers and the levels as the scenes would hold
// them (placeholder data, blank art), opens the main menu and delivers the player's clicks and input.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Edelweiss.TextureAtlas;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Everything here is static and built once. Managers calls Assets, which stores the road, the room
/// selection screen and the three garage button prefabs in the fields below. The level builders
/// registered in Start read those fields and the racing car prefab set through MnAssets, so the
/// managers have to be built before any level is. Input reaches the game only through Command and
/// Click.
/// </summary>
public static class Game
{
	/// <summary>
	/// Set once in Assets and read later: road by Race, roomSelection by ScorePanel, and the three
	/// button prefabs by Garage. Each stays null until Assets has run.
	/// </summary>
	static GameObject road, roomSelection, colorButton, wheelButton, decalButton;
	/// <summary>
	/// Layer index given to the traffic cars' solid boxes. The bots' range casters use the mask 1
	/// &lt;&lt; 8 = 256, which holds only this layer.
	/// </summary>
	const int TrafficLayer = 8;

	// What the levels' buttons, lists and pedals are wired to. The buttons that the scripts show and hide are
	// UIButtons in the levels, so they answer only while shown.
	static readonly string[] Wired = {
		"MnMainMenu.GarageButton", "MnMainMenu.FacebookLogin", "MnMainMenu.SocialLogin", "MnMainMenu.CheckLeaderBoard",
		"MnMainMenu.WatchVideo", "PrmInfo.TryBuy", "PurchaseButton.OnClick", "UIPopupList.Select", "SettingsWindow.ResetGame",
		"GaragePoint.SwapBody", "GarageRoot.SetColorPanel", "GarageRoot.SetWheelPanel", "GarageRoot.SetDecalPanel",
		"ColorButton.Select", "WheelButton.Select", "DecalButton.Select", "InfoRoom.JoinRoom",
		"InputCor.SetGas", "InputCor.SetBrake", "UIGame.Horn", "UIGame.ToggleSlowMo", "MnControlUI.NextCam",
		"MnControlUI.PauseButton", "SettingsMenu.SetControlType", "SettingsMenu.SetLayout" };

	/// <summary>
	/// The levels are registered under the indices 2, 3 and 4. The managers are built before level
	/// 2 is loaded, since MainMenu instantiates the racing car prefab that Assets stores. The two
	/// frames that follow match the two after each click.
	/// </summary>
	public static void Start()
	{
		Engine.RegisterLevel(2, "2_MainMenu", MainMenu);
		Engine.RegisterLevel(3, "3_Garage", Garage);
		Engine.RegisterLevel(4, "4_Race", Race);
		Engine.Build(Managers);
		Application.LoadLevel(2);
		Engine.Frame();
		Engine.Frame();
	}

	// One line of the player's input: a click, a wait, an axis, a tilt or a look at the screen.
	public static void Command(string line)
	{
		// Words are split on spaces with empty entries dropped, so extra spacing is harmless and a
		// blank line does nothing. A first word that is none of the four keywords, or a tilt whose
		// number does not parse, falls through to Click as a target with the remaining words as
		// its arguments.
		string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		float v;
		// Numbers are parsed with the invariant culture, so 0.5 reads the same under any locale. A
		// missing or malformed number after wait or axis throws out of Command.
		if (words[0] == "wait") Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
		else if (words[0] == "axis") Input.SetAxis(words[1], float.Parse(words[2], CultureInfo.InvariantCulture));
		else if (words[0] == "tilt" && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out v)) Input.acceleration = new Vector3(v, 0, 0);
		else if (words[0] == "screen") foreach (UILabel l in Object.FindObjectsOfType<UILabel>()) Console.WriteLine("  " + l.name + ": " + l.text);
		else Click(words[0], words.Skip(1).ToArray());
	}

	// Type.Method or Type#n.Method (the n-th active one); an object's name may stand for the type. It reaches a
	// shown button wired to that method (or a button by its name, with OnClick), else a method in Wired. Two
	// frames follow, so a level the click loads is in place and started.
	static void Click(string target, string[] args)
	{
		// Worked example: for PrmInfo#2.TryBuy, dot is 9 and hash is 7, so type is PrmInfo, method
		// is TryBuy and n is 2. For UIGame.Horn there is no hash, so type is UIGame and n is 1.
		// With no dot at all, Math.Max makes type empty and the whole word the method. Splitting
		// at the last dot lets the type part itself contain dots.
		int dot = target.LastIndexOf('.'), hash = target.IndexOf('#');
		string type = target.Substring(0, hash >= 0 ? hash : Math.Max(dot, 0)), method = target.Substring(dot + 1);
		// n is the text between # and the last dot and counts matches from 1.
		int n = hash >= 0 ? int.Parse(target.Substring(hash + 1, dot - hash - 1)) : 1;
		// Buttons count only for a click with no arguments. A button matches by its own object
		// name when the method is OnClick, or when any of its onClick delegates is bound to a
		// component of that type or object name and to a method of that name. Either way, the
		// button's own OnClick is what runs, not the method directly.
		var buttons = Object.FindObjectsOfType<UIButton>()
			.Where(b => args.Length == 0 && ((b.name == type && method == "OnClick") || b.onClick.Any(d => Answers(d.callback, type, method))))
			.Select(b => (Action)b.OnClick);
		// A script matches by type name or by object name, but its Wired entry is always built
		// from its real type name, so naming an object cannot reach an unlisted method. Of that
		// type's public methods, the first with the right name and as many parameters as there are
		// arguments is used.
		var scripts = Object.FindObjectsOfType<MonoBehaviour>()
			.Where(c => (c.GetType().Name == type || c.name == type) && Wired.Contains(c.GetType().Name + "." + method))
			.Select(c => new { c, m = c.GetType().GetMethods().FirstOrDefault(m => m.Name == method && m.GetParameters().Length == args.Length) })
			.Where(x => x.m != null).Select(x => (Action)(() => x.m.Invoke(x.c, Values(x.m, args))));
		// Both queries are lazy and run only here. Buttons come first, so n counts through the
		// matching buttons before the scripts. An n of 0 or less still yields the first match,
		// since Skip treats a negative count as zero.
		Action found = buttons.Concat(scripts).Skip(n - 1).FirstOrDefault();
		if (found == null) { Console.WriteLine("  nothing a player can press answers " + target); return; }
		// Reflection wraps a script's exception in TargetInvocationException, so the inner
		// exception is logged instead. A failing click, including an argument that Values cannot
		// convert, is logged and is still followed by the two frames.
		try { found(); }
		catch (Exception e) { Debug.LogException(e is TargetInvocationException ? e.InnerException : e); }
		Engine.Frame();
		Engine.Frame();
	}

	/// <summary>
	/// A callback with no target, or one whose target is not a Component (a static method, for
	/// example), never matches. Both the method name and the target's type name or object name must
	/// agree.
	/// </summary>
	static bool Answers(EventDelegate.Callback callback, string type, string method)
	{
		Component c = callback == null ? null : callback.Target as Component;
		return c != null && callback.Method.Name == method && (c.GetType().Name == type || c.name == type);
	}

	/// <summary>
	/// Arguments map to parameters by position. Click only picks methods whose parameter count
	/// equals the argument count, so the loop never reads past args. Enum parameters take a member
	/// name, matched case-sensitively. Other types go through Convert.ChangeType with the invariant
	/// culture, so "1.5" becomes the float 1.5 in any locale. A conversion failure throws inside
	/// the click's action and is caught there.
	/// </summary>
	static object[] Values(MethodInfo m, string[] args)
	{
		ParameterInfo[] ps = m.GetParameters();
		object[] values = new object[ps.Length];
		for (int i = 0; i < ps.Length; i++)
			values[i] = ps[i].ParameterType.IsEnum ? Enum.Parse(ps[i].ParameterType, args[i]) : Convert.ChangeType(args[i], ps[i].ParameterType, CultureInfo.InvariantCulture);
		return values;
	}

	/// <summary>
	/// The parent is set with worldPositionStays false, so the new object keeps a zero local
	/// position under it. Activation is set last. An object made inactive here keeps every child
	/// later built under it out of the active hierarchy, which also hides those children from
	/// FindObjectsOfType and so from Click.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null, bool active = true)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent.transform, false);
		go.SetActive(active);
		return go;
	}
	static GameObject At(string name, GameObject parent, float x, float y, float z) { GameObject go = Obj(name, parent); go.transform.localPosition = new Vector3(x, y, z); return go; }
	/// <summary>
	/// Each component gets its own new child object named name, so components added this way never
	/// share an object.
	/// </summary>
	static T Add<T>(string name, GameObject parent, bool active = true) where T : Component { return Obj(name, parent, active).AddComponent<T>(); }
	static UIButton Button(string name, GameObject parent, EventDelegate.Callback click) { UIButton b = Add<UIButton>(name, parent); b.onClick.Add(Call(click)); return b; }
	static UILabel Label(string name, GameObject parent, string text = "") { UILabel l = Add<UILabel>(name, parent); l.text = text; return l; }
	/// <summary>
	/// Like Obj with no parent, always active, but the object is also handed to Engine.MarkAsset.
	/// Assets builds its prefabs through it.
	/// </summary>
	static GameObject Asset(string name) { GameObject go = new GameObject(name); Engine.MarkAsset(go); return go; }
	/// <summary>
	/// A blank 2 by 2 texture turned into a sprite that covers all of it, with its pivot at the
	/// center.
	/// </summary>
	static Sprite Icon(string name) { Sprite s = Sprite.Create(new Texture2D(2, 2), new Rect(0, 0, 2, 2), new Vector2(0.5f, 0.5f)); s.name = name; return s; }
	// A box as the scenes place them: car-high (y 0 to 1.5), or under the road (y -2) for the road pieces' borders.
	static BoxCollider Box(Component on, float x, float z, float width, float length, bool trigger = true, float y = 0.75f)
	{
		// The collider goes on the component's own object, so several boxes can share one object.
		// Height is 1.5 for any y at or above zero and 1 below zero. The default y of 0.75 spans 0
		// to 1.5, while y -2 spans -2.5 to -1.5, the band where road borders and the road makers
		// and destroyers meet beneath the cars.
		BoxCollider b = on.gameObject.AddComponent<BoxCollider>();
		b.center = new Vector3(x, y, z);
		b.size = new Vector3(width, y < 0 ? 1 : 1.5f, length);
		b.isTrigger = trigger;
		return b;
	}
	static EventDelegate Call(EventDelegate.Callback callback) { return new EventDelegate(callback); }

	static void Managers()
	{
		// All managers sit on one root that DontDestroyOnLoad keeps across level loads, so they
		// outlive every level built later.
		GameObject m = Obj("Managers");
		Object.DontDestroyOnLoad(m);
		m.AddComponent<MnDebug>();
		m.AddComponent<MnLoader>();
		MnPopup popup = m.AddComponent<MnPopup>();
		// The popup panel starts inactive, with its text and a Close button wired to MnPopup.Close
		// inside it, so Close is clickable only while the popup shows.
		popup.panel = Obj("Popup", m, false);
		popup.label = Label("PopupText", popup.panel);
		Button("Close", popup.panel, popup.Close);
		m.AddComponent<MnApplication>();
		m.AddComponent<MnInput>();
		Assets(m.AddComponent<MnAssets>());
		m.AddComponent<MnPlayer>().profile.pPic = new Texture2D(2, 2);
		MnSound sound = m.AddComponent<MnSound>();
		sound.musicSource = Sound("Music", m, true);
		// Five flags each, one array the reverse of the other. Only index 4, the index Race is
		// registered under in Start, has car effects and no music.
		sound.musicScene = new[] { true, true, true, true, false };
		sound.carEffectScene = new[] { false, false, false, false, true };
		// Two players, matching the race's two spawn points and its two racing car slots.
		m.AddComponent<MnPhoton>().maxPlayers = 2;
		GameObject client = Obj("Client", m);
		client.AddComponent<PhotonView>();
		client.AddComponent<MnClient>();
		m.AddComponent<MnRoom>();
		m.AddComponent<MnFacebook>();
		m.AddComponent<MnUnity>();
		m.AddComponent<MnUltimate>();
		m.AddComponent<MnOneSignal>();
		m.AddComponent<MnPurchase>();
	}

	static void Assets(MnAssets a)
	{
		a.mapMin = 4;
		a.levels = new byte[] { 0, 0, 0, 0, 100 };
		a.memberIcons = new[] { Icon("Member"), Icon("Premium"), Icon("VIP") };
		a.defaultTexture = new Texture2D(2, 2);
		a.defaultSprite = Icon("Default");
		// dbParts.db0 holds two lists that DBM1 picks by type index: bodies at 0 and wheels at 1.
		// In every list here each id equals its position, so DBM0.GetByID and GetByIndex return
		// the same entry, and id 255 stays free for GetByID's random pick.
		a.dbParts.db0 = new[] {
			new DBM0 { assets = new AssetMainM[] { Body(0, "Rookie", 0, 0, 0.2f), Body(1, "Runner", 3000, 1, 0.5f), Body(2, "Rocket", 8000, 2, 0.9f) } },
			new DBM0 { assets = new AssetMainM[] { Part<AssetWheel>(0, "Steel", 0), Part<AssetWheel>(1, "Alloy", 500), Part<AssetWheel>(2, "Racing", 900) } } };
		a.dbColors.assets = new AssetMainM[] { Paint(0, "White", 0, Color.white), Paint(1, "Red", 300, Color.red), Paint(2, "Blue", 300, Color.blue), Paint(3, "Black", 600, Color.black) };
		a.dbLights.assets = new AssetMainM[] { Part<AssetBaseM>(0, "Headlights", 0) };
		a.dbDecals.assets = new AssetMainM[] { Decal(0, "None", 0, -1), Decal(1, "Stripes", 400, 0), Decal(2, "Flames", 700, 1) };
		AssetAudio engine = Part<AssetAudio>(0, "Engine", 0);
		// The single engine sound gets a clip of its own; AudioSourceX.SetAudio copies an asset's
		// clip into its source.
		engine.clip = new AudioClip();
		a.dbEngineSounds.assets = new AssetMainM[] { engine };
		a.dbTraffic.assets = new AssetMainM[] { Traffic(0, "Sedan"), Traffic(1, "Van") };
		a.baseRacingCar = RacingCarPrefab();
		a.mainCam = MainCamPrefab();
		a.botDriver = BotPrefab();
		a.audioSources = AudioPrefab();
		road = Asset("Road");
		// The road piece is 200 long, and its solid border sits at its far end, z 200, at the
		// depth y -2. The race's RoadMaker and RoadDestroyer triggers sit at that same depth.
		road.AddComponent<Road>().lenght = 200;
		Box(At("RoadBorder", road, 0, 0, 200).transform, 0, 0, 20, 1, false, -2);
		// The room selection screen is built active and kept as an asset for the score panel.
		// Garage builds its own inactive copy.
		roomSelection = RoomSelectionUI(true);
		Engine.MarkAsset(roomSelection);
		colorButton = ButtonPrefab<ColorButton>("ColorButton");
		wheelButton = ButtonPrefab<WheelButton>("WheelButton");
		decalButton = ButtonPrefab<DecalButton>("DecalButton");
	}

	static T Part<T>(byte id, string name, int price) where T : AssetBaseM
	{
		// Each part is a component on its own asset object named after it, so assetName and the
		// object's name match.
		T part = Asset(name).AddComponent<T>();
		part.id = id;
		part.assetName = name;
		part.price = price;
		return part;
	}

	static AssetBody Body(byte id, string name, int price, byte tier, float stat)
	{
		AssetBody b = Part<AssetBody>(id, name, price);
		b.tier = tier;
		// One stat drives speed, acceleration and steering alike; for example, Runner gets 0.5 for
		// all three.
		b.speed = b.acceleration = b.steerSpeed = stat;
		EffectsBody e = b.gameObject.AddComponent<EffectsBody>();
		e.innerCam = At("InnerCam", b.gameObject, 0, 1, 0).transform;
		e.steeringWh = Add<DefaultTransform>("SteeringWheel", b.gameObject);
		b.gameObject.AddComponent<EffectsLight>().lights = new[] { Obj("Spot", b.gameObject), Obj("Light", b.gameObject), Obj("BrakeLight", b.gameObject) };
		return b;
	}

	static AssetColor Paint(byte id, string name, int price, Color color)
	{
		AssetColor c = Part<AssetColor>(id, name, price);
		c.color = color;
		return c;
	}

	static AssetDecal Decal(byte id, string name, int price, int index)
	{
		AssetDecal d = Part<AssetDecal>(id, name, price);
		d.atlas = new TextureAtlasAsset();
		d.bodyInfo.index = d.frontInfo.index = d.sideInfo.index = index;
		return d;
	}

	static AssetTrafficCar Traffic(byte id, string name)
	{
		GameObject go = Asset("TrafficCar");
		AssetTrafficCar t = go.AddComponent<AssetTrafficCar>();
		t.id = id;
		t.assetName = name;
		t.spawnRate = 80;
		TrafficCar car = go.AddComponent<TrafficCar>();
		car.rigid = go.AddComponent<Rigidbody>();
		// The solid body box goes on a child object, and only that child is moved to TrafficLayer.
		// Of the car's colliders, it alone is on the layer the bots' range casters are masked to;
		// the trigger boxes stay on layer 0, the layer a new object gets.
		Box(Obj("TrafficCar", go).transform, 0, 0, 2, 4.5f, false).gameObject.layer = TrafficLayer;
		car.colF = Add<ColliderCounter>("Front", go);
		// The front counter's trigger spans z 3 to 7. That starts just past the 4.5-long body,
		// which ends at z 2.25.
		Box(car.colF, 0, 5, 1.5f, 4);
		// The side counters sit 3.5 to each side, the same spacing as the traffic spawn points and
		// the bots' lane casters. Each side box is 2 wide and 6 long.
		car.sideCol = new[] { At("Left", go, -3.5f, 0, 0).AddComponent<ColliderCounter>(), At("Right", go, 3.5f, 0, 0).AddComponent<ColliderCounter>() };
		foreach (ColliderCounter side in car.sideCol) Box(side, 0, 0, 2, 6);
		car.lightGroup = new[] { Obj("BrakeLights", go), Obj("LeftSignal", go), Obj("RightSignal", go) };
		return t;
	}

	static GameObject RacingCarPrefab()
	{
		GameObject car = Asset("RacingCar");
		car.AddComponent<Rigidbody>();
		Box(car.transform, 0, 0, 1.8f, 4.5f, false);
		car.AddComponent<PhotonView>();
		car.AddComponent<RacingCar>().enabled = false;
		car.AddComponent<MultiDriver>();
		car.AddComponent<PlayerEffects>();
		car.AddComponent<EffectsAudio>().audios = new byte[] { 0 };
		// Every visual part hangs under Tilt, the transform EffectsTilt is given, so body, wheels,
		// shell, lights and decals move together with it.
		GameObject tilt = Obj("Tilt", car);
		car.AddComponent<EffectsTilt>().body = tilt.transform;
		BuilderAll all = car.AddComponent<BuilderAll>();
		// parts has two entries, both 0, as many as dbParts.db0 has lists. paints starts with a
		// single white.
		all.parts = new byte[2];
		all.paints = new[] { Color.white };
		BuilderPart body = Add<BuilderPart>("Body", tilt);
		body.points = new[] { Obj("BodyPoint", body.gameObject).transform };
		BuilderPart wheels = Add<BuilderPart>("Wheels", tilt);
		wheels.type = 1;
		// Four wheel points: front at z 1.5, rear at z -1.5, and 1 to each side.
		wheels.points = new[] { At("FL", wheels.gameObject, -1, 0, 1.5f).transform, At("FR", wheels.gameObject, 1, 0, 1.5f).transform, At("RL", wheels.gameObject, -1, 0, -1.5f).transform, At("RR", wheels.gameObject, 1, 0, -1.5f).transform };
		GameObject shell = Obj("Shell", tilt);
		MeshRenderer renderer = shell.AddComponent<MeshRenderer>();
		renderer.sharedMaterials = new[] { new Material() };
		MeshFilter filter = shell.AddComponent<MeshFilter>();
		filter.sharedMesh = new Mesh();
		BuilderPaint paint = Add<BuilderPaint>("Paint", tilt);
		// BuilderPaint gets the shell's renderer and material index 0, the only material on that
		// renderer.
		paint.renderers = new[] { renderer };
		paint.matNo = new byte[] { 0 };
		BuilderLight lights = Add<BuilderLight>("Lights", tilt);
		lights.points = new[] { Obj("LightPoint", lights.gameObject).transform };
		GameObject decals = Obj("Decals", tilt);
		decals.AddComponent<DS_Decals>();
		RuntimeDecalsUpdater updater = decals.AddComponent<RuntimeDecalsUpdater>();
		updater.AffectedMeshFilters.Add(filter);
		BuilderDecal builder = decals.AddComponent<BuilderDecal>();
		builder.updater = updater;
		builder.body = Projector("BodyDecal", decals);
		builder.front = Projector("FrontDecal", decals);
		builder.sides = new[] { Projector("LeftDecal", decals), Projector("RightDecal", decals) };
		return car;
	}

	static DS_DecalProjector Projector(string name, GameObject parent)
	{
		// The projector object starts inactive, so neither its DefaultTransform's Awake nor the
		// projector's Awake runs until it is activated. DefaultTransform then records its start on
		// first use instead.
		GameObject go = Obj(name, parent, false);
		go.AddComponent<DefaultTransform>();
		return go.AddComponent<DS_DecalProjector>();
	}

	static GameObject MainCamPrefab()
	{
		GameObject go = Asset("MainCam");
		MnMainCam cam = go.AddComponent<MnMainCam>();
		cam.camObject = Obj("Camera", go).transform;
		GameObject pivot = Obj("Pivot", go);
		cam.targetChildPivot = pivot.transform;
		// Camera points under the pivot: Normal is 8 back and 3 up, Back is 5 back and 2 up, Top
		// is 12 up and 3 back, and Inner is 1 up at the center. Only the first effect, Clear,
		// starts active.
		cam.points = new[] { At("Normal", pivot, 0, 3, -8).transform, At("Back", pivot, 0, 2, -5).transform, At("Top", pivot, 0, 12, -3).transform, At("Inner", pivot, 0, 1, 0).transform };
		cam.effects = new[] { Obj("Clear", go), Obj("Dusk", go, false), Obj("Night", go, false) };
		return go;
	}

	static GameObject BotPrefab()
	{
		GameObject guide = Asset("TrafficGuide");
		TrafficGuide g = guide.AddComponent<TrafficGuide>();
		// The guide is an asset of its own that the bot only references. Its three range casters
		// sit at x -3.5, 0 and 3.5.
		g.rangeCasters = new[] { At("Lane0", guide, -3.5f, 0, 0).AddComponent<RangeCaster>(), At("Lane1", guide, 0, 0, 0).AddComponent<RangeCaster>(), At("Lane2", guide, 3.5f, 0, 0).AddComponent<RangeCaster>() };
		foreach (RangeCaster caster in g.rangeCasters) caster.mask.value = 1 << TrafficLayer;
		GameObject go = Asset("BotDriver");
		BotDriver bot = go.AddComponent<BotDriver>();
		bot.colN = Add<ColliderCounter>("Near", go);
		bot.colBr = Add<ColliderCounter>("Brake", go);
		bot.colL = Add<ColliderCounter>("Left", go);
		bot.colR = Add<ColliderCounter>("Right", go);
		// Trigger zones around the bot: Near spans z 3 to 13, and Brake spans z 2.5 to 6.5 inside
		// it. Left and Right are each 2 wide, at x -3 and 3, and 8 long, centered on the bot.
		Box(bot.colN, 0, 8, 1.5f, 10);
		Box(bot.colBr, 0, 4.5f, 1.5f, 4);
		Box(bot.colL, -3, 0, 2, 8);
		Box(bot.colR, 3, 0, 2, 8);
		bot.guide = g;
		return go;
	}

	static AudioSourceX Sound(string name, GameObject parent, bool loop = false)
	{
		// The AudioSource has to exist before AudioSourceX is added. Adding a component to an
		// active object runs its Awake at once, and that Awake reads the pitch of the AudioSource
		// it finds, which would be null if the order were reversed.
		AudioSource source = Add<AudioSource>(name, parent);
		source.loop = loop;
		return source.gameObject.AddComponent<AudioSourceX>();
	}

	static GameObject AudioPrefab()
	{
		GameObject go = Asset("AudioSources");
		AudioSources a = go.AddComponent<AudioSources>();
		// One looping engine source and six general ones, of which only Skid and Brake loop.
		a.customAudio = new[] { Sound("Engine", go, true) };
		a.generalAudio = new[] { Sound("Gear", go), Sound("Horn", go), Sound("Hit", go), Sound("Crash", go), Sound("Skid", go, true), Sound("Brake", go, true) };
		return go;
	}

	static GameObject ButtonPrefab<T>(string name) where T : MonoBehaviour
	{
		GameObject go = Asset(name);
		// The three button types share these field names but are used here without a common type,
		// so the fields are set through dynamic. A type lacking one of the fields throws at
		// runtime when its prefab is built.
		dynamic b = go.AddComponent<T>();
		b.sprite = go.AddComponent<UISprite>();
		b.lockIcon = Obj("Lock", go);
		b.selectIcon = Obj("Selected", go, false);
		b.priceObj = Obj("Price", go);
		b.priceLabel = Label("Price", b.priceObj);
		// Each button's selection toggle is keyed by the prefab's name. Its only true object is
		// the Selected icon, which starts inactive.
		ToggleObjects select = go.AddComponent<ToggleObjects>();
		select.key = name;
		select.trueObjects = new GameObject[] { b.selectIcon };
		return go;
	}

	static void MainMenu()
	{
		GameObject root = Obj("MainMenu");
		MnMainMenu menu = root.AddComponent<MnMainMenu>();
		menu.moneyLabel = Label("Money", root);
		menu.playerName = Label("PlayerName", root);
		menu.memberSprite = Add<UI2DSprite>("Member", root);
		menu.avatarIcon = Add<UI2DSprite>("Avatar", root);
		menu.fbConnect = Obj("FacebookConnect", root);
		menu.gConnect = Obj("SocialConnect", root);
		menu.rankboard = Obj("Rankboard", root);
		menu.rankLabel = Label("Rank", menu.rankboard);
		menu.scoreLabel = Label("Score", menu.rankboard);
		menu.spOffer = Obj("SpecialOffer", root, false);
		menu.spOfferTimer = Label("OfferTimer", menu.spOffer);
		menu.premPanel = Obj("PremiumOffers", root);
		// Premium levels 1 and 2 are the positions of the Premium and VIP icons in memberIcons.
		Premium(menu.premPanel, "Premium", 1, 2000);
		Premium(menu.premPanel, "VIP", 2, 5000);
		Cash(root, "Cash10000", 10000);
		Cash(root, "Cash50000", 50000);
		MenuBuilder showcase = Add<MenuBuilder>("Showcase", root);
		// The showcase gets its own instance of the racing car prefab, so this level needs the
		// managers' assets already in place. randomCar lists the ids of the three bodies.
		showcase.builderAll = ((GameObject)Object.Instantiate(MnAssets.ins.baseRacingCar)).GetComponent<BuilderAll>();
		showcase.randomCar = new byte[] { 0, 1, 2 };
		Settings(Obj("Settings", root));
	}

	static void Premium(GameObject parent, string name, int prem, int price)
	{
		PrmInfo info = Add<PrmInfo>(name, parent);
		info.prem = prem;
		info.price = price;
		info.priceLabel = Label(name + "Price", info.gameObject);
		info.infoLabel = Label(name + "Info", info.gameObject, name + ": 30 days");
		info.lockSprite = Obj("Owned", info.gameObject, false);
		info.currentText = Label("Current", info.gameObject, "Current").gameObject;
	}

	static void Cash(GameObject parent, string id, int reward)
	{
		PurchaseButton button = Add<PurchaseButton>(id, parent);
		button.id = id;
		button.reward = reward;
	}

	static void Settings(GameObject go)
	{
		SettingsWindow w = go.AddComponent<SettingsWindow>();
		w.music = Toggle("Music", go, w.Music);
		w.effects = Toggle("Effects", go, w.Effects);
		w.facebook = Toggle("Facebook", go, w.Facebook);
		w.cam = Popup("Camera", go, w.Cam);
		w.control = Popup("Control", go, w.Control);
		w.layout = Popup("Layout", go, w.Layout);
		w.language = Popup("Language", go, w.Language);
		// The toolkit's language selection on this list sets the language before the window saves.
		w.language.onChange.Insert(0, Call(delegate { Localization.language = w.language.value; }));
		w.quality = Popup("Quality", go, w.Quality);
	}

	// A switch of two buttons: the one shown flips it, then tells the window.
	static ToggleObjects Toggle(string name, GameObject parent, EventDelegate.Callback changed)
	{
		ToggleObjects t = Add<ToggleObjects>(name, parent);
		t.key = name;
		UIButton on = Add<UIButton>(name + "On", t.gameObject), off = Add<UIButton>(name + "Off", t.gameObject);
		on.onClick.Add(Call(t.False));
		on.onClick.Add(Call(changed));
		off.onClick.Add(Call(t.True));
		off.onClick.Add(Call(changed));
		t.trueObjects = new[] { on.gameObject };
		t.falseObjects = new[] { off.gameObject };
		return t;
	}

	static UIPopupList Popup(string name, GameObject parent, EventDelegate.Callback changed)
	{
		UIPopupList p = Add<UIPopupList>(name, parent);
		p.onChange.Add(Call(changed));
		return p;
	}

	static void Garage()
	{
		GameObject ui = Obj("GarageUI");
		GarageRoot g = ui.AddComponent<GarageRoot>();
		g.moneyLabel = Label("Money", ui);
		g.playerName = Label("PlayerName", ui);
		g.memberSprite = Add<UI2DSprite>("Member", ui);
		g.selectButton = Button("SelectButton", ui, g.SelectButtonClick).gameObject;
		g.buyButton = Button("BuyButton", ui, g.BuyButtonClick).gameObject;
		g.priceObject = Obj("PriceTag", ui);
		g.priceLabel = Label("Price", g.priceObject);
		g.bottomMenu = Obj("BottomMenu", ui);
		g.assetsPanel = Obj("AssetsPanel", ui);
		g.paintsPanel = Obj("Paints", g.assetsPanel);
		// Each of the three panels carries its select component and a UIGrid on the same object,
		// along with the matching button prefab from Assets. Those prefabs are null unless Assets
		// ran first.
		g.colorButtons = g.paintsPanel.AddComponent<ColorSelect>();
		g.colorButtons.colorButtonPrefab = colorButton;
		g.colorButtons.grid = g.paintsPanel.AddComponent<UIGrid>();
		g.wheelsPanel = Obj("Wheels", g.assetsPanel);
		g.wheelButtons = g.wheelsPanel.AddComponent<WheelSelect>();
		g.wheelButtons.wheelButtonPrefab = wheelButton;
		g.wheelButtons.grid = g.wheelsPanel.AddComponent<UIGrid>();
		g.decalsPanel = Obj("Decals", g.assetsPanel);
		g.decalButtons = g.decalsPanel.AddComponent<DecalSelect>();
		g.decalButtons.decalButtonPrefab = decalButton;
		g.decalButtons.grid = g.decalsPanel.AddComponent<UIGrid>();
		g.powersPanel = Add<PowersPanel>("Powers", ui);
		GameObject p = g.powersPanel.gameObject;
		// The powers panel holds two info labels, then three bars and three value labels in the
		// same order: speed, acceleration, handling.
		g.powersPanel.infos = new[] { Label("CarName", p), Label("Tier", p) };
		g.powersPanel.sprites = new[] { Add<UISprite>("SpeedBar", p), Add<UISprite>("AccelerationBar", p), Add<UISprite>("HandlingBar", p) };
		g.powersPanel.labels = new[] { Label("TopSpeed", p), Label("Acceleration", p), Label("Handling", p) };
		// The camera, the screen switch and the garage point are built at the scene root, outside
		// GarageUI.
		g.cam = Add<RotateTarget>("GarageCam", null);
		g.toggleObjects = Add<ToggleObjects>("Screens", null);
		g.toggleObjects.key = "Screens";
		// The switch pairs a new, inactive copy of the room selection screen with the garage UI.
		// This copy is separate from the asset copy the score panel uses.
		g.toggleObjects.trueObjects = new[] { RoomSelectionUI(false) };
		g.toggleObjects.falseObjects = new[] { ui };
		GaragePoint point = Add<GaragePoint>("GaragePoint", null);
		// The garage point gets its own racing car instance, like the main menu's showcase.
		point.builderAll = ((GameObject)Object.Instantiate(MnAssets.ins.baseRacingCar)).GetComponent<BuilderAll>();
	}

	static GameObject RoomSelectionUI(bool active)
	{
		// Each call builds its own rooms and its own waiting panel.
		GameObject root = Obj("RoomSelection", null, active);
		RoomSelection r = root.AddComponent<RoomSelection>();
		r.panelAlpha = Add<TweenAlpha>("Fade", root);
		r.bgAlpha = Add<TweenAlpha>("Background", root);
		r.rooms = Obj("Rooms", root);
		// Room ids 0 to 2, with premium levels 1, 1 and 3 and prices 100, 500 and 2000.
		Room(r.rooms, "Street", 0, 1, 100);
		Room(r.rooms, "Highway", 1, 1, 500);
		Room(r.rooms, "Champions", 2, 3, 2000);
		// The waiting panel starts hidden, so its Cancel button answers only once the panel is
		// shown.
		r.waiting = Obj("Waiting", root, false);
		r.playerAvatar = Add<UI2DSprite>("PlayerAvatar", r.waiting);
		r.playerName = Label("PlayerName", r.waiting);
		r.opponentAvatar = Add<UI2DSprite>("OpponentAvatar", r.waiting);
		r.opponentName = Label("OpponentName", r.waiting, "Searching...");
		r.roomSprite = Add<UI2DSprite>("RoomSprite", r.waiting);
		r.priceLabel = Label("Fee", r.waiting);
		r.cancelButton = Button("Cancel", r.waiting, r.CancelWaiting).gameObject;
		r.randomAlpha = Add<TweenAlpha>("Random", r.waiting);
		r.randomAlpha.enabled = false;
		r.backButton = Add<UIButton>("Back", r.rooms);
		return root;
	}

	static void Room(GameObject parent, string name, byte id, byte premiumLevel, int price)
	{
		InfoRoom room = Add<InfoRoom>(name, parent);
		room.roomID = id;
		room.premiumLevel = premiumLevel;
		room.price = price;
		room.reward = Label(name + "Reward", room.gameObject);
		room.reward.gameObject.AddComponent<UILocalize>().key = "Reward";
		room.fee = Label(name + "Fee", room.gameObject);
		room.fee.gameObject.AddComponent<UILocalize>().key = "Fee";
		room.roomSprite = Add<UI2DSprite>(name + "Sprite", room.gameObject);
		// Each room's sprite is a blank icon named after the room.
		room.roomSprite.sprite2D = Icon(name);
	}

	static void Race()
	{
		GameObject root = Obj("Race");
		MnRace race = root.AddComponent<MnRace>();
		// Two spawn points 3.5 apart, at x -1.75 and 1.75, and two car slots, one per player of
		// MnPhoton's maximum of 2.
		race.spawnPoints = new[] { At("Spawn0", root, -1.75f, 0, 0).transform, At("Spawn1", root, 1.75f, 0, 0).transform };
		race.racingCars = new RacingCar[2];
		MnRoad mnRoad = Add<MnRoad>("Road", null);
		mnRoad.prefabs = new[] { road };
		mnRoad.effectsRatio = new[] { 60, 30, 30 };

		GameObject hud = Obj("HUD");
		UIGame ui = hud.AddComponent<UIGame>();
		ui.timerLabel = Label("Timer", hud);
		// The timer label starts hidden, and Speed100 with its 100+ text also starts inactive.
		ui.timerLabel.gameObject.SetActive(false);
		ui.speed = Meter("Speed", hud);
		ui.distance = Meter("Distance", hud);
		ui.slowMo = Meter("SlowMo", hud);
		ui.distanceColor = new[] { Color.green, Color.red };
		ui.speed100 = Obj("Speed100", hud, false);
		Label("Speed100Text", ui.speed100, "100+");

		GameObject controls = Obj("Controls");
		MnControlUI control = controls.AddComponent<MnControlUI>();
		control.controlUI = Obj("ControlUI", controls);
		Add<InputCor>("Pedals", control.controlUI);
		// Each switch has one child as its only true object: PedalsRight for Layout Default,
		// PedalsLeft for Layout Inverse, and for Control, TiltHint, SteeringWheel or SteerButtons.
		Switch(control.controlUI, "Layout", "Default", "PedalsRight");
		Switch(control.controlUI, "Layout", "Inverse", "PedalsLeft");
		Switch(control.controlUI, "Control", "Gyro", "TiltHint");
		Switch(control.controlUI, "Control", "Wheel", "SteeringWheel");
		Switch(control.controlUI, "Control", "Button", "SteerButtons");
		// The pause menu starts inactive, with its Restart button wired to MnControlUI.Reset, so
		// Restart is clickable only while the pause menu shows.
		control.settingsMenu = Add<SettingsMenu>("PauseMenu", controls, false);
		Button("Restart", control.settingsMenu.gameObject, control.Reset);

		ScorePanel(Obj("Score"));

		GameObject traffic = Obj("Traffic");
		TrafficSpawner spawner = traffic.AddComponent<TrafficSpawner>();
		traffic.AddComponent<PhotonView>();
		GameObject ahead = Obj("Ahead", traffic);
		ahead.AddComponent<FollowElement>();
		// Unity reports trigger contacts only when one side of the pair has a Rigidbody, and the
		// road pieces carry none. The kinematic bodies on Ahead and Behind let their triggers meet
		// the road borders without being pushed by physics.
		ahead.AddComponent<Rigidbody>().isKinematic = true;
		// RoadMaker's trigger spans z 0 to 190 from the Ahead point, at y -2 like the road
		// borders, so it overlaps their band and not the cars'.
		Box(At("RoadMaker", ahead, 0, 0, 95).AddComponent<RoadMaker>(), 0, 0, 20, 190, true, -2);
		GameObject behind = Obj("Behind", traffic);
		behind.AddComponent<FollowElement>().followOrder = 1;
		behind.AddComponent<Rigidbody>().isKinematic = true;
		// Both destroyers sit 50 behind the Behind point. RoadDestroyer spans z -55 to -45 at
		// road-border depth, and CarDestroyer spans z -52 to -48 at car height, so each overlaps
		// only its own kind.
		Box(At("RoadDestroyer", behind, 0, 0, -50).AddComponent<RoadDestroyer>(), 0, 0, 20, 10, true, -2);
		Box(At("CarDestroyer", behind, 0, 0, -50).AddComponent<CarDestroyer>(), 0, 0, 20, 4);
		spawner.lanes = new TrafficLane[3];
		spawner.spawnPoints = new TrafficSpawnPoint[3];
		// Since i - 1 runs -1, 0 and 1, the spawn points sit at x -3.5, 0 and 3.5, 150 ahead of
		// the Ahead point. All three lane objects sit at the traffic root's origin.
		for (int i = 0; i < 3; i++)
		{
			spawner.lanes[i] = At("Lane" + i, traffic, 0, 0, 0).AddComponent<TrafficLane>();
			spawner.spawnPoints[i] = At("SpawnPoint" + i, ahead, 3.5f * (i - 1), 0, 150).AddComponent<TrafficSpawnPoint>();
			Box(spawner.spawnPoints[i], 0, 0, 2.5f, 6);
		}
	}

	static void Switch(GameObject parent, string eventType, string key, string shows)
	{
		// The object is named event type plus key, as in LayoutDefault.
		ToggleObjects t = Add<ToggleObjects>(eventType + key, parent);
		t.eventType = eventType;
		t.key = key;
		t.trueObjects = new[] { Obj(shows, t.gameObject) };
	}

	static FillMeter Meter(string name, GameObject parent)
	{
		// Each meter gets a fill sprite and a value label as children named after it, such as
		// SpeedFill and SpeedValue.
		FillMeter m = Add<FillMeter>(name, parent);
		m.fill = Add<UISprite>(name + "Fill", m.gameObject);
		m.label = Label(name + "Value", m.gameObject);
		return m;
	}

	static void ScorePanel(GameObject go)
	{
		MnScorePanel s = go.AddComponent<MnScorePanel>();
		// The results panel starts inactive. The Home, Garage and Again buttons sit under a
		// disabled alpha tween inside it, so they answer only once the panel shows.
		GameObject p = s.panel = Obj("Results", go, false);
		s.winColor = s.winOut = Color.green;
		s.loseColor = s.loseOut = Color.red;
		s.playerObject = Obj("PlayerBlock", p);
		s.opponentObject = Obj("OpponentBlock", p);
		s.playerSprite = Add<UI2DSprite>("PlayerAvatar", s.playerObject);
		s.opponentSprite = Add<UI2DSprite>("OpponentAvatar", s.opponentObject);
		s.playerName = Label("PlayerName", s.playerObject);
		s.opponentName = Label("OpponentName", s.opponentObject);
		s.playerStatus = Label("PlayerStatus", s.playerObject);
		s.opponentStatus = Label("OpponentStatus", s.opponentObject);
		s.playerStatusLocalize = s.playerStatus.gameObject.AddComponent<UILocalize>();
		s.opponentStatusLocalize = s.opponentStatus.gameObject.AddComponent<UILocalize>();
		s.roomSprite = Add<UI2DSprite>("RoomSprite", p);
		s.loseWindow = Icon("LoseWindow");
		// windowPlayer and windowOpp are sprites on the blocks themselves, beside the avatar
		// sprites in the blocks' children.
		s.windowPlayer = s.playerObject.AddComponent<UI2DSprite>();
		s.windowOpp = s.opponentObject.AddComponent<UI2DSprite>();
		s.distance = Label("Distance", p);
		s.topSpeed = Label("TopSpeed", p);
		s.nearMiss = Label("NearMiss", p);
		s.score = Label("RaceScore", p);
		s.totalReward = Label("TotalReward", p);
		s.coinsAudio = p.AddComponent<AudioSource>();
		s.playerAlpha = s.playerObject.AddComponent<TweenAlpha>();
		s.oppAlpha = s.opponentObject.AddComponent<TweenAlpha>();
		s.playerAlpha.enabled = s.oppAlpha.enabled = false;
		s.buttonAlpha = Add<TweenAlpha>("Buttons", p);
		s.buttonAlpha.enabled = false;
		Button("Home", s.buttonAlpha.gameObject, s.HomeButton);
		Button("Garage", s.buttonAlpha.gameObject, s.GarageButton);
		Button("Again", s.buttonAlpha.gameObject, s.AgainButton);
		// Links the room selection asset built in Assets, not the garage's copy.
		s.roomSelectionRoot = roomSelection;
	}
}
