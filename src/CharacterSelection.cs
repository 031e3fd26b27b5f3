/*
 * Runs a hero picker that shows one of three hero models and its power image at a time. It
 * switches the lock overlay and the select and unlock buttons from PlayerPrefs flags: hero 1 is
 * always open, hero 2 opens when the car1 key holds 1, and hero 3 when car2 does. currentCharacter
 * is the shared state: nextCar and prevCar wrap it, unlockCharacter branches on it, and
 * toLevelSelection hands it on through GameConstants. A finished rewarded video writes the car1
 * flag and updates the widgets in place.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class CharacterSelection : MonoBehaviour {
	/// <summary>
	/// Played by the hero-cycling, scene-change and rewarded-ad handlers, so it also sounds once
	/// when Start calls nextCar.
	/// </summary>
	public AudioSource btnSound;
	public GameObject loading;
	public GameObject[] characters;
	/// <summary>
	/// Shared lock overlay: shown for a locked hero and hidden while any of the three panels is
	/// open.
	/// </summary>
	public GameObject lockImg;
	public GameObject dialog;
	/// <summary>
	/// Receives the message for an unavailable, skipped or failed rewarded video; no code here
	/// clears it.
	/// </summary>
	public Text dialogTxt;
	public GameObject selectBtn;
	public GameObject unlockBtn;
	
	public GameObject confirmationPanel;
	public GameObject completionPanel;
	public GameObject storePanel;

	public GameObject[] powersImg;

	/// <summary>
	/// Hero number 1 to 3 once nextCar or prevCar has run; the inspector value is only a starting
	/// point, because Start advances it by one before anything is drawn.
	/// </summary>
	public int currentCharacter;
	
	
	void Start()
	{
        // Advancing here draws the first hero: the default 0 becomes 1, a stored 3 wraps to 1, and
        // a stored 1 starts on hero 2.
        this.nextCar();
        Debug.Log("killer CharacterSelection Start：" + this.gameObject.name);
        MyAdvertisementManager.OnShowInnerAds(10);

        // GameObject.Find returns only active objects, so an inactive object named store is left
        // as it is; the lookup runs a second time when the first succeeds.
        if (GameObject.Find("store"))
        {
           GameObject.Find("store").gameObject.SetActive(false);
        }
    }


    /// <summary>
    /// Plays the video only when the ad service reports it ready; the unlock itself happens later,
    /// in HandleShowResult.
    /// </summary>
    public void ShowRewardedAd()
	{	btnSound.Play();
		if (Advertisement.IsReady("rewardedVideo"))
		{
			var options = new ShowOptions { resultCallback = HandleShowResult };
			Advertisement.Show("rewardedVideo", options);
		}
		else {
			dialogTxt.text = "No Reward At the Moment Or No Internet Available!";
		}
	}
	
	/// <summary>
	/// Applies the same unlock as a finished rewarded video, writing the car1 flag and swapping the
	/// widgets, but with no ad and no analytics event.
	/// </summary>
	public void test()
	{
		PlayerPrefs.SetInt(GameConstants.car1, 1);
		PlayerPrefs.Save();
		lockImg.SetActive(false);
		confirmationPanel.SetActive(false);
		unlockBtn.SetActive(false);
		selectBtn.SetActive(true);
	}
	
	/// <summary>
	/// Only Finished changes state: it stores car1 as 1 and saves at once so the unlock survives a
	/// restart, then hides the lock and confirmation panel and shows selectBtn. The car1 key is
	/// written whichever hero is on screen. Skipped and Failed only set the message.
	/// </summary>
	void HandleShowResult (ShowResult result)
	{
		switch (result)
		{
		case ShowResult.Finished:
			Debug.Log("The ad was successfully shown.");
			Analytics.LogEvent("GamePlay", "RewardedVideo:UnlockCharacter", GameConstants.activeLevel);	
			PlayerPrefs.SetInt(GameConstants.car1, 1);
			PlayerPrefs.Save();
			lockImg.SetActive(false);
			confirmationPanel.SetActive(false);
			unlockBtn.SetActive(false);
			selectBtn.SetActive(true);
			break;
		case ShowResult.Skipped:
			Debug.Log("The ad was skipped before reaching the end.");
			dialogTxt.text = "No Reward At the Moment Or No Internet Available!";
			break;
		case ShowResult.Failed:
			Debug.LogError("The ad failed to be shown.");		
			dialogTxt.text = "No Reward At the Moment Or No Internet Available!";
			break;
		}
	}
	
	/// <summary>
	/// Routes the unlock button by hero: 2 opens the confirmation panel and 3 the completion panel,
	/// while hero 1 or any other value does nothing.
	/// </summary>
	public void unlockCharacter()
	{
		switch (currentCharacter) {
		case 2:
			toggleConfirmationPanel(true);
			break;
		case 3:
			toggleCompletionPanel(true);
			break;
		}
	}
	
	/// <summary>
	/// Opening shows the panel and hides lockImg; closing reverses both and does not read the
	/// unlock flags.
	/// </summary>
	public void toggleConfirmationPanel(bool val)
	{
		if(val == true){
			lockImg.SetActive(false);
			confirmationPanel.SetActive(true);
		}else{
			lockImg.SetActive(true);
			confirmationPanel.SetActive(false);
		}
	}
	
	/// <summary>
	/// Same pairing as toggleConfirmationPanel, applied to the completion panel.
	/// </summary>
	public void toggleCompletionPanel(bool val)
	{
		if(val == true){
			lockImg.SetActive(false);
			completionPanel.SetActive(true);
		}else{
			lockImg.SetActive(true);
			completionPanel.SetActive(false);
		}
	}
	
	/// <summary>
	/// Same pairing as toggleConfirmationPanel, applied to the store panel.
	/// </summary>
	public void toggleStorePanel(bool val)
	{
		if(val == true){
			lockImg.SetActive(false);
			storePanel.SetActive(true);
		}else{
			lockImg.SetActive(true);
			storePanel.SetActive(false);
		}
	}
	
	public void toLevelSelection()
	{
        Debug.Log("killer CharacterSelection toLevelSelection");
        // The choice must be stored before the load so that the LevelSelection scene can read it
        // from the static field.
        GameConstants.activeCharacter = currentCharacter;
		btnSound.Play();
		Application.LoadLevel("LevelSelection");
	}
	
	public void toMainMenu()
	{
        Debug.Log("killer CharacterSelection toMainMenu");
        btnSound.Play();
		Application.LoadLevel("MainMenu");
	}
	
	public void toModeSelection()
	{
        Debug.Log("killer CharacterSelection toModeSelection");
        btnSound.Play();
		Application.LoadLevel("ModeSelection");
	}

    /// <summary>
    /// Steps forward with wraparound: 3 becomes 4 and then 1, giving the order 1, 2, 3, 1.
    /// </summary>
    public void nextCar()
    {
        btnSound.Play();

        this.currentCharacter++;
        if (this.currentCharacter > 3)
        {
            this.currentCharacter = 1;
        }
        // The characters and powersImg arrays need at least three entries each, indexed by hero
        // number minus one. A locked hero shows unlockBtn in place of selectBtn.
        switch (this.currentCharacter)
        {
            case 1:
                Debug.Log("Killer CharacterSelection next 1");
                this.characters[0].SetActive(true);
                this.characters[1].SetActive(false);
                this.characters[2].SetActive(false);
                this.powersImg[0].SetActive(true);
                this.powersImg[1].SetActive(false);
                this.powersImg[2].SetActive(false);
                this.lockImg.SetActive(false);
                this.selectBtn.SetActive(true);
                this.unlockBtn.SetActive(false);
                break;
            case 2:
                Debug.Log("Killer CharacterSelection next 2");
                this.characters[0].SetActive(false);
                this.characters[1].SetActive(true);
                this.characters[2].SetActive(false);
                this.powersImg[0].SetActive(false);
                this.powersImg[1].SetActive(true);
                this.powersImg[2].SetActive(false);
                // GetInt returns 0 for a missing key, so on a fresh install hero 2 shows as
                // locked.
                if (PlayerPrefs.GetInt(GameConstants.car1) == 1)
                {
                    this.lockImg.SetActive(false);
                    this.selectBtn.SetActive(true);
                    this.unlockBtn.SetActive(false);
                }
                else
                {
                    this.lockImg.SetActive(true);
                    this.selectBtn.SetActive(false);
                    this.unlockBtn.SetActive(true);
                }
                break;
            case 3:
                Debug.Log("Killer CharacterSelection next 3");
                this.characters[0].SetActive(false);
                this.characters[1].SetActive(false);
                this.characters[2].SetActive(true);
                this.powersImg[0].SetActive(false);
                this.powersImg[1].SetActive(false);
                this.powersImg[2].SetActive(true);
                // Hero 3 reads the separate car2 key, which nothing in this class writes.
                if (PlayerPrefs.GetInt(GameConstants.car2) == 1)
                {
                    this.lockImg.SetActive(false);
                    this.selectBtn.SetActive(true);
                    this.unlockBtn.SetActive(false);
                }
                else
                {
                    this.lockImg.SetActive(true);
                    this.selectBtn.SetActive(false);
                    this.unlockBtn.SetActive(true);
                }
                break;
            // Reached only when the value is 0 or below after the increment, for example -2
            // becoming -1. It shows the first model but leaves powersImg as they were.
            default:
                Debug.Log("Killer CharacterSelection next def");
                this.characters[0].SetActive(true);
                this.characters[1].SetActive(false);
                this.characters[2].SetActive(false);
                this.lockImg.SetActive(false);
                this.selectBtn.SetActive(true);
                this.unlockBtn.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// Steps back: 1 becomes 0 and wraps to 3. Only an exact 0 wraps, so a value that lands on -1,
    /// or on 4 and above (a start of 5 gives 4), falls to the default branch.
    /// </summary>
    public void prevCar()
    {
        btnSound.Play();

        this.currentCharacter--;
        if (this.currentCharacter == 0)
        {
            this.currentCharacter = 3;
        }
        switch (this.currentCharacter)
        {
            case 1:
                Debug.Log("Killer CharacterSelection prev 1");
                this.characters[0].SetActive(true);
                this.characters[1].SetActive(false);
                this.characters[2].SetActive(false);
                this.powersImg[0].SetActive(true);
                this.powersImg[1].SetActive(false);
                this.powersImg[2].SetActive(false);
                this.lockImg.SetActive(false);
                this.selectBtn.SetActive(true);
                this.unlockBtn.SetActive(false);
                break;
            case 2:
                Debug.Log("Killer CharacterSelection prev 2");
                this.characters[0].SetActive(false);
                this.characters[1].SetActive(true);
                this.characters[2].SetActive(false);
                this.powersImg[0].SetActive(false);
                this.powersImg[1].SetActive(true);
                this.powersImg[2].SetActive(false);
                // Same flag checks as nextCar: car1 for hero 2 here, and car2 for hero 3 below.
                if (PlayerPrefs.GetInt(GameConstants.car1) == 1)
                {
                    this.lockImg.SetActive(false);
                    this.selectBtn.SetActive(true);
                    this.unlockBtn.SetActive(false);
                }
                else
                {
                    this.lockImg.SetActive(true);
                    this.selectBtn.SetActive(false);
                    this.unlockBtn.SetActive(true);
                }
                break;
            case 3:
                Debug.Log("Killer CharacterSelection prev 3");
                this.characters[0].SetActive(false);
                this.characters[1].SetActive(false);
                this.characters[2].SetActive(true);
                this.powersImg[0].SetActive(false);
                this.powersImg[1].SetActive(false);
                this.powersImg[2].SetActive(true);
                if (PlayerPrefs.GetInt(GameConstants.car2) == 1)
                {
                    this.lockImg.SetActive(false);
                    this.selectBtn.SetActive(true);
                    this.unlockBtn.SetActive(false);
                }
                else
                {
                    this.lockImg.SetActive(true);
                    this.selectBtn.SetActive(false);
                    this.unlockBtn.SetActive(true);
                }
                break;
            // Shows hero 1's model for out-of-range values but keeps currentCharacter as it is, so
            // the next press steps from that value.
            default:
                Debug.Log("Killer CharacterSelection prev def");
                this.characters[0].SetActive(true);
                this.characters[1].SetActive(false);
                this.characters[2].SetActive(false);
                this.lockImg.SetActive(false);
                this.selectBtn.SetActive(true);
                this.unlockBtn.SetActive(false);
                break;
        }

    }

    /// <summary>
    /// Purchase success handler: stores removeAds as 1 and saves at once; the product argument is
    /// not read.
    /// </summary>
    public void onSuccess(object product)
    {
		PlayerPrefs.SetInt(GameConstants.removeAds, 1);
		PlayerPrefs.Save();
        Debug.Log("default removeAds");
     }

    /// <summary>
    /// Logs every descendant depth first, pairing each child with its parent's name, and recurses
    /// once for each level of the hierarchy.
    /// </summary>
    private void OnShowChild(Transform parent)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            Debug.Log("父对象的名字是" + parent.name + "子对象的名字是" + parent.GetChild(i).name);

       
            this.OnShowChild(parent.GetChild(i));
        }
        }

    private void OnShowText(Transform parent)
    {
        // GetComponentsInChildren also checks the parent itself and by default skips inactive
        // objects. Each Text found is logged with its parent's name, its own name and its content.
        Text[] texts = parent.transform.GetComponentsInChildren<Text>();
        for (int i = 0; i < texts.Length; i++)
        {
            Debug.Log("字体父对象的名字是：" + texts[i].transform.parent.name + "字体的名字是：" + texts[i].transform.name + "字体是" + texts[i].text);

        }

    }
}
