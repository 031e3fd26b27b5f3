using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts on a fresh install: no objects, no saved values, level 1 of mode 1 with hero 1.</summary>
public abstract class Fresh
{
    protected Fresh()
    {
        Host.Clear();
        PlayerPrefs.DeleteAll();
        Advertisement.Reset();
        Debug.lines.Clear();
        TsAdsManager.FirstTimeFlag = false;
        GameConstants.activeLevel = 1;
        GameConstants.activeMode = 1;
        GameConstants.activeCharacter = 1;
        GameConstants.activeCar = 1;
        GameConstants.isHadu = GameConstants.isRocket = GameConstants.isThrowing = GameConstants.isAttacking = false;
    }

    /// <summary>The GamePlay scene of the level, hero and mode, started and run for one frame.</summary>
    protected static GamePlayScene Play(int level, int hero = 1, int mode = 1)
    {
        GameConstants.activeLevel = level;
        GameConstants.activeCharacter = hero;
        GameConstants.activeMode = mode;
        var scene = new GamePlayScene();
        scene.Begin();
        Host.Frame(0.02f);
        return scene;
    }
}
