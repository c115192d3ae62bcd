/*
 * Checks Ferdinor's glide between blocks, riding a block with E, a block stopping short of
 * another, the five-orb win and End, orb spacing round an anchor, the music layers and delayed
 * effects, and the camera and background. Block positions refer to the four blocks made by
 * Scenes.Block in Scenes.Load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class MasterTests {
    [Fact]
    public void FerdinorGlidesToTheNearestBlockInTheDirectionHeld() {
        Play.Master();
        Transform ferdinor = GameObject.Find("Ferdinor").transform;
        // Z alone leaves him at (0, 3); D takes him to the block at (5, 3), and Q with Z to the
        // one at (-3, 6).
        Scenes.Run(1, KeyCode.Z);
        Scenes.Run(40);
        Play.At(0, 3, ferdinor);
        Scenes.Run(25, KeyCode.D);
        Scenes.Run(10);
        Play.At(5, 3, ferdinor);
        Scenes.Run(1, KeyCode.Q, KeyCode.Z);
        Scenes.Run(40);
        Play.At(-3, 6, ferdinor);
    }

    [Fact]
    public void ERidesTheBlockToItsOtherPlaceAndBack() {
        Play.Master();
        // Index 2 is taken to be the third block made, at (5, 3) with movement (0, 2), so its
        // other place is (5, 5).
        Transform ferdinor = GameObject.Find("Ferdinor").transform, block = Play.Block(2);
        Scenes.Run(1, KeyCode.D);
        Scenes.Run(40);
        string output = Play.Output(() => { Scenes.Run(1, KeyCode.E); Scenes.Run(20); });
        Assert.Matches("play effect [0-2]", output);
        Scenes.Run(1, KeyCode.E);
        Scenes.Run(40);
        Play.At(5, 5, block);
        Play.At(5, 5, ferdinor);
        Scenes.Run(1, KeyCode.E);
        Scenes.Run(60);
        Play.At(5, 3, ferdinor);
    }

    [Fact]
    public void ABlockSlidingTowardsAnotherStopsBeforeIt() {
        Play.Master();
        // Block 1 at (0, 3) would move by (6, 0), but the 2-wide block at x 5 is in the way, so it
        // must stop between 2.5 and 3.01.
        Transform block = Play.Block(1);
        Scenes.Run(1, KeyCode.Q);
        Scenes.Run(40);
        Scenes.Run(1, KeyCode.D);
        Scenes.Run(40);
        Scenes.Run(1, KeyCode.E);
        Scenes.Run(80);
        Assert.InRange(block.position.x, 2.5f, 3.01f);
        Play.At(block.position.x, 3, GameObject.Find("Ferdinor").transform);
    }

    [Fact]
    public void FiveOrbsWinAndEndGoesBackToMaster() {
        Play.Master();
        SpinningAnchor anchor = Play.Anchor("Ferdinor");
        for (int orb = 0; orb < 4; orb++) anchor.Add();
        // Four orbs keep Master; the fifth loads End, whose IntroFin, added by Scenes.Load for
        // every level but Master, returns to Master within 255 frames.
        Scenes.Run(1);
        Assert.Equal("Master", Application.loadedLevelName);
        anchor.Add();
        Scenes.Run(1);
        Assert.Equal("End", Application.loadedLevelName);
        Scenes.Run(255);
        Assert.Equal("Master", Application.loadedLevelName);
    }

    [Fact]
    public void OrbsSpreadEvenlyRoundTheSpinningAnchor() {
        Play.Master();
        SpinningAnchor anchor = Play.Anchor("Igor");
        for (int orb = 0; orb < 3; orb++) anchor.Add();
        Scenes.Run(50);
        // Three orbs are expected 360 / 3 = 120 degrees apart.
        Assert.Equal(new double[] { 0, 120, 240 }, anchor.m_anchorChildren.Select(orb => Math.Round(orb.rotation.eulerAngles.z)));
        float turned = anchor.transform.rotation.eulerAngles.z;
        Scenes.Run(1);
        Assert.Equal(turned + 1.8f, anchor.transform.rotation.eulerAngles.z, 3);
    }

    [Fact]
    public void MusicFollowsTheLeadAndEffectsWaitForTheirDelay() {
        Play.Master();
        SoundPlayer sound = GameObject.Find("SoundManager").GetComponent<SoundPlayer>();
        // Reads the private source lists by reflection, one volume per clip, so each array has the
        // count given in Scenes.Clips.
        Func<string, IEnumerable<float>> volumes = layer => ((List<AudioSource>)typeof(SoundPlayer).GetField(layer, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(sound)).Select(source => source.volume);
        Play.Anchor("Igor").Add();
        Play.Anchor("Igor").Add();
        Scenes.Run(20);
        // With Igor at 2 orbs and Ferdinor at 0, rhythm index 2 and Turkish melody index 1 play;
        // at 2 against 3, rhythm index 3 and disco index 0.
        Assert.Equal(new float[] { 0, 0, 1, 0, 0 }, volumes("lstRythmic"));
        Assert.Equal(new float[] { 0, 1, 0 }, volumes("lstMelodyTurc"));
        Assert.Equal(new float[] { 0, 0, 0 }, volumes("lstMelodyDisco"));
        for (int orb = 0; orb < 3; orb++) Play.Anchor("Ferdinor").Add();
        Scenes.Run(20);
        Assert.Equal(new float[] { 0, 0, 0, 1, 0 }, volumes("lstRythmic"));
        Assert.Equal(new float[] { 0, 0, 0 }, volumes("lstMelodyTurc"));
        Assert.Equal(new float[] { 1, 0, 0 }, volumes("lstMelodyDisco"));
        // Effect 3 with a 0.5 delay must not play within 20 frames, but must within 10 more.
        Assert.DoesNotContain("effect 3", Play.Output(() => { sound.LaunchCoroutSound(3, 0.5f); Scenes.Run(20); }));
        Assert.Contains("play effect 3", Play.Output(() => Scenes.Run(10)));
    }

    [Fact]
    public void CameraFollowsBothPlayersAndTheBackgroundScrolls() {
        Play.Master();
        GameObject view = GameObject.Find("Main Camera");
        // The camera sits between the players: (0 + -8) / 2 = -4, then (60 + -8) / 2 = 26.
        Assert.Equal(-4, view.transform.position.x, 3);
        Assert.Equal(12, view.GetComponent<Camera>().orthographicSize, 3);
        GameObject.Find("Ferdinor").transform.position = new Vector3(60, 3, 0);
        Scenes.Run(1);
        Assert.Equal(26, view.transform.position.x, 3);
        // The 68 units between the players, times 1.2, times 9/32.
        Assert.Equal(68 * 1.2f * 9 / 32, view.GetComponent<Camera>().orthographicSize, 3);
        Material material = GameObject.Find("Background").GetComponent<Renderer>().material;
        float offset = material.mainTextureOffset.x;
        Scenes.Run(10);
        Assert.Equal(offset + 0.1f, material.mainTextureOffset.x, 3);
    }
}
