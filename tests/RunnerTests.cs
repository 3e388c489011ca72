using UnityEngine;
using Xunit;

public class RunnerTests : LevelTest
{
    [Fact]
    public void IgorRunsTurnsJumpsAndLands()
    {
        Play(1);
        Transform igor = GameSystem.plateformer.transform;
        Play(10, KeyCode.RightArrow);
        Assert.True(igor.position.x > -14 && igor.localScale.x > 0);

        // Letting Left go, he slows down instead of stopping dead.
        Play(20, KeyCode.LeftArrow);
        float x = igor.position.x;
        Play(3);
        Assert.True(igor.position.x < x - 0.1f);

        // The left wall's face is at x -20, so his centre stops half a unit short of it.
        Play(100, KeyCode.LeftArrow);
        Assert.True(igor.localScale.x < 0);
        Assert.InRange(igor.position.x, -19.501f, -19.4f);

        // A ceiling with its underside at 1.8 sends him down well before a free jump would end.
        new GameObject("Ceiling").AddComponent<BoxCollider>().transform.position = new Vector3(igor.position.x, 2.3f, 0);
        Play(1, KeyCode.UpArrow);
        float highest = 0;
        for (int i = 0; i < 30; i++)
        {
            Play(1);
            highest = Mathf.Max(highest, igor.position.y);
        }
        Assert.InRange(highest, 1f, 1.3001f);
        Assert.Equal(0.5f, igor.position.y, 3);

        Play(1, KeyCode.UpArrow);
        Play(5);
        Assert.True(igor.position.y > 0.7f);
        // Past the top, gravity brings him back down.
        Play(30);
        Assert.Equal(0.5f, igor.position.y, 3);
    }
}
