using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

/// <summary>
/// Runs one level: picks the hero, handles special attacks and their cooldown, checks each level's
/// win condition, and drives the pause, fail, complete and ad flows.
/// </summary>
public class GamePlayManager : MonoBehaviour {

	public GameObject player;
	public GameObject[] mainPlayers;
	public GameObject mainCam;
	public GameObject[] arrow;
	public GameObject mainCanvas;
	public GameObject pausePanel;
	public GameObject levelFailPanel;
	public GameObject levelCompletePanel;
	public GameObject confirmPanel;
	public GameObject rateUsPanel;
	public GameObject unlockPanel;
	public GameObject miniMap;
	public GameObject nextBtn;
	public GameObject skipBtn;
	public LevelManager lm;
	public DialogScript dialogScript;
	public Text rewardText;
	public GameObject flameThrowFire;
	public GameObject[] allFlameThrowFires;
	public GameObject haduKin;
	public GameObject haduKinPOS;
	public GameObject[] allHaduKinPOS;
	public Slider healthBar;
	public GameObject haduKinBtn;
	public GameObject fireFromAboveBtn;
	public GameObject meteoritesBtn;
	public GameObject loadingBarForBtn;
	public GameObject[] objectivePoints;
	public GameObject tutorial;
	public GameObject modeTutorial;
	public AudioSource fireBallExp;


	private RewardedVideo rewardBasedVideoAd;
	bool sirenCheck;
	bool oneTimeCheck;
	bool twoTimeCheck;
	bool threeTimeCheck;
	bool radialBarCheck;


	void Start () {
		// Hides every child named "Reward" anywhere under the fail panel before it is ever shown.
		RecursiveAllObjs(levelFailPanel.transform);

		GameConstants.isLevelComplete = false;
		GameConstants.isLevelFail = false;
		GameConstants.firstObjectiveCleared = false;
		GameConstants.secondObjectiveCleared = false;
		GameConstants.enemyDeadCount = 0;
		GameConstants.carDestructionCount  = 0;

		if(PlayerPrefs.GetInt(GameConstants.tutorial) == 1)
		{
		    tutorial.SetActive(false);
        }

		if(GameConstants.activeLevel == 15)
			nextBtn.SetActive(false);

		rewardBasedVideoAd = FindObjectOfType<RewardedVideo>();
		// The request is delayed one second, which gives the RewardedVideo object time to set
		// itself up.
		Invoke("RequestRewardedVideo",1);
		
#if UNITY_IOS
		Advertisement.Initialize(GameConstants.UnityIOSAdID);
#else
		Advertisement.Initialize(GameConstants.UnityAndroidAdID);
#endif
		
		Analytics.LogScreen("GamePlay");
		Analytics.LogLevelStart(GameConstants.activeLevel);

		Screen.orientation = ScreenOrientation.LandscapeLeft;
	}

	public void hideTutorial () {
		PlayerPrefs.SetInt(GameConstants.tutorial,1);
		PlayerPrefs.Save();
		tutorial.SetActive(false);
	}

	public void hideModeTutorial () {
		modeTutorial.SetActive(false);
	}

	public void loadNextObjective () {
		// Range with ints excludes the upper bound, so only objective points 0 to 13 can be
		// picked.
		objectivePoints[UnityEngine.Random.Range(0,14)].SetActive(true);
	}

