/*
 * Drives the main menu scene. It switches between a home view and a per-world level select view by
 * turning the main camera with iTween and swapping two NGUI window groups, then turns taps on
 * level stars into a scene load. Static flags, which outlive scene loads, decide whether the menu
 * opens directly on level select and whether it plays the level-clear sequence, which can step to
 * the next world before revealing the new level. One-time tutorials for endless mode and the extra
 * world run as chains of Dialog calls whose callbacks are named as strings, and each saves a game
 * flag when it finishes. updateEnabled, touchLevelEnabled and startLoadingLevel block input while
 * transitions, dialogs or loads are running.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Several methods here are reached only through their names as strings, from iTween oncomplete,
/// Dialog callbacks, Invoke or StartCoroutine, so renaming them breaks those transitions.
/// </summary>
public class MainMenu : MonoBehaviour {

	/// <summary>
	/// UI window group.
	/// </summary>
	public WindowGroup windowGroup;
	
	/// <summary>
	/// Level window group.
	/// </summary>
	public WindowGroup levelWindowGroup;
	
	/// <summary>
	/// The maps.
	/// </summary>
	public GameObject[] maps;
	
	/// <summary>
	/// The now level.
	/// </summary>
	public int displayedWorldLevel;
	
	/// <summary>
	/// Show title of stage.
	/// </summary>
	public UILabel stageTitleLabel;
	/// <summary>
	/// Shown only while the displayed world index is 5 or higher; GoToLevelSelectComp sets it.
	/// </summary>
	public UILabel extraLabel;
	
	/// <summary>
	/// The level select object.
	/// </summary>
	public GameObject levelSelectButton;
	
	/// <summary>
	/// The player character.
	/// </summary>
	public GameObject playerCharacter;
	
	/// <summary>
	/// name of geometry object.
	/// </summary>
	private GameObject geometry;
	
	/// <summary>
	/// Dimension of "Home" button in level select UI.
	/// </summary>
	public UIButton homeButton;
	
	/// <summary>
	/// Dimension of "Back" button in level select UI.
	/// </summary>
	public UIButton backButton;
	
	/// <summary>
	/// Dimension of "Next" button in level select UI.
	/// </summary>
	public UIButton nextButton;
	
	
	/// <summary>
	/// If this object is true then clear animation executed in scene loaded.
	/// </summary>
	public static bool needClearProduction;

	/// <summary>
	/// If this object is true then display go to next world animation in scene loaded.
	/// </summary>
	public static bool needGoToNextWorld;

	/// <summary>
	/// Is it called from coroutine?
	/// </summary>
	private bool calledFromCoroutine;
	
	/// <summary>
	/// Last tapped time.
	/// </summary>
	private float previousTapTime;
	
	/// <summary>
	/// Tap interval.
	/// </summary>
	private float tapInterval = 0.5f;
	
	/// <summary>
	/// Flag of whether draw link lines or not.
	/// It will be disabled when progress directly stage select.
	/// </summary>
	private bool needLinkLine = true;
	
	/// <summary>
	/// If this flag is true, level is tapable.
	/// </summary>
	private bool touchLevelEnabled = true;
	
	/// <summary>
	/// If this flag is false, buton input is disabled.
	/// </summary>
	public bool updateEnabled = true;
	
	/// <summary>
	/// Stamina Script.
	/// </summary>
	private Stamina stamina;
	
	/// <summary>
	/// Loading panel.
	/// </summary>
	public UIPanel loadingPanel;
	
	/// <summary>
	/// Label of graphics quality.
	/// </summary>
	public UILabel graphicsQualityLabel;
	
	/// <summary>
	/// If true loading operation is doing.
	/// </summary>
	private bool startLoadingLevel;
	
	/// <summary>
	/// Active only when the device system language is Japanese; Start sets it once.
	/// </summary>
	public UISprite logoJp;
	
	/// <summary>
	/// Static, so it survives a scene load; when it is true, Start jumps straight to level select
	/// using GlobalManager.instance.worldId, and GoToLevelSelect clears it.
	/// </summary>
	public static bool loadedFromAnotherScene = false;
	
	/// <summary>
	/// Tween of the header.
	/// </summary>
	public TweenAlpha tweenAlpha;
	
	/// <summary>
	/// Receives the Jump trigger from OnCharacterClicked.
	/// </summary>
	public Animator character;

	void Start () {
		// SE & BGM
		AudioManager.instance.StopAllSound();
		AudioManager.instance.PlayBgm(1);
		
		startLoadingLevel = false;
		
		// all maps is disabled.
		foreach(GameObject map in maps) {
			map.SetActive(false);
		}
		
		backButton.gameObject.SetActive(false);
		nextButton.gameObject.SetActive(false);
		
		// Looked up by name, replacing any Inspector value; it must be found before the
		// GoToLevelSelect call below, which deactivates it.
		playerCharacter = GameObject.Find("PlayerCharacter");
		geometry = GameObject.Find("Geometry");
		
		SocialUtility.instance.SetAtMainMenu(true);
		SocialUtility.instance.InitAuthState();
		SocialUtility.instance.UpdateAuthState();
		SocialUtility.instance.CheckUnlockAchievement();
		
		// With the static flag set, the home view is skipped and the camera turn runs with zero
		// duration.
		if(loadedFromAnotherScene) {
			// go to level select
			GoToLevelSelect();
		}
		
		// Fetched after the possible GoToLevelSelect call; it is needed only when a star is tapped
		// with no hearts left.
		stamina = this.GetComponent<Stamina>();

		UpdateGraphicsQualityLabel();
		
		FlurryManager.logEvent("Main Menu");
		
		if(Application.systemLanguage == SystemLanguage.Japanese) {
			logoJp.gameObject.SetActive(true);
		} else {
			logoJp.gameObject.SetActive(false);
		}
	}
	
	void Update() {
		// While a transition or the clear sequence has cleared updateEnabled, touches are ignored;
		// isTappable checks the same flag for the back and next buttons.
		if(!updateEnabled) {
			return;
		}

	    TouchEvent();
	}
	
	/// <summary>
	/// Reverses GoToLevelSelect: it hides the header and the current map, shows the player
	/// character and turns the camera back to x -10, y -30 over 0.2 s before GoToHomeComp swaps the
	/// window groups.
	/// </summary>
	public void GoToHome() {
		AudioManager.instance.PlaySE(11);
		
		HideHeader();
		
		playerCharacter.SetActive(true);
		
		maps[displayedWorldLevel].SetActive(false);
		stageTitleLabel.text = string.Empty;
		
		iTween.RotateTo(Camera.main.gameObject, iTween.Hash("x", -10f, "y", -30f, "time", 0.2f, "oncomplete", "GoToHomeComp", "oncompletetarget", gameObject));
	}
	
	private void GoToHomeComp() {
		windowGroup.gameObject.SetActive(true);
		levelWindowGroup.gameObject.SetActive(false);
		
		bool endlessModeFlag = SaveManager.GetGameFlag(SaveManager.GameFlag.EndlessModeOpen);
		int playableLevelId = SaveManager.playableLevelId;
		// The endless announcement runs on each return home once playableLevelId reaches 9, until
		// its chain saves the flag. Example: at 9 with the flag unset, EndlessOpenAnnounce1 opens;
		// at 8 nothing is shown.
		if(playableLevelId >= 9 && !endlessModeFlag) {
			EndlessOpenAnnounce1();
		}
	}

	public void OnEndlessClicked() {
		int playableLevelId = SaveManager.playableLevelId;
		// Same threshold of 9 as GoToHomeComp: below it a single-button notice appears and the
		// window group stays hidden until OnDialogClosed brings it back; otherwise window 3 opens.
		if(playableLevelId < 9) {
			windowGroup.gameObject.SetActive(false);
			Dialog.instance.singleButton = true;
			Dialog.instance.SetButtonText("OK", string.Empty);
			Dialog.instance.SetRect(640, 480);
			Dialog.instance.Open(GameUtil.GetLocalizedText(GameUtil.TextId.ENDLESS_NOT_OPEN), gameObject, "OnDialogClosed", null, null, string.Empty);
			return;
		}

		windowGroup.OpenWindow(3);
	}
	
	public void OnDialogClosed() {
		windowGroup.gameObject.SetActive(true);
	}
	
	/// <summary>
	/// First step of a three-dialog chain; each Open call names the next method as its callback, so
	/// the steps run 1, 2, 3 and then EndlessOpenAnnounceEnd.
	/// </summary>
	public void EndlessOpenAnnounce1() {
		windowGroup.gameObject.SetActive(false);
		
		Dialog.instance.singleButton = true;
		Dialog.instance.SetButtonText("OK", string.Empty);
		Dialog.instance.SetRect(800, 520);
		Dialog.instance.Open(GameUtil.GetLocalizedText(GameUtil.TextId.TUTORIAL_ENDLESS_OPEN_1), gameObject, "EndlessOpenAnnounce2", null, null, string.Empty);
	}
	
	public void EndlessOpenAnnounce2() {
		Dialog.instance.singleButton = true;
		Dialog.instance.SetButtonText("OK", string.Empty);
		// Left alignment set on the shared Dialog stays in effect until step 3 sets it back to
		// center.
		Dialog.instance.SetAlignMent(NGUIText.Alignment.Left);
		Dialog.instance.SetRect(800, 520);
		Dialog.instance.Open(GameUtil.GetLocalizedText(GameUtil.TextId.TUTORIAL_ENDLESS_OPEN_2), gameObject, "EndlessOpenAnnounce3", null, null, string.Empty);
	}
	
	public void EndlessOpenAnnounce3() {
		Dialog.instance.singleButton = true;
		Dialog.instance.SetButtonText("OK", string.Empty);
		Dialog.instance.SetAlignMent(NGUIText.Alignment.Center);
		Dialog.instance.SetRect(800, 520);
		Dialog.instance.Open(GameUtil.GetLocalizedText(GameUtil.TextId.TUTORIAL_ENDLESS_OPEN_3), gameObject, "EndlessOpenAnnounceEnd", null, null, string.Empty);
	}
	
	/// <summary>
	/// The flag is saved only here, so if the chain does not reach this point, the whole
	/// announcement plays again on the next return home.
	/// </summary>
	public void EndlessOpenAnnounceEnd() {
		SaveManager.SetGameFlag(SaveManager.GameFlag.EndlessModeOpen);
		OnDialogClosed();
		// Dialog.instance is shared by every dialog in this class, so single-button mode is turned
		// back off at the end of the chain.
		Dialog.instance.singleButton = false;
	}

	public void GoToLevelSelect() {
		AudioManager.instance.PlaySE(11);

		ShowHeader();
		
		playerCharacter.SetActive(false);
		windowGroup.gameObject.SetActive(false);
		levelWindowGroup.gameObject.SetActive(true);
		
		// After a return from a level, the world stored by LoadLevel is shown; otherwise the
		// furthest playable world is shown.
		displayedWorldLevel = loadedFromAnotherScene ? GlobalManager.instance.worldId : SaveManager.playableWorldId;
		float time = loadedFromAnotherScene ? 0f : 0.2f;
		// Cleared here so any later call animates the turn and reads the saved world.
		loadedFromAnotherScene = false;
		
		// The title stays hidden until GoToLevelSelectComp sets the new name and fades it in.
		stageTitleLabel.alpha = 0f;
		
		// The camera turns to x -22, y 180 to face the maps, and GoToLevelSelectComp runs when
		// iTween finishes.
		iTween.RotateTo(Camera.main.gameObject, iTween.Hash("x", -22f, "y", 180f, "time", time, "oncomplete", "GoToLevelSelectComp", "oncompletetarget", gameObject));
	}
	
	/// <summary>
	/// Also reached by Invoke from GoToBackStage and GoToNextStage after the title fade, so it
	/// rebuilds the whole view for whatever displayedWorldLevel now holds.
	/// </summary>
	private void GoToLevelSelectComp() {
		// Example: index 4 hides the extra label and index 5 shows it.
		if(displayedWorldLevel < 5) {
			extraLabel.gameObject.SetActive(false);
		}
		else {
			extraLabel.gameObject.SetActive(true);
		}
		
		// Every map is hidden first, so only the displayed world stays active whichever path led
		// here.
		foreach(GameObject obj in maps) {
			obj.SetActive(false);
		}
		maps[displayedWorldLevel].SetActive(true);
		// The map receives needClearProduction before the flag is cleared below.
		maps[displayedWorldLevel].GetComponent<CommonWorld>().DisplayPlayableLevel(displayedWorldLevel, needClearProduction, calledFromCoroutine);
		
		stageTitleLabel.text = maps[displayedWorldLevel].name;
		GameManger.FadeInUI(stageTitleLabel.gameObject, 0.2f);
		
		if(displayedWorldLevel == 0) {
			backButton.gameObject.SetActive(false);
		} else {
			backButton.gameObject.SetActive(true);
		}
		
		// Next is hidden at the furthest unlocked world, matching the bound in GoToNextStage.
		if(displayedWorldLevel == SaveManager.playableWorldId) {
			nextButton.gameObject.SetActive(false);
		} else {
			nextButton.gameObject.SetActive(true);
		}

		if(needClearProduction) {
			// The coroutine runs at once up to its first yield, and only then is the flag cleared.
			// Clearing it also stops the GoToLevelSelectComp call that the coroutine's
			// GoToNextStage schedules from starting the sequence a second time.
			StartCoroutine("StartClearProduction");			
			needClearProduction = false;
		}
		
		// The extra world (index 5) shows its tutorial until ExtraStageTutorialClose saves the
		// flag.
		if(displayedWorldLevel == 5) {
			bool isExtraOpen = SaveManager.GetGameFlag(SaveManager.GameFlag.ExtraStateOpen);
			if(!isExtraOpen) {
				ExtraStageTutorial();
			}
		}
	}

	/// <summary>
	/// Hides the level UI and blocks star taps while the dialog is open; the close path restores
	/// both.
	/// </summary>
	public void ExtraStageTutorial() {
		levelWindowGroup.gameObject.SetActive(false);
		touchLevelEnabled = false;
		
		Dialog.instance.singleButton = true;
		Dialog.instance.SetButtonText("OK", string.Empty);
		Dialog.instance.SetAlignMent(NGUIText.Alignment.Left);
		Dialog.instance.SetRect(800, 520);
		Dialog.instance.Open(GameUtil.GetLocalizedText(GameUtil.TextId.TUTORIAL_EXTRA_STAGE), gameObject, "ExtraStageTutorialClose", null, null, GameUtil.GetLocalizedText(GameUtil.TextId.EXTRA_TITLE));
	}
	
	public void ExtraStageTutorialClose() {
		SaveManager.SetGameFlag(SaveManager.GameFlag.ExtraStateOpen);
		// _ExtraStageTutorialClose is called by name 0.1 s later to restore the level UI and star
		// taps.
		Invoke("_ExtraStageTutorialClose", 0.1f);
	}
	
	public void _ExtraStageTutorialClose() {
		levelWindowGroup.gameObject.SetActive(true);
		touchLevelEnabled = true;
	}
	
	/// <summary>
	/// Executes after sceneloaded.
	/// </summary>
	/// <returns>The clear production.</returns>
	private IEnumerator StartClearProduction() {
		// disables input and will enable after named wait seconds
		homeButton.enabled = false;
		// Input stays blocked for the whole sequence: 1.0 + 1.0 = 2 s, or 1.2 + 0.5 + 1.0 + 1.0 =
		// 3.7 s when the world changes.
		updateEnabled = false;
		
		if(needGoToNextWorld) {
			yield return new WaitForSeconds(1.2f);
			// set flag that removes link line
			needLinkLine = false;
			// The GoToLevelSelectComp that GoToNextStage schedules passes this flag on to
			// DisplayPlayableLevel.
			calledFromCoroutine = true;
			// because go to next stage called by button named it disables to input from.
			updateEnabled = true;
			// GoToNextStage goes through isTappable, which refuses every tap while updateEnabled
			// is false; it can still be refused if a tap was accepted within the last 0.5 s.
			GoToNextStage();
			// This wait covers the 0.3 s Invoke of GoToLevelSelectComp, so the new world's map is
			// active before input is blocked again.
			yield return new WaitForSeconds(0.5f);
			needGoToNextWorld = false;
			updateEnabled = false;
		}
		
		yield return new WaitForSeconds(1.0f);
	
		// start displaying effect of opening star
		maps[displayedWorldLevel].GetComponent<CommonWorld>().OpenNewLevelEffect(SaveManager.nextOpenLevel());
		
		yield return new WaitForSeconds(1.0f);
		
		// star is displayed after 1 seconds
		maps[displayedWorldLevel].GetComponent<CommonWorld>().OpenNewLevel(SaveManager.nextOpenLevel(), needLinkLine);
		
		// Input comes back only after the new level has been revealed.
		homeButton.enabled = true;
		updateEnabled = true;
		calledFromCoroutine = false;

		// Asks once for a store rating when the level last started is the first level of world id
		// 1; the saved flag keeps the prompt from repeating.
		if(GlobalManager.instance.levelId == LevelSetting.GetWorldStartLevelId(1) && !SaveManager.requestedReview) {
			RequestReview();
			SaveManager.requestedReview = true;
		}
	}
	
	/// <summary>
	/// A tap passes only if more than tapInterval has elapsed since the last accepted tap, and only
	/// accepted taps move the timestamp. Example: accepted at 10.0 s, a tap at 10.3 s fails because
	/// 10.5 is not below 10.3, and one at 10.6 s passes.
	/// </summary>
	private bool isTappable() {
		if(!updateEnabled) {
			return false;
		}
		if(previousTapTime + tapInterval < Time.time) {
		    previousTapTime = Time.time;
		    return true;
		}
		return false;
	}
	
	/// <summary>
	/// The bound check runs before isTappable, so a press at world 0 does not use up the debounce
	/// window.
	/// </summary>
	public void GoToBackStage() {
		if(displayedWorldLevel==0) {
			return;
		}
		if(!isTappable()) {
			return;
		}

		AudioManager.instance.PlaySE(11);
		
		// The old map is hidden at once; GoToLevelSelectComp, invoked 0.3 s later after the 0.2 s
		// title fade, shows the new one.
		maps[displayedWorldLevel].SetActive(false);
		displayedWorldLevel--;
		
		GameManger.FadeOutUI(stageTitleLabel.gameObject, 0.2f);
		Invoke("GoToLevelSelectComp", 0.3f);
	}

	public void GoToNextStage() {
		// Cannot move past the furthest playable world held by SaveManager.
		if(displayedWorldLevel==SaveManager.playableWorldId) {
			return;
		}
		if(!isTappable()) {
			return;
		}

		AudioManager.instance.PlaySE(11);
		
		maps[displayedWorldLevel].SetActive(false);
		displayedWorldLevel++;
		
		GameManger.FadeOutUI(stageTitleLabel.gameObject, 0.2f);
		Invoke("GoToLevelSelectComp", 0.3f);
	}
	
	/// <summary>
	/// Mouses the touch event.
	/// </summary>
	private void MouseEvent() {
	    if(Input.GetMouseButtonDown(0)) {
	        SelectLevel(Input.mousePosition);
	    }
	}
	
	/// <summary>
	/// Touchs the event.
	/// </summary>
	private void TouchEvent() {
		// Every touch that begins this frame is tested, so several fingers can hit stars at once;
		// startLoadingLevel in SelectLevel lets only the first load start.
		if(Input.touchCount > 0) {
			foreach (Touch touch in Input.touches) {
				if(touch.phase == TouchPhase.Began) {
			        SelectLevel(touch.position);					
				}
			}
		}
	}

	/// <summary>
	/// Selects the level.
	/// </summary>
	private void SelectLevel(Vector3 position) {
		// Cleared while the extra-world tutorial dialog is open.
		if(!touchLevelEnabled) {
			return;
		}
		
	    Ray ray = Camera.main.ScreenPointToRay(position);
	    RaycastHit hit;
	    // Only the nearest collider along the ray counts, so a star behind another collider cannot
	    // be selected.
	    if (Physics.Raycast(ray, out hit)) {
			if(hit.collider.gameObject.tag == "LevelSelectStar") {
				// The heart check comes before the loading guard, so with no hearts every star tap
				// opens the dialog and no load starts.
				if(SaveManager.heart < 1) {
					stamina.NoHeartDialog();
					return;
				}
			
				if(startLoadingLevel) {
					return;
				}
				// Nothing here clears it, so only one load can begin from this scene; Start resets
				// it when the menu loads again.
				startLoadingLevel = true;
				
				AudioManager.instance.PlaySE(11);
				
				int hittedId = hit.collider.gameObject.GetComponent<CommonButton>().id;
		        StartGame(hittedId);
			}
		}
	}
	
	/// <summary>
	/// Fades out BGM.
	/// </summary>
	private void FadeOutBGM() {
		AudioManager.instance.FadeoutBGM();
	}
	
	/// <summary>
	/// Starts the game.
	/// </summary>
	public void StartGame(int levelId) {

		// A level whose related tutorial (any id other than -1) has not been completed redirects
		// to that tutorial, which is recorded as complete at once. Example: tapping level 12 tied
		// to tutorial 10 with completeTutorialLevel 5 loads level 10 and stores 10; the next tap
		// on 12 loads 12.
		int tutorialId = LevelSetting.RelatedTutorialId(levelId);
		int completeTutorialId = SaveManager.completeTutorialLevel;

		if(tutorialId == -1 || completeTutorialId >= tutorialId) {
			GlobalManager.instance.levelId = levelId;
		} else {
			GlobalManager.instance.levelId = tutorialId;
			SaveManager.completeTutorialLevel = tutorialId;
		}

		// Extra mode follows the tapped levelId, not the tutorial it may have been redirected to;
		// levels from the start of world 5 onward count as extra.
		if(levelId < LevelSetting.GetWorldStartLevelId(5)) {
			GlobalManager.instance.isExtraMode = false;
		} else {
			GlobalManager.instance.isExtraMode = true;
		}

		StartCoroutine(LoadLevel());
	}
	
	/// <summary>
	/// Fades in the loading panel over 0.2 s, stores the world for the return trip, then loads the
	/// level's scene asynchronously.
	/// </summary>
	private IEnumerator LoadLevel() {
		Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Small);
		Handheld.StartActivityIndicator();
		
		loadingPanel.gameObject.SetActive(true);
		TweenAlpha tween = loadingPanel.gameObject.AddComponent<TweenAlpha>();
		tween.from = 0f;
		tween.to = 1f;
		tween.duration = 0.2f;
		tween.ignoreTimeScale = false;
		yield return new WaitForSeconds(0.2f);

		// GoToLevelSelect reads this back when the menu is reloaded with loadedFromAnotherScene
		// set; level 0 always maps to world 0, whatever world was displayed.
		GlobalManager.instance.worldId = displayedWorldLevel;
		if(GlobalManager.instance.levelId == 0) {
			GlobalManager.instance.worldId = 0;
		}
		// The scene name comes from the final levelId, so a tutorial redirect loads the tutorial's
		// scene.
		AsyncOperation async = Application.LoadLevelAsync(LevelSetting.GetSceneName(GlobalManager.instance.levelId));
		yield return async;
	}
	
	// Setting switch
	public void ChangeSetting(int settingChangeId) {
		// Only setting id 2 is handled; any other id does nothing.
		switch(settingChangeId) {
		case 2:
			SaveManager.SwitchGraphicsQualty();
			UpdateGraphicsQualityLabel();
			break;			
		}
	}

	private void UpdateGraphicsQualityLabel() {
		// Values 0 to 2 map to low, middle and high; any other value leaves the label unchanged.
		switch(SaveManager.graphicsQualty) {
		case 0:
			graphicsQualityLabel.text = "low";
			break;
		case 1:
			graphicsQualityLabel.text = "middle";
			break;
		case 2:
			graphicsQualityLabel.text = "high";
			break;
		}
	}
	
	public void OnShareButtonClicked(int shareServiceId) {
		windowGroup.OpenWindow(1);
	}
	
	/// <summary>
	/// Starts the ranking mode.
	/// </summary>
	public void StartRankingMode() {
		// Endless mode loads the WorldMap scene directly and synchronously, without StartGame's
		// heart check, tutorial redirect or loading panel.
		GlobalManager.instance.isExtraMode = true;
		GlobalManager.instance.levelId = LevelSetting.ENDLESS_LEVEL;
		Application.LoadLevel("WorldMap");
	}

	/// <summary>
	/// Tween out.
	/// </summary>
	private void HideHeader() {
		// Both header fades reuse the same TweenAlpha; ResetToBeginning restarts it from the new
		// from value even if the previous fade is still playing.
		tweenAlpha.enabled = true;
		tweenAlpha.from = 1f;
		tweenAlpha.to = 0f;
		tweenAlpha.duration = 0.1f;
		tweenAlpha.delay = 0f;
		tweenAlpha.ignoreTimeScale = false;
		tweenAlpha.ResetToBeginning();
	    tweenAlpha.Play();
	}
	
	/// <summary>
	/// Tween In.
	/// </summary>
	private void ShowHeader() {
		tweenAlpha.enabled = true;
		tweenAlpha.from = 0f;
		tweenAlpha.to = 1f;
		tweenAlpha.duration = 0.1f;
		tweenAlpha.delay = 0f;
		tweenAlpha.ignoreTimeScale = false;
		tweenAlpha.ResetToBeginning();
	    tweenAlpha.Play();
	}
	
	private void RequestReview() {
		string text = GameUtil.GetLocalizedText(GameUtil.TextId.REVIEW_REQUEST);
		Dialog.instance.SetButtonText(GameUtil.GetLocalizedText(GameUtil.TextId.REVIEW_YES), GameUtil.GetLocalizedText(GameUtil.TextId.REVIEW_NO));
		Dialog.instance.SetRect(800, 480);
		Dialog.instance.Open(text, gameObject, "OpenReviewPage", null, null, string.Empty);		
	}
	
	private void OpenReviewPage() {
		string url = StoreUrlAbroad();
		Application.OpenURL(url);
	}
	
	private string StoreUrlJP() {
		return "https://play.google.com/store/apps/details?id=com.example.game.jp&amp;hl=ja";
	}
	
	private string StoreUrlAbroad() {
		return "https://play.google.com/store/apps/details?id=com.example.game";
	}
	
	public void ShareTwitter() {
		ShareUtility.instance.ShareTwitter();
	}
	
	public void ShareFacebook() {
		ShareUtility.instance.ShareFacebook();
	}
	
	/// <summary>
	/// Debug actions refill stamina, reset progress and reload the MainMenu scene, or open every
	/// level, and each closes the current window.
	/// </summary>
	public void OnDebug_Heart() {
		FindObjectOfType<Stamina>().HealForDebug();
		AudioManager.instance.PlaySE(11);
		windowGroup.CloseWindow();
	}

	public void OnDebug_Reset() {
		FindObjectOfType<SaveManager>().levelReset();
		AudioManager.instance.PlaySE(15);
		windowGroup.CloseWindow();
		Application.LoadLevel("MainMenu");
	}
	
	public void OnDebug_OpenAll() {
		FindObjectOfType<SaveManager>().allLevelOpen();
		AudioManager.instance.PlaySE(1);
		windowGroup.CloseWindow();
	}
	
	public void OnCharacterClicked() {
		character.SetTrigger("Jump");
	}
}
