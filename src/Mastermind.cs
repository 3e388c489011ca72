/*
 * Moves a character between Block objects by keyboard. SetDirection turns arrow or ZQSD keys into
 * one of eight directions. GetNearestBlock picks the closest Block inside a vision cone around
 * that direction, and Move parents the character to it and tweens it there. Down or E instead
 * parents the character to its current block and calls Block.Use, so it rides along.
 * LooseCollectible passes one held orb to the runner.
 */
using UnityEngine;
using System.Collections.Generic;

public class Mastermind : Character
{
    protected enum Direction
    {
        Top,
        Right,
        Bot,
        Left,
        DiagTopLeft,
        DiagTopRight,
        DiagBotRight,
        DiagBotLeft,
        None
    }

    public float switchSpeed = GameSystem.plateformerMovingSpeed;

    protected float startTimeMove = 0.0f;
    protected float distanceMove = 0.0f;
    protected Direction direction;
    /// <summary>
    /// Set by Move to the last block chosen. It stays null until the first move, and in that case
    /// Down or E only clears the direction.
    /// </summary>
    protected Block currentBlock;

    // Use this for initialization
    protected override void Start()
    {
        direction = Direction.None;
    }

    // Update is called once per frame
    protected override void Update()
    {
        // iTween keeps a component on the tweened object while the tween runs, so input is ignored
        // until a move finishes.
        if (GetComponent<iTween>() != null)
            return;

        SetDirection();
        Move();
    }

    protected override void OnCollisionEnter2D(Collision2D collision)
    { }

    protected override void OnCollisionExit2D(Collision2D collision)
    { }

