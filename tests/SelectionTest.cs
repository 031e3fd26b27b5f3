/*
 * Exercises the hero selection, car selection and startup scenes by calling their button handlers
 * directly, then checks which objects are active, what PlayerPrefs and GameConstants hold, and
 * which level name Application reports. Each class derives from Fresh, and most tests open a
 * screen through Scenes and step Host.Frame once with 0.02 before acting. Ad outcomes are staged
 * with Advertisement.MakeReady before ShowRewardedAd or ShowUnityAd. The results are then read
 * back from Advertisement.gameId, shown and metaData.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class HeroSelectionTest : Fresh
{
    /// <summary>
    /// Steps one 0.02 frame before returning, so every hero test starts from the screen as it
    /// stands after that frame, not straight after creation.
    /// </summary>
    static CharacterSelection Open()
    {
        CharacterSelection screen = Scenes.HeroSelection();
        Host.Frame(0.02f);
        return screen;
    }

    /// <summary>
    /// Heroes are 1-based while the arrays are 0-based, so hero 2 must be the sole active entry at
    /// index 1 in both characters and powersImg. The lock image and unlock button follow locked,
    /// and the select button shows the opposite.
    /// </summary>
    static void AssertShows(CharacterSelection screen, int hero, bool locked)
    {
        Assert.Equal(hero, screen.currentCharacter);
        Assert.Equal(new[] { hero }, Enumerable.Range(1, 3).Where(i => screen.characters[i - 1].activeSelf));
        Assert.Equal(new[] { hero }, Enumerable.Range(1, 3).Where(i => screen.powersImg[i - 1].activeSelf));
        Assert.Equal(locked, screen.lockImg.activeSelf);
        Assert.Equal(locked, screen.unlockBtn.activeSelf);
        Assert.Equal(!locked, screen.selectBtn.activeSelf);
    }

    [Fact]
    public void ChoosingAHeroCarriesItToTheLevel()
    {
        // The car1 key governs hero 2: with it set, hero 2 shows unlocked here, while the next
        // test leaves it unset and sees hero 2 locked.
        PlayerPrefs.SetInt(GameConstants.car1, 1);
        CharacterSelection screen = Open();
        AssertShows(screen, 1, false);
        Assert.Null(GameObject.Find("store"));
        screen.nextCar();
        AssertShows(screen, 2, false);
        screen.toLevelSelection();
        Assert.Equal(2, GameConstants.activeCharacter);
        Assert.Equal("LevelSelection", Application.loadedLevelName);
    }

    [Fact]
    public void HeroesWrapBothWaysAndLockedOnesOfferTheUnlock()
    {
        CharacterSelection screen = Open();
        // From hero 1, prevCar wraps to hero 3. With no keys set, heroes 2 and 3 both show locked.
        screen.prevCar();
        AssertShows(screen, 3, true);
        screen.prevCar();
        AssertShows(screen, 2, true);
        // The car2 key is set after the screen opened, yet the next move shows hero 3 unlocked, so
        // lock state is read on each change rather than at open.
        PlayerPrefs.SetInt(GameConstants.car2, 1);
        screen.nextCar();
        AssertShows(screen, 3, false);
        // nextCar from hero 3 wraps back to hero 1, which needs no key.
        screen.nextCar();
        AssertShows(screen, 1, false);
    }

    [Fact]
    public void MenuButtonsAskForTheirScenes()
    {
        CharacterSelection screen = Open();
        screen.toModeSelection();
        Assert.Equal("ModeSelection", Application.loadedLevelName);
        screen.toMainMenu();
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void AFinishedRewardedAdUnlocksHeroTwo()
    {
        CharacterSelection screen = Open();
        screen.nextCar();
        // Unlocking hero 2 opens the confirmation panel. A Finished ad must then write car1 = 1,
        // close the panel and redraw hero 2 as unlocked.
        screen.unlockCharacter();
        Assert.True(screen.confirmationPanel.activeSelf);
        Advertisement.MakeReady("rewardedVideo", ShowResult.Finished);
        screen.ShowRewardedAd();
        Assert.Equal(1, PlayerPrefs.GetInt(GameConstants.car1));
        Assert.False(screen.confirmationPanel.activeSelf);
        AssertShows(screen, 2, false);
    }

    [Fact]
    public void NoReadyOrUnfinishedAdUnlocksNothing()
    {
        CharacterSelection screen = Open();
        screen.nextCar();
        // Skipped and Failed must both write the message. The text is cleared between rounds so
        // each assertion proves its own round wrote it.
        foreach (ShowResult result in new[] { ShowResult.Skipped, ShowResult.Failed })
        {
            Advertisement.MakeReady("rewardedVideo", result);
            screen.ShowRewardedAd();
            Assert.Equal("No Reward At the Moment Or No Internet Available!", screen.dialogTxt.text);
            screen.dialogTxt.text = "";
        }
        // This call has no new MakeReady before it and must give the same message, while car1
        // stays 0 and hero 2 stays locked.
        screen.ShowRewardedAd();
        Assert.Equal("No Reward At the Moment Or No Internet Available!", screen.dialogTxt.text);
        Assert.Equal(0, PlayerPrefs.GetInt(GameConstants.car1));
        AssertShows(screen, 2, true);
    }

    [Fact]
    public void UnlockPanelsOpenByHeroAndClose()
    {
        CharacterSelection screen = Open();
        // prevCar lands on hero 3, whose unlock opens the completion panel instead of the
        // confirmation panel.
        screen.prevCar();
        screen.unlockCharacter();
        Assert.True(screen.completionPanel.activeSelf);
        Assert.False(screen.confirmationPanel.activeSelf);
        screen.toggleCompletionPanel(false);
        Assert.False(screen.completionPanel.activeSelf);
        screen.toggleConfirmationPanel(true);
        screen.toggleConfirmationPanel(false);
        Assert.False(screen.confirmationPanel.activeSelf);
        Assert.True(screen.lockImg.activeSelf);
    }
}

public class CarSelectionTest : Fresh
{
    /// <summary>
    /// Steps a frame itself before checking that exactly one of largeCar and smallCar is active and
    /// that the label shows the expected name.
    /// </summary>
    static void AssertShows(VehicleSelection screen, bool large, string name)
    {
        Host.Frame(0.02f);
        Assert.Equal(large, screen.largeCar.activeSelf);
        Assert.Equal(!large, screen.smallCar.activeSelf);
        Assert.Equal(name, screen.carName.text);
    }

    [Fact]
    public void ChosenCarIsDrivenInTheLevel()
    {
        // The screen opens on the large Luxury Saloon, and nextCar moves to the small HunchBack
        // Coupe, which toLevelSelection stores as activeCar 2.
        VehicleSelection screen = Scenes.CarSelection();
        AssertShows(screen, true, "Luxury Saloon");
        screen.nextCar();
        AssertShows(screen, false, "HunchBack Coupe");
        screen.toLevelSelection();
        Assert.Equal(2, GameConstants.activeCar);
        Assert.Equal("LevelSelection", Application.loadedLevelName);
        // A level begun afterwards reads that choice: its SelectVehicle shows the small car and
        // hides the large one.
        var level = new GamePlayScene();
        level.Begin();
        Host.Frame(0.02f);
        SelectVehicle car = level.root.GetComponentInChildren<SelectVehicle>();
        Assert.True(car.smallCar.activeSelf);
        Assert.False(car.largeCar.activeSelf);
    }

    [Fact]
    public void CarsWrapBothWaysAndTheMainMenuKeepsTheOldChoice()
    {
        VehicleSelection screen = Scenes.CarSelection();
        Host.Frame(0.02f);
        screen.prevCar();
        AssertShows(screen, false, "HunchBack Coupe");
        screen.nextCar();
        AssertShows(screen, true, "Luxury Saloon");
        // prevCar shows the other car, but leaving through toMainMenu keeps activeCar at 1, so
        // that route does not commit the shown car as toLevelSelection does.
        screen.prevCar();
        screen.toMainMenu();
        Assert.Equal(1, GameConstants.activeCar);
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }
}

public class StartupTest : Fresh
{
    [Fact]
    public void PrivacyPolicyIsShownAndAnswered()
    {
        PrivacyPolicy privacy = Scenes.Startup().GetComponentInChildren<PrivacyPolicy>();
        Host.Frame(0.02f);
        // The panel starts hidden after the first frame and opens only through
        // togglePrivacyPanel(true).
        Assert.False(privacy.privacyPanel.activeSelf);
        privacy.togglePrivacyPanel(true);
        Assert.True(privacy.privacyPanel.activeSelf);
        privacy.declinePolicy();
        Assert.False(privacy.privacyPanel.activeSelf);
        // Declining leaves the privacy key unset, which is why it is read with a default of -1.
        Assert.Equal(-1, PlayerPrefs.GetInt(GameConstants.privacy, -1));
        privacy.visitWebsite();
        Assert.Equal(privacy.privacyLink, Application.openedURL);
        privacy.togglePrivacyPanel(true);
        privacy.acceptPolicy();
        Assert.False(privacy.privacyPanel.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt(GameConstants.privacy));
    }

    [Fact]
    public void FirstAdsManagerInitialisesUnityAdsOnce()
    {
        Scenes.Startup();
        Host.Frame(0.02f);
        // The first Startup's manager initialises Unity Ads with this id.
        Assert.Equal("3000001", Advertisement.gameId);
        Advertisement.Reset();
        // After Reset, a second Startup's manager gets a different PSUnityID, yet gameId stays
        // null, so it does not initialise again. The static call afterwards sets the same first id
        // and records gdpr consent as the string "false".
        Scenes.Startup().GetComponentInChildren<TsAdsManager>().PSUnityID = "other";
        Host.Frame(0.02f);
        Assert.Null(Advertisement.gameId);
        TsAdsManager.initializeAllAdsWithoutConsent();
        Assert.Equal("3000001", Advertisement.gameId);
        Assert.Equal("false", Advertisement.metaData.Single(m => m.category == "gdpr").Get("consent"));
    }

    [Fact]
    public void BoughtAdRemovalStopsAdsSetupAndShowing()
    {
        // onSuccess(null) on the hero screen records removeAds = 1. After that, Startup sets no
        // gameId, and ShowUnityAd shows nothing even with a ready video.
        Scenes.HeroSelection().onSuccess(null);
        Assert.Equal(1, PlayerPrefs.GetInt(GameConstants.removeAds));
        Scenes.Startup();
        Host.Frame(0.02f);
        Assert.Null(Advertisement.gameId);
        Advertisement.MakeReady("video", ShowResult.Finished);
        TsAdsManager.ShowUnityAd();
        Assert.Empty(Advertisement.shown);
    }

    [Fact]
    public void UnityAdIsShownOnlyWhenReady()
    {
        // With nothing ready nothing is shown. Once "video" is ready, exactly one show of it is
        // recorded.
        TsAdsManager.ShowUnityAd();
        Assert.Empty(Advertisement.shown);
        Advertisement.MakeReady("video", ShowResult.Finished);
        TsAdsManager.ShowUnityAd();
        Assert.Equal(new[] { "video" }, Advertisement.shown);
    }

    [Fact]
    public void MusicAndRewardedVideoOutliveSceneLoads()
    {
        // After MainMenu and a gameplay scene load, the Startup object is gone while both
        // singletons keep their instances. The "&& video" uses Unity's object truth test, so a
        // destroyed instance would fail even if the reference matched.
        Scenes.Startup();
        RewardedVideo video = RewardedVideo.instance;
        BgSoundController music = BgSoundController.Instance;
        Application.LoadLevel("MainMenu");
        new GamePlayScene().Begin();
        Assert.Null(GameObject.Find("Startup"));
        Assert.True(video == RewardedVideo.instance && video);
        Assert.True(music == BgSoundController.Instance && music);
        Assert.Same(music.gameObject, GameObject.FindGameObjectWithTag("Music"));
        Assert.Same(video, Object.FindObjectOfType<RewardedVideo>());
    }
}