	public void loadActivePlayer () {
		Debug.Log("GameConstants.activeCharacter  "+GameConstants.activeCharacter);
		// Each hero has its own model, flame object, fireball spawn point and special button; an
		// unknown value falls back to the first hero without enabling any special button or
		// minimap target.
		switch(GameConstants.activeCharacter)
		{
			case 1:
				mainPlayers[0].SetActive(true);
				player = mainPlayers[0];
				flameThrowFire = allFlameThrowFires[0];
				haduKinPOS = allHaduKinPOS[0];
				haduKinBtn.SetActive(true);
				if(GameConstants.activeMode == 2)
				miniMap.GetComponent<KGFMapSystem>().SetTarget(mainPlayers[0]);
				break;
			
			case 2:
				mainPlayers[1].SetActive(true);
				player = mainPlayers[1];
				flameThrowFire = allFlameThrowFires[1];
				haduKinPOS = allHaduKinPOS[1];
				fireFromAboveBtn.SetActive(true);
				if(GameConstants.activeMode == 2)
				miniMap.GetComponent<KGFMapSystem>().SetTarget(mainPlayers[1]);
				break;
			
			case 3:
				mainPlayers[2].SetActive(true);
				player = mainPlayers[2];
				flameThrowFire = allFlameThrowFires[2];
				haduKinPOS = allHaduKinPOS[2];
				meteoritesBtn.SetActive(true);
				if(GameConstants.activeMode == 2)
				miniMap.GetComponent<KGFMapSystem>().SetTarget(mainPlayers[2]);
				break;

			default:
				mainPlayers[0].SetActive(true);
				player = mainPlayers[0];
				flameThrowFire = allFlameThrowFires[0];
				haduKinPOS = allHaduKinPOS[0];
				break;
		}
	}

	public void showHaduKin() {
        Debug.Log("killer GamePlayerManager showHaduKin" );
        switch(GameConstants.activeCharacter)
		{
			case 1:
				// Only the first hero fires the fireball; heroes 2 and 3 use the rocket-style
				// specials instead.
				Instantiate(haduKin,haduKinPOS.transform.position,haduKinPOS.transform.rotation);
				break;
			
			case 2:
			case 3:
				break;

			default:
				Instantiate(haduKin,haduKinPOS.transform.position,haduKinPOS.transform.rotation);
				break;
		}
		// Clears the hadu state after firing, which makes the attack available again.
		toggleHadukin(false);
	}

	public void hideFlames() {
		flameThrowFire.SetActive(false);
	}

	public void showFlames() {
		flameThrowFire.SetActive(true);
	}

	public void toggleFlameThrower(bool val) {
        Debug.Log("killer GamePlayerManager toggleFlameThrower:" + val);
        if(val)
		{
			player.GetComponent<Animator>().SetBool("throw",true);
			// Flames appear half a second after the throw animation starts.
			Invoke("showFlames",0.5f);
			GameConstants.isThrowing = true;
		}
		else
		{
			player.GetComponent<Animator>().SetBool("throw",false);
			// The flames turn off at once and again after half a second, which also covers a
			// pending showFlames call from a quick press and release.
			flameThrowFire.SetActive(false);
			Invoke("hideFlames",0.5f);
			flameThrowFire.GetComponent<AudioSource>().Stop();
			GameConstants.isThrowing = false;
		}
	}

	public void restoreRocket() {
		GameConstants.isRocket = false;
	}


	public void toggleHadukin(bool val) {
        Debug.Log("killer GamePlayerManager toggleHadukin:" + val);
        switch(GameConstants.activeCharacter)
		{
			case 1:
                // isHadu blocks a second fireball while one is winding up; any call that is not a
                // fresh start resets the state.
                if (val && !GameConstants.isHadu)
                {
                    player.GetComponent<Animator>().SetBool("hadu", true);
                    Invoke("showHaduKin", 0.7f);
                    GameConstants.isHadu = true;
                }
                else
                {
                    player.GetComponent<Animator>().SetBool("hadu", false);
                    GameConstants.isHadu = false;
                }
				break;
			
			case 2:
			case 3:
				break;

			default:
                if (val && !GameConstants.isHadu)
                {
                    player.GetComponent<Animator>().SetBool("hadu", true);
                    Invoke("showHaduKin", 0.7f);
                    GameConstants.isHadu = true;
                }
                else
                {
                    player.GetComponent<Animator>().SetBool("hadu", false);
                    GameConstants.isHadu = false;
                }
				break;
		}
	}

	void RequestRewardedVideo () {
		rewardBasedVideoAd.RequestRewardBasedVideo();
	}

