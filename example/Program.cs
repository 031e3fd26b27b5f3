using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// The start: this host does the engine's and the scenes' part. It picks hero 1 on the hero screen,
/// plays level 1 of mode 1 with the hero's fireball, and prints what the player sees.
/// </summary>
public static class Program
{
    public static void Main()
    {
        CharacterSelection heroes = Scenes.HeroSelection();
        Scenes.Run(0.1f);
        heroes.toLevelSelection();
        Console.WriteLine("Hero chosen: " + GameConstants.activeCharacter);

        // The level selection scene has no scripts here: its level 1 button would set these.
        GameConstants.activeLevel = 1;
        GameConstants.activeMode = 1;
        var level = new GamePlayScene();
        EnemyAI[] enemies = { level.AddEnemy(new Vector3(-4, 0, 15)), level.AddEnemy(new Vector3(4, 0, 15)) };
        level.Begin();
        Scenes.Run(0.1f);
        foreach (EnemyAI enemy in enemies)
        {
            level.FireAt(enemy.gameObject);
            Console.WriteLine("Fireball hit " + enemy.name + ": kills " + GameConstants.enemyDeadCount);
        }
        GamePlayManager gpm = level.gpm;
        for (int i = 0; i < 500 && !gpm.levelCompletePanel.activeSelf; i++)
            Host.Frame(0.02f);

        GameObject[] panels = { gpm.pausePanel, gpm.levelFailPanel, gpm.levelCompletePanel, gpm.confirmPanel, gpm.rateUsPanel, gpm.unlockPanel };
        Console.WriteLine("Panels shown: " + string.Join(", ", panels.Where(p => p.activeSelf).Select(p => p.name)));
        Console.WriteLine(gpm.levelCompletePanel.activeSelf ? "Level 1 won" : "Level 1 not won");
        Console.WriteLine("Saved unlockedLevels: " + PlayerPrefs.GetInt(GameConstants.unlockedLevels));
    }
}
