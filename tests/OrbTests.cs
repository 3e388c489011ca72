/*
 * Checks picking up an orb and its respawn elsewhere. It also checks how an anchor spreads and
 * spins the orbs it holds, and that Igor's attack steals an orb from Ferdinor only when Ferdinor
 * is within reach.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class OrbTests : LevelTest
{
    /// <summary>
    /// Single throws unless exactly one OrbCollectible exists, so each call also checks that only
    /// one orb is in the scene.
    /// </summary>
    static OrbCollectible Orb()
    {
        return UnityEngine.Object.FindObjectsOfType<OrbCollectible>().Single();
    }

    [Fact]
    public void IgorPicksUpTheOrbAndTheNextSpawnsElsewhere()
    {
        OrbSpawner spawner = Find("OrbSpawner").GetComponent<OrbSpawner>();
        spawner.ignoreDepth = 9;
        Play(1);
        // The value of 9 set before the first frame is expected to be 1 afterwards.
        Assert.Equal(1, spawner.ignoreDepth);
        Transform igor = GameSystem.plateformer.transform;

        // His attack trigger reaches the orb, his body does not: nothing is picked up.
        OrbCollectible orb = Orb();
        igor.position = orb.transform.position - new Vector3(1.5f, 0, 0);
        Play(3, KeyCode.Space);
        // A destroyed Unity object compares as false, so true here means the orb still exists.
        Assert.True(orb);
        Assert.Equal(0, GameSystem.scoreIgor);

        // Each of four pickups raises Igor's score by one and must spawn the next orb at a
        // different x.
        for (int i = 0; i < 4; i++)
        {
            Vector3 at = orb.transform.position;
            igor.position = at;
            Play(1);
            Assert.False(orb);
            Assert.Equal(i + 1, GameSystem.scoreIgor);
            orb = Orb();
            Assert.NotEqual(at.x, orb.transform.position.x);
        }
    }

    [Fact]
    public void AnchorSpreadsItsOrbsAndSpins()
    {
        SpinningAnchor anchor = Anchor(GameObject.Find("Igor"));
        anchor.m_spinningSpeed = 0;
        anchor.Add();
        anchor.Add();
        anchor.Add();
        Play(40);
        // With speed 0, three orbs sit 360 / 3 = 120 degrees apart. The % 360 turns a rounded 360
        // into 0.
        Assert.Equal(new[] { 0f, 120f, 240f }, anchor.m_anchorChildren.Select(o => (float)Math.Round(o.eulerAngles.z) % 360));

        anchor.m_spinningSpeed = 90;
        Play(50);
        // At speed 90 the anchor reaches 90 degrees after 50 frames, and every orb keeps its
        // 120-degree offset on top of that angle.
        Assert.Equal(90, anchor.transform.eulerAngles.z, 1);
        Assert.Equal(new[] { 90f, 210f, 330f }, anchor.m_anchorChildren.Select(o => (float)Math.Round(o.eulerAngles.z)));
    }

    [Fact]
    public void IgorsAttackStealsAnOrbFromFerdinor()
    {
        Play(1);
        Transform igor = GameSystem.plateformer.transform, ferdinor = GameSystem.mastermind.transform;
        Collider reach = igor.FindChild("AttackTrigger").collider;
        Anchor(GameSystem.mastermind).Add();

        // Ferdinor is out of reach: the attack plays its effect and steals nothing.
        Assert.Matches("sound effect1[5-7]", Output(() => Play(3, KeyCode.Space)));
        // The attack trigger is still enabled 3 and 7 frames after the press ends, and off after
        // 10.
        Assert.True(reach.enabled);
        Play(4);
        Assert.True(reach.enabled);
        Play(3);
        Assert.False(reach.enabled);
        Assert.Equal(1, GameSystem.scoreFerdinor);

        ferdinor.position = igor.position + new Vector3(1.5f, 0, 0);
        // \b stops a two-digit effect such as 15 from matching here.
        Assert.Matches(@"sound effect[4-8]\b", Output(() => Play(3, KeyCode.Space)));
        // The stolen orb moves from Ferdinor's score to Igor's.
        Assert.Equal(0, GameSystem.scoreFerdinor);
        Assert.Equal(1, GameSystem.scoreIgor);
    }
}
