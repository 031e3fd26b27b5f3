/*
 * Covers the level flow run by GamePlayManager: the setup chosen by hero, level and mode, each
 * level's win and fail rules, the pause and menu buttons, rewarded ads, dialogs and the screen
 * fade. Most tests start a level through Fresh.Play, change the GameConstants counters or call the
 * manager's button handlers directly, advance the clock with Scenes.Run and then check panels and
 * PlayerPrefs. The win and fail panels appear about a second after their condition is met, so
 * tests bracket that delay with 0.9 s and 0.2 s steps. A test that plays twice calls
 * Application.LoadLevel in between, so that the first level's objects are removed before the
 * second is built.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class LevelStartTest : Fresh
{
    [Fact]
    public void LevelStartsWithTheChosenHeroAndFreshCounters()
    {
        // Stale counters and flags from an earlier game are set first, so the assertions below
        // show that starting a level resets them.
        GameConstants.enemyDeadCount = 5;
        GameConstants.carDestructionCount = 2;
        GameConstants.isLevelComplete = GameConstants.isLevelFail = true;
        // Level 15, hero 2, mode 2. Index 1 selects hero 2's body, flames and fireball point, only
        // its special button (fireFromAboveBtn) is shown, and the minimap follows that body.
        GamePlayManager gpm = Play(15, 2, 2).gpm;
        Assert.Equal(new[] { false, true, false }, gpm.mainPlayers.Select(p => p.activeSelf));
        Assert.Same(gpm.mainPlayers[1], gpm.player);
        Assert.Same(gpm.allFlameThrowFires[1], gpm.flameThrowFire);
        Assert.Same(gpm.allHaduKinPOS[1], gpm.haduKinPOS);
        Assert.Equal(new[] { false, true, false }, new[] { gpm.haduKinBtn, gpm.fireFromAboveBtn, gpm.meteoritesBtn }.Select(b => b.activeSelf));
        Assert.Same(gpm.player, gpm.miniMap.GetComponent<KGFMapSystem>().target);
        Assert.Equal(0.3f, GameObject.FindGameObjectWithTag("Music").GetComponent<AudioSource>().volume);
        Assert.Equal(0, GameConstants.enemyDeadCount + GameConstants.carDestructionCount);
        Assert.False(GameConstants.isLevelComplete || GameConstants.isLevelFail);
        Transform failPanel = gpm.levelFailPanel.transform;
        Assert.False(failPanel.GetChild(0).gameObject.activeSelf || failPanel.GetChild(1).GetChild(0).gameObject.activeSelf);
        Assert.False(gpm.nextBtn.activeSelf);
        // The tutorial shows because a fresh install has no saved value hiding it; see
        // HiddenTutorialStaysHidden.
        Assert.True(gpm.tutorial.activeSelf);
        Assert.Equal(ScreenOrientation.LandscapeLeft, Screen.orientation);
        Assert.Equal(GameConstants.UnityAndroidAdID, Advertisement.gameId);
    }

    [Fact]
    public void UnknownHeroFallsBackToHeroOneWithoutSpecials()
    {
        // Hero 7 matches no hero, so the first hero's objects are used. No special button shows,
        // the minimap has no target, and the next button is shown, unlike in the level 15 game
        // above.
        GamePlayManager gpm = Play(1, 7).gpm;
        Assert.Same(gpm.mainPlayers[0], gpm.player);
        Assert.Same(gpm.allFlameThrowFires[0], gpm.flameThrowFire);
        Assert.DoesNotContain(new[] { gpm.haduKinBtn, gpm.fireFromAboveBtn, gpm.meteoritesBtn }, b => b.activeSelf);
        Assert.Null(gpm.miniMap.GetComponent<KGFMapSystem>().target);
        Assert.True(gpm.nextBtn.activeSelf);
    }

    [Fact]
    public void HiddenTutorialStaysHidden()
    {
        // Hiding the tutorial is remembered across a reload, so the next game of level 1 starts
        // with it hidden.
        Play(1).gpm.hideTutorial();
        Application.LoadLevel("GamePlay");
        Assert.False(Play(1).gpm.tutorial.activeSelf);
    }
}

public class LevelRulesTest : Fresh
{
    /// <summary>
    /// Runs the clock for the given seconds and reports whether the win panel is up.
    /// </summary>
    static bool Won(GamePlayScene scene, float seconds)
    {
        Scenes.Run(seconds);
        return scene.gpm.levelCompletePanel.activeSelf;
    }

    [Theory]
    [InlineData(1, 2, 0)] [InlineData(4, 0, 3)] [InlineData(5, 2, 0)] [InlineData(6, 3, 0)] [InlineData(7, 0, 1)]
    [InlineData(9, 4, 0)] [InlineData(10, 1, 0)] [InlineData(11, 3, 0)] [InlineData(12, 2, 0)] [InlineData(13, 4, 0)]
    [InlineData(14, 3, 0)] [InlineData(15, 6, 0)]
    public void EachLevelIsWonByItsOwnCount(int level, int kills, int cars)
    {
        GamePlayScene scene = Play(level);
        // Each count is set one short of its target for 1.1 s, which must not win. Math.Max keeps
        // a zero target at zero, so a level with no car goal stays at 0 cars. Example: level 15
        // needs 6 kills, so 5 kills does not win.
        GameConstants.enemyDeadCount = Math.Max(kills - 1, 0);
        GameConstants.carDestructionCount = Math.Max(cars - 1, 0);
        Assert.False(Won(scene, 1.1f));
        GameConstants.enemyDeadCount = kills;
        GameConstants.carDestructionCount = cars;
        // With the exact counts, the win panel must still be off at 0.9 s and on by 1.1 s. It
        // shows the rate-us panel and raises progress to the next level, for example 16 after
        // level 15.
        Assert.False(Won(scene, 0.9f));
        Assert.True(Won(scene, 0.2f));
        Assert.True(scene.gpm.rateUsPanel.activeSelf);
        Assert.Equal(level + 1, PlayerPrefs.GetInt(GameConstants.unlockedLevels));
    }

    [Theory]
    [InlineData(2, 2, 4, "现在阻止剩下的两个坏蛋")]
    [InlineData(3, 2, 5, "现在阻止剩下的三个坏蛋")]
    [InlineData(8, 3, 6, "现在阻止剩下的三个坏蛋")]
    public void SecondGroupComesBeforeTheWin(int level, int release, int win, string dialog)
    {
        // Levels 2, 3 and 8 have a second enemy group. Reaching the release count (2, 2 or 3
        // kills) turns on that level's group and shows the dialog about the remaining enemies
        // without a win; the win needs the larger count (4, 5 or 6).
        GamePlayScene scene = Play(level);
        LevelManager lm = scene.gpm.lm;
        GameObject group = level == 2 ? lm.level2Enemy : level == 3 ? lm.level3Enemy : lm.level8Enemy;
        GameConstants.enemyDeadCount = release;
        Assert.False(Won(scene, 1.1f));
        Assert.True(group.activeSelf);
        Assert.Equal(dialog, scene.gpm.dialogScript.dialogText.text);
        Assert.True(scene.gpm.dialogScript.gameObject.activeSelf);
        GameConstants.enemyDeadCount = win;
        Assert.True(Won(scene, 1.1f));
    }

    [Fact]
    public void CountsThatJumpPastATargetStillCount()
    {
        // Counts set above a target, not equal to it, must still trigger. 3 kills on level 2 still
        // releases the second group (release at 2), 5 kills still wins against a target of 4, and
        // 2 cars wins level 7, whose target is 1.
        GamePlayScene scene = Play(2);
        GameConstants.enemyDeadCount = 3;
        Assert.False(Won(scene, 0.1f));
        Assert.True(scene.gpm.lm.level2Enemy.activeSelf);
        GameConstants.enemyDeadCount = 5;
        Assert.True(Won(scene, 1.1f));
        Application.LoadLevel("GamePlay");
        scene = Play(7);
        GameConstants.carDestructionCount = 2;
        Assert.True(Won(scene, 1.1f));
    }

    [Fact]
    public void ReplayingNeverLowersProgressAndHeroesUnlockAtTenAndFifteen()
    {
        // Saved progress of 12 must stay 12 after winning level 10, while activeLevel moves on to
        // 11 and car1 is unlocked with its panel shown. restartGame then puts activeLevel back to
        // 10 and reloads GamePlay.
        PlayerPrefs.SetInt(GameConstants.unlockedLevels, 12);
        GamePlayScene scene = Play(10);
        scene.gpm.LevelComplete();
        Assert.Equal(12, PlayerPrefs.GetInt(GameConstants.unlockedLevels));
        Assert.Equal(11, GameConstants.activeLevel);
        Assert.Equal(1, PlayerPrefs.GetInt(GameConstants.car1));
        Assert.True(scene.gpm.unlockPanel.activeSelf);
        scene.gpm.restartGame();
        Assert.Equal(10, GameConstants.activeLevel);
        Assert.Equal("GamePlay", Application.loadedLevelName);
        // Level 15 starts with the unlock panel hidden. nextLevel from it unlocks car2, shows the
        // panel and raises progress to 16.
        scene = Play(15);
        Assert.False(scene.gpm.unlockPanel.activeSelf);
        scene.gpm.nextLevel();
        Assert.Equal(1, PlayerPrefs.GetInt(GameConstants.car2));
        Assert.True(scene.gpm.unlockPanel.activeSelf);
        Assert.Equal(16, PlayerPrefs.GetInt(GameConstants.unlockedLevels));
    }

    [Fact]
    public void PlayerDeathFailsTheLevelOnceAndNeverAlsoWins()
    {
        GamePlayScene scene = Play(1);
        // privacyCount is read first so the end of the test can check that the failure adds
        // exactly one.
        int shown = GameConstants.privacyCount;
        // Setting the fail flag shows the fail panel between 0.9 and 1.1 s later. A win count and
        // a LevelComplete call after that must not show the win panel.
        GameConstants.isLevelFail = true;
        Scenes.Run(0.9f);
        Assert.False(scene.gpm.levelFailPanel.activeSelf);
        Scenes.Run(0.2f);
        Assert.True(scene.gpm.levelFailPanel.activeSelf);
        GameConstants.enemyDeadCount = 2;
        scene.gpm.LevelComplete();
        Assert.False(Won(scene, 1.1f));
        // While the confirm panel is open it replaces the fail panel, and GameOver does not bring
        // the fail panel back; closing the confirm panel does.
        scene.gpm.toggleConfirmPanel(true);
        Assert.True(scene.gpm.confirmPanel.activeSelf && !scene.gpm.levelFailPanel.activeSelf);
        scene.gpm.GameOver();
        Assert.False(scene.gpm.levelFailPanel.activeSelf);
        scene.gpm.toggleConfirmPanel(false);
        Assert.True(!scene.gpm.confirmPanel.activeSelf && scene.gpm.levelFailPanel.activeSelf);
        Assert.Equal(shown + 1, GameConstants.privacyCount);

        // In the other order, a GameOver after a win must not show the fail panel.
        Application.LoadLevel("GamePlay");
        GamePlayManager won = Play(1).gpm;
        won.LevelComplete();
        won.GameOver();
        Assert.False(won.levelFailPanel.activeSelf);
    }
}

public class LevelMenuTest : Fresh
{
    [Fact]
    public void PauseStopsTimeAndResumeRestartsIt()
    {
        GamePlayManager gpm = Play(1).gpm;
        // While paused, Time.time must not move over a 1 s run. After resume, timeScale is 1 again
        // and pauseCheck stays set for between 0.3 and 0.5 s.
        gpm.pauseGame();
        Assert.True(gpm.pausePanel.activeSelf && GameConstants.pauseCheck);
        float stopped = Time.time;
        Scenes.Run(1);
        Assert.Equal(stopped, Time.time);
        gpm.resumeGame();
        Assert.Equal(1, Time.timeScale);
        Assert.False(gpm.pausePanel.activeSelf);
        Scenes.Run(0.3f);
        Assert.True(GameConstants.pauseCheck);
        Scenes.Run(0.2f);
        Assert.False(GameConstants.pauseCheck);
    }

    [Fact]
    public void MenuButtonsSetTimeRunningAndAskForTheirScenes()
    {
        // Each pair is a menu action and the scene it must load.
        var buttons = new (Action<GamePlayManager> press, string scene)[]
        {
            (g => g.toMainMenu(), "MainMenu"), (g => g.toMainMenuWithAd(), "MainMenu"),
            (g => g.restartGameWithAd(), "GamePlay"), (g => g.restartGame(), "GamePlay"), (g => g.gotoLevelSelection(), "LevelSelection"),
        };
        foreach (var button in buttons)
        {
            // Every action is tried from a paused level 3 game, so the timeScale check shows that
            // the action unpauses; the level-selection action is not held to that. The manager
            // object must be gone afterwards and activeLevel must stay at 3.
            GamePlayManager gpm = Play(3).gpm;
            gpm.pauseGame();
            // Blanked so that a scene name left from the previous round cannot pass the check.
            Application.loadedLevelName = "";
            button.press(gpm);
            Assert.Equal(button.scene, Application.loadedLevelName);
            Assert.Null(GameObject.Find("GamePlayManager"));
            Assert.Equal(3, GameConstants.activeLevel);
            if (button.scene != "LevelSelection")
                Assert.Equal(1, Time.timeScale);
        }
    }

    [Fact]
    public void RatingOpensTheStoreAndQuittingSaves()
    {
        GamePlayManager gpm = Play(1).gpm;
        // Rating opens the rate link, stores the rating flag in PlayerPrefs and hides the rate
        // panel.
        gpm.toggleRatePanel(true);
        gpm.RateUs();
        Assert.Equal(GameConstants.rateUsLink, Application.openedURL);
        Assert.Equal(1, PlayerPrefs.GetInt(GameConstants.rateUs));
        Assert.False(gpm.rateUsPanel.activeSelf);
        gpm.hideModeTutorial();
        Assert.False(gpm.modeTutorial.activeSelf);
        PlayerPrefs.SetInt(GameConstants.tutorial, 1);
        // After Host.Quit the value set above must be in PlayerPrefs.txt, read from the file
        // directly rather than through PlayerPrefs.
        Host.Quit();
        Assert.Contains("tutorial=1", File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt")));
    }

    [Fact]
    public void FinishedRewardedAdSkipsTheLevel()
    {
        GamePlayManager gpm = Play(4).gpm;
        // With no ad ready, the text reports that there is no reward. Once a finished rewarded
        // video is ready, the ad saves progress as 5, one past level 4, and loads level selection.
        gpm.ShowRewardedAd();
        Assert.Equal("现在没有奖励", gpm.rewardText.text);
        Advertisement.MakeReady("rewardedVideo", ShowResult.Finished);
        gpm.ShowRewardedAd();
        Assert.Equal(5, PlayerPrefs.GetInt(GameConstants.unlockedLevels));
        Assert.Equal("LevelSelection", Application.loadedLevelName);
    }

    [Fact]
    public void UnfinishedRewardedAdSaysThereIsNoReward()
    {
        GamePlayManager gpm = Play(4).gpm;
        // A skipped and a failed ad both show the English no-reward message and leave progress at
        // 0. The text is blanked before each round so that the first round's message cannot
        // satisfy the second.
        foreach (ShowResult result in new[] { ShowResult.Skipped, ShowResult.Failed })
        {
            gpm.rewardText.text = "";
            Advertisement.MakeReady("rewardedVideo", result);
            gpm.ShowRewardedAd();
            Assert.Equal("No Reward At the Moment Or No Internet!", gpm.rewardText.text);
        }
        Assert.Equal(0, PlayerPrefs.GetInt(GameConstants.unlockedLevels));
    }
}

public class DialogTest : Fresh
{
    [Fact]
    public void LevelDialogShowsItsMissionThenScalesDownAndHides()
    {
        // Level 4's mission dialog hides every arrow. Its box gets complete between 6.4 and 6.6 s
        // and the dialog closes by 7.8 s.
        GamePlayManager gpm = Play(4).gpm;
        DialogScript dialog = gpm.dialogScript;
        dialog.showLevelDialogs();
        Assert.True(dialog.gameObject.activeSelf);
        Assert.Equal("有人偷走了你的英雄的手机,摧毁3辆汽车以平息你的英雄的怒火!", dialog.dialogText.text);
        Assert.DoesNotContain(gpm.arrow, a => a.activeSelf);
        Animator box = dialog.GetComponentInChildren<Animator>();
        Scenes.Run(6.4f);
        Assert.False(box.GetBool("complete"));
        Scenes.Run(0.2f);
        Assert.True(box.GetBool("complete"));
        Scenes.Run(1.2f);
        Assert.False(dialog.gameObject.activeSelf);
        // showDialog reuses the same box with complete cleared, and closes it between 5.6 and 5.8
        // s later.
        dialog.showDialog("go");
        Assert.Equal("go", dialog.dialogText.text);
        Assert.False(box.GetBool("complete"));
        Scenes.Run(5.6f);
        Assert.True(dialog.gameObject.activeSelf);
        Scenes.Run(0.2f);
        Assert.False(dialog.gameObject.activeSelf);
    }

    [Fact]
    public void OtherLevelsKeepTheirArrows()
    {
        // Level 5's dialog leaves every arrow shown.
        GamePlayManager gpm = Play(5).gpm;
        gpm.dialogScript.showLevelDialogs();
        Assert.Equal("在英雄再一次发狂之前到城外去!", gpm.dialogScript.dialogText.text);
        Assert.All(gpm.arrow, a => Assert.True(a.activeSelf));
    }

    [Fact]
    public void FadeInCoversTheScreenAndClearsTwoSecondsLater()
    {
        GamePlayManager gpm = Play(1).gpm;
        // fadeIn(0.5) makes the fade full by 0.5 s, holds it through 1.9 s and has cleared it by
        // 3.6 s.
        gpm.fadeIn(0.5f);
        Scenes.Run(0.5f);
        Assert.Equal(1, iTween.cameraFade.amount);
        Scenes.Run(1.4f);
        Assert.Equal(1, iTween.cameraFade.amount);
        Scenes.Run(1.7f);
        Assert.Equal(0, iTween.cameraFade.amount);
    }
}
