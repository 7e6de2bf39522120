// Each test loads a scene of play/ and drives it through the engine stand-in's loop, as a player would.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Tests share static engine, PlayerPrefs and console state, which is why the assembly turns off
/// parallel test runs; each test boots its own scene rather than relying on one left by another
/// test.
/// </summary>
public class GameTests
{
	/// <summary>
	/// xUnit builds a new instance for every test, so this runs before each one: stored prefs are
	/// wiped, so prefs-backed values start from their defaults, and scenes are registered before
	/// any Boot call.
	/// </summary>
	public GameTests()
	{
		PlayerPrefs.DeleteAll();
		Scenes.Register();
	}

	/// <summary>
	/// Advances exactly n frames; zero or a negative n advances none.
	/// </summary>
	static void Frames(int n)
	{
		for (int i = 0; i < n; i++)
			Engine.Frame();
	}

	/// <summary>
	/// Fails the test, naming the text, when ClickControl reports no matching control; k is passed
	/// through unchanged, and one frame follows so callers read the state after the click.
	/// </summary>
	static void Click(string text, int k = 1)
	{
		Assert.True(Engine.ClickControl(text, k), text + " was not drawn");
		Engine.Frame();
	}

	/// <summary>
	/// Compares the whole label, newlines included, so a partial or differently spaced label does
	/// not count as shown.
	/// </summary>
	static bool Shows(string text) => Engine.Drawn.Any(c => c.Text == text);

	static T Get<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();

	/// <summary>
	/// Redirects Console output into a buffer while act runs; the finally restores the previous
	/// writer even if act throws, so later tests do not write into a discarded buffer.
	/// </summary>
	static string Log(Action act)
	{
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try
		{
			act();
		}
		finally
		{
			Console.SetOut(console);
		}
		return log.ToString();
	}

	[Fact]
	public void OptionsSetSoundVolumeAndQuality()
	{
		// With prefs cleared by the constructor these are the boot defaults: full volume, no
		// pause, quality level 3.
		Engine.Boot("MainMenu");
		Assert.Equal(1f, AudioListener.volume);
		Assert.False(AudioListener.pause);
		Assert.Equal(3, QualitySettings.GetQualityLevel());
		Click("OPTION");
		// Single fails if the options screen draws no slider or more than one.
		DrawnControl slider = Engine.Drawn.Single(c => c.Kind == "Slider");
		Assert.Equal(50f, slider.Value);
		Click("SOUND : ON");
		Frames(1);
		Assert.Equal("OFF", PlayerPrefs.GetString("SOUND"));
		Assert.True(AudioListener.pause);
		Click("SOUND : OFF");
		Frames(1);
		Assert.False(AudioListener.pause);
		// Clicking the slider's centre stores 25 and gives volume 0.5; with the later 10 giving
		// 0.2, the checks expect volume to equal the stored value divided by 50.
		Engine.Click(slider.Rect.center.x, slider.Rect.center.y);
		Frames(2);
		Assert.Equal(25f, PlayerPrefs.GetFloat("slider"));
		Assert.Equal(0.5f, AudioListener.volume);
		Click("CHANGE QUALITY");
		// Each button stores -1, 0 or 1 and sets level 1, 3 or 5; MEDIUM's 0 matches the default
		// level 3.
		foreach (var (button, stored, level) in new[] { ("LOW", -1, 1), ("MEDIUM", 0, 3), ("HIGH", 1, 5) })
		{
			Click(button);
			Assert.Equal(stored, PlayerPrefs.GetInt("Quality"));
			Assert.Equal(level, QualitySettings.GetQualityLevel());
		}
		// The first DONE leaves the quality screen and the second leaves the options screen, after
		// which the main menu shows PLAY again.
		Click("DONE");
		Click("DONE");
		Frames(1);
		Assert.True(Shows("PLAY"));

		// Set before booting so the menu reads it at start.
		PlayerPrefs.SetFloat("slider", 10);
		Engine.Boot("MainMenu");
		Assert.Equal(0.2f, AudioListener.volume);
	}

	[Fact]
	public void HelpShowsTheHelpScreenUntilOk()
	{
		Engine.Boot("MainMenu");
		Click("HELP");
		Frames(1);
		Assert.True(GameObject.Find("HelpScreen").renderer.enabled);
		Assert.False(Shows("PLAY"));
		Click("OK");
		Assert.False(GameObject.Find("HelpScreen").renderer.enabled);
	}

