/*
 * Drives a 2D character from keyboard input: Space jumps, and the arrow keys set horizontal speed,
 * the animator's Direction value and which way the sprite faces. A two-value jump state is kept in
 * step by the 2D collision callbacks, going back to normal on contact and to jumping when contact
 * ends, so a jump can only start while touching something. A static delegate is subscribed in
 * Start and invoked on each collision enter.
 */
using UnityEngine;

public class Controls : MonoBehaviour {
    private enum CharacterState { normal, jumping };

	public float jumpForce = 150;
	public float movingSpeed = 5;
    
	private Animator animator;

    private CharacterState characterState;
	public delegate void MonPetitTest();
	public static MonPetitTest testEvent;
	
    void Start()
    {
        characterState = CharacterState.normal;
        animator = GetComponent<Animator>();
		testEvent += LogTestEvent;
    }

	void LogTestEvent(){
		Debug.Log("prout");
	}
    void Update()
    {
        if (Input.GetKey(KeyCode.Space) && characterState == CharacterState.normal)
        {
            rigidbody2D.AddForce(Vector2.up * jumpForce);
            characterState = CharacterState.jumping;
        }
        else if (!Input.GetKey(KeyCode.Space) && characterState == CharacterState.jumping)
        {
            // Releasing Space while still rising sets upward speed to zero, so a shorter press
            // gives a lower jump; falling speed is left alone.
            if (rigidbody2D.velocity.y > 0)
            {
                rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x, 0);
            }
        }

        if (Input.GetKey(KeyCode.LeftArrow))
        {
            animator.SetInteger("Direction", 1);

            rigidbody2D.velocity = new Vector2(-movingSpeed, rigidbody2D.velocity.y);
            // Negating localScale.x mirrors the sprite to face left, and the sign check makes the
            // flip happen only once.
            if (transform.localScale.x > 0)
            {
                Vector3 normal = transform.localScale;
                normal.x *= -1;
                transform.localScale = normal;
            }
        }
        else if (Input.GetKey(KeyCode.RightArrow))
        {
            animator.SetInteger("Direction", 3);

            rigidbody2D.velocity = new Vector2(movingSpeed, rigidbody2D.velocity.y);
            if (transform.localScale.x < 0)
            {
                Vector3 normal = transform.localScale;
                normal.x *= -1;
                transform.localScale = normal;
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
		testEvent();
        // Any contact counts as landing, including walls.
        characterState = CharacterState.normal;
    }

    void OnCollisionExit2D(Collision2D collision)
    {
        Debug.Log("exit collision");
        characterState = CharacterState.jumping;
    }
}
