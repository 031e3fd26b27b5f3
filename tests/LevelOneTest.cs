/*
 * Plays level 1 from start to win. Two enemies are placed before Begin and both are killed by
 * fireballs; the win panel must appear between 1.0 and 1.2 s after the second kill, and level 2
 * must then be unlocked.
 */
using UnityEngine;
using Xunit;

public class LevelOneTest : Fresh
{
    [Fact]
    public void TwoFireballKillsWinLevelOneASecondLater()
    {
        var level = new GamePlayScene();
        EnemyAI[] enemies = { level.AddEnemy(new Vector3(-4, 0, 15)), level.AddEnemy(new Vector3(4, 0, 15)) };
        level.Begin();
        Scenes.Run(0.1f);
        level.FireAt(enemies[0].gameObject);
        level.FireAt(enemies[1].gameObject);
        Assert.Equal(2, GameConstants.enemyDeadCount);
        Scenes.Run(0.9f);
        Assert.False(level.gpm.levelCompletePanel.activeSelf);
        Scenes.Run(0.2f);
        Assert.True(level.gpm.levelCompletePanel.activeSelf);
        Assert.Equal(2, PlayerPrefs.GetInt(GameConstants.unlockedLevels));
        Assert.DoesNotContain(Debug.lines, l => l.StartsWith("Error"));
    }
}
