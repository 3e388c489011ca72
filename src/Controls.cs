/*
 * Drives a 2D character from the keyboard. Space jumps only from the normal state, and releasing
 * it while rising cuts the jump short. The arrow keys set horizontal velocity, flip the sprite by
 * negating localScale.x and set an Animator Direction integer. Collision enter makes jumping
 * possible again and collision exit marks the character airborne.
 */
using UnityEngine;

public class Controls : MonoBehaviour {

    public delegate void MonPetitTest();
    public static MonPetitTest monEventLol;


    public float jumpForce = 150.0f;
    public float movingSpeed = 5.0f;
    private Animator animator;
    private enum CharacterState
    {
        normal,
        jumping
    }
    private CharacterState characterState;

	// Use this for initialization
	void Start () {
        characterState = CharacterState.normal;
        animator = GetComponent<Animator>();
        // The delegate is static and shared by every Controls instance, so each instance adds its
        // own handler. Removing it in OnDestroy stops destroyed objects from being called.
        monEventLol += UneVoidLol;
	}

    void OnDestroy()
    {
        monEventLol -= UneVoidLol;
    }

    void UneVoidLol()
    {
        Debug.Log("prout");
    }
	
	// Update is called once per frame
	void Update () {
        if(Input.GetKey(KeyCode.Space))
        {
            if (characterState == CharacterState.normal)
            {
                // The force is applied only once per jump, because the state change below blocks
                // repeats while Space is held.
                rigidbody2D.AddForce(Vector2.up * jumpForce);
                characterState = CharacterState.jumping;
            }
        }
        else
        {
            if (characterState == CharacterState.jumping)
            {
                if (rigidbody2D.velocity.y > 0)
                {
                    // Only upward velocity is zeroed on release, which gives a variable jump
                    // height; a falling character keeps its speed.
                    rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x, 0);
                }
            }

        }

        if (Input.GetKey(KeyCode.LeftArrow))
        {
            animator.SetInteger("Direction", 1);
            rigidbody2D.velocity = new Vector2(-movingSpeed, rigidbody2D.velocity.y);
            if(this.transform.localScale.x > 0)
            {
                Vector3 theScale = this.transform.localScale;
                theScale.x *= -1;
                this.transform.localScale = theScale;
            }
        }
        else if (Input.GetKey(KeyCode.RightArrow))
        {
            animator.SetInteger("Direction", 3);
            rigidbody2D.velocity = new Vector2(movingSpeed, rigidbody2D.velocity.y);
            if (this.transform.localScale.x < 0)
            {
                Vector3 theScale = this.transform.localScale;
                theScale.x *= -1;
                this.transform.localScale = theScale;
            }
        }
        else
        {
            animator.SetInteger("Direction", 0);
            rigidbody2D.velocity = new Vector2(0, rigidbody2D.velocity.y);
        }


	}

    void OnCollisionEnter2D(Collision2D collision)
    {
        Debug.Log("enter collision");
        // Invoking a delegate that has no subscribers throws, so this relies on at least one
        // Controls having run Start.
        monEventLol();
        characterState = CharacterState.normal;
    }

    void OnCollisionExit2D(Collision2D collision)
    {
        Debug.Log("exit collision");
        // Leaving any collider counts as airborne, so walking off an edge prevents jumping until
        // the next collision.
        characterState = CharacterState.jumping;
    }
}