	[Fact]
	public void PlayShowsTheLevelSelecterAndLoadLevelLoadsSniperMap1()
	{
		Engine.Boot("MainMenu");
		Click("PLAY");
		Frames(1);
		Assert.True(Shows("SELECT LEVEL") && Shows("BACK"));
		Assert.NotNull(GameObject.Find("levelselecter"));
		Click("BACK");
		Frames(1);
		Assert.True(Shows("PLAY"));
		Assert.Null(GameObject.Find("levelselecter"));
		Click("PLAY");
		MenuSystem menu = Get<MenuSystem>("MenuSysem");
		// Calls LoadLevel directly by message instead of through a drawn button.
		GameObject.Find("MenuSysem").SendMessage("LoadLevel");
		int first = menu.levelProgress, last = first;
		// Runs at most 10 frames until level 0 is left; last keeps levelProgress from the frame
		// before the load, so the check proves progress rose while loading.
		for (int i = 0; i < 10 && Application.loadedLevel == 0; i++)
		{
			last = menu.levelProgress;
			Engine.Frame();
		}
		Assert.Equal(1, Application.loadedLevel);
		Assert.True(last > first, "levelProgress did not rise");
	}

	[Fact]
	public void EscapeQuitsFromTheMainMenu()
	{
		Engine.Boot("MainMenu");
		Engine.HoldKey(KeyCode.Escape);
		Engine.Frame();
		Assert.True(Engine.QuitCalled);
	}

	[Fact]
	public void WeaponShopSellsSnipersForCoinsThatOnlyAPaidPurchaseAdds()
	{
		Engine.Boot("MainMenu");
		Click("BUY SNIPERS");
		Frames(1);
		UpgradeWeapon shop = Get<UpgradeWeapon>("UpgradeSystem");
		Assert.True(shop.Initiate);
		Assert.True(Shows("COINS STORE"));
		Click("BUY");
		Frames(1);
		Assert.True(Shows("NOT ENOUGH COINS\nBUY MORE COINS"));
		Click("YES");
		Frames(1);
		Assert.True(Shows("GET 5000 COINS"));
		// Pressing BUY in the coins store only logs that the product was not paid for and adds
		// nothing; only the purchase-succeeded event with the product id adds the 5000 coins.
		Assert.Contains("5000coins was not paid for", Log(() => Click("BUY")));
		Assert.Equal(0, shop.TotalCoins);
		GoogleIABManager.RaisePurchaseSucceeded(new GooglePurchase { productId = "5000coins" });
		Assert.Equal(5000, shop.TotalCoins);
		Assert.Equal(5000, PlayerPrefs.GetInt("Coins"));
		Frames(1);
		Assert.True(Shows("PURCHASE SUCCESSFUL !!!\n\nNOW YOU HAVE ENOUGH\nCOINS TO BUY GUN"));
		Click("OK");
		Click("BACK");
		Frames(1);
		Click("BUY");
		Frames(1);
		// Buying the first sniper takes the balance from 5000 to 0 and marks its name in prefs
		// with 1.
		Assert.Equal(0, PlayerPrefs.GetInt("Coins"));
		Assert.Equal(1, PlayerPrefs.GetInt(shop.Snipers[0]));
		Assert.True(Shows("OWNED"));
		Click("BACK");
		Frames(1);
		Assert.True(Shows("PLAY"));
		Assert.False(shop.Initiate);

		// Rebooting keeps prefs because the constructor does not run again, so the sniper is still
		// shown as owned.
		Engine.Boot("Upgrade");
		Assert.True(Shows("OWNED"));
		Click("BACK");
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void InstructionsFreezeTimeUntilOk()
	{
		Engine.Boot("SniperMap1");
		// Time stays frozen and the pause button hidden for as long as the instructions are up.
		Frames(3);
		Assert.Equal(0f, Time.timeScale);
		Assert.False(Shows("||"));
		Click("OK");
		Frames(1);
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Shows("||") && Shows("POINTS :0") && Shows("ZOMBIE KILLED :0"));
		Assert.All(GameObject.FindGameObjectsWithTag("Barrier"), b => Assert.True(b.GetComponent<BarrierHealth>().Initiate));
	}

