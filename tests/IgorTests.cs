/*
 * Drives the Master scene with held keys and checks Igor's running, orb pickup, the attack that
 * steals an orb, being crushed, falling into the pit, and the Controls component on a bare body.
 * Each test starts from Play.Master, so positions below refer to the layout that Scenes.Load
 * builds.
 */
using UnityEngine;
using Xunit;

public class IgorTests {
    [Fact]
    public void IgorRunsSlowsDownStopsAtWallsAndJumps() {
        GameObject igor = Play.Master();
        // Forty frames of RightArrow reach the top speed of 5 set in maximumRunSpeed; the 5 frames
        // after, with no key, must slow him without stopping him.
        Scenes.Run(40, KeyCode.RightArrow);
        Assert.Equal(5, igor.GetComponent<Rigidbody>().velocity.x, 3);
        Scenes.Run(5);
        Assert.InRange(igor.GetComponent<Rigidbody>().velocity.x, 1, 4.5f);
        Scenes.Run(150, KeyCode.LeftArrow);
        Assert.Equal(0, igor.GetComponent<Rigidbody>().velocity.x);
        // The wall at -12.5 is 1 wide, so its face is at -12, and Igor, 1 wide, stops with his
        // centre at -11.5.
        Assert.InRange(igor.transform.position.x, -11.5f, -11.4f);
        // Two jumps check that landing lets him jump again; y 0.5 is the floor's top at 0 plus
        // half his height.
        for (int jump = 0; jump < 2; jump++) {
            Scenes.Run(5, KeyCode.UpArrow);
            Assert.True(igor.transform.position.y > 0.6f);
            Scenes.Run(150);
            Play.At(-11.5f, 0.5f, igor.transform);
        }
    }

    [Fact]
    public void IgorCollectsAnOrbHeWalksInto() {
        GameObject igor = Play.Master();
        // Index 0 is taken to be the first orb made, at x -6, two units right of Igor's start at
        // -8.
        GameObject orb = ((OrbCollectible)Object.FindObjectsOfType(typeof(OrbCollectible))[0]).gameObject;
        Scenes.Run(30, KeyCode.RightArrow);
        Assert.False(orb);
        Assert.Equal(1, GameSystem.scoreIgor);
    }

    [Fact]
    public void IgorsAttackTakesAnOrbFromFerdinor() {
        GameObject igor = Play.Master();
        Play.Anchor("Ferdinor").Add();
        // Just above Ferdinor at (0, 3), so Ferdinor falls inside the 3 by 2 AttackTrigger.
        igor.transform.position = new Vector3(0, 4, 0);
        Collider trigger = igor.transform.FindChild("AttackTrigger").collider;
        string output = Play.Output(() => Scenes.Run(1, KeyCode.Space));
        Assert.Empty(Play.Anchor("Ferdinor").m_anchorChildren);
        Assert.Single(Play.Anchor("Igor").m_anchorChildren);
        Assert.Matches("play effect 1[5-7]", output);
        Assert.Matches("play effect [4-8]\\s", output);
        Scenes.Run(4);
        Assert.True(trigger.enabled);
        Scenes.Run(3);
        Assert.False(trigger.enabled);
    }

    [Fact]
    public void IgorCrushedUnderABlockGoesBackToTheStartAndLosesAnOrb() {
        GameObject igor = Play.Master();
        Play.Anchor("Igor").Add();
        igor.transform.position = new Vector3(-4, 0.5f, 0);
        // Q glides Ferdinor left onto the block at (-4, 3.5); E then moves it by (0, -3) down onto
        // Igor at y 0.5.
        Scenes.Run(1, KeyCode.Q);
        Scenes.Run(40);
        Scenes.Run(1, KeyCode.E);
        Scenes.Run(60);
        Play.At(-8, 0.5f, igor.transform);
        Assert.Empty(igor.transform.FindChild("SpinningAnchor").GetComponent<SpinningAnchor>().m_anchorChildren);
        Assert.Single(Play.Anchor("Ferdinor").m_anchorChildren);
    }

    [Fact]
    public void IgorFallingIntoThePitIsOutForTwoSecondsThenBackAtTheStart() {
        GameObject igor = Play.Master();
        Play.Anchor("Igor").Add();
        igor.transform.position = new Vector3(7.5f, 0.5f, 0);
        // Igor starts over the gap between the floors, 6 to 9, above the pit; the loop stops on
        // the frame he goes inactive, so the counts after run from there: still out at 95 frames,
        // back by 105.
        for (int frame = 0; frame < 200 && igor.activeSelf; frame++) Scenes.Run(1);
        Assert.False(igor.activeSelf);
        Assert.Single(Play.Anchor("Ferdinor").m_anchorChildren);
        Scenes.Run(95);
        Assert.False(igor.activeSelf);
        Scenes.Run(10);
        Assert.True(igor.activeSelf);
        Play.At(-8, 0.5f, igor.transform);
    }

    [Fact]
    public void ControlsMovesTurnsAndJumpsAgainOnceLanded() {
        Play.Master();
        GameObject body = new GameObject("Body");
        // Over the right floor, 9 to 13, so it falls to y 0.5 before any key is held.
        body.transform.position = new Vector3(10.5f, 1.5f, 0);
        body.AddComponent<Controls>();
        body.AddComponent<Rigidbody2D>();
        body.AddComponent<Animator>();
        body.AddComponent<Collider>();
        Scenes.Run(40);
        Play.At(10.5f, 0.5f, body.transform);
        Scenes.Run(5, KeyCode.RightArrow);
        Assert.True(body.transform.position.x > 10.7f && body.transform.localScale.x > 0);
        Scenes.Run(5, KeyCode.LeftArrow);
        Assert.True(body.transform.localScale.x < 0);
        for (int jump = 0; jump < 2; jump++) {
            Scenes.Run(10, KeyCode.Space);
            Assert.True(body.transform.position.y > 0.7f);
            Scenes.Run(60);
            Assert.Equal(0.5f, body.transform.position.y, 2);
        }
    }
}
