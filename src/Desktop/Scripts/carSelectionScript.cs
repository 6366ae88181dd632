/*
 * Runs a menu scene where the player picks a car, then a game mode (career levels, endless or time
 * trial) with a one-way or two-way option, then a level or track, and finally loads the gameplay
 * scene asynchronously. Choices and progress are kept in PlayerPrefs under keys such as "Mode",
 * "Way", "levels", "tracks", "selectedCar", "cash" and "<name>Purchased", and Awake calls
 * setTextures to rebuild the UI from them. The flow moves in stages tracked by carSelected and
 * modeSelected. playBtnFtn moves forward a stage and backBtnFtn moves back one. Most panel swaps
 * are delayed with Invoke by the length of an animation clip. A purchase lowers stored cash a
 * little at a time in FixedUpdate, while Update copies cash and load progress into the UI every
 * frame.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class carSelectionScript : MonoBehaviour 
{	
	/// <summary>
	/// The insufficient cash panel.
	/// </summary>
	public GameObject insufficientCashPanel;
	/// <summary>
	/// The insufficient cash active.
	/// </summary>
	private bool insufficientCashActive;
	/// <summary>
	/// The change car specs.
	/// </summary>
	public AnimationClip changeCarSpecs;
	/// <summary>
	/// The change car images.
	/// </summary>
	public AnimationClip changeCarImages;
	/// <summary>
	/// The start car specs.
	/// </summary>
	public AnimationClip startCarSpecs;
	/// <summary>
	/// The start car images.
	/// </summary>
	public AnimationClip startCarImages;
	/// <summary>
	/// The car image.
	/// </summary>
	public Image carImage;
	/// <summary>
	/// The specs.
	/// </summary>
	public Image specs;
	/// <summary>
	/// The level names animation.
	/// </summary>
	public AnimationClip levelNamesAnim;
	/// <summary>
	/// The env end.
	/// </summary>
	public AnimationClip envEnd;
	/// <summary>
	/// The bg career.
	/// </summary>
	public Transform bgCareer;
	/// <summary>
	/// The env tracks.
	/// </summary>
	public Transform envTracks;
	/// <summary>
	/// Indexed by counter, in step with cars: selectedCarFtn reads carImages[counter] and
	/// carSpecs[counter], so both need an entry for every car slot.
	/// </summary>
	public Sprite[] carImages;
	public Sprite[] carSpecs;
	/// <summary>
	/// Indexed by the stored "levels" value minus one, so level 1 uses element 0 and level 8 uses
	/// element 7.
	/// </summary>
	public Sprite[] levelNames;
	public Sprite[] levelDescription; 
	/// <summary>
	/// The level name.
	/// </summary>
	public Image levelName;
	/// <summary>
	/// The level descrip.
	/// </summary>
	public Image levelDescrip;
	/// <summary>
	/// The way end animation.
	/// </summary>
	public AnimationClip wayEndAnimation;
	/// <summary>
	/// The way animation start.
	/// </summary>
	public AnimationClip wayAnimationStart;
	/// <summary>
	/// The mode start animation.
	/// </summary>
	public AnimationClip modeStartAnim;
	/// <summary>
	/// The mode end animation.
	/// </summary>
	public AnimationClip modeEndAnim;
	/// <summary>
	/// Update rewrites this every frame as "$" plus the stored cash with group separators, and
	/// buyFtn parses it back after stripping "$" and commas.
	/// </summary>
	public Text cashText;
	/// <summary>
	/// buyFtn parses this label as the price after removing "$" and commas, so its text has to keep
	/// that shape, e.g. "$10,000" becomes 10000.
	/// </summary>
	public Text priceText;
	/// <summary>
	/// The loading bar.
	/// </summary>
	public Image LoadingBar;
	/// <summary>
	/// The loading bar career.
	/// </summary>
	public Image loadingBarCareer;
	/// <summary>
	/// The percent B.
	/// </summary>
	public GameObject percentBG;
	/// <summary>
	/// The careerpercent B.
	/// </summary>
	public GameObject careerpercentBG;
	/// <summary>
	/// The car shop panel.
	/// </summary>
	public GameObject carShopPanel;
	/// <summary>
	/// The is bundle active.
	/// </summary>
	private bool isBundleActive;
	/// <summary>
	/// Set by LoadScene. While it is non-null, Update copies its progress into both loading bars.
	/// </summary>
	private AsyncOperation async;
	/// <summary>
	/// The loadingbar.
	/// </summary>
	public static bool loadingbar = false;
	/// <summary>
	/// The x position.
	/// </summary>
	private float xPosition;
	/// <summary>
	/// The x position career.
	/// </summary>
	private float xPositionCareer;
	/// <summary>
	/// One object per car slot, and only cars[counter] is active. Its object name plus "Purchased"
	/// forms the ownership key that checkCarPrice and buyFtn use.
	/// </summary>
	public GameObject[] cars;
	/// <summary>
	/// Static, so the chosen car slot survives scene reloads. The arrow buttons are hidden at the
	/// ends so that stepping keeps it within 0 to 3.
	/// </summary>
	public static int counter;
	/// <summary>
	/// Set when a scene load starts. After that, Escape is ignored and playBtnFtn will not start
	/// another load.
	/// </summary>
	private bool playClicked;
	/// <summary>
	/// The stage flags: both false means the car shop, carSelected alone means the mode panel, and
	/// both true means the level or track panel.
	/// </summary>
	private bool carSelected;
	private bool modeSelected;
	public GameObject previousBtn;
	public GameObject nextBtn;
	public GameObject envSelectionPanel;
	public GameObject loadingBarPanel;
	public GameObject loadingBarCareerPanel;
	public GameObject gameModePanel;
	public GameObject oneWayPanel;
	public GameObject levelSelectionPanel;
	public GameObject modeAnimPanel;
	/// <summary>
	/// Cached in Awake. The button handlers compare the name of currentSelectedGameObject to tell
	/// which button fired, so those object names must match the compared strings exactly.
	/// </summary>
	private EventSystem eventSystem;
    public GameObject bundlePanel;
    public GameObject playBtn;
    public GameObject buyBtn;
    public GameObject lockBtn;
    private string priceString;
	/// <summary>
	/// Target cash after a purchase. FixedUpdate lowers the stored "cash" until it reaches this
	/// value.
	/// </summary>
	private int updatedCash;
    /// <summary>
    /// Prefix of the "&lt;name&gt;Purchased" key: the current car's object name, or a track button
    /// name such as "desert" or "hill" when an unowned track is picked.
    /// </summary>
    private string selectedObjectName;
	private string sceneName;
	private string cashString;
    /// <summary>
    /// True while the cash count-down runs. decreaseCashStep clears it once cash no longer exceeds
    /// updatedCash.
    /// </summary>
    private bool startCounter;
    /// <summary>
    /// True while the way panel has been brought in by its start clip, so its end clip still has to
    /// play before it hides.
    /// </summary>
    private bool playWayEnd;
    /// <summary>
    /// True for the modes that show the one-way/two-way panel (endless and time trial), false for
    /// career.
    /// </summary>
    private bool playWayStart;
    /// <summary>
    /// Lets playWayAnimation play the way start clip once. Awake and career selection set it true
    /// again.
    /// </summary>
    private bool playAnimBool;
	/// <summary>
	/// Whether the chosen track is owned. Outside career mode this gates the final launch in
	/// playBtnFtn.
	/// </summary>
	private bool envPurchased;
    /// <summary>
    /// One highlight per level at index levels-1. manageGlowBarCareer leaves exactly one of them
    /// active.
    /// </summary>
    public GameObject[] glowBarCareer;
    /// <summary>
    /// One highlight per track at the index stored in "tracks". checkTrackPrice finds the current
    /// track from which one is active, and the parents of elements 1 and 2 each carry a
    /// trackPreference.
    /// </summary>
    public GameObject[] glowBarEnv  ;
    public GameObject watchVideoBtn;
	private void Awake()
	{
		// Sleep timeout, time scale and listener volume are global engine settings, so they are
		// set to normal values here for this menu.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		Time.timeScale = 1;
		AudioListener.volume = 1;
        playWayStart = false;
        playAnimBool = true;
	    // Levels 6 to 8 are written as unlocked on every start, whatever was stored before.
	    PlayerPrefs.SetString("level6Unlocked","true");
		PlayerPrefs.SetString("level7Unlocked","true");
		PlayerPrefs.SetString("level8Unlocked","true");

	    // Defaults are written only when a key is absent: career mode, one-way, level 1 and track
	    // 0. This way the comparisons in setTextures always meet an expected value on first run.
	    if(!PlayerPrefs.HasKey("Mode"))
	    {
		    PlayerPrefs.SetString("Mode","Levels");
	    }
		
		if(!PlayerPrefs.HasKey("Way"))
		{
			PlayerPrefs.SetString("Way","oneWay");
		}
		if(!PlayerPrefs.HasKey("levels"))
		{
			PlayerPrefs.SetInt("levels",1);
		}
		if(!PlayerPrefs.HasKey("tracks"))
		{
			PlayerPrefs.SetInt("tracks",0);
		}

		// The orange car and the chowk, hill and desert tracks are written as owned on every
		// start.
		PlayerPrefs.SetString("orangeCarPurchased","true");
		PlayerPrefs.SetString("chowkPurchased","true");
		PlayerPrefs.SetString("hillPurchased","true");
		PlayerPrefs.SetString("desertPurchased","true");

		// A placeholder only: setTextures goes through checkCarPrice, which sets the label from
		// counter.
		priceText.text = "Free";
		playClicked = false;
		eventSystem = EventSystem.current;
		loadingbar = false;
		// Rest x positions of the two percent markers. Update offsets from these values, so they
		// are captured before any load begins.
		xPosition = percentBG.transform.localPosition.x;
		xPositionCareer = careerpercentBG.transform.localPosition.x;
		setTextures();
		if(!PlayerPrefs.GetString("bundlePurchase").Equals("true"))
		{
		}
		AdsManager.ShowHeyzapInterstitial();
	}
	
	/// <summary>
	/// Sets the textures.
	/// </summary>
	private void setTextures()
	{
		// Both arrows are shown, then previous is hidden at slot 0 and next at slot 3 or higher.
		// Only shown arrows can change counter.
		nextBtn.SetActive(true);
		previousBtn.SetActive(true);
		if(counter<1)
		{
			previousBtn.SetActive(false);
		}
		if(counter>=3)
		{
			nextBtn.SetActive(false);
		}
		selectedCarFtn();
		// Children 0 and 1 of the way panel are the one-way and two-way buttons, and the first
		// child of each is its highlight.
		if(PlayerPrefs.GetString("Way").Equals("oneWay"))
		{
			oneWayPanel.transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
			oneWayPanel.transform.GetChild(1).GetChild(0).gameObject.SetActive(false);
		}
		else
		{
			oneWayPanel.transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
			oneWayPanel.transform.GetChild(1).GetChild(0).gameObject.SetActive(true);
		}

		// Highlight order is child 0 career, 1 endless, 2 time trial. Any stored mode other than
		// "Levels" or "endless" lands on the time-trial branch.
		if(PlayerPrefs.GetString("Mode").Equals("Levels"))
		{
            playWayStart = false;
			modeAnimPanel.transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
			modeAnimPanel.transform.GetChild(1).GetChild(0).gameObject.SetActive(false);
			modeAnimPanel.transform.GetChild(2).GetChild(0).gameObject.SetActive(false);
		}
		else if(PlayerPrefs.GetString("Mode").Equals("endless"))
		{
            playWayStart = true;
			modeAnimPanel.transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
			modeAnimPanel.transform.GetChild(1).GetChild(0).gameObject.SetActive(true);
			modeAnimPanel.transform.GetChild(2).GetChild(0).gameObject.SetActive(false);
		}
		else
		{
            playWayStart=true;
			modeAnimPanel.transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
			modeAnimPanel.transform.GetChild(1).GetChild(0).gameObject.SetActive(false);
			modeAnimPanel.transform.GetChild(2).GetChild(0).gameObject.SetActive(true);
		}

		// A stored level n picks sprites and highlight at index n-1, e.g. 3 uses index 2. Values
		// outside 1 to 8 leave them unchanged.
		if(PlayerPrefs.GetInt("levels") == 1)
		{
			levelName.sprite = levelNames[0];
			levelDescrip.sprite = levelDescription[0];
			glowBarCareer[0].SetActive(true);
		}
		else if(PlayerPrefs.GetInt("levels") == 2)
		{
			levelName.sprite = levelNames[1];
			levelDescrip.sprite = levelDescription[1];
			glowBarCareer[1].SetActive(true);
		}
		else if(PlayerPrefs.GetInt("levels") == 3)
		{
			levelName.sprite = levelNames[2];
			levelDescrip.sprite = levelDescription[2];
			glowBarCareer[2].SetActive(true);
		}
		else if(PlayerPrefs.GetInt("levels") == 4)
		{
			levelName.sprite = levelNames[3];
			levelDescrip.sprite = levelDescription[3];
			glowBarCareer[3].SetActive(true);
		}
		else if(PlayerPrefs.GetInt("levels") == 5)
		{
			levelName.sprite = levelNames[4];
			levelDescrip.sprite = levelDescription[4];
			glowBarCareer[4].SetActive(true);
		}
		else if(PlayerPrefs.GetInt("levels") == 6)
		{
			levelName.sprite = levelNames[5];
			levelDescrip.sprite = levelDescription[5];
			glowBarCareer[5].SetActive(true);
		}
		else if(PlayerPrefs.GetInt("levels") == 7)
		{
			levelName.sprite = levelNames[6];
			levelDescrip.sprite = levelDescription[6];
			glowBarCareer[6].SetActive(true);
		}
		else if(PlayerPrefs.GetInt("levels") == 8)
		{
			levelName.sprite = levelNames[7];
			levelDescrip.sprite = levelDescription[7];
			glowBarCareer[7].SetActive(true);
		}
		// Restores the track highlight from "tracks" and sets envPurchased from that track's key.
		// A value outside 0 to 2 leaves no track highlighted and envPurchased at its previous
		// value.
		if(PlayerPrefs.GetInt("tracks") == 0)
		{
			if(PlayerPrefs.GetString("chowkPurchased").Equals("true"))
			{
				envPurchased = true;
			}
			manageGlowBarEnv(0);
		}
		else if(PlayerPrefs.GetInt("tracks") == 1)
		{
            if (PlayerPrefs.GetString("desertPurchased").Equals("true"))
            {
                envPurchased = true;
            }else
            {
                envPurchased = false;
            }
            manageGlowBarEnv(1);
		}
		else if(PlayerPrefs.GetInt("tracks") == 2)
		{
		    if (PlayerPrefs.GetString("hillPurchased").Equals("true"))
		    {
		        envPurchased = true;
		    }
		    else
		    {
		        envPurchased = false;
		    }
            manageGlowBarEnv(2);
		}
		
	}
	
	/// <summary>
	/// Loads the scene.
	/// </summary>
	private void LoadScene()
	{
		
		// Career uses the narrow career loading panel, and the other modes use the wide one.
		if(PlayerPrefs.GetString("Mode").Equals("Levels"))
		{
			loadingBarCareerPanel.SetActive(true);
		}else
		{
			loadingBarPanel.SetActive(true);
		}
		
		if(PlayerPrefs.GetString("Mode").Equals("Levels"))
		{
			// Career levels 7 and 8 load "scene 1". Every other level, and every non-career mode,
			// loads "scene".
			if(PlayerPrefs.GetInt("levels") ==7 || PlayerPrefs.GetInt("levels") == 8)
			{
				async = Application.LoadLevelAsync("scene 1");
				sceneName = "scene 1";
				loadingbar = true;
			}else
			{
				sceneName = "scene";
				async = Application.LoadLevelAsync("scene");
				loadingbar = true;
			}
		}else
		{
			async = Application.LoadLevelAsync("scene");
			loadingbar = true;
			sceneName = "scene";
		}
	}

	private IEnumerator LoadALevel(string sceneName)
	{
		async = Application.LoadLevelAsync(sceneName);
		yield return async;
	}
	
	/// <summary>
	/// Homes the ftn.
	/// </summary>
	public void homeFtn()
	{
		// Loads the main menu scene synchronously, leaving any stage flags behind with this scene.
		Application.LoadLevel("MainMenu 4");
	}
	
	/// <summary>
	/// Bundles the open ftn.
	/// </summary>
	public void bundleOpenFtn()
	{
		// Opening the bundle panel also closes the insufficient-cash popup, so the next Back
		// closes the bundle panel itself.
		isBundleActive = true;
		bundlePanel.SetActive(true);
		insufficientCashActive = false;
		insufficientCashPanel.SetActive(false);
	}
	
	/// <summary>
	/// Bundles the close ftn.
	/// </summary>
	public void bundleCloseFtn()
	{
		isBundleActive = false;
		bundlePanel.SetActive(false);
	}
	/// <summary>
	/// Invoked after the mode or way end clip has played. It re-evaluates Buy/Play for the current
	/// car and plays the start clips on the spec and image.
	/// </summary>
	private void returnToCarShop()
	{
		gameModePanel.SetActive(false);
		checkCarPrice();
		specs.animation.Play(startCarSpecs.name,PlayMode.StopAll);
		carImage.animation.Play(startCarImages.name,PlayMode.StopAll);
	}
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	private void Update()
	{
		cashText.text = "$"+PlayerPrefs.GetInt("cash").ToString("n0");
		// Escape acts as Back until a scene load has started.
		if(Input.GetKeyDown(KeyCode.Escape) && !playClicked)
		{
			backBtnFtn();
		}
		#region  Scene load
		if(async!=null)
		{
			LoadingBar.fillAmount = async.progress;
			// At 0.89 progress or more, the bar is drawn full and the marker sits at its right
			// end. Below that, the marker moves proportionally: progress 0.5 places it 285 units
			// (0.5 × 570) right of its rest x.
			if(async.progress>=0.89f)
			{
				LoadingBar.fillAmount = 1;
				percentBG.transform.localPosition = new Vector3(xPosition+570,percentBG.transform.localPosition.y,
				                                                percentBG.transform.localPosition.z);
			}else
			{
				percentBG.transform.localPosition = new Vector3(xPosition+async.progress*570,percentBG.transform.localPosition.y,
				                                                percentBG.transform.localPosition.z);	
			}
			// The career bar follows the same progress over a 170-unit track, so 0.5 places its
			// marker 85 units along. Both bars update whichever panel is visible.
			loadingBarCareer.fillAmount = async.progress;
			if(async.progress>=0.89f)
			{
				loadingBarCareer.fillAmount = 1;
				careerpercentBG.transform.localPosition = new Vector3(xPositionCareer+170,careerpercentBG.transform.localPosition.y,
				                                                      careerpercentBG.transform.localPosition.z);
				
			}else
			{
				careerpercentBG.transform.localPosition = new Vector3(xPositionCareer+async.progress*170,careerpercentBG.transform.localPosition.y,
				                                                      careerpercentBG.transform.localPosition.z);				
			}
		}
		if(loadingbar)
		{
			LoadALevel(sceneName);
		}
		#endregion
	}
	
	/// <summary>
	/// Selecteds the car ftn.
	/// </summary>
	void selectedCarFtn()
	{
		
		// Every car is hidden before cars[counter] is shown, so exactly one car is visible. The
		// change clips restart before the sprites swap.
		for(int i=0;i<cars.Length;i++)
		{
			cars[i].SetActive(false);
		}
		cars[counter].SetActive(true);
		specs.animation.Play(changeCarSpecs.name,PlayMode.StopAll);
		carImage.animation.Play(changeCarImages.name,PlayMode.StopAll);
		specs.sprite = carSpecs[counter];
		carImage.sprite = carImages[counter];
        // The name is recorded before checkCarPrice so the ownership check uses this car's key.
        selectedObjectName = cars[counter].name;
        checkCarPrice();
	    
	}
	
	/// <summary>
	/// Changes the car ftn.
	/// </summary>
	public void changeCarFtn()
	{
		// The direction comes from the clicked button's name: "previous" steps back, and any other
		// name steps forward.
		if(eventSystem.currentSelectedGameObject.name.Equals("previous"))
		{
			counter--;
		}else
		{
			counter++;
		}
		nextBtn.SetActive(true);
		previousBtn.SetActive(true);
		if(counter<1)
		{
			previousBtn.SetActive(false);
		}
		if(counter>=3)
		{
			nextBtn.SetActive(false);
		}
		selectedCarFtn();
	}

    /// <summary>
	/// check car Price
	/// </summary>
    private void checkCarPrice() {
	// Owned cars show Play and others show Buy, based on whether "<car name>Purchased" reads
	// "true".
	if (PlayerPrefs.GetString(selectedObjectName + "Purchased").Equals("true"))
	{
		buyBtn.SetActive(false);
		playBtn.SetActive(true);
	}else
	{
		buyBtn.SetActive(true);
		playBtn.SetActive(false);
	}
	priceText.gameObject.SetActive(true);
	// Price by slot: 0 Free, 1 $5000, 2 $10,000, 3 $20,000, 4 $50,000. Any other counter value
	// keeps the previous text.
	if(counter == 0)
	{
		priceText.text = "Free";
	}else if(counter == 1)
	{
		priceText.text = "$5000";
	}else if(counter == 2)
	{
		priceText.text = "$10,000";
	}else if(counter == 3)
	{
		priceText.text = "$20,000";
	}else if(counter == 4)
	{
		priceText.text = "$50,000";
	}
}

    /// <summary>
    /// Marks that the way panel will need its end clip and cancels a pending hideOneWay, so a late
    /// hide cannot close a panel that was just reopened.
    /// </summary>
    private void playWayAnimation()
    {
        playWayEnd = true;
        CancelInvoke("hideOneWay");
        if(playWayStart && playAnimBool)
        {
            playAnimBool = false;
            oneWayPanel.animation.Play(wayAnimationStart.name, PlayMode.StopAll);
        }
    }

    /// <summary>
    /// Plays the end clip only if the panel was brought in, then hides the panel once the clip's
    /// length has passed.
    /// </summary>
    private void playWayEndAnimation()
    {
        if(playWayEnd)
        {
            playWayEnd = false;
            oneWayPanel.animation.Play(wayEndAnimation.name, PlayMode.StopAll);
            Invoke("hideOneWay", wayEndAnimation.length);
        }
        
	}
	
	/// <summary>
	/// Backs the button ftn.
	/// </summary>
	public void backBtnFtn()
	{
		// Back closes one layer at a time: the insufficient-cash popup, then the bundle panel,
		// then the mode panel back to the car shop, then the level/track panel back to the mode
		// panel, and finally the main menu.
		if(insufficientCashActive)
		{
			closeInsufficientCashFtn();
		}  else if (isBundleActive)
		{
			bundleCloseFtn();
			
		} 
		else if(!modeSelected && carSelected)
		{
			modeAnimPanel.animation.Play(modeEndAnim.name,PlayMode.StopAll);
			// If the way panel is showing, returnToCarShop waits for the way end clip. Otherwise
			// it waits for the mode end clip.
			if(playWayEnd)
			{
				playWayEnd = false;
                playWayStart = true;
				oneWayPanel.animation.Play(wayEndAnimation.name,PlayMode.StopAll);
				Invoke("returnToCarShop",wayEndAnimation.length);
			}else
			{
				Invoke("returnToCarShop",modeEndAnim.length);
			}
			
			carShopPanel.SetActive(true);
            selectedObjectName = cars[counter].name;
			lockBtn.SetActive(false);
			carSelected = false;
		}else if(modeSelected && carSelected)
		{
			// Going from the level/track panel back to the mode panel resets the buttons to Play
			// and clears the price. hideEnvPanel then removes both selection panels once the env
			// end clip finishes.
			buyBtn.SetActive(false);
		    watchVideoBtn.SetActive(false);
            playBtn.SetActive(true);
		    lockBtn.SetActive(false);
		    priceText.text = string.Empty;
			carShopPanel.SetActive(true);
			modeSelected = false;
			envTracks.animation.Play(envEnd.name,PlayMode.StopAll);
			Invoke("hideEnvPanel",envEnd.length);
			bgCareer.animation.Play(levelNamesAnim.name,PlayMode.StopAll);
			oneWayPanel.SetActive(true);
            // A hide still pending from an earlier end clip is cancelled so the way panel, shown
            // again here, stays visible.
            CancelInvoke("hideOneWay");
            if (playWayStart)
            {
                oneWayPanel.animation.Play(wayAnimationStart.name,PlayMode.StopAll);
                playWayEnd = true;
            }
		}else
		{
			Application.LoadLevel("MainMenu 4");
		}
	}
	
	/// <summary>
	/// Hides the env panel.
	/// </summary>
	private void hideEnvPanel()
	{
		envSelectionPanel.SetActive(false);
		levelSelectionPanel.SetActive(false);
	}
	
	/// <summary>
	/// Fixeds the update.
	/// </summary>
	void FixedUpdate()
	{
		// Three steps per physics tick make the count-down faster, and each step stops the counter
		// once cash reaches updatedCash.
		if(startCounter)
		{
			decreaseCashStep();
			decreaseCashStep();
			decreaseCashStep();

		}
	}

	/// <summary>
	/// Counts the shown cash down towards the updated cash.
	/// </summary>
	void decreaseCashStep()
	{
		// Steps shrink as the gap closes. With cash 20000 and a target of 10000, the gap of 10000
		// removes 500 and then 100 in the same step. A gap of 30 removes 10 and a gap of 10 or
		// less removes 1, so cash never drops below the target.
		if(PlayerPrefs.GetInt("cash") > updatedCash)
		{
			if(PlayerPrefs.GetInt("cash") > updatedCash+5000)
			{
				PlayerPrefs.SetInt("cash",PlayerPrefs.GetInt("cash") - 500);
				// Writes the bare number, which Update replaces with the "$" and separator form on
				// the next frame.
				cashText.text = PlayerPrefs.GetInt("cash")+string.Empty;
				
			}
			
			if(PlayerPrefs.GetInt("cash") > updatedCash+2500)
			{
				PlayerPrefs.SetInt("cash",PlayerPrefs.GetInt("cash") - 100);
				cashText.text = PlayerPrefs.GetInt("cash")+string.Empty;
				
			}else
			if(PlayerPrefs.GetInt("cash") > updatedCash+50)
			{
				PlayerPrefs.SetInt("cash",PlayerPrefs.GetInt("cash") - 50);
				cashText.text = PlayerPrefs.GetInt("cash")+string.Empty;
				
			}else
			if(PlayerPrefs.GetInt("cash") > updatedCash+10)
			{
				PlayerPrefs.SetInt("cash",PlayerPrefs.GetInt("cash") - 10);
				cashText.text = PlayerPrefs.GetInt("cash")+string.Empty;
				
			}else
			{
				PlayerPrefs.SetInt("cash",PlayerPrefs.GetInt("cash") - 1);
				cashText.text = PlayerPrefs.GetInt("cash")+string.Empty;
				
			}
		}else
		{
			startCounter = false;
		}
		
	}
	
	/// <summary>
	/// Buys the ftn.
	/// </summary>
	public void buyFtn()
	{
	    // Price and current cash are both read from the displayed labels, with "$" and commas
	    // stripped, e.g. "$5000" becomes 5000.
	    priceString = priceText.text;
	    priceString = priceString.Replace("$", string.Empty);
	    priceString = priceString.Replace(",", string.Empty);
	    priceString = priceString.Trim();
		cashString = cashText.text;
		cashString = cashString.Replace("$", string.Empty);
		cashString = cashString.Replace(",", string.Empty);
		cashString = cashString.Trim();

		// Affordability is checked against stored cash, while the target comes from the displayed
		// cash. The stored value itself is lowered gradually by FixedUpdate.
		if(int.Parse(priceString)<=PlayerPrefs.GetInt("cash"))
		{
			updatedCash = int.Parse(cashString)-int.Parse(priceString);
			startCounter = true;

		    // Ownership is written and saved at once, before the count-down has finished.
		    PlayerPrefs.SetString(selectedObjectName + "Purchased", "true");
		    PlayerPrefs.Save();
		    // Track purchases also need the stored track selection and the track previews updated.
		    if(selectedObjectName.Contains("hill") || selectedObjectName.Contains("desert"))
		    {
		        resetTrackTexture();
		    }
            buyBtn.SetActive(false);
            playBtn.SetActive(true);
		}
		else
		{
			openInsufficientCashFtn();
		}
	}
	
	/// <summary>
	/// Opens the insufficient cash ftn.
	/// </summary>
	private void openInsufficientCashFtn()
	{
		insufficientCashPanel.SetActive(true);
		insufficientCashActive = true;
	}
	
	/// <summary>
	/// Closes the insufficient cash ftn.
	/// </summary>
	public void closeInsufficientCashFtn()
	{
		insufficientCashPanel.SetActive(false);
		insufficientCashActive = false;
	}

    /// <summary>
    /// Marks the bought track as owned and selects it in "tracks": desert is 1, and any other name
    /// reaching here is 2. It then asks the trackPreference on both paid tracks' parents to
    /// refresh.
    /// </summary>
    private void resetTrackTexture()
    {
        envPurchased = true;
	    if(selectedObjectName.Contains("desert"))
	    {
	        PlayerPrefs.SetInt("tracks",1);
	    }else
	    {
	        PlayerPrefs.SetInt("tracks",2);
	    }
	    glowBarEnv[1].transform.parent.GetComponent<trackPreference>().checkTexture();
        glowBarEnv[2].transform.parent.GetComponent<trackPreference>().checkTexture();
        
    }
	
	/// <summary>
	/// Modes the selected ftn.
	/// </summary>
	public void ModeSelectedFtn()
	{
		// The clicked button's name must be exactly "career", "endless" or "time trail". Career
		// sends the way panel out with its end clip and sets playAnimBool again, while the other
		// two bring the panel in.
		if(eventSystem.currentSelectedGameObject.name.Equals("career"))
		{
			PlayerPrefs.SetString("Mode","Levels");
			playWayStart = false;
            playAnimBool = true;
			playWayEndAnimation();
		}
		if(eventSystem.currentSelectedGameObject.name.Equals("endless"))
		{
			PlayerPrefs.SetString("Mode","endless");
		    playWayStart = true;
		    oneWayPanel.SetActive(true);
		    playWayAnimation();
		}
		if(eventSystem.currentSelectedGameObject.name.Equals("time trail"))
		{
			PlayerPrefs.SetString("Mode","timeTrail");
		    oneWayPanel.SetActive(true);
            playWayStart = true;
           playWayAnimation();
		}
		checkGlowofModeFtn();
	}

    /// <summary>
    /// Invoked after the way end clip, so the panel vanishes only once its animation has finished.
    /// </summary>
    private void hideOneWay()
    {
        oneWayPanel.SetActive(false);
    }
	
	/// <summary>
	/// Checks the glow of mode ftn.
	/// </summary>
	public void checkGlowofModeFtn()
	{
		// Assumes the mode buttons are siblings ordered career, endless, time trail, each with its
		// highlight as first child.
		if(eventSystem.currentSelectedGameObject.name.Equals("career"))
		{
			eventSystem.currentSelectedGameObject.transform.parent.GetChild(0).GetChild(0).gameObject.SetActive(true);
			eventSystem.currentSelectedGameObject.transform.parent.GetChild(1).GetChild(0).gameObject.SetActive(false);
			eventSystem.currentSelectedGameObject.transform.parent.GetChild(2).GetChild(0).gameObject.SetActive(false);
		}
		if(eventSystem.currentSelectedGameObject.name.Equals("endless"))
		{
			eventSystem.currentSelectedGameObject.transform.parent.GetChild(0).GetChild(0).gameObject.SetActive(false);
			eventSystem.currentSelectedGameObject.transform.parent.GetChild(1).GetChild(0).gameObject.SetActive(true);
			eventSystem.currentSelectedGameObject.transform.parent.GetChild(2).GetChild(0).gameObject.SetActive(false);
		}
		if(eventSystem.currentSelectedGameObject.name.Equals("time trail"))
		{
			eventSystem.currentSelectedGameObject.transform.parent.GetChild(0).GetChild(0).gameObject.SetActive(false);
			eventSystem.currentSelectedGameObject.transform.parent.GetChild(1).GetChild(0).gameObject.SetActive(false);
			eventSystem.currentSelectedGameObject.transform.parent.GetChild(2).GetChild(0).gameObject.SetActive(true);
		}
	}
	
	/// <summary>
	/// Oneways the selected ftn.
	/// </summary>
	public void waySelectedFtn()
	{
		// Only buttons named "One Way" or "two Way" change the stored setting. Other names leave
		// it as it was.
		if(eventSystem.currentSelectedGameObject.name.Equals("One Way"))
		{
			PlayerPrefs.SetString("Way","oneWay");
		}
		if(eventSystem.currentSelectedGameObject.name.Equals("two Way"))
		{
			PlayerPrefs.SetString("Way","twoWay");
		}
		checkGlowofWayFtn();
	}

	/// <summary>
	/// Checks the glow of way ftn.
	/// </summary>
	public void checkGlowofWayFtn()
	{
		if(eventSystem.currentSelectedGameObject.name.Equals("One Way"))
		{
			eventSystem.currentSelectedGameObject.transform.parent.GetChild(0).GetChild(0).gameObject.SetActive(true);
			eventSystem.currentSelectedGameObject.transform.parent.GetChild(1).GetChild(0).gameObject.SetActive(false);

		}
		if(eventSystem.currentSelectedGameObject.name.Equals("two Way"))
		{
			eventSystem.currentSelectedGameObject.transform.parent.GetChild(0).GetChild(0).gameObject.SetActive(false);
			eventSystem.currentSelectedGameObject.transform.parent.GetChild(1).GetChild(0).gameObject.SetActive(true);
		}
	}
	/// <summary>
	/// Invoked halfway through the change-image clip, swapping the car shop for the mode panel. The
	/// way panel animates in only for modes that use it.
	/// </summary>
	private void hideCarShop()
	{
		
		carShopPanel.SetActive(false);
		gameModePanel.SetActive(true);
		oneWayPanel.SetActive(true);
        if (playWayStart)
        {
            oneWayPanel.animation.Play(wayAnimationStart.name,PlayMode.StopAll);
            playWayEnd = true;
        }
	}
	
	/// <summary>
	/// Plaies the button ftn.
	/// </summary>
	public void playBtnFtn()
	{
		
		// The same button advances the flow. The first press confirms the car, a press after Back
		// from the level panel closes the mode panel, and a press once both flags are set launches
		// the game.
		if(!carSelected && !modeSelected)
		{
			priceText.text = string.Empty;
			// Maps the car slot to the colour stored in "selectedCar", e.g. slot 2 stores "white".
			if(counter==0)
			{
				PlayerPrefs.SetString("selectedCar","orange");
			}else if(counter == 4)
			{
				PlayerPrefs.SetString("selectedCar","blue");
			}else if(counter == 3)
			{
				PlayerPrefs.SetString("selectedCar","yellow");
			}else if(counter == 2)
			{
				PlayerPrefs.SetString("selectedCar","white");
			}else if(counter == 1)
			{
				PlayerPrefs.SetString("selectedCar","red");
			}
            CancelInvoke("hideOneWay");
            carSelected = true;
			specs.animation.Play(changeCarSpecs.name,PlayMode.StopAll);
			carImage.animation.Play(changeCarImages.name,PlayMode.StopAll);
			// Both flags become true here, so the next press goes straight to launch.
			// turnOffAfterAnim opens the level or track panel after wayEndAnimation's length.
			Invoke("hideCarShop",changeCarImages.length/2);
            Invoke("turnOffAfterAnim",wayEndAnimation.length);
			modeSelected = true;
		}else if(carSelected && !modeSelected)
		{
			// Reached only after backBtnFtn has cleared modeSelected while keeping the car. The
			// panel opens once whichever end clip plays has finished.
			modeSelected = true;
			modeAnimPanel.animation.Play(modeEndAnim.name,PlayMode.StopAll);
			if(playWayEnd)
			{
				playWayEnd = false;
                playWayStart = true;
				oneWayPanel.animation.Play(wayEndAnimation.name,PlayMode.StopAll);
				Invoke("turnOffAfterAnim",wayEndAnimation.length);
			
			}else
			{
				Invoke("turnOffAfterAnim",modeEndAnim.length);
			}
		}else
		{
			if(!PlayerPrefs.GetString("bundlePurchase").Equals("true"))
			{
			}
			// Career launches only when "level<n>Unlocked" reads "true", e.g. level 3 checks
			// "level3Unlocked". Other modes need envPurchased, and playClicked blocks a second
			// load.
			if(PlayerPrefs.GetString("Mode").Equals("Levels"))
			{
				if(PlayerPrefs.GetString("level"+PlayerPrefs.GetInt("levels")+"Unlocked").Equals("true") && !playClicked)
				{
					playClicked = true;
					LoadScene();
				}	
			}else
			{
				if(envPurchased && !playClicked)
				{
					playClicked = true;
					LoadScene();
					
				}
			}
			
		}
	}
	
	/// <summary>
	/// Resets the track after video.
	/// </summary>
	/// <param name="envName">Env name.</param>
	public void resetTrackAfterVideo(string envName)
	{
		// Called with a track name after its ownership may have changed. If that key now reads
		// "true", the buttons switch to Play, and both paid-track previews refresh in any case.
		lockBtn.SetActive(false);
		if (envName.Equals("hill"))
		{
			if (PlayerPrefs.GetString("hillPurchased").Equals("true"))
			{
				envPurchased = true;
				buyBtn.SetActive (false);
				playBtn.SetActive (true);	
				watchVideoBtn.SetActive(false);
			}
		}
		else if (envName.Equals("desert"))
		{
			if (PlayerPrefs.GetString ("desertPurchased").Equals ("true"))
			{
				envPurchased = true;
				buyBtn.SetActive (false);
				playBtn.SetActive (true);	
				watchVideoBtn.SetActive(false);
			}
		}
		glowBarEnv[1].transform.parent.GetComponent<trackPreference>().checkTexture();
		glowBarEnv[2].transform.parent.GetComponent<trackPreference>().checkTexture();
	}

    /// <summary>
    /// Checks the track price.
    /// </summary>
    private void checkTrackPrice() {
		// Finds the current track from which env highlight is active rather than from PlayerPrefs,
		// so manageGlowBarEnv has to have run first. The price label is set but kept hidden.
		lockBtn.SetActive(false);
        if (glowBarEnv[0].activeSelf)
        {
            priceText.text = "Free";
            priceText.gameObject.SetActive(false);
            envPurchased = true;
            buyBtn.SetActive(false);
            playBtn.SetActive(true);
            if (PlayerPrefs.GetString("chowkPurchased").Equals("true"))
            {
                PlayerPrefs.SetInt("tracks", 0);
            }
        }
        else if (glowBarEnv[1].activeSelf)
        {
            priceText.text = "$10,000";
            PlayerPrefs.SetInt("tracks", 1);
            priceText.gameObject.SetActive(false);
            if (PlayerPrefs.GetString("desertPurchased").Equals("true"))
            {
                envPurchased = true;

            }else
            {
                // The currently selected UI object's name becomes the purchase key prefix, so
                // buyFtn writes "<that name>Purchased".
                selectedObjectName = eventSystem.currentSelectedGameObject.name;
                watchVideoBtn.SetActive(true);
                envPurchased = false;
                buyBtn.SetActive(true);
                playBtn.SetActive(false);
            }
        }
		else if (glowBarEnv[2].activeSelf)
		{
			priceText.text = "$15,000";
			PlayerPrefs.SetInt("tracks", 2);
			priceText.gameObject.SetActive(false);
			if (PlayerPrefs.GetString("hillPurchased").Equals("true"))
			{
				envPurchased = true;
				
			}else
			{
				selectedObjectName = eventSystem.currentSelectedGameObject.name;
				envPurchased = false;
				buyBtn.SetActive(true);
				playBtn.SetActive(false);
				watchVideoBtn.SetActive(true);
			}
		}
	}

    /// <summary>
    /// Turns the off after animation.
    /// </summary>
    private void turnOffAfterAnim()
    {
        // Career opens the level panel and refreshes its buttons. Other modes refresh the track
        // state and open the track panel. In both cases an ad is requested and the mode panel is
        // hidden.
        if(PlayerPrefs.GetString("Mode").Equals("Levels"))
		{
			levelSelectionPanel.SetActive(true);
			checkLevelStatus();
			AdsManager.Showunity();
		}else
		{
		    checkTrackPrice();
		    envSelectionPanel.SetActive(true);
		    AdsManager.Showunity();
		}
			gameModePanel.SetActive(false);
    }

    /// <summary>
    /// Plays the after mode.
    /// </summary>
    public void playAfterModeFtn()
	{
		// Opens the matching selection panel directly, without the end clips, and moves the flow
		// to its last stage.
		if(PlayerPrefs.GetString("Mode").Equals("Levels"))
		{
			levelSelectionPanel.SetActive(true);	
		}else
		{
			envSelectionPanel.SetActive(true);		
		}
		modeSelected = true;
		oneWayPanel.SetActive(false);
		gameModePanel.SetActive(false);
	}
	
	/// <summary>
	/// Checks the level status.
	/// </summary>
	void checkLevelStatus()
	{
		// Level 1 is always playable. Levels 2 to 8 show Play or Lock depending on
		// "level<n>Unlocked", and Buy stays hidden on this panel.
		if(PlayerPrefs.GetInt("levels") == 1)
		{
			playBtn.SetActive(true);
			lockBtn.SetActive(false);
			buyBtn.SetActive(false);
			manageGlowBarCareer(0);
		}
		else if(PlayerPrefs.GetInt("levels") == 2)
		{
			if(PlayerPrefs.GetString("level2Unlocked").Equals("true"))
			{
				playBtn.SetActive(true);
				lockBtn.SetActive(false);
				buyBtn.SetActive(false);
			}else
			{
				playBtn.SetActive(false);
				lockBtn.SetActive(true);
				buyBtn.SetActive(false);
			}
			manageGlowBarCareer(1);
		}else if(PlayerPrefs.GetInt("levels") == 3)
		{
			if(PlayerPrefs.GetString("level3Unlocked").Equals("true"))
			{
				playBtn.SetActive(true);
				lockBtn.SetActive(false);
				buyBtn.SetActive(false);
			}else
			{
				playBtn.SetActive(false);
				lockBtn.SetActive(true);
				buyBtn.SetActive(false);
			}
			manageGlowBarCareer(2);
		}else if(PlayerPrefs.GetInt("levels") == 4)
		{
			if(PlayerPrefs.GetString("level4Unlocked").Equals("true"))
			{
				playBtn.SetActive(true);
				lockBtn.SetActive(false);
				buyBtn.SetActive(false);
			}else
			{
				playBtn.SetActive(false);
				lockBtn.SetActive(true);
				buyBtn.SetActive(false);
			}
			manageGlowBarCareer(3);
		}else if(PlayerPrefs.GetInt("levels") == 5)
		{
			if(PlayerPrefs.GetString("level5Unlocked").Equals("true"))
			{
				playBtn.SetActive(true);
				lockBtn.SetActive(false);
				buyBtn.SetActive(false);
			}else
			{
				playBtn.SetActive(false);
				lockBtn.SetActive(true);
				buyBtn.SetActive(false);
			}
			manageGlowBarCareer(4);
		}else if(PlayerPrefs.GetInt("levels") == 6)
		{
			if(PlayerPrefs.GetString("level6Unlocked").Equals("true"))
			{
				playBtn.SetActive(true);
				lockBtn.SetActive(false);
				buyBtn.SetActive(false);
			}else
			{
				playBtn.SetActive(false);
				lockBtn.SetActive(true);
				buyBtn.SetActive(false);
			}
			manageGlowBarCareer(5);
		}
		if(PlayerPrefs.GetInt("levels") == 7)
		{
			if(PlayerPrefs.GetString("level7Unlocked").Equals("true"))
			{
				playBtn.SetActive(true);
				lockBtn.SetActive(false);
				buyBtn.SetActive(false);
			}
			else
			{
				playBtn.SetActive(false);
				lockBtn.SetActive(true);
				buyBtn.SetActive(false);
			}
			manageGlowBarCareer(6);
		}
		if(PlayerPrefs.GetInt("levels") == 8)
		{
			if(PlayerPrefs.GetString("level8Unlocked").Equals("true"))
			{
				playBtn.SetActive(true);
				lockBtn.SetActive(false);
				buyBtn.SetActive(false);
			}else
			{
				playBtn.SetActive(false);
				lockBtn.SetActive(true);
				buyBtn.SetActive(false);
			}
			manageGlowBarCareer(7);
		}
	}
	
	/// <summary>
	/// Levels the selection.
	/// </summary>
	public void levelSelection()
	{
		// Replays the level-name clip and swaps the sprites 0.3 seconds later. The pending swap is
		// cancelled first, so rapid clicks leave a single swap that shows the latest level.
		bgCareer.animation.Play(levelNamesAnim.name,PlayMode.StopAll);
		CancelInvoke("resetCareerImages");
		Invoke("resetCareerImages",0.3f);
		// Each button stores its level number, shows Play or Lock from that level's unlock key,
		// and moves the highlight to index number-1.
		if(eventSystem.currentSelectedGameObject.name.Equals("level1"))
		{
			PlayerPrefs.SetInt("levels",1);
			playBtn.SetActive(true);
			lockBtn.SetActive(false);
			buyBtn.SetActive(false);
			manageGlowBarCareer(0);
		}
		if(eventSystem.currentSelectedGameObject.name.Equals("level2"))
		{
			PlayerPrefs.SetInt("levels",2);
			
			if(PlayerPrefs.GetString("level2Unlocked").Equals("true"))
			{
				playBtn.SetActive(true);
				lockBtn.SetActive(false);
				buyBtn.SetActive(false);
			}
			else
			{
				playBtn.SetActive(false);
				lockBtn.SetActive(true);
				buyBtn.SetActive(false);
			}
			manageGlowBarCareer(1);
		}
		if(eventSystem.currentSelectedGameObject.name.Equals("level3"))
		{
			PlayerPrefs.SetInt("levels",3);
			
			if(PlayerPrefs.GetString("level3Unlocked").Equals("true"))
			{
				playBtn.SetActive(true);
				lockBtn.SetActive(false);
				buyBtn.SetActive(false);
			}
			else
			{
				playBtn.SetActive(false);
				lockBtn.SetActive(true);
				buyBtn.SetActive(false);
			}
			manageGlowBarCareer(2);
		}
		if(eventSystem.currentSelectedGameObject.name.Equals("level4"))
		{
			PlayerPrefs.SetInt("levels",4);
			
			if(PlayerPrefs.GetString("level4Unlocked").Equals("true"))
			{
				playBtn.SetActive(true);
				lockBtn.SetActive(false);
				buyBtn.SetActive(false);
			}
			else
			{
				playBtn.SetActive(false);
				lockBtn.SetActive(true);
				buyBtn.SetActive(false);
			}
			manageGlowBarCareer(3);
		}
		if(eventSystem.currentSelectedGameObject.name.Equals("level5"))
		{
			PlayerPrefs.SetInt("levels",5);
			
			if(PlayerPrefs.GetString("level5Unlocked").Equals("true"))
			{
				playBtn.SetActive(true);
				lockBtn.SetActive(false);
				buyBtn.SetActive(false);
			}
			else
			{
				playBtn.SetActive(false);
				lockBtn.SetActive(true);
				buyBtn.SetActive(false);
			}
			manageGlowBarCareer(4);
		}
		if(eventSystem.currentSelectedGameObject.name.Equals("level6"))
		{
			PlayerPrefs.SetInt("levels",6);
			
			if(PlayerPrefs.GetString("level6Unlocked").Equals("true"))
			{
				playBtn.SetActive(true);
				lockBtn.SetActive(false);
				buyBtn.SetActive(false);
			}
			else
			{
				playBtn.SetActive(false);
				lockBtn.SetActive(true);
				buyBtn.SetActive(false);
			}
			manageGlowBarCareer(5);
		}
		if(eventSystem.currentSelectedGameObject.name .Equals("level7"))
		{
			PlayerPrefs.SetInt("levels",7);
			
			if(PlayerPrefs.GetString("level7Unlocked").Equals("true"))
			{
				playBtn.SetActive(true);
				lockBtn.SetActive(false);
				buyBtn.SetActive(false);
			}
			else
			{
				playBtn.SetActive(false);
				lockBtn.SetActive(true);
				buyBtn.SetActive(false);
			}
			manageGlowBarCareer(6);
		}
		if(eventSystem.currentSelectedGameObject.name.Equals("level8"))
		{
			PlayerPrefs.SetInt("levels",8);
			
			if(PlayerPrefs.GetString("level8Unlocked").Equals("true"))
			{
				playBtn.SetActive(true);
				lockBtn.SetActive(false);
				buyBtn.SetActive(false);
			}
			else
			{
				playBtn.SetActive(false);
				lockBtn.SetActive(true);
				buyBtn.SetActive(false);
				
			}
			manageGlowBarCareer(7);
		}
	}
	
	/// <summary>
	/// Manages the glow bar career.
	/// </summary>
	/// <param name="levelNO">Level no.</param>
	private void manageGlowBarCareer(int levelNO)
	{
		// levelNO must be a valid index into glowBarCareer. All highlights are cleared first, so
		// exactly one stays lit.
		for(int i = 0; i<glowBarCareer.Length; i++)
		{
			glowBarCareer[i].SetActive(false);
		}
		glowBarCareer[levelNO].SetActive(true);
	}
	
	/// <summary>
	/// Resets the career images.
	/// </summary>
	void resetCareerImages()
	{
		// Runs from the delayed Invoke in levelSelection, so it reads whatever level is stored
		// when it fires.
		if(PlayerPrefs.GetInt("levels") ==1)
		{
			levelDescrip.sprite = levelDescription[0];
			levelName.sprite = levelNames[0];
		}else if(PlayerPrefs.GetInt("levels") ==2)
		{
			levelDescrip.sprite = levelDescription[1];
			levelName.sprite = levelNames[1];
		}else if(PlayerPrefs.GetInt("levels") ==3)
		{
			levelDescrip.sprite = levelDescription[2];
			levelName.sprite = levelNames[2];
		}else if(PlayerPrefs.GetInt("levels") ==4)
		{
			levelDescrip.sprite = levelDescription[3];
			levelName.sprite = levelNames[3];
		}else if(PlayerPrefs.GetInt("levels") ==5)
		{
			levelDescrip.sprite = levelDescription[4];
			levelName.sprite = levelNames[4];
		}else if(PlayerPrefs.GetInt("levels") ==6)
		{
			levelDescrip.sprite = levelDescription[5];
			levelName.sprite = levelNames[5];
		}else if(PlayerPrefs.GetInt("levels") ==7)
		{
			levelDescrip.sprite = levelDescription[6];
			levelName.sprite = levelNames[6];
		}else if(PlayerPrefs.GetInt("levels") ==8)
		{
			levelDescrip.sprite = levelDescription[7];
			levelName.sprite = levelNames[7];
		}
	}

    /// <summary>
    /// envs the selection.
    /// </summary>
    public void envSelection() {
        // Chowk is free and always playable. Desert ($10,000) and hill ($15,000) are stored in
        // "tracks" even when unowned, with Buy and the watch-video button offered until they are
        // owned.
        if (eventSystem.currentSelectedGameObject.name.Equals("chowk"))
        {
            priceText.text = "Free";
            priceText.gameObject.SetActive(false);
            envPurchased = true;
            buyBtn.SetActive(false);
            playBtn.SetActive(true);
			watchVideoBtn.SetActive(false);
            if (PlayerPrefs.GetString("chowkPurchased").Equals("true"))
            {
                PlayerPrefs.SetInt("tracks", 0);
            }
            manageGlowBarEnv(0);
        }
        if (eventSystem.currentSelectedGameObject.name.Equals("desert"))
        {
            priceText.text = "$10,000";
            PlayerPrefs.SetInt("tracks", 1);
            priceText.gameObject.SetActive(false);
            if (PlayerPrefs.GetString("desertPurchased").Equals("true"))
            {
                buyBtn.SetActive(false);
                playBtn.SetActive(true);
				watchVideoBtn.SetActive(false);
                envPurchased = true;
            }else
            {
                selectedObjectName = eventSystem.currentSelectedGameObject.name;
                envPurchased = false;
                buyBtn.SetActive(true);
                watchVideoBtn.SetActive(true);
                playBtn.SetActive(false);
            }
            manageGlowBarEnv(1);
        }
        if (eventSystem.currentSelectedGameObject.name.Equals("hill"))
        {
            priceText.text = "$15,000";
            PlayerPrefs.SetInt("tracks", 2);
            priceText.gameObject.SetActive(false);
            if (PlayerPrefs.GetString("hillPurchased").Equals("true"))
            {
                buyBtn.SetActive(false);
                playBtn.SetActive(true);
				watchVideoBtn.SetActive(false);
                envPurchased = true;
            }
            else
            {
                selectedObjectName = eventSystem.currentSelectedGameObject.name;
                envPurchased = false;
                buyBtn.SetActive(true);
                playBtn.SetActive(false);
				watchVideoBtn.SetActive(true);
            }
            manageGlowBarEnv(2);
        }
    }

    /// <summary>
    /// Manages the glow bar env.
    /// </summary>
    /// <param name="trackNO">Track no.</param>
    private void manageGlowBarEnv(int trackNO) {
        // trackNO must be a valid index into glowBarEnv. Clearing all highlights first keeps
        // exactly one lit, which checkTrackPrice relies on.
        for (int i = 0; i < glowBarEnv.Length; i++)
        {
            glowBarEnv[i].SetActive(false);
        }
        glowBarEnv[trackNO].SetActive(true);
    }
}
