/*
 * Checks that the music layer volumes follow which player leads and by how much, and that a
 * delayed sound effect prints only after a wait. It also checks that the camera frames both
 * players and that the background scrolls. The last two tests call Engine.Clear and build only
 * their own objects, to check Controls and testTrigger alone.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SceneTests : LevelTest
{
    [Fact]
    public void ScoresCrossfadeTheMusicLayers()
    {
        Play(1);
        GameObject manager = GameObject.Find("SoundManager");
        AudioSource[] layers = manager.GetComponents<AudioSource>();
        // Eleven AudioSource layers on one object. Layer 0 is at full volume before any score.
        Assert.Equal(11, layers.Length);
        Assert.Equal(1, layers[0].volume);

        // Igor leads by 2: rhythm layer 2 and the second Turc melody; no disco.
        Anchor(GameSystem.plateformer).Add();
        Anchor(GameSystem.plateformer).Add();
        Play(20);
        Assert.Equal(2, GameSystem.scoreIgor);
        // With Igor 2 ahead, only layers 2 and 6 play.
        Assert.Equal(new float[] { 0, 0, 1, 0, 0, 0, 1, 0, 0, 0, 0 }, layers.Select(l => l.volume));

        // Ferdinor leads 3 to 2: rhythm layer 3 and the first disco melody.
        for (int i = 0; i < 3; i++)
            Anchor(GameSystem.mastermind).Add();
        Play(20);
        Assert.Equal(3, GameSystem.scoreFerdinor);
        // With Ferdinor 3 to 2 ahead, only layers 3 and 8 play.
        Assert.Equal(new float[] { 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0 }, layers.Select(l => l.volume));

        // The effect is expected to print nothing during the next 4 frames and then "sound
        // effect7" within the 3 after.
        manager.GetComponent<SoundPlayer>().LaunchCoroutSound(7, 0.1f);
        Assert.DoesNotContain("sound", Output(() => Play(4)));
        Assert.Equal("sound effect7", Output(() => Play(3)).Trim());
    }

    [Fact]
    public void CameraKeepsBothPlayersInView()
    {
        Play(1);
        Transform camera = Find("Camera");
        Camera lens = camera.GetComponent<Camera>();
        GameSystem.plateformer.transform.position = new Vector3(-19, 0.5f, 0);
        GameSystem.mastermind.transform.position = new Vector3(21, 5, 0);
        Play(1);
        // Players at x -19 and 21 put the camera at their midpoint, x 1, with y 12.
        Assert.Equal(new Vector2(1, 12), (Vector2)camera.position);
        // The visible width is the players' 40-unit spread times 1.2: 48.
        Assert.Equal(40 * 1.2f, 2 * lens.orthographicSize * lens.aspect, 3);

        GameSystem.mastermind.transform.position = new Vector3(-17, 5, 0);
        Play(1);
        // With the players only 2 apart, the size comes out at 12.
        Assert.Equal(12, lens.orthographicSize);
    }

    [Fact]
    public void BackgroundScrolls()
    {
        Play(10);
        // Ten frames move the texture offset to 0.1.
        Assert.Equal(0.1f, Find("Background").GetComponent<Renderer>().material.mainTextureOffset.x, 4);
    }

    [Fact]
    public void ControlsRunsJumpsAndLands()
    {
        Engine.Clear();
        // Clears the static event so that no handler from an earlier test is still attached.
        Controls.monEventLol = null;
        new GameObject("Ground").AddComponent<BoxCollider2D>().size = new Vector2(20, 1);
        GameObject player = new GameObject("Player");
        player.transform.position = new Vector3(0, 1, 0);
        Rigidbody2D body = player.AddComponent<Rigidbody2D>();
        player.AddComponent<BoxCollider2D>();
        player.AddComponent<Animator>();
        player.AddComponent<Controls>();
        // "prout" is expected on output within the first two frames.
        Assert.Contains("prout", Output(() => Play(2)));

        Play(8, KeyCode.Space);
        // While Space is held the vertical speed is between 1 and 2. One frame after release it is
        // 0.
        Assert.InRange(body.velocity.y, 1, 2);
        Play(1);
        Assert.Equal(0, body.velocity.y);
        Assert.Contains("prout", Output(() => Play(40)));
        // After 40 frames he is back at rest at y 1.
        Assert.Equal(1, player.transform.position.y, 3);
        Play(3, KeyCode.Space);
        Assert.True(player.transform.position.y > 1.05f);

        Play(30);
        Play(2, KeyCode.LeftArrow);
        // Run speed is 5 either way. The sign of localScale.x follows the direction.
        Assert.Equal(-5, body.velocity.x);
        Assert.True(player.transform.localScale.x < 0);
        Play(2, KeyCode.RightArrow);
        Assert.Equal(5, body.velocity.x);
        Assert.True(player.transform.localScale.x > 0);
    }

    [Fact]
    public void TestTriggerLogsOverlappingBounds()
    {
        Engine.Clear();
        GameObject[] objects = { new GameObject("A"), new GameObject("B") };
        foreach (GameObject o in objects)
        {
            o.AddComponent<Renderer>();
            o.AddComponent<testTrigger>();
        }
        objects[1].transform.position = new Vector3(0.5f, 0, 0);
        // Overlapping bounds make each of the two objects print "noob" once, giving 2 lines. At x
        // 3 they no longer overlap and nothing is printed.
        Assert.Equal(2, Output(() => Play(1)).Split('\n').Count(l => l == "noob"));
        objects[1].transform.position = new Vector3(3, 0, 0);
        Assert.DoesNotContain("noob", Output(() => Play(1)));
    }
}
