/*
 * Runs the Samples scene to check the tween samples' back-and-forth motion, the info panel's link,
 * the minimap's click-placed items and its hit flash. The minimap position helper and the
 * lerp-controlled bob are also called directly.
 */
using System.Linq;
using UnityEngine;
using UnityStandardAssets.Utility;
using Xunit;

/// <summary>The iTween and minimap samples.</summary>
public class SampleTests : GameTest
{
    [Fact]
    public void TweenSamplesGoBackAndForthAndInfoButtonOpensTheAddress()
    {
        Play("Samples", "wait 0.05");
        Transform move = Find("MoveSample").transform, rotate = Find("RotateSample").transform;
        // The move sample starts at x -2, reaches 0 about a second later and is back at -2 after
        // another second.
        Assert.Equal(-2f, move.position.x, 3);
        Run("wait 1.1");
        Assert.Equal(0f, move.position.x, 1);
        Assert.InRange(rotate.localEulerAngles.x, 45f, 100f);
        Run("wait 1");
        Assert.Equal(-2f, move.position.x, 1);

        Assert.Contains("iTween can spin", Run("show SampleInfo"));
        Run("click SampleInfo http://itween.pixelplacement.com");
        Assert.Contains("OpenURL http://itween.pixelplacement.com", Printed);
    }

    [Fact]
    public void MiniMapCreatesAnItemWhereFire1PointsAndHBlinks()
    {
        // Each Fire1 places a MapItem where the mouse points: 500,300 lands at x 1, z 0 and
        // 300,400 at x -1, z 1, both at height 0.5.
        Play("Samples", "wait 0.1", "mouse 500 300", "key Fire1", "mouse 300 400", "key Fire1");
        Transform[] items = Find("MiniMap").GetComponentsInChildren<Transform>().Where(t => t.name == "MapItem").ToArray();
        Assert.Equal(new Vector3(1, 0.5f, 0), items[0].position);
        Assert.Equal(new Vector3(-1, 0.5f, 1), items[1].position);
        Run("key H");
        Assert.True(Active("HitEffect"));
        Run("wait 0.6");
        Assert.False(Active("HitEffect"));

        // A point far off the screen adds no item, so the count stays at 2.
        Run("mouse 5000 300", "key Fire1");
        Assert.Equal(2, Find("MiniMap").GetComponentsInChildren<Transform>().Count(t => t.name == "MapItem"));
    }

    [Fact]
    public void MiniMapPositionAndBobCycle()
    {
        var anchor = new GameObject("Anchor", typeof(RectTransform)).transform as RectTransform;
        anchor.sizeDelta = new Vector2(200, 100);
        // The helper treats x and y as fractions of the 200 by 100 anchor, centred on zero: 1
        // gives 100,50, 0 gives -100,-50, and z has no effect.
        Assert.Equal(new Vector3(100, 50, 0), bl_MiniMapUtils.CalculateMiniMapPosition(new Vector3(1, 1, 7), anchor));
        Assert.Equal(new Vector3(-100, -50, 0), bl_MiniMapUtils.CalculateMiniMapPosition(Vector3.zero, anchor));

        Play("Samples");
        // The bob rises to BobAmount over BobDuration, falls back over the next, about 0.25 half
        // way down, and then rests at exactly 0.
        var bob = new bl_LerpControlledBob { BobDuration = 1, BobAmount = 0.5f };
        Find("SampleInfo").GetComponent<SampleInfo>().StartCoroutine(bob.DoBobCycle());
        Run("wait 1");
        Assert.InRange(bob.Offset(), 0.45f, 0.5f);
        Run("wait 0.5");
        Assert.InRange(bob.Offset(), 0.2f, 0.3f);
        Run("wait 0.6");
        Assert.Equal(0f, bob.Offset());
    }
}