	public void showAdmobRewardedVideo ()
	{
		rewardBasedVideoAd.showAdmobRewardedVideo();
	}

	void Awake () {
		
		GameObject.FindGameObjectWithTag("Music").GetComponent<AudioSource>().volume = 0.3f;

		// Awake picks the hero before any Start runs, so enemies reading player in their own Start
		// find it already set.
		loadActivePlayer();
	}

	void OnApplicationQuit () {
	
		logGameTime();
		PlayerPrefs.Save();
	}

	public void logGameTime () {
		// Time.time counts seconds since the app started, so this covers the whole session, not
		// just this level.
		float minutesPlayed = Time.time/60;
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			pauseGame();
		}
		
		if(minutesPlayed > 5)
			Analytics.LogEvent("GamePlay","MinutesPlayed:GreaterThanFive",minutesPlayed);
		else if(minutesPlayed > 4)
			Analytics.LogEvent("GamePlay","MinutesPlayed:GreaterThanFour",minutesPlayed);
		else if(minutesPlayed > 3)
			Analytics.LogEvent("GamePlay","MinutesPlayed:GreaterThanThree",minutesPlayed);
		else if(minutesPlayed > 2)
			Analytics.LogEvent("GamePlay","MinutesPlayed:GreaterThanTwo",minutesPlayed);
		else if(minutesPlayed > 1)
			Analytics.LogEvent("GamePlay","MinutesPlayed:GreaterThanOne",minutesPlayed);	
		else if(minutesPlayed > 0)
			Analytics.LogEvent("GamePlay","MinutesPlayed:GreaterThanZero",minutesPlayed);
		
	}
	
	void Update () {
		if(GameConstants.isRocket)
		{
            if (!radialBarCheck)
			    loadingBarForBtn.gameObject.GetComponent<Image>().fillAmount += (Time.deltaTime * 0.1f);
			if(loadingBarForBtn.gameObject.GetComponent<Image>().fillAmount >= 1)
			{
				radialBarCheck = true;
				if(GameConstants.activeCharacter == 2)
				{
					fireFromAboveBtn.GetComponent<Button>().interactable = true;
				}
				else if(GameConstants.activeCharacter == 3)
				{
					meteoritesBtn.GetComponent<Button>().interactable = true;
				}
                loadingBarForBtn.SetActive(false);
                restoreRocket();
                // Reset for the next use, since isRocket is cleared just before this.
                loadingBarForBtn.gameObject.GetComponent<Image>().fillAmount = 0;
                radialBarCheck = false;
			}
		}
		// oneTimeCheck is shared by fail and complete, so whichever triggers first keeps the other
		// from firing.
		if(GameConstants.isLevelFail && !oneTimeCheck)
		{
			Invoke("GameOver",1);
			oneTimeCheck = true;
		}

		//test levels
		if(GameConstants.activeLevel == 1 && GameConstants.activeMode == 1)
		{
			// Win checks use at-least, so a count that jumps past the target in one frame still
			// matches.
			if(GameConstants.enemyDeadCount >= 2 && !oneTimeCheck)
			{
				Invoke("LevelComplete",1);
				oneTimeCheck = true;
			}
		}

		if(GameConstants.activeLevel == 2 && GameConstants.activeMode == 1)
		{
			if(!GameConstants.isLevelComplete)
			{
				// Levels 2 and 3 first release a second enemy group at two kills, then complete at
				// the total count.
				if(GameConstants.enemyDeadCount >= 2 && !threeTimeCheck)
				{
					if(!threeTimeCheck)
					{
						lm.level2Enemy.SetActive(true);
						dialogScript.showDialog("现在阻止剩下的两个坏蛋");
						threeTimeCheck = true;
					}
				}
				else if(GameConstants.enemyDeadCount >= 4 && !oneTimeCheck)
				{
					Invoke("LevelComplete",1);
					oneTimeCheck = true;
				}
			}
		}

		if(GameConstants.activeLevel == 3 && GameConstants.activeMode == 1)
		{
			if(!GameConstants.isLevelComplete)
			{
				if(GameConstants.enemyDeadCount >= 2 && !threeTimeCheck)
				{
					if(!threeTimeCheck)
					{
						lm.level3Enemy.SetActive(true);
						dialogScript.showDialog("现在阻止剩下的三个坏蛋");
						threeTimeCheck = true;
					}
				}
				else if(GameConstants.enemyDeadCount >= 5 && !oneTimeCheck)
				{
					Invoke("LevelComplete",1);
					oneTimeCheck = true;
				}
			}
		}

		if(GameConstants.activeLevel == 4 && GameConstants.activeMode == 1)
		{
			if(GameConstants.carDestructionCount >= 3 && !oneTimeCheck)
			{
				Invoke("LevelComplete",1);
				oneTimeCheck = true;
			}
		}

		if(GameConstants.activeLevel == 5 && GameConstants.activeMode == 1)
		{
			if(GameConstants.enemyDeadCount >= 2 && !oneTimeCheck)
			{
				Invoke("LevelComplete",1);
				oneTimeCheck = true;
			}
		}

		if(GameConstants.activeLevel == 6 && GameConstants.activeMode == 1)
		{
			if(GameConstants.enemyDeadCount >= 3 && !oneTimeCheck)
			{
				Invoke("LevelComplete",1);
				oneTimeCheck = true;
			}
		}

		if(GameConstants.activeLevel == 7 && GameConstants.activeMode == 1)
		{
			if(GameConstants.carDestructionCount >= 1 && !oneTimeCheck)
			{
				Invoke("LevelComplete",1);
				oneTimeCheck = true;
			}
		}

		if(GameConstants.activeLevel == 8 && GameConstants.activeMode == 1)
		{
			// Unlike levels 2 and 3, level 8 has no isLevelComplete guard around its checks.
			if(GameConstants.enemyDeadCount >= 3 && !threeTimeCheck)
			{
				if(!threeTimeCheck)
				{
					lm.level8Enemy.SetActive(true);
					dialogScript.showDialog("现在阻止剩下的三个坏蛋");
					threeTimeCheck = true;
				}
			}
			else if(GameConstants.enemyDeadCount >= 6 && !oneTimeCheck)
			{
				Invoke("LevelComplete",1);
				oneTimeCheck = true;
			}
		}

		if(GameConstants.activeLevel == 9 && GameConstants.activeMode == 1)
		{
			if(GameConstants.enemyDeadCount >= 4 && !oneTimeCheck)
			{
				Invoke("LevelComplete",1);
				oneTimeCheck = true;
			}
		}

		if(GameConstants.activeLevel == 10 && GameConstants.activeMode == 1)
		{
			if(GameConstants.enemyDeadCount >= 1 && !oneTimeCheck)
			{
				Invoke("LevelComplete",1);
				oneTimeCheck = true;
			}
		}

		if(GameConstants.activeLevel == 11 && GameConstants.activeMode == 1)
		{
			if(GameConstants.enemyDeadCount >= 3 && !oneTimeCheck)
			{
				Invoke("LevelComplete",1);
				oneTimeCheck = true;
			}
		}

		if(GameConstants.activeLevel == 12 && GameConstants.activeMode == 1)
		{
			if(GameConstants.enemyDeadCount >= 2 && !oneTimeCheck)
			{
				Invoke("LevelComplete",1);
				oneTimeCheck = true;
			}
		}

		if(GameConstants.activeLevel == 13 && GameConstants.activeMode == 1)
		{
			if(GameConstants.enemyDeadCount >= 4 && !oneTimeCheck)
			{
				Invoke("LevelComplete",1);
				oneTimeCheck = true;
			}
		}

		if(GameConstants.activeLevel == 14 && GameConstants.activeMode == 1)
		{
			if(GameConstants.enemyDeadCount >= 3 && !oneTimeCheck)
			{
				Invoke("LevelComplete",1);
				oneTimeCheck = true;
			}
		}

		if(GameConstants.activeLevel == 15 && GameConstants.activeMode == 1)
		{
			if(GameConstants.enemyDeadCount >= 6 && !oneTimeCheck)
			{
				Invoke("LevelComplete",1);
				oneTimeCheck = true;
			}
		}
	}
	
	public void ShowRewardedAd () {
		if (Advertisement.IsReady("rewardedVideo")) {
			var options = new ShowOptions { resultCallback = HandleShowResult };
			Advertisement.Show("rewardedVideo", options);
		}
		else
		{
			rewardText.text = "现在没有奖励";
		}
	}
	
	void HandleShowResult (ShowResult result) {
		switch (result) {
			case ShowResult.Failed:
				Debug.LogError ("The ad failed to be shown.");
				rewardText.text = "No Reward At the Moment Or No Internet!";
				break;
			case ShowResult.Skipped:
				Debug.Log ("The ad was skipped before reaching the end.");
				rewardText.text = "No Reward At the Moment Or No Internet!";
				break;
			case ShowResult.Finished:
				Debug.Log ("The ad was successfully shown.");
				// A fully watched rewarded ad skips the level: it advances progress and goes
				// straight to level selection.
				Analytics.LogEvent("GamePlay","RewardedVideo",GameConstants.activeLevel);
				nextLevel();
				gotoLevelSelection();
				break;
		}
	}
	
	public void pauseGame () 
	{
        Debug.Log("killer--GamePlayManager--pauseGame");
        MyAdvertisementManager.OnShowInnerAds(10);
        
        GameConstants.pauseCheck = true;
		Time.timeScale =  0;
		pausePanel.SetActive(true);
	}
	
	public void resumeGame ()
	{
        
        // pauseCheck clears 0.4 seconds after resuming, so other code still sees the game as
        // paused for a moment.
        Invoke("clearPauseCheck",0.4f);
		Time.timeScale =  1;
		pausePanel.SetActive(false);
	}

	public void clearPauseCheck()
	{
		GameConstants.pauseCheck = false;
	}

	public void toMainMenu ()
	{
		Time.timeScale = 1;
		
		YAdsController.ShowNativeInteractionAD(1,"原生_回主菜单");
		Application.LoadLevel("MainMenu");
	}
	

	public void restartGame ()
	{
        Debug.Log("killer GamePlayerManager restartGame:" + GameConstants.isLevelComplete);
        MyAdvertisementManager.OnShowVideoAds();
		
		
		
		if(GameConstants.isLevelComplete)
		{
			// LevelComplete has already raised activeLevel through nextLevel, so step back one to
			// replay the same level.
			GameConstants.activeLevel--;
			Time.timeScale = 1;
			Application.LoadLevel("GamePlay");			
		}
		else
		{
			Time.timeScale = 1;
			Application.LoadLevel("GamePlay");
		}
	}

	public void toMainMenuWithAd ()
	{
        Debug.Log("killer GamePlayerManager toMainMenuWithAd");
        Time.timeScale = 1;

		Application.LoadLevel("MainMenu");
	}
	
	public void restartGameWithAd ()
	{
        Debug.Log("killer GamePlayerManager restartGameWithAd");
        MyAdvertisementManager.OnShowVideoAds();
        
        Time.timeScale = 1;
		
		TsAdsManager.ShowAdmobInterstitial();
		TsAdsManager.InitializeAdmobInterstitial();
		Application.LoadLevel("GamePlay");
	}
	
	public void nextLevel ()
	{
		if(GameConstants.activeLevel == 10)
		{
			if(PlayerPrefs.GetInt(GameConstants.car1) != 1)
			{
				toggleUnlockPanel(true);
				
				PlayerPrefs.SetInt(GameConstants.car1,1);
				PlayerPrefs.Save();
			}
		}
		
		if(GameConstants.activeLevel == 15)
		{
			if(PlayerPrefs.GetInt(GameConstants.car2) != 1)
			{
				toggleUnlockPanel(true);
				
				PlayerPrefs.SetInt(GameConstants.car2,1);
				PlayerPrefs.Save();
			}
		}
		
		
		// Progress is saved only when the player is at or beyond the furthest unlocked level, so
		// replaying an earlier level never lowers it. Example: clearing level 3 with 3 saved
		// stores 4.
		if(GameConstants.activeLevel >= PlayerPrefs.GetInt(GameConstants.unlockedLevels,0))
		{	
			GameConstants.activeLevel++;
			
			Debug.Log("unlockedLevels: " + GameConstants.activeLevel);
			
			PlayerPrefs.SetInt(GameConstants.unlockedLevels,GameConstants.activeLevel);
			PlayerPrefs.Save();
		}
		else 
		{
			GameConstants.activeLevel++;
		}
	}

	public void toggleUnlockPanel (bool val){
		if(val){
			unlockPanel.SetActive(true);
		}else{
			unlockPanel.SetActive(false);
		} 
	}

	public void gotoLevelSelection () {
		Application.LoadLevel("LevelSelection");
	}

	public void toggleRatePanel (bool val){
		if(val){
			rateUsPanel.SetActive(true);
		}else{
			rateUsPanel.SetActive(false);
		} 
	}

	public void toggleConfirmPanel (bool val){
		if(val){
			levelFailPanel.SetActive(false);
			confirmPanel.SetActive(true);

		}else{
			confirmPanel.SetActive(false);
			levelFailPanel.SetActive(true);
		} 
	}
	
	public void GameOver (){

		// twoTimeCheck makes GameOver and LevelComplete mutually exclusive, and each runs once per
		// level.
		if(!twoTimeCheck)
		{
            Debug.Log("killer  GamePlayManager Game Over游戏失败");
            MyAdvertisementManager.OnShowInnerAds(10);
            Analytics.LogLevelFail(GameConstants.activeLevel);
			levelFailPanel.SetActive(true);	
			GameConstants.privacyCount++;
            
			twoTimeCheck = true;			
		}
	}
	
	public void LevelComplete (){

		if(!twoTimeCheck)
		{
            Debug.Log("killer  GamePlayManager Level Complete 游戏成功");
            MyAdvertisementManager.OnShowInnerAds(10);
            // Logged before nextLevel raises activeLevel.
            Analytics.LogLevelComplete(GameConstants.activeLevel);
			levelCompletePanel.SetActive(true);
			nextLevel();
			toggleRatePanel(true);
			GameConstants.privacyCount++;
			twoTimeCheck = true;
			// Set last so restartGame knows activeLevel was already raised.
			GameConstants.isLevelComplete = true;
		}	
	}

	public void RateUs () {
		Application.OpenURL(GameConstants.rateUsLink);
		PlayerPrefs.SetInt(GameConstants.rateUs,1);
		PlayerPrefs.Save();

		toggleRatePanel(false);
	}

	public void fadeIn(float time)
	{
		iTween.CameraFadeAdd();
		iTween.CameraFadeTo (iTween.Hash ("amount", 1f, "time", time));
		// The screen goes back in two seconds, whatever fade-in time was passed.
		Invoke("fadeOut",2);
	}

	public void fadeOut()
	{
		iTween.CameraFadeAdd();
		iTween.CameraFadeTo (iTween.Hash ("amount", 0f, "time", 1.5));
	}

	public void RecursiveAllObjs(Transform parent)
	{
		for (int i = 0; i < parent.childCount; i++) 
		{
			Transform child = parent.GetChild (i);
			
			if(child.name == "Reward")
			    child.gameObject.SetActive (false);	
			
			Debug.Log ("yy   "+parent.name+"   "+child.gameObject.name+"  "+child.gameObject.activeSelf+"  "+child.localPosition);
			if(child.childCount > 0)
				RecursiveAllObjs(child);
		}
	}

}
