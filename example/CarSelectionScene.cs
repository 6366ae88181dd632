/*
 * Builds the car selection screen object by object, pointing each carSelectionScript field at a
 * made object, sprite array or clip, and registering every button's handler under its name so that
 * a "click NAME" command can call it. Panels that open later are made inactive. The carShopPanel
 * and the objects under it start active. Do adds a "video" verb that calls resetTrackAfterVideo
 * for the named track and then runs one engine step.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The car selection screen as its Unity scene: every field of carSelectionScript set, the buttons named as the
/// script compares them. It opens on the car shop, the other panels hidden.
/// </summary>
public class CarSelectionScene : Scene
{
	public carSelectionScript script;

	public CarSelectionScene()
	{
		// The script field is set before anything else because Track reads script.envTracks; s and
		// script are the same object.
		carSelectionScript s = script = Make<carSelectionScript>("carSelection", null);
		s.cashText = Make<Text>("cash", null);
		s.priceText = Make<Text>("price", null);
		s.carShopPanel = Make("carShopPanel", null);
		string[] cars = { "orangeCar", "redCar", "whiteCar", "yellowCar" };
		// The names array fixes a shared order: cars[1], carImages[1] and carSpecs[1] are
		// "redCar", "redCar image" and "redCar specs".
		s.cars = cars.Select(car => Make(car, s.carShopPanel)).ToArray();
		s.carImages = Sprites(cars, " image");
		s.carSpecs = Sprites(cars, " specs");
		s.carImage = Animated("carImage", s.carShopPanel).AddComponent<Image>();
		s.specs = Animated("specs", s.carShopPanel).AddComponent<Image>();
		s.previousBtn = Button("previous", s.carShopPanel, s.changeCarFtn);
		s.nextBtn = Button("next", s.carShopPanel, s.changeCarFtn);
		s.playBtn = Button("play", null, s.playBtnFtn);
		s.buyBtn = Button("buy", null, s.buyFtn);
		// lock and watchVideo get no onClick entry, so "click lock" throws "no button named lock".
		s.lockBtn = Make("lock", null, false);
		s.watchVideoBtn = Make("watchVideo", null, false);
		Button("back", null, s.backBtnFtn);
		Button("home", null, s.homeFtn);
		Button("bundle", null, s.bundleOpenFtn);
		s.bundlePanel = Make("bundlePanel", null, false);
		Button("closeBundle", s.bundlePanel, s.bundleCloseFtn);
		s.insufficientCashPanel = Make("insufficientCashPanel", null, false);
		Button("closeInsufficientCash", s.insufficientCashPanel, s.closeInsufficientCashFtn);

		s.gameModePanel = Make("gameModePanel", null, false);
		Button("modePlay", s.gameModePanel, s.playAfterModeFtn);
		s.modeAnimPanel = Animated("modeAnimPanel", s.gameModePanel);
		foreach(string mode in new[] { "career", "endless", "time trail" })
		{
			// Each glow object is made under its mode's button. A name with a space such as "time
			// trail" still works, because Command passes the whole rest of the line as the name.
			Make(mode + " glow", Button(mode, s.modeAnimPanel, s.ModeSelectedFtn));
		}
		s.oneWayPanel = Animated("oneWayPanel", s.gameModePanel);
		foreach(string way in new[] { "One Way", "two Way" })
		{
			Make(way + " glow", Button(way, s.oneWayPanel, s.waySelectedFtn));
		}

		s.levelSelectionPanel = Make("levelSelectionPanel", null, false);
		s.bgCareer = Animated("bgCareer", s.levelSelectionPanel).transform;
		s.levelName = Make<Image>("levelName", s.bgCareer.gameObject);
		s.levelDescrip = Make<Image>("levelDescription", s.bgCareer.gameObject);
		// Range(1, 8) yields 1 to 8, giving "level1" through "level8".
		string[] levels = Enumerable.Range(1, 8).Select(level => "level" + level).ToArray();
		// glowBarCareer[i] is the inactive glow under the button for level i+1; for example, index
		// 0 is "level1 glow".
		s.glowBarCareer = levels.Select(level => Make(level + " glow", Button(level, s.levelSelectionPanel, s.levelSelection), false)).ToArray();
		s.levelNames = Sprites(levels, " name");
		s.levelDescription = Sprites(levels, " description");

		s.envSelectionPanel = Make("envSelectionPanel", null, false);
		// envTracks must be assigned before the Track calls on the next line, which parent each
		// track button under it.
		s.envTracks = Animated("envTracks", s.envSelectionPanel).transform;
		s.glowBarEnv = new[] { "chowk", "desert", "hill" }.Select(track => Make(track + " glow", Track(track), false)).ToArray();

		s.loadingBarPanel = Make("loadingBarPanel", null, false);
		s.LoadingBar = Make<Image>("loadingBar", s.loadingBarPanel);
		s.percentBG = Make("percent", s.loadingBarPanel);
		s.loadingBarCareerPanel = Make("loadingBarCareerPanel", null, false);
		s.loadingBarCareer = Make<Image>("careerLoadingBar", s.loadingBarCareerPanel);
		s.careerpercentBG = Make("careerPercent", s.loadingBarCareerPanel);

		s.changeCarSpecs = Clip("changeCarSpecs", 0.5f);
		s.changeCarImages = Clip("changeCarImages", 0.5f);
		s.startCarSpecs = Clip("startCarSpecs", 0.5f);
		s.startCarImages = Clip("startCarImages", 0.5f);
		s.levelNamesAnim = Clip("levelNamesAnim", 0.3f);
		s.envEnd = Clip("envEnd", 0.5f);
		s.wayEndAnimation = Clip("wayEndAnimation", 0.5f);
		s.wayAnimationStart = Clip("wayAnimationStart", 0.5f);
		s.modeStartAnim = Clip("modeStartAnim", 0.5f);
		s.modeEndAnim = Clip("modeEndAnim", 0.5f);
	}

	/// <summary>
	/// A track button with its trackPreference and its picture.
	/// </summary>
	private GameObject Track(string name)
	{
		GameObject button = Button(name, script.envTracks.gameObject, script.envSelection);
		trackPreference preference = button.AddComponent<trackPreference>();
		preference.unlockedTexture = new Sprite { name = name + " unlocked" };
		preference.lockedTexture = new Sprite { name = name + " locked" };
		button.AddComponent<Image>().sprite = preference.unlockedTexture;
		return button;
	}

	/// <summary>
	/// Adds "video NAME": the rewarded video for that track ends, and the ad's callback calls resetTrackAfterVideo.
	/// </summary>
	protected override bool Do(string verb, string name)
	{
		if(verb != "video")
		{
			return base.Do(verb, name);
		}
		script.resetTrackAfterVideo(name);
		// Running Time.deltaTime rounds to exactly one step, so the script's Update sees the reset
		// once before State is printed.
		Engine.Run(Time.deltaTime);
		return true;
	}
}