    protected void SetDirection()
    {
        // This is tested first, so the Down arrow always means use. The downward and diagonal-down
        // branches below can therefore only come from S: Left plus Down arrow uses the block,
        // while Left plus S gives DiagBotLeft.
        if (Input.GetKey(KeyCode.DownArrow) || Input.GetKey(KeyCode.E))
        {
            if (currentBlock != null)
            {
                // Parenting before Use makes the character follow the block's parent as it is
                // tweened.
                transform.parent = currentBlock.transform;
                currentBlock.Use();
            }
            direction = Direction.None;
        }
        else if (Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.Q))
        {
            direction = Direction.Left;

            // A diagonal needs a horizontal and a vertical key together. Left is tested before
            // Right, so holding both resolves to Left.
            if (Input.GetKey(KeyCode.UpArrow) || Input.GetKey(KeyCode.Z))
            {
                direction = Direction.DiagTopLeft;
            }
            else if (Input.GetKey(KeyCode.DownArrow) || Input.GetKey(KeyCode.S))
            {
                direction = Direction.DiagBotLeft;
            }
        }
        else if (Input.GetKey(KeyCode.UpArrow) || Input.GetKey(KeyCode.Z))
        {
            direction = Direction.Top;
            if (Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.Q))
            {
                direction = Direction.DiagTopLeft;
            }
            else if (Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.D))
            {
                direction = Direction.DiagTopRight;
            }
        }
        else if (Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.D))
        {
            direction = Direction.Right;

            if (Input.GetKey(KeyCode.UpArrow) || Input.GetKey(KeyCode.Z))
            {
                direction = Direction.DiagTopRight;
            }
            else if (Input.GetKey(KeyCode.DownArrow) || Input.GetKey(KeyCode.S))
            {
                direction = Direction.DiagBotRight;
            }
        }
        else if (Input.GetKey(KeyCode.DownArrow) || Input.GetKey(KeyCode.S))
        {
            direction = Direction.Bot;
            if (Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.Q))
            {
                direction = Direction.DiagBotLeft;
            }
            else if (Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.D))
            {
                direction = Direction.DiagBotRight;
            }
        }
        else
        {
            direction = Direction.None;
        }
    }

    protected Transform GetNearestBlock()
    {
        float viewAngle = GameSystem.visionAngle;
        Vector3 dir = Vector3.zero;

        switch (direction)
        {
            case Direction.Bot:
                {
                    dir = Vector3.down;
                    break;
                }
            case Direction.Left:
                {
                    dir = Vector3.left;
                    break;
                }
            case Direction.Right:
                {
                    dir = Vector3.right;
                    break;
                }
            case Direction.Top:
                {
                    dir = Vector3.up;
                    break;
                }
            case Direction.DiagBotLeft:
                {
                    dir = new Vector3(-1, -1, 0);
                    break;
                }

            case Direction.DiagBotRight:
                {
                    dir = new Vector3(1, -1, 0);
                    break;
                }

            case Direction.DiagTopLeft:
                {
                    dir = new Vector3(-1, 1, 0);
                    break;
                }

            case Direction.DiagTopRight:
                {
                    dir = new Vector3(1, 1, 0);
                    break;
                }
        }

        Debug.DrawRay(gameObject.transform.position, dir, Color.green);

        // Starting with its own transform means nothing was found; Move then keeps the current block
        // and does nothing.
        Transform closest = transform;

        // Every Block is scanned on each frame that a direction is held. The block the character
        // sits on gives a zero vector after Normalize and a dot of 0, so it is never picked.
        Block[] objs = GameObject.FindObjectsOfType<Block>();
        foreach (Block b in objs)
        {
            Transform t = b.transform;
            Vector3 dirToTarget = t.position - transform.position;
            dirToTarget.Normalize();

            float dot = Vector3.Dot(dirToTarget, dir);

            // Half the cone angle is converted to radians. With visionAngle 60, a block counts
            // when dot > cos 30° ≈ 0.866. Diagonal dir vectors are not normalized (length ≈
            // 1.414), so for them the test passes up to about 52° off-axis.
            if (dot > Mathf.Cos(viewAngle * 0.5f * Mathf.PI / 180.0f))
            {
                // The first match is kept as it is, and later matches replace it only when
                // strictly nearer. Ties therefore keep the one found earlier.
                if (closest == transform)
                {
                    closest = t;
                }
                else
                {
                    float dCandidate = Vector3.Distance(transform.position, b.transform.position);
                    float dClosest = Vector3.Distance(transform.position, closest.position);
                    if (dCandidate < dClosest)
                        closest = t;
                }
            }
        }

        return closest;
    }

    protected override void Move()
    {
        if (direction != Direction.None)
        {
            Transform nextBlock = GetNearestBlock();
            // Getting its own transform back means no block was in the cone.
            if (nextBlock == transform)
                return;
            currentBlock = nextBlock.GetComponent<Block>();
            Move(nextBlock);
        }
    }

    protected void Move(Transform moveTo)
    {
        // currentBlock was just set to the target, so moving onto a block that is still tweening
        // is refused. The character is parented first so it stays attached if that block moves
        // later.
        if (moveTo != null && currentBlock != null && !currentBlock.IsMoving)
        {
            transform.parent = moveTo;

            // The duration comes from GameSystem.switchTimeInSeconds.
            iTween.MoveTo(this.gameObject, iTween.Hash(
                    "position", moveTo.transform.position,
                    "easetype", iTween.EaseType.easeInOutSine,
                    "time", GameSystem.switchTimeInSeconds));
        }
    }

    public void LooseCollectible()
    {
        // Orbs move only when at least one is held: the runner's anchor gains one, and the first
        // held child is removed from the list and destroyed. The sound plays either way, with
        // index 4 to 8.
        if (transform.FindChild("SpinningAnchor").GetComponent<SpinningAnchor>().m_anchorChildren.Count > 0)
        {
            GameSystem.plateformer.transform.FindChild("SpinningAnchor").GetComponent<SpinningAnchor>().Add();
            Transform child = transform.FindChild("SpinningAnchor").GetComponent<SpinningAnchor>().m_anchorChildren[0];
            transform.FindChild("SpinningAnchor").GetComponent<SpinningAnchor>().m_anchorChildren.Remove(child);
            Destroy(child.gameObject);
        }

		GameObject.Find("SoundManager").GetComponent<SoundPlayer> ().LaunchCoroutSound (Random.Range(4,9), 0f);
    }

    protected override void Display()
    {
    }
}
