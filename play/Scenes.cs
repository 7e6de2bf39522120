// The build's scene list, as the editor's scenes would hold it: only the objects, tags and Inspector
// values that the scripts look up or read, on a 800x480 screen.
using UnityEngine;

public static class Scenes
{
	static bool registered;

	public static void Register()
	{
		// Without this guard a second call would append every scene again, since AddScene adds to
		// a list.
		if (registered)
			return;
		registered = true;
		// Registration order gives the build indices: MainMenu 0, SniperMap1 1, Upgrade 2,
		// SniperLevel1 to 3 take 3 to 5 and Loading 6; UpgradeWeapon treats index 0 as the main
		// menu.
		Engine.AddScene("MainMenu", MainMenu);
		Engine.AddScene("SniperMap1", Level);
		Engine.AddScene("Upgrade", Upgrade);
		Engine.AddScene("SniperLevel1", Level);
		Engine.AddScene("SniperLevel2", Level);
		Engine.AddScene("SniperLevel3", Level);
		Engine.AddScene("Loading", () => Add<MyMenus>("Menus"));
	}

	/// <summary>
	/// The GameObject enters the scene in its constructor, so the component only needs attaching.
	/// </summary>
	static T Add<T>(string name) where T : Component, new()
	{
		return new GameObject(name).AddComponent<T>();
	}

	static void MainMenu()
	{
		// UpgradeWeapon finds this object by the exact name MenuSysem, so the name must stay as
		// written.
		MenuSystem menu = Add<MenuSystem>("MenuSysem");
		menu.gameObject.AddComponent<AudioSource>();
		menu.LoadingText = new GameObject("LoadingText");
		menu.Progressbar = new GameObject("Progressbar");
		menu.hover_back = new GameObject("hover_back");
		menu.levelselecter = new GameObject("levelselecter");
		menu.levelselecter.AddComponent<MenuAction>();
		Add<ChartboostMenu>("Chartboost");
		InApp();
		// The AudioSource is needed because UpgradeWeapon plays its button sound through audio.
		Add<UpgradeWeapon>("UpgradeSystem").gameObject.AddComponent<AudioSource>();
		new GameObject("HelpScreen").AddComponent<Renderer>();
	}

	static void Upgrade()
	{
		Add<UpgradeWeapon>("UpgradeSystem").gameObject.AddComponent<AudioSource>();
		InApp();
	}

	static void InApp()
	{
		InAppManager store = Add<InAppManager>("InAppManager");
		store.gameObject.AddComponent<AudioSource>();
		store.inAppTexture = new GameObject("inAppTexture");
	}

	static void Level()
	{
		Camera cam = Add<Camera>("Main Camera");
		// Tagged so that Camera.main finds it; it looks along +z from (0, 2, -10).
		cam.gameObject.tag = "MainCamera";
		cam.gameObject.AddComponent<BlurEffect>();
		cam.transform.position = new Vector3(0, 2, -10);
		GameObject player = new GameObject("Player") { tag = "Player" };
		new GameObject("M24_Gun");
		new GameObject("DifficultyManager");
		Add<ScoreUpdate>("Score");
		PauseMenu pause = Add<PauseMenu>("InGameMenu");
		pause.gameObject.AddComponent<AudioSource>();
		pause.BlurCam = new[] { cam };
		pause.Textures = new GameObject("Textures");
		pause.Indicator = new GameObject("Indicator");
		pause.Indicator.AddComponent<Indicator>();
		pause.Indicator.AddComponent<OnScreen_Indicator>();
		pause.hover_back = new GameObject("hover_back");
		Add<Instructer>("Instructions").gameObject.AddComponent<AudioSource>();
		new GameObject("Reload").AddComponent<GUITexture>();
		JoyStick stick = Add<JoyStick>("ThumbAreaLeft");
		stick.Player = player.transform;
		stick.Rotatespeed = 25;
		// The thumb area is the left half of the 800x480 screen: 0 to 400 across, full height.
		stick.gameObject.AddComponent<GUITexture>().pixelInset = new Rect(0, 0, 400, 480);
		// Following the comment below, Barrier1 gets its health bar at 0.15 × 800 = 120 px across
		// and its button at 800/4 = 200; Barrier2 gets 480 and 500.
		GUIHealth icon = Barrier("Barrier1", new Vector3(-3, 0, 10), 4, 0.15f, new Rect(420, 200, 60, 60), 10, -20).gameObject.AddComponent<GUIHealth>();
		icon.aTexture = new Texture { name = "BarrierIcon" };
		Barrier("Barrier2", new Vector3(3, 0, 10), 1.6f, 0.6f, new Rect(620, 200, 60, 60), 10, 20);
		Add<ChangeTexture>("Board").gameObject.AddComponent<Renderer>();
		Add<SaveTesting2>("SaveTesting");
	}

	// Its health bar at (x, 0.9) of the screen, its button at width/X, sliding up to 0.2 of the height.
	static BarrierHealth Barrier(string name, Vector3 position, float X, float x, Rect locater, float delx, float dely)
	{
		BarrierHealth barrier = Add<BarrierHealth>(name);
		barrier.gameObject.tag = "Barrier";
		barrier.transform.position = position;
		barrier.X = X;
		barrier.Y = 0.2f;
		barrier.x = x;
		barrier.y = 0.9f;
		barrier.magnitude = 1;
		// Only the component's name changes to BARRIER1; the GameObject keeps Barrier1, so finding
		// it by name still uses the mixed case.
		barrier.name = name.ToUpper();
		barrier.delx = delx;
		barrier.dely = dely;
		barrier.Locater = barrier.gameObject.AddComponent<GUITexture>();
		barrier.Locater.pixelInset = locater;
		barrier.PlayerLocation = new GameObject(name + "Location").transform;
		// The standing spot sits at the barrier's x, height 1 and 2 units nearer the camera:
		// Barrier1 gets (-3, 1, 8).
		barrier.PlayerLocation.position = new Vector3(position.x, 1, position.z - 2);
		return barrier;
	}
}
