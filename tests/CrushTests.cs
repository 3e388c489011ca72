/*
 * Checks that using BlockA lowers it onto Igor when he stands under it, whichever way he faces. A
 * crushed Igor is deactivated, placed at (-14, 0.5) with Igor's score at 0, and Ferdinor's score
 * rises by one. If gravity is off and Igor hangs higher, the same block leaves him active and
 * where he was.
 */
using UnityEngine;
using Xunit;

public class CrushTests : LevelTest
{
    [Fact]
    public void BlockLoweredOntoIgorCrushesHimFacingEitherWay()
    {
        Play(1);
        Transform igor = GameSystem.plateformer.transform;
        Block block = Block("BlockA").GetComponent<Block>();
        int round = 0;
        foreach (KeyCode facing in new[] { KeyCode.RightArrow, KeyCode.LeftArrow })
        {
            igor.position = new Vector3(-8, 0.5f, 0);
            Play(1, facing);
            // Facing is read from the sign of localScale.x, where positive means right.
            Assert.Equal(facing == KeyCode.RightArrow, igor.localScale.x > 0);
            // Gives Igor an orb, which the later assertion expects to be gone from his score once
            // he is crushed.
            Anchor(igor.gameObject).Add();
            block.Use();
            Play(60);
            Assert.False(igor.gameObject.activeSelf);
            Assert.Equal(new Vector2(-14, 0.5f), (Vector2)igor.position);
            Assert.Equal(0, GameSystem.scoreIgor);
            // The score counts up across the loop: 1 after the right-facing round and 2 after the
            // left-facing one.
            Assert.Equal(++round, GameSystem.scoreFerdinor);

            // Within 100 frames he must be active again before the second round starts.
            Play(100);
            Assert.True(igor.gameObject.activeSelf);
            block.Use();
            Play(60);
        }
    }

    [Fact]
    public void BlockOnIgorInTheAirCrushesNothing()
    {
        // Without gravity he hangs in the air, so the block meets him from above only.
        Transform igor = Find("Igor");
        igor.GetComponent<Plateformer>().gravity = 0;
        igor.position = new Vector3(-8, 0.9f, 0);
        Play(1);
        Block("BlockA").GetComponent<Block>().Use();
        Play(60);
        Assert.True(igor.gameObject.activeSelf);
        // His x stays -8 rather than becoming -14 as it does after a crush.
        Assert.Equal(-8, igor.position.x);
    }
}
