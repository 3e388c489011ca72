/*
 * Moves a block's parent object back and forth between two endpoints fixed at start: where the
 * parent starts and that point offset by movementVector. Use tweens the parent to the other
 * endpoint with iTween and starts a timer. Update counts that timer down, and Use does nothing
 * until it reaches zero.
 */
using UnityEngine;

public class Block : Character
{
    public float jumpForce = GameSystem.jumpForce;
    public float plateformerMovingSpeed = GameSystem.plateformerMovingSpeed;
    public bool isMovingVertically = true;
    public float moveTime = 0.0f;

    enum Position
    {
        PositionA,
        PositionB
    }
    private Position position = Position.PositionA;

    GameObject limitA;
    GameObject limitB;

    public bool IsMoving { get { return moveTimer > 0; } }

    public Vector2 movementVector;
    float moveTimer;
    // Use this for initialization
    protected override void Start()
    {
        position = Position.PositionA;

        // The endpoints are new scene objects whose positions are captured once here, so later
        // changes to movementVector or to the parent's position do not move them.
        limitA = new GameObject();
        limitA.transform.position = transform.parent.position;
        limitB = new GameObject();
        limitB.transform.position = transform.parent.position + new Vector3(movementVector.x, movementVector.y, 0);
    }

    // Update is called once per frame
    protected override void Update()
	{
        // Clamped at zero, so IsMoving turns false once moveTime has elapsed after Use. With
        // moveTime 0 the timer never rises and Use is never blocked.
        moveTimer -= Time.deltaTime;
        if (moveTimer < 0)
            moveTimer = 0;
        Move();
        Display();
    }

    protected override void OnCollisionEnter2D(Collision2D collision)
    {
        state = State.normal;

         Debug.Log("A BASE DE POPOPOPOP ??!");
       
       if  (collision.gameObject.GetComponent<Block>() != null)
       {
          Debug.Log("A BASE DE POPOPOPOP !");
       }
    }

    protected override void OnCollisionExit2D(Collision2D collision)
    {
       
    }

    public void Use()
    {
        if (moveTimer > 0)
            return;

        if (position == Position.PositionA)
        {
            position = Position.PositionB;
            moveToLimit(limitB);
            moveTimer = moveTime;
        }
        else
        {
            position = Position.PositionA;
            moveToLimit(limitA);
            moveTimer = moveTime;
        }
    }

    protected override void Move() { }

    protected override void Display() { }

    private void moveToLimit(GameObject limit)
    {
        // The parent is tweened rather than this object, so everything under the parent travels
        // with it, including a Mastermind that has parented itself to this block. Random.Range
        // with ints picks sound 0, 1 or 2.
        iTween.MoveTo(gameObject.transform.parent.gameObject, iTween.Hash("position", limit.transform.position, "easetype", iTween.EaseType.easeInOutSine, "time", moveTime));
        GameObject.Find("SoundManager").GetComponent<SoundPlayer>().LaunchCoroutSound(Random.Range(0, 3), 0.2f);
    }
}
