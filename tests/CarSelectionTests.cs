/*
 * Drives the car selection screen end to end: each test opens the scene with Scene.Open, sends it
 * the same commands the console start accepts, and reads the result from PlayerPrefs, object
 * activity and the sprite or text an object shows. The constructor resets the static prefs and car
 * counter before every test. Open builds a fresh scene, whose base constructor resets the engine,
 * and its first frame runs before any command. Each "wait" runs game time in 0.02-second steps, so
 * delayed invokes and loads finish only once enough steps have passed.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine, the prefs and the car counter are static, as in Unity: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The car selection screen, through the start's own scene, driven by clicks, Escape and time.
/// </summary>
public class CarSelectionTests
{
	/// <summary>
	/// Set by Open; Do, Visible, Lit and Shows assume Open has run first.
	/// </summary>
	private CarSelectionScene scene;

	public CarSelectionTests()
	{
		// DeleteAll leaves the prefs dictionary non-null, so PlayerPrefs.txt is never read during
		// these tests, and nothing here calls Save to write it.
		PlayerPrefs.DeleteAll();
		// Static, so without this reset the value would carry over from the test before.
		carSelectionScript.counter = 0;
	}

	private void Open(params string[] commands)
	{
		// Scene.Open has already run one frame, so the scripts' Awake and Start have run before
		// the first command.
		scene = (CarSelectionScene)Scene.Open("carSelection");
		Do(commands);
	}

	private void Do(params string[] commands)
	{
		foreach(string command in commands)
		{
			// Command throws ArgumentException for an unknown verb, button or object, which fails
			// the test.
			scene.Command(command);
		}
	}

	private bool Visible(string name)
	{
		// Counts the parents too, so an object under a hidden panel is not visible.
		return scene.Find(name).activeInHierarchy;
	}

	private bool Lit(string name)
	{
		// Only the object's own flag: a glow can be lit while its panel is hidden.
		return scene.Find(name).activeSelf;
	}

	/// <summary>
	/// The object's sprite name, or its text.
	/// </summary>
	private string Shows(string name)
	{
		// An object with an Image reports its sprite name even if it also has a Text.
		Image image = scene.Find(name).GetComponent<Image>();
		return image != null ? image.sprite.name : scene.Find(name).GetComponent<Text>().text;
	}

	[Fact]
	public void OpeningWritesTheDefaultsAndShowsTheFirstCar()
	{
		// Set away from 1 so that the asserts below show opening puts both back to 1.
		Time.timeScale = 0;
		AudioListener.volume = 0;
		Open();
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(1, AudioListener.volume);
		Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
		Assert.Equal("Levels", PlayerPrefs.GetString("Mode"));
		Assert.Equal("oneWay", PlayerPrefs.GetString("Way"));
		Assert.Equal(1, PlayerPrefs.GetInt("levels"));
		// HasKey rather than GetInt, since GetInt returns 0 both for a missing key and for the
		// first track.
		Assert.True(PlayerPrefs.HasKey("tracks"));
		foreach(string key in new[] { "level6Unlocked", "level8Unlocked", "orangeCarPurchased", "chowkPurchased", "hillPurchased", "desertPurchased" })
		{
			Assert.Equal("true", PlayerPrefs.GetString(key));
		}
		Assert.Equal("Free", Shows("price"));
		Assert.True(Visible("orangeCar") && !Visible("redCar"));
		Assert.Equal("orangeCar image", Shows("carImage"));
		Assert.Equal("orangeCar specs", Shows("specs"));
		// Lit, not Visible: the level and track glows sit under panels that are still hidden at
		// this point.
		Assert.True(Lit("One Way glow") && Lit("career glow") && Lit("level1 glow") && Lit("chowk glow"));
		Assert.Equal("level1 name", Shows("levelName"));
	}

	[Fact]
	public void OpeningKeepsTheSavedChoicesAndLightsTheirGlows()
	{
		PlayerPrefs.SetString("Way", "twoWay");
		PlayerPrefs.SetString("Mode", "timeTrail");
		PlayerPrefs.SetInt("levels", 3);
		// Track 2 is hill, as the glow asserted below and the later hill click show.
		PlayerPrefs.SetInt("tracks", 2);
		Open();
		Assert.Equal("timeTrail", PlayerPrefs.GetString("Mode"));
		Assert.True(Lit("two Way glow") && !Lit("One Way glow"));
		Assert.True(Lit("time trail glow") && !Lit("career glow"));
		Assert.True(Lit("level3 glow") && !Lit("level1 glow"));
		Assert.Equal("level3 description", Shows("levelDescription"));
		Assert.True(Lit("hill glow") && !Lit("chowk glow"));
	}

	[Fact]
	public void CashIsShownWithThousandsSeparators()
	{
		// 1234567 is shown as "$1,234,567", with a comma every three digits.
		PlayerPrefs.SetInt("cash", 1234567);
		Open();
		Assert.Equal("$1,234,567", Shows("cash"));
	}

	[Fact]
	public void BrowsingShowsOneCarItsPriceAndBuyOrPlay()
	{
		Open();
		Assert.True(!Visible("previous") && Visible("play") && !Visible("buy"));
		Do("click next");
		Assert.True(Visible("redCar") && !Visible("orangeCar"));
		Assert.Equal("redCar image", Shows("carImage"));
		Assert.Equal("redCar specs", Shows("specs"));
		Assert.Equal("$5000", Shows("price"));
		Assert.True(Visible("previous") && Visible("buy") && !Visible("play"));
		Do("click next");
		Assert.Equal("$10,000", Shows("price"));
		Assert.True(Visible("next"));
		Do("click next");
		Assert.Equal("$20,000", Shows("price"));
		// The next button hides on the fourth car, the last one.
		Assert.False(Visible("next"));
		// Set between clicks: stepping back from the fourth car to the third, whiteCar, shows
		// play, so purchase flags are read while browsing.
		PlayerPrefs.SetString("whiteCarPurchased", "true");
		Do("click previous");
		Assert.True(Visible("whiteCar") && Visible("play") && !Visible("buy"));
	}

	[Fact]
	public void BuyingACarCountsTheCashDownToCashLessPrice()
	{
		// Red costs 5000, so the count should end at 30000 - 5000 = 25000.
		PlayerPrefs.SetInt("cash", 30000);
		Open("click next", "click buy");
		Assert.Equal("true", PlayerPrefs.GetString("redCarPurchased"));
		Assert.True(Visible("play") && !Visible("buy"));
		Assert.True(PlayerPrefs.GetInt("cash") > 25000);
		Do("wait 3");
		// "wait 3" is 150 steps, enough for the count to have finished.
		Assert.Equal(25000, PlayerPrefs.GetInt("cash"));
		Assert.Equal("$25,000", Shows("cash"));
	}

	[Fact]
	public void TooLittleCashOpensThePanelAndBuysNothing()
	{
		// One below red's price of 5000.
		PlayerPrefs.SetInt("cash", 4999);
		Open("click next", "click buy", "wait 1");
		Assert.True(Visible("insufficientCashPanel") && Visible("buy"));
		Assert.Equal("", PlayerPrefs.GetString("redCarPurchased"));
		Assert.Equal(4999, PlayerPrefs.GetInt("cash"));
		Do("click closeInsufficientCash");
		Assert.False(Visible("insufficientCashPanel"));
	}

	[Fact]
	public void BuyingATrackSetsTracksAndRefreshesTheTrackPictures()
	{
		PlayerPrefs.SetString("Mode", "endless");
		PlayerPrefs.SetInt("cash", 20000);
		Open("click play", "wait 1");
		// Opening wrote these flags as "true", so they are forced back to false to make the tracks
		// buyable.
		PlayerPrefs.SetString("desertPurchased", "false");
		PlayerPrefs.SetString("hillPurchased", "false");
		Do("click desert");
		// Set to 0 so that the 1 asserted below comes from buying desert, track 1.
		PlayerPrefs.SetInt("tracks", 0);
		Do("click buy");
		Assert.Equal("true", PlayerPrefs.GetString("desertPurchased"));
		Assert.Equal(1, PlayerPrefs.GetInt("tracks"));
		Assert.True(Visible("play") && !Visible("buy"));
		Assert.Equal("desert unlocked", Shows("desert"));
		Assert.Equal("hill locked", Shows("hill"));
	}

	[Fact]
	public void BundlePanelOpensOverTheInsufficientCashPanelAndCloses()
	{
		// Cash is 0 after DeleteAll, so buy opens the insufficient cash panel, from which bundle
		// is clicked.
		Open("click next", "click buy", "click bundle");
		Assert.True(Visible("bundlePanel") && !Visible("insufficientCashPanel"));
		Do("click closeBundle");
		Assert.False(Visible("bundlePanel"));
	}

	[Fact]
	public void ModeButtonsSetTheModeLightItsGlowAndMoveTheWayPanel()
	{
		Open("click endless");
		Animation way = scene.script.oneWayPanel.animation;
		Assert.Equal("endless", PlayerPrefs.GetString("Mode"));
		Assert.True(Lit("endless glow") && !Lit("career glow") && !Lit("time trail glow"));
		Assert.True(Lit("oneWayPanel"));
		Assert.Equal("wayAnimationStart", way.lastPlayed);
		Do("click career");
		Assert.Equal("Levels", PlayerPrefs.GetString("Mode"));
		Assert.True(Lit("career glow") && !Lit("endless glow"));
		Assert.Equal("wayEndAnimation", way.lastPlayed);
		Assert.True(Lit("oneWayPanel"));
		// 0.5 seconds is 25 steps; by then the way panel has been switched off.
		Do("wait 0.5");
		Assert.False(Lit("oneWayPanel"));
		Do("click time trail");
		Assert.Equal("timeTrail", PlayerPrefs.GetString("Mode"));
		Assert.True(Lit("time trail glow") && !Lit("career glow") && Lit("oneWayPanel"));
	}

	[Fact]
	public void WayButtonsSetTheWayAndLightItsGlow()
	{
		Open("click two Way");
		Assert.Equal("twoWay", PlayerPrefs.GetString("Way"));
		Assert.True(Lit("two Way glow") && !Lit("One Way glow"));
		Do("click One Way");
		Assert.Equal("oneWay", PlayerPrefs.GetString("Way"));
		Assert.True(Lit("One Way glow") && !Lit("two Way glow"));
	}

	[Fact]
	public void PlayGoesFromTheCarShopThroughTheModePanelToTheLevelPanel()
	{
		Open("click play");
		Assert.Equal("orange", PlayerPrefs.GetString("selectedCar"));
		// Each "wait 0.3" is 15 steps: the first leaves the mode panel shown, the second the level
		// panel.
		Do("wait 0.3");
		Assert.True(!Visible("carShopPanel") && Visible("gameModePanel"));
		Do("wait 0.3");
		Assert.True(Visible("levelSelectionPanel") && !Visible("gameModePanel"));
		Assert.True(Visible("play") && !Visible("lock") && Lit("level1 glow"));
	}

	[Fact]
	public void ModePlayGoesToTheTrackPanelAtOnceInOtherModes()
	{
		PlayerPrefs.SetString("Mode", "endless");
		PlayerPrefs.SetString("redCarPurchased", "true");
		Open("click next", "click play", "wait 0.3", "click modePlay");
		Assert.Equal("red", PlayerPrefs.GetString("selectedCar"));
		Assert.True(Visible("envSelectionPanel") && !Visible("gameModePanel"));
		Do("wait 0.3");
		Assert.True(Visible("play") && Lit("chowk glow") && !Visible("levelSelectionPanel"));
	}

	[Fact]
	public void ChoosingALevelShowsItsLockStateGlowAndPictures()
	{
		Open("click play", "wait 1", "click level2");
		Assert.Equal(2, PlayerPrefs.GetInt("levels"));
		Assert.True(Visible("lock") && !Visible("play"));
		Assert.True(Lit("level2 glow") && !Lit("level1 glow"));
		// The name still shows level 1 right after the click and changes only after the wait.
		Assert.Equal("level1 name", Shows("levelName"));
		Do("wait 0.3");
		Assert.Equal("level2 name", Shows("levelName"));
		Assert.Equal("level2 description", Shows("levelDescription"));
		Do("click play", "wait 1");
		// Level 2 is locked, so play loads nothing.
		Assert.Null(Application.loadedLevelName);
		// Level 7 is playable without any purchase set in this test.
		Do("click level7");
		Assert.True(Visible("play") && !Visible("lock"));
	}

	[Fact]
	public void ChoosingATrackKeepsItsPriceAndShowsBuyOrPlay()
	{
		PlayerPrefs.SetString("Mode", "endless");
		Open("click play", "wait 1", "click hill");
		// Tracks are numbered chowk 0, desert 1, hill 2.
		Assert.Equal(2, PlayerPrefs.GetInt("tracks"));
		Assert.Equal("$15,000", Shows("price"));
		Assert.True(Visible("play") && Lit("hill glow") && !Lit("chowk glow"));
		PlayerPrefs.SetString("desertPurchased", "false");
		Do("click desert");
		Assert.Equal(1, PlayerPrefs.GetInt("tracks"));
		Assert.Equal("$10,000", Shows("price"));
		Assert.True(Visible("buy") && Visible("watchVideo") && !Visible("play"));
		Do("click play", "wait 1");
		// Desert is not purchased, so play loads nothing.
		Assert.Null(Application.loadedLevelName);
		Do("click chowk");
		Assert.Equal(0, PlayerPrefs.GetInt("tracks"));
		Assert.True(Visible("play") && !Visible("buy") && !Visible("watchVideo"));
	}

	[Fact]
	public void PlayOnTheLevelPanelLoadsTheLevelBehindTheCareerBar()
	{
		// The load's progress goes 1/20 per step and reaches 1 after 20 steps, 0.4 seconds.
		Open("click play", "wait 1", "click level7", "click play");
		Image bar = scene.script.loadingBarCareer;
		Assert.True(Visible("loadingBarCareerPanel") && !Visible("loadingBarPanel"));
		// 0.2 seconds is 10 steps, about half of the 20, so a bar that follows progress falls
		// inside 0.1 to 0.9.
		Do("wait 0.2");
		Assert.InRange(bar.fillAmount, 0.1f, 0.9f);
		Do("wait 1");
		Assert.Equal("scene 1", Application.loadedLevelName);
		Assert.Equal(1, bar.fillAmount);
		Assert.Equal(170, scene.script.careerpercentBG.transform.localPosition.x);
	}

	[Theory]
	[InlineData("level8", "scene 1")]
	[InlineData("level6", "scene")]
	public void OnlyLevelsSevenAndEightLoadScene1(string level, string loaded)
	{
		// Level 8 loads "scene 1" like level 7, while level 6 loads "scene".
		Open("click play", "wait 1", "click " + level, "click play", "wait 1");
		Assert.Equal(loaded, Application.loadedLevelName);
	}

	[Fact]
	public void PlayOnTheTrackPanelLoadsTheSceneBehindTheOtherBar()
	{
		PlayerPrefs.SetString("Mode", "endless");
		// The track glow starts on chowk, so play is available without buying.
		Open("click play", "wait 1", "click play", "wait 1");
		Assert.True(Visible("loadingBarPanel") && !Visible("loadingBarCareerPanel"));
		Assert.Equal("scene", Application.loadedLevelName);
		Assert.Equal(570, scene.script.percentBG.transform.localPosition.x);
	}

	[Fact]
	public void BackClosesThePanelOnTopOrStepsBackToTheCarShopThenTheMainMenu()
	{
		// Back first closes the insufficient cash panel; Escape then closes the bundle panel.
		Open("click next", "click buy", "click back");
		Assert.False(Visible("insufficientCashPanel"));
		Do("click bundle", "escape");
		Assert.False(Visible("bundlePanel"));
		Do("click previous", "click play", "wait 1", "click back", "wait 1");
		Assert.True(Visible("carShopPanel") && !Visible("levelSelectionPanel"));
		Do("click back", "wait 1");
		Assert.True(Visible("carShopPanel"));
		Assert.Equal("Free", Shows("price"));
		Assert.Null(Application.loadedLevelName);
		// Escape on the car shop, with no panel on top, loads the main menu.
		Do("escape");
		Assert.Equal("MainMenu 4", Application.loadedLevelName);
	}

	[Fact]
	public void EscapeDoesNothingOnceALoadHasStarted()
	{
		// Escape is sent after play has started the load, and the level panel stays.
		Open("click play", "wait 1", "click level6", "click play", "escape");
		Assert.True(Visible("levelSelectionPanel") && !Visible("carShopPanel"));
		Do("wait 1");
		Assert.Equal("scene", Application.loadedLevelName);
	}

	[Fact]
	public void HomeLoadsTheMainMenu()
	{
		Open("click home");
		Assert.Equal("MainMenu 4", Application.loadedLevelName);
	}

	[Fact]
	public void AfterTheRewardedVideoAPurchasedTrackBecomesPlayable()
	{
		PlayerPrefs.SetString("Mode", "endless");
		Open("click play", "wait 1");
		PlayerPrefs.SetString("desertPurchased", "false");
		PlayerPrefs.SetString("hillPurchased", "false");
		// With desertPurchased still false, the video command leaves the track locked.
		Do("click desert", "video desert");
		Assert.True(Visible("buy") && !Visible("play"));
		Assert.Equal("desert locked", Shows("desert"));
		PlayerPrefs.SetString("desertPurchased", "true");
		// Once the flag is true, the same command shows play and refreshes only desert's picture,
		// leaving hill locked.
		Do("video desert");
		Assert.True(Visible("play") && !Visible("buy") && !Visible("watchVideo"));
		Assert.Equal("desert unlocked", Shows("desert"));
		Assert.Equal("hill locked", Shows("hill"));
	}
}
