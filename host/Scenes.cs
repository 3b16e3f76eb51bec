// The host's stand-in for the Unity project's scenes and prefabs: scene 0 (the selection menu),
// scene 1 (the race, levels 0 and 1) and the assets that the scripts load or reference, with the
// names, tags and Inspector values that the scripts look up. Art and sound are blank placeholders.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds both scenes from code and registers every asset the scripts load by path, wiring each
/// script's Inspector fields to the objects made here.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Menu builds PlayerSkills field names from these, so "Speed" needs fields SpeedBar,
	/// SpeedText, SpeedDollarSign, SpeedUpgradeButton, SpeedFullyUpgraded and CurrentSpeed, spelled
	/// exactly so.
	/// </summary>
	static readonly string[] Stats = { "Speed", "Stamina", "Jump" };

	public static void Register()
	{
		// One clip per SoundState value, NONE included, so GameManager.ChangeState's "Sounds/" +
		// sound path always resolves to a registered clip.
		foreach (GameManager.SoundState sound in System.Enum.GetValues(typeof(GameManager.SoundState)))
		{
			Engine.RegisterAsset("Sounds/" + sound, () => new AudioClip(sound.ToString()));
		}
		Engine.RegisterAsset("Effects/Reward", () => Obj("RewardEffect", null));
		Engine.RegisterAsset("Effects/LevelSuccess", () => Obj("LevelSuccessEffect", null));
		Engine.RegisterAsset("Player/Player", Player);
		// Level 0 has its finish at 100, the block at 15 and hurdles at 40 and 70. Level 1 has its
		// finish at 130, no block (0 fails block > 0) and hurdles at 35, 65 and 95. That gives 2
		// and 3 hurdles, the counts in Constants.Hurdles_per_Level.
		Engine.RegisterAsset("Levels/Level0", () => Level(0, 100, 15, 40, 70));
		Engine.RegisterAsset("Levels/Level1", () => Level(1, 130, 0, 35, 65, 95));
		Engine.RegisterAsset("uGUIMenus/LevelOutOfCoins", () =>
		{
			GameObject menu = Obj("LevelOutOfCoins", null);
			menu.AddComponent<FadeObject>();
			Img(menu, "Background");
			Txt(menu, "Message", "Not enough coins");
			return menu;
		});
		Engine.RegisterAsset("uGUIMenus/AdNotAvailable", () =>
		{
			// Tagged with its own name, so it can be found by tag once created.
			GameObject menu = Obj("AdNotAvailable", null, default, "AdNotAvailable");
			Txt(menu, "Message", "Ad not available");
			return menu;
		});
		// Keys are build indices: MenuManager.SwitchNextMenu loads 1 through
		// Application.LoadLevel(1).
		Engine.RegisterScene(0, Menu);
		Engine.RegisterScene(1, Race);
	}

	/// <summary>
	/// MainMenu starts inactive and SelectionMenu active. MenuManager.ShownMenu therefore returns
	/// 1, the last index, so SwitchNextMenu loads the race and SwitchPreviousMenu brings MainMenu
	/// back.
	/// </summary>
	static void Menu()
	{
		Obj("Main Camera", null, V(40, 3, -8), "MainCamera").AddComponent<Camera>();
		Referrer();
		// These managers sit in the scene, so SingeltonBase.Instance finds them instead of
		// creating bare ones. AdsManager calls DontDestroyOnLoad on itself and carries over into
		// the race.
		Obj("GameManager", null).AddComponent<GameManager>();
		Obj("AdsManager", null).AddComponent<AdsManager>();
		Obj("AdsListener", null).AddComponent<UnityAdsEventListener>();
		GameObject mainMenu = Obj("MainMenu", null, default, null, false);
		Img(mainMenu, "Background");
		GameObject menu = Obj("SelectionMenu", null);
		Obj("MenuManager", null).AddComponent<MenuManager>().Menus = new[] { mainMenu, menu };

		menu.AddComponent<SelectionMenuButtonHandler>();
		PlayerChoiceHandler choice = menu.AddComponent<PlayerChoiceHandler>();
		PlayerSkills skills = menu.AddComponent<PlayerSkills>();
		PlayerBuyController buy = menu.AddComponent<PlayerBuyController>();
		menu.AddComponent<BuyPopUpController>();
		// These buttons are kept only by name, so the host's send command can reach them through
		// GameObject.Find.
		foreach (string button in new[] { "btn_Back", "btn_Play", "btn_Restore", "btn_FreeCoins", "btn_UnlockAll" })
		{
			Btn(menu, button);
		}
		choice.nextArrow = Btn(menu, "NextArrow").gameObject;
		choice.preArrow = Btn(menu, "PreArrow").gameObject;
		choice.PlayerNameImage = Img(menu, "PlayerName");
		choice.PlayerNamesTexture = Enumerable.Range(0, 5).Select(i => new Sprite("HorseName" + i)).ToArray();
		// Five names, one per horse, matching playerUnlockArray's length. Only HorseName0 starts
		// active.
		choice.DogName = Enumerable.Range(0, 5).Select(i => Obj("HorseName" + i, menu, default, null, i == 0)).ToArray();
		// The description is reached through the DogDescription tag, not a field.
		Txt(menu, "Description").gameObject.tag = "DogDescription";
		buy.totalCoins = Txt(menu, "TotalCoins");
		buy.BuyPanel = Obj("BuyPanel", menu);
		Txt(buy.BuyPanel, "Locked", "Locked");
		buy.UpgradePanel = Obj("UpgradePanel", menu);
		foreach (string stat in Stats)
		{
			// Stat bars start at fill 0, unlike Img's default of 1.
			Set(skills, stat + "Bar", Img(menu, stat + "Bar", 0));
			Set(skills, stat + "Text", Txt(buy.UpgradePanel, stat + "Price"));
			Set(skills, stat + "DollarSign", Img(buy.UpgradePanel, stat + "Coin"));
			Set(skills, stat + "UpgradeButton", Btn(buy.UpgradePanel, stat + "Upgrade"));
			Set(skills, stat + "FullyUpgraded", Txt(buy.UpgradePanel, stat + "Upgraded"));
			Set(skills, "Current" + stat, Txt(buy.UpgradePanel, "Current" + stat));
		}

		// Horse i stands before view point 4 - i, as PlayerChoiceHandler maps them.
		GameObject horses = Obj("MenuPlayers", null);
		GameObject views = Obj("HorseViewPoints", null);
		for (int i = 0; i < 5; i++)
		{
			// Horse i sits at x (4 - i) * 10 and ViewPoint i at x i * 10. Horse 1 is at x 30, in
			// front of ViewPoint 3 at x 30, which matches Constants.HorseIndex = 4 - playerID.
			Obj("Horse" + i, horses, V((4 - i) * 10, 0, 0)).AddComponent<Animator>();
			Obj("ViewPoint" + i, views, V(i * 10, 3, -8));
		}
		GameObject doors = Obj("SelectionMenuDoors", null);
		// SelectionMenuDoorsController.slide reads the Animator with GetComponent, so both
		// components share this object.
		doors.AddComponent<SelectionMenuDoorsController>();
		doors.AddComponent<Animator>();
	}

	static void Race()
	{
		GameObject camera = Obj("Main Camera", null, default, "MainCamera");
		camera.AddComponent<Camera>();
		camera.AddComponent<SmoothFollow>();
		camera.AddComponent<MotionBlur>();
		Referrer();

		// PlayerController and JumpOnSwipe look up EventHandler through the Hud tag in their
		// Awake.
		GameObject hud = Obj("Hud", null, default, "Hud");
		EventHandler events = hud.AddComponent<EventHandler>();
		// Program.Send refuses touches on any object beneath a CanvasGroup whose blocksRaycasts is
		// false, so this group gates every HUD button.
		CanvasGroup hudGroup = hud.AddComponent<CanvasGroup>();
		// Stats starts at local x -300. MovementEffect slides it to its default target of zero at
		// 400 units a second once bToa is set, which takes 0.75 s.
		GameObject stats = Obj("Stats", Obj("TopLeft", hud), V(-300, 0, 0));
		stats.AddComponent<MovementEffect>();
		events.staminaBar = Img(stats, "StaminaBar");
		events.speedBar = Img(stats, "SpeedBar");
		Text speed = Txt(hud, "CurrentSpeed");
		Txt(hud, "ExcellentJumpsResult");
		Image perfectJump = Img(hud, "PerfectJump");
		perfectJump.gameObject.AddComponent<Animator>();
		Image wrongWay = Img(hud, "WrongWay");
		events.PushButton = Img(hud, "PushButton");
		events.EasyButton = Img(hud, "EasyButton");
		foreach (string button in new[] { "JumpButton", "PauseButton", "CameraButton" })
		{
			Btn(hud, button);
		}
		events.SpeedUpPopUp = Img(hud, "SpeedUpPopUp").gameObject;
		events.SpeedDown = Img(hud, "SpeedDown").gameObject;
		events.StaminaSpeed = Img(hud, "StaminaSpeed").gameObject;
		foreach (GameObject popUp in new[] { events.SpeedUpPopUp, events.SpeedDown, events.StaminaSpeed })
		{
			popUp.SetActive(false);
		}
		GameObject map = Obj("Map", hud);
		Scrollbar playerBar = Obj("PlayerBar", map).AddComponent<Scrollbar>();

		GameObject loading = Obj("Loading", null);
		Img(loading, "LoadingBackground");
		Txt(loading, "LoadingText", "Loading");
		loading.AddComponent<Loading>().AdsImage = Img(loading, "AdsImage");
		events.LoadingImage = loading;
		// The black image, the skip button and the countdown sit at the scene root, outside the
		// Hud's CanvasGroup.
		Image black = Img(null, "BlackImage");
		Button skip = Btn(null, "Skip");
		Text countDown = Txt(null, "CountDown");
		countDown.gameObject.AddComponent<Animator>();

		// Unity's tag lookups skip inactive objects, so this panel must be activated before
		// anything finds it by tag.
		GameObject complete = Obj("LevelComplete", null, default, "LevelComplete", false);
		Txt(complete, "Title", "Level complete");
		LevelCompleteListener stars = complete.AddComponent<LevelCompleteListener>();
		stars.RightStar = Img(complete, "RightStar");
		stars.MiddleStar = Img(complete, "MiddleStar");
		stars.LeftStar = Img(complete, "LeftStar");
		// The panel starts inactive, so LevelCompleteListener.Awake, which hides the stars, runs
		// only when GameOverManager activates the panel, before ShowStars.
		foreach (Image star in new[] { stars.RightStar, stars.MiddleStar, stars.LeftStar })
		{
			star.gameObject.AddComponent<Animator>();
		}
		GameObject failed = Obj("LevelFailed", null, default, null, false);
		Txt(failed, "Title", "Level failed");

		// Per level, in child order: start, stable, preview flight and path.
		GameObject starts = Obj("PlayerPositions", null);
		GameObject stables = Obj("StablePositions", null);
		GameObject previews = Obj("PreviewPoints", null);
		GameObject paths = Obj("Paths", null);
		// Start0 is at z 0 and Start1 at z 2, with each stable 3 units behind its start. Map
		// points lie at quarters of the length: for level 0 that is 0, 25, 50, 75 and 100, the
		// last on the finish line. The lengths here must match the finish values given to Level.
		for (int level = 0; level < 2; level++)
		{
			float length = level == 0 ? 100 : 130;
			Obj("Start" + level, starts, V(0, 0, level * 2));
			Obj("Stable" + level, stables, V(0, 0, level * 2 - 3));
			GameObject flight = Obj("Level" + level, previews);
			// The preview flight runs from 10 units past the finish, through the course's middle,
			// to 8 units behind the start.
			Obj("Point0", flight, V(0, 12, length + 10)).transform.localRotation = Quaternion.Euler(25, 180, 0);
			Obj("Point1", flight, V(8, 8, length / 2)).transform.localRotation = Quaternion.Euler(20, 200, 0);
			Obj("Point2", flight, V(0, 4, -8)).transform.localRotation = Quaternion.Euler(15, 0, 0);
			GameObject path = Obj("Path" + level, paths);
			for (int i = 0; i <= 4; i++)
			{
				Obj("MapPoint" + i, path, V(0, 0, length * i / 4));
			}
		}
		GameObject stable = Obj("Stable", null);
		StableDoors left = Obj("DoorLeft", stable, V(-1, 0, 2)).AddComponent<StableDoors>();
		StableDoors right = Obj("DoorRight", stable, V(1, 0, 2)).AddComponent<StableDoors>();
		// The right door keeps the default 90, so StableDoors.Update swings the two doors in
		// opposite directions.
		left.openAngle = -90;

		// Two rivals beside the player's lane, their paths running past every level's finish.
		Scrollbar[] aiBars = new Scrollbar[2];
		Image[] aiDots = new Image[2];
		for (int i = 0; i < 2; i++)
		{
			float x = i == 0 ? -3 : 3;
			GameObject path = Obj("AIPath" + (i + 1), null);
			Obj("Point0", path, V(x, 0, 0));
			// The path ends at z 200, past both finishes (100 and 130).
			Obj("Point1", path, V(x, 0, 200));
			GameObject horse = Obj("AIHorse" + (i + 1), null, V(x, 0, -5), "AIHorses");
			AIHorse ai = horse.AddComponent<AIHorse>();
			ai.HorsePath = new[] { path.transform.GetChild(0), path.transform.GetChild(1) };
			// The speeds are 9 and 8.5. Starting at z -5, the first rival needs about 105 / 9 ≈
			// 11.7 s to reach level 0's finish.
			ai.speed = 9 - i * 0.5f;
			horse.AddComponent<Animator>();
			Box(horse, V(0, 0.58f, 0), V(1, 1, 2), false);
			// The rivals' map bars and dots start hidden.
			aiBars[i] = Obj("AIBar" + (i + 1), map, default, null, false).AddComponent<Scrollbar>();
			aiDots[i] = Img(map, "AIDot" + (i + 1));
			aiDots[i].enabled = false;
		}

		// AIHorse.Start reaches Refrences through this tag.
		GameObject manager = Obj("Manager", null, default, "Manager");
		// Entries are in level order: Level0 first, then Level1.
		manager.AddComponent<LevelsDevelopment>().AllLevelsData = new[] { Asset("Levels/Level0"), Asset("Levels/Level1") };
		Refrences refs = manager.AddComponent<Refrences>();
		LevelsPreview preview = manager.AddComponent<LevelsPreview>();
		GameOverManager gameOver = manager.AddComponent<GameOverManager>();
		manager.AddComponent<FadeInOut>();
		manager.AddComponent<StarsPerLevel>();
		refs.WrongWayImage = wrongWay;
		refs.PerfectJumpImage = perfectJump;
		refs.MapPointsMainParent = paths.transform;
		refs.PlayerDistancebar = playerBar;
		refs.AIHorsesbar = aiBars;
		refs.LevelSucessfullEffect = Asset("Effects/LevelSuccess");
		refs.PlayerPositionPerLevelParent = starts.transform;
		refs.HudCanvas = hudGroup;
		refs.CurrentSpeed = speed;
		preview.PreviewPointsMainParent = previews.transform;
		preview.BlackImage = black;
		preview.ButtonSkip = skip;
		preview.CountDownText = countDown;
		// One camera speed per level.
		preview.cameraMovementSpeed = new float[] { 40, 40 };
		preview.stableDoors = new[] { left, right };
		preview.AIPlayerDots = aiDots;
		preview.Stable = stable.transform;
		preview.StablePositionsPerLevelParent = stables.transform;
		gameOver.LevelCompletePanel = complete;
		gameOver.LevelFailPanel = failed;
	}

	/// <summary>
	/// Built in both scenes, each time with its own FadeInOut and the Effects/Reward prefab.
	/// </summary>
	static void Referrer()
	{
		GameObject referrer = Obj("Referrer", null, default, "Referrer");
		referrer.AddComponent<FadeInOut>();
		referrer.AddComponent<ReferenceScript>().Effect = Asset("Effects/Reward");
	}

	/// <summary>
	/// PlayerController.Awake fetches PlayerAnimation, the Rigidbody and the BoxCollider with
	/// GetComponent, so all of them must be on this one object.
	/// </summary>
	static GameObject Player()
	{
		GameObject player = Obj("Player", null, default, "Player");
		player.AddComponent<PlayerController>();
		player.AddComponent<PlayerAnimation>();
		player.AddComponent<Animator>();
		player.AddComponent<Rigidbody>();
		Box(player, V(0, 0.58f, 0), V(1, 1, 2), false);
		player.AddComponent<JumpOnSwipe>();
		player.AddComponent<HurdleHit>();
		Obj("EmptyBody", player, V(0, 1.5f, 0)).transform.localRotation = Quaternion.Euler(14.58727f, 0, 0);
		return player;
	}

	// A level's data: hurdles at the given distances (each with its clean-jump trigger), the
	// finish line, and on level 0 the tutorial's wooden block.
	static GameObject Level(int level, float finish, float block, params float[] hurdles)
	{
		GameObject data = Obj("LevelData" + level, null);
		// The finish is a trigger 30 wide and 5 high, so passing through it raises trigger events,
		// not a collision.
		GameObject line = Obj("FinishLine", data, V(0, 0, finish));
		line.AddComponent<FinsihLine>();
		Box(line, V(0, 2.5f, 0), V(30, 5, 1), true);
		for (int i = 0; i < hurdles.Length; i++)
		{
			// The Hurdle tag is what HurdleHit counts on collision. The bar is solid and 0.2 deep.
			GameObject hurdle = Obj("Hurdle" + i, data, V(0, 0, hurdles[i]), "Hurdle");
			Box(hurdle, V(0, 0.5f, 0), V(4, 1, 0.2f), false);
			GameObject trigger = Obj("PerfectJump", hurdle);
			trigger.AddComponent<PerfectJump>();
			// The clean-jump trigger spans y 0 to 3 over a depth of 3, enclosing the bar.
			Box(trigger, V(0, 1.5f, 0), V(4, 3, 3), true);
		}
		if (block > 0)
		{
			GameObject wood = Obj("WoodenBlock", data, V(0, 0, block));
			wood.AddComponent<DashBoard>();
			wood.AddComponent<Rigidbody>().isKinematic = true;
			Box(wood, V(0, 0.5f, 0), V(1, 1, 1), false);
		}
		return data;
	}

	static Vector3 V(float x, float y, float z)
	{
		return new Vector3(x, y, z);
	}

	static GameObject Asset(string path)
	{
		return (GameObject)Resources.Load(path);
	}

	/// <summary>
	/// A null parent puts the object at the scene root. An object created with active false has its
	/// components' Awake held back until it is first activated.
	/// </summary>
	static GameObject Obj(string name, GameObject parent, Vector3 position = default, string tag = null, bool active = true)
	{
		GameObject go = new GameObject(name);
		// The parent is set before localPosition, so position is relative to it. Stats' -300, for
		// example, is relative to TopLeft.
		go.transform.SetParent(parent == null ? null : parent.transform);
		go.transform.localPosition = position;
		if (tag != null)
			go.tag = tag;
		go.SetActive(active);
		return go;
	}

	static Image Img(GameObject parent, string name, float fill = 1)
	{
		Image image = Obj(name, parent).AddComponent<Image>();
		image.fillAmount = fill;
		return image;
	}

	static Text Txt(GameObject parent, string name, string text = "")
	{
		Text label = Obj(name, parent).AddComponent<Text>();
		label.text = text;
		return label;
	}

	static Button Btn(GameObject parent, string name)
	{
		// The Image and the Button share one object, so every button also has a fill image.
		Button button = Img(parent, name).gameObject.AddComponent<Button>();
		return button;
	}

	static void Box(GameObject go, Vector3 center, Vector3 size, bool trigger)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.center = center;
		box.size = size;
		box.isTrigger = trigger;
	}

	// Sets an Inspector field by its name.
	static void Set(object component, string field, object value)
	{
		// GetField finds public fields only. For an unknown name it returns null, and SetValue
		// then throws.
		component.GetType().GetField(field).SetValue(component, value);
	}
}