	[Fact]
	public void PauseMenuFreezesTimeUntilResumeAndLeavesOrRestarts()
	{
		Engine.Boot("SniperMap1");
		// Escape while the instructions are shown must not set the pause flag.
		Engine.HoldKey(KeyCode.Escape);
		Engine.Frame();
		Assert.False(Get<PauseMenu>("InGameMenu").pauseClicked);
		Click("OK");
		Frames(1);
		Click("||");
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Get<BlurEffect>("Main Camera").enabled);
		// The position of RESUME is only read after 10 frames.
		Frames(10);
		Assert.InRange(Engine.Drawn.First(c => c.Text == "RESUME").Rect.x, 550, 570);
		foreach (var (button, stored) in new[] { ("LOW", -1), ("MEDIUM", 0), ("HIGH", 1) })
		{
			Click(button);
			Assert.Equal(stored, PlayerPrefs.GetInt("Quality"));
		}
		// RESUME does not restore time at once; only after the further 20 frames is time back to 1
		// and the blur off.
		Click("RESUME");
		Assert.Equal(0f, Time.timeScale);
		Frames(20);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Get<BlurEffect>("Main Camera").enabled);

		Engine.HoldKey(KeyCode.Escape);
		Engine.Frame();
		Assert.Equal(0f, Time.timeScale);
		Frames(10);
		// Kept to prove that RESTART reloads the scene with a new menu object.
		GameObject menu = GameObject.Find("InGameMenu");
		Click("RESTART");
		Frames(20);
		Assert.Equal(1, Application.loadedLevel);
		Assert.NotSame(menu, GameObject.Find("InGameMenu"));
		Click("OK");
		Frames(1);
		Click("||");
		Frames(10);
		Click("MAIN MENU");
		Frames(20);
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void BarrierHealthStaysInRangeAndItsLossEndsTheMission()
	{
		// Each mission-failed button is paired with the level index it must load; every pass boots
		// a fresh scene.
		foreach (var (button, level) in new[] { ("RETRY", 1), ("UPGRADE WEAPON", 2), ("BACK TO MENU", 0) })
		{
			Engine.Boot("SniperMap1");
			Click("OK");
			Frames(1);
			Click("||");
			Frames(10);
			Click("RESUME");
			Frames(20);
			GameObject barrier = GameObject.Find("Barrier2");
			BarrierHealth health = barrier.GetComponent<BarrierHealth>();
			// Adding 50 leaves health at 100 and removing 500 leaves it at 0, so health is held
			// between those bounds.
			barrier.SendMessage("AdjustCurrHealth", 50);
			Assert.Equal(100, health.CurrHealth);
			ScoreUpdate score = Get<ScoreUpdate>("Score");
			score.ScoreCount = 120;
			score.ZombieKilled = 7;
			// Complete is set for one frame to check the interstitial call, then cleared so the
			// barrier loss path decides the outcome.
			score.Complete = true;
			Assert.Contains("showInterstitial", Log(() => Engine.Frame()));
			score.Complete = false;
			barrier.SendMessage("AdjustCurrHealth", -500);
			Assert.Equal(0, health.CurrHealth);
			Frames(2);
			Assert.True(Shows("MISSION FAILED") && Shows("POINTS :120") && Shows("ZOMBIE KILLED :7"));
			Assert.Equal(0f, Time.timeScale);
			Vector2 lost = health.Locater.pixelInset.center, other = Get<BarrierHealth>("Barrier1").Locater.pixelInset.center;
			// Touching the lost barrier's locater together with another barrier's after the
			// failure must log no MissingReferenceException and leave the player at x 0.
			Engine.Touches(new Touch { position = lost, phase = TouchPhase.Began }, new Touch { fingerId = 1, position = other, phase = TouchPhase.Began });
			Assert.DoesNotContain("MissingReferenceException", Log(() => Engine.Frame()));
			Assert.Equal(0f, GameObject.Find("Player").transform.position.x);
			Click(button);
			Frames(5);
			Assert.Equal(level, Application.loadedLevel);
			Assert.NotSame(barrier, GameObject.Find("Barrier2"));
		}
	}

	[Fact]
	public void TouchesTurnThePlayerAndMoveItToABarrier()
	{
		Engine.Boot("SniperMap1");
		Transform player = GameObject.Find("Player").transform;
		BarrierHealth barrier = Get<BarrierHealth>("Barrier1");
		Vector2 locater = barrier.Locater.pixelInset.center;
		// Before OK a touch on the locater does not move the player.
		Engine.TouchAt(locater, TouchPhase.Began, new Vector2(0, 0));
		Engine.Frame();
		Assert.Equal(0f, player.position.x);
		Click("OK");
		JoyStick stick = Get<JoyStick>("ThumbAreaLeft");
		// A moved touch with delta (10, 300) gives yaw 10 × Rotatespeed × FrameTime and pitch -80.
		Engine.TouchAt(new Vector2(100, 100), TouchPhase.Moved, new Vector2(10, 300));
		Engine.Frame();
		Assert.Equal(-80f, player.eulerAngles.x);
		Assert.Equal(10 * stick.Rotatespeed * Engine.FrameTime, player.eulerAngles.y, 3);
		// Finger 1 starts on the stick while finger 0 is at x 600; moving only finger 1 by 10 more
		// brings yaw to 20 × Rotatespeed × FrameTime, so the stick follows its own finger.
		Engine.Touches(new Touch { position = new Vector2(600, 100), phase = TouchPhase.Began }, new Touch { fingerId = 1, position = new Vector2(100, 100), phase = TouchPhase.Began });
		Engine.Frame();
		Engine.Touches(new Touch { fingerId = 1, position = new Vector2(100, 100), phase = TouchPhase.Moved, deltaPosition = new Vector2(10, 0) });
		Engine.Frame();
		Assert.Equal(20 * stick.Rotatespeed * Engine.FrameTime, player.eulerAngles.y, 3);
		// After OK the same touch places the player at the barrier's PlayerLocation with angles
		// delx and dely.
		Engine.TouchAt(locater, TouchPhase.Began, new Vector2(0, 0));
		Engine.Frame();
		Assert.Equal(barrier.PlayerLocation.position, player.position);
		Assert.Equal(new Vector3(barrier.delx, barrier.dely, 0), player.eulerAngles);
	}

	[Fact]
	public void LevelSelecterMessagesLoadTheirLevels()
	{
		foreach (var (message, level) in new[] { ("OnEasy", 3), ("OnMedium", 4), ("OnHard", 5) })
		{
			Engine.Boot("MainMenu");
			Click("PLAY");
			Frames(1);
			GameObject.Find("levelselecter").SendMessage(message);
			Engine.Frame();
			Assert.Equal(level, Application.loadedLevel);
		}
	}

	[Fact]
	public void LoadingScreenFillsToHundredPercent()
	{
		Engine.Boot("Loading");
		Click("Play");
		Frames(1);
		Assert.True(Shows("Loading"));
		// 520 frames are enough for the loading screen to reach 100% and set the window and box
		// flags.
		Frames(520);
		MyMenus menus = Get<MyMenus>("Menus");
		Assert.True(Shows("100%"));
		Assert.True(menus.win1);
		Assert.True(menus.box1 && menus.box2 && menus.box3 && menus.box4 && menus.box5);
	}

	[Fact]
	public void DebugKeysAndTheBarrierIcon()
	{
		Engine.Boot("SniperMap1");
		// Q switches the board texture and S logs the stored TotalPoint.
		Engine.HoldKey(KeyCode.Q);
		Engine.Frame();
		Assert.Equal("bluebutton", GameObject.Find("Board").renderer.material.mainTexture.name);
		PlayerPrefs.SetInt("TotalPoint", 42);
		Assert.Contains("42", Log(() => { Engine.HoldKey(KeyCode.S); Engine.Frame(); }));
		Vector3 barrier = Camera.main.WorldToScreenPoint(GameObject.Find("Barrier1").transform.position);
		Rect icon = Engine.Drawn.Single(c => c.Kind == "Texture").Rect;
		// GUI rects count y from the top and screen points from the bottom, hence the flipped y.
		Assert.Equal(barrier.x, icon.x, 3);
		Assert.Equal(Screen.height - barrier.y, icon.y, 3);
	}

	[Fact]
	public void MoreAppsButtonShowsAdsAndHidesBehindEachScreen()
	{
		Engine.Boot("MainMenu");
		ChartboostMenu ads = Get<ChartboostMenu>("Chartboost");
		// The more-apps button is the control drawn with empty text.
		Assert.Contains("showMoreApps", Log(() => Click(string.Empty)));
		// Each screen clears showmoreapps and closing it sets the flag again.
		foreach (var (open, close) in new[] { ("OPTION", "DONE"), ("HELP", "OK"), ("BUY SNIPERS", "BACK") })
		{
			Click(open);
			Frames(1);
			Assert.False(ads.showmoreapps);
			Click(close);
			Frames(1);
			Assert.True(ads.showmoreapps);
		}
		Click("PLAY");
		Assert.False(ads.showmoreapps);
	}
}
