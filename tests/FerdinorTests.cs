/*
 * Drives Ferdinor with Z, D, Q, E and DownArrow. It checks which block becomes his parent, how
 * using a block slides its group up and back, and that a group moved sideways stops against
 * another.
 */
using UnityEngine;
using Xunit;

public class FerdinorTests : LevelTest
{
    [Fact]
    public void FerdinorHopsToTheNearestBlockInView()
    {
        Play(1);
        Transform ferdinor = GameSystem.mastermind.transform;
        // Z alone leaves him without a block at x 0.
        Play(1, KeyCode.Z);
        Assert.Null(ferdinor.parent);
        Assert.Equal(0, ferdinor.position.x);

        // A, moved nearer than C but 45 degrees off to the right, is out of view.
        Find("BlockA").position = new Vector3(4, 8, 0);
        Play(1, KeyCode.D);
        // D skips A at (4, 8), because it lies 45 degrees off to the right, and takes C.
        Assert.Same(Block("BlockC"), ferdinor.parent);
        Play(5, KeyCode.Q);
        Play(30);
        // After Q and 30 idle frames he ends at C's position within 1e-4.
        Assert.True(Vector3.Distance(Block("BlockC").position, ferdinor.position) < 1e-4f);

        Find("BlockA").position = new Vector3(-8, 4, 0);
        Play(1, KeyCode.Q);
        // With A moved to (-8, 4), Q takes B.
        Assert.Same(Block("BlockB"), ferdinor.parent);
    }

    [Fact]
    public void UsingABlockSlidesItsGroupThereAndBack()
    {
        Play(1);
        Play(1, KeyCode.D);
        Play(35);
        // No block lies to the right of C, so C stays his block.
        Play(1, KeyCode.D);
        Transform group = Find("BlockC");
        // Using the block with E must print one of sound effects 0 to 2.
        Assert.Matches("sound effect[0-2]", Output(() =>
        {
            Play(1, KeyCode.E);
            Play(15);
        }));
        // After 15 frames the group is partway up, between 4.5 and 6.5.
        Assert.InRange(group.position.y, 4.5f, 6.5f);

        Play(5, KeyCode.E);
        Play(60);
        // The group settles at y 7, with Ferdinor standing one unit higher at 8.
        Assert.Equal(7, group.position.y, 3);
        Assert.Equal(8, GameSystem.mastermind.transform.position.y, 3);

        Play(1, KeyCode.DownArrow);
        Play(60);
        // DownArrow brings the group back to y 4.
        Assert.Equal(4, group.position.y, 3);
    }

    [Fact]
    public void GroupStopsOnAnotherGroup()
    {
        Play(1);
        Block("BlockB").GetComponent<Block>().Use();
        Play(100);
        Transform group = Find("BlockB");
        // The group stops between x 4.8 and 5, and its iTween component is gone once the move
        // ends.
        Assert.InRange(group.position.x, 4.8f, 5.0001f);
        Assert.Null(group.GetComponent<iTween>());
    }
}
