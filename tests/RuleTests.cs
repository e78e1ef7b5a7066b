/*
 * Xunit tests that drive the game through GameTest helpers, passing command strings such as "wait
 * 3" or "click StartButton" to Run, then check scene, PlayerPrefs, UI and collision state. Each
 * test sets its inputs, such as PlayerPrefs values, before the step that reads them.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>The rules, branches and error paths the jobs rest on.</summary>
public class RuleTests : GameTest
{
    [Fact]
    public void StartButton_BelowThreeEnergyWarnsSpendsNothingAndStays()
    {
        Run("wait 3");
        // Energy is set after the menu has loaded, so the click sees 2 and must leave it at 2.
        PlayerPrefs.SetInt("Energy", 2);
        Run("click StartButton", "wait 1");
        Assert.True(Object.FindObjectOfType<UI_Manager>().Msg.gameObject.activeSelf);
        Assert.Equal(("Menu", 2), (Scene, PlayerPrefs.GetInt("Energy")));
        // The warning must hide itself within a further half second.
        Run("wait 0.5");
        Assert.False(Object.FindObjectOfType<UI_Manager>().Msg.gameObject.activeSelf);
    }

    [Fact]
    public void SecondDeath_GoesStraightToGameOverAndKeepsAHigherBest()
    {
        PlayerPrefs.SetInt("HighestScore", 999);
        ToMain();
        WaitForDeath();
        // The first death offers a revive, and this click uses it, so the second death skips
        // ContinueUI.
        Run("wait 1.5", "click ReliveByCoin");
        WaitForDeath();
        Run("wait 3.5");
        Assert.Equal(Manager.GameState.GameOver, Manager.gameState);
        Assert.False(Manager.ContinueUI.activeSelf);
        Assert.True(Shown(Manager.ScoreUI));
        // The stored best of 999 must survive, so the run's score has to stay below it.
        Assert.Equal(("最高分:999", 999), (Text("ScoreUI2Text"), PlayerPrefs.GetInt("HighestScore")));
    }

    [Fact]
    public void Bricks_NeverHideNoneOrAll()
    {
        ToMain();
        // Both extremes must still leave at least one brick shown and one hidden.
        foreach (var percent in new[] { 0f, 1f })
        {
            var bricks = Object.Instantiate(Resources.Load<Bricks>("Bricks/Bricks"));
            bricks.destroyPercent = percent;
            bricks.GenBricks();
            var children = bricks.GetComponentsInChildren<BoxCollider2D>();
            Assert.True(bricks.gameObject.activeSelf);
            Assert.InRange(children.Count(b => b.gameObject.activeSelf), 1, children.Length - 1);
        }
    }

    [Fact]
    public void Controller2D_StopsOnABrickBelowAndUnderABrickAbove()
    {
        ToMain();
        NoWords();
        Land();
        var controller = Player.GetComponent<Controller2D>();
        // Picks the Ground collider under the player: top at or below the player, within one unit,
        // overlapping 0.4 either side in x.
        var floor = Object.FindObjectsOfType<BoxCollider2D>().Where(b => b.gameObject.layer == LayerMask.NameToLayer("Ground"))
            .First(b => b.bounds.max.y <= Player.transform.position.y && b.bounds.min.x < Player.transform.position.x + 0.4f && b.bounds.max.x > Player.transform.position.x - 0.4f && b.bounds.max.y > Player.transform.position.y - 1);
        Assert.Equal(floor.bounds.max.y + 0.4f, Player.transform.position.y, 2);
        // Puts the player 1.2 below the brick's centre, so moving up meets its underside.
        Player.transform.position = floor.transform.position + new Vector3(0, -1.2f);
        Run("press ButtonUp");
        // Up to ten frames, stopping once the hit above is reported.
        for (int i = 0; i < 10 && !controller.collisions.above; i++)
        {
            Engine.Frame();
        }
        Assert.True(controller.collisions.above);
        Assert.Equal(floor.bounds.min.y - 0.4f, Player.transform.position.y, 2);
    }

    [Fact]
    public void UpdateDanmu_ClearsOnlyWhenMoreThanAHundredCome()
    {
        string fresh = Fresh();
        // Exactly 101 words, one over a hundred, made unique by the fresh prefix.
        var words = Enumerable.Range(0, 101).Select(i => fresh + i).ToArray();
        using (Serve(words))
        {
            Run("wait 3");
            // More than 101 shows the served words were added to the existing ones before the
            // click.
            Assert.True(TextFile.Words.Count > 101);
            Run("click UpdateDanmu");
        }
        // After the click only the served words remain, in the served order.
        Assert.Equal(words, TextFile.Words);
    }
}
