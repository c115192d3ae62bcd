/*
 * Player that runs, jumps and attacks with the arrow keys and Space, using its own physics. Each
 * FixedUpdate, Move builds a velocity from gravity and input, sweep-tests the rigidbody vertically
 * and horizontally to cancel motion into obstacles, then writes that velocity to the rigidbody.
 * Crush, called by CrushCollider and FallLoose, launches a death animation, returns the player to
 * the start point, hides it for two seconds and passes one collectible to the mastermind. The
 * animator integer "Direction" takes the IDLE to DEAD constants.
 */
using UnityEngine;

public class Plateformer : Character {



    public Transform deathAnimation;
    /// <summary>
    /// Copied from GameSystem statics when the component is created, like the other defaults here.
    /// </summary>
    public float jumpForce = GameSystem.jumpForce;
    public float plateformerMovingSpeed = GameSystem.plateformerMovingSpeed;
    public float acceleration = 1;
    public float deceleration = 1;
    public float gravity = 1;
    public float verticalKnockback = 0.5f;
    public float ascendMultiplier = 1;
    public float descendMultiplier = 1;
    public float maximumRunSpeed = 50;

    private Vector3 velocity;
    private Vector3 previousVelocity;
    private Vector3 previousPosition;
    private Vector3 positionBeforeDie;

    private int contactCountThisFrame = 0;
    private float timerWithoutContacts = 0.1f;
    /// <summary>
    /// Time.time of the latest frame with Space held; zero means no attack is active.
    /// </summary>
    private float startAttack;
    private bool isFlipped;


    const int IDLE = 0;
    const int JUMP = 1;
    const int FALLING = 2;
    const int RUN = 3;
    const int ATTACK = 4;
    const int DEAD = 5;

    // Use this for initialization

    protected override void Start()
    {
        // The animator must be on this same object, because Move calls it from the first physics
        // step.
        animator = GetComponent<Animator>();
    }

    // Update is called once per frame
    protected override void Update()
    {

    }

    void FixedUpdate()
    {
        Move();
        Display();
    }

    protected override void OnCollisionEnter2D(Collision2D collision)
    {
    }

    public void Crush(bool isVertical)
    {
        positionBeforeDie = transform.position;

        // Example: a vertical crush pushes the clone ±1000 sideways and between 1000 and 2000
        // upward; a horizontal crush swaps those ranges between the axes.
        float force = 1000;

        // Spawns the death animation at a random rotation about the z axis.
        Transform clone = Instantiate(deathAnimation, transform.position, Quaternion.AngleAxis(Random.Range(0, 360), new Vector3(0, 0, 1))) as Transform;
        if (isVertical)
        {
            int xForce = -1;
            if (Random.value > 0.5f)
            {
                xForce = 1;
            }
            clone.rigidbody2D.AddForce(new Vector2(force * xForce, Random.Range(force, force * 2)));
        }
        else
        {
            int signe = -1;
            if (Random.value > 0.5f)
            {
                signe = 1;
            }
            clone.rigidbody2D.AddForce(new Vector2(Random.Range(force, force * 2) * signe, force));
        }
        // The integer Random.Range gives torque from 50 to 149.
        clone.rigidbody2D.AddTorque(Random.Range(50, 150));


        // The coroutine runs on the GameSystem instance, because coroutines on this object would
        // stop when Repop deactivates it.
        transform.position = GameSystem.startPoint.transform.position;
        ((GameSystem)FindObjectOfType(typeof(GameSystem))).StartCoroutine(GameSystem.Repop());
        LooseCollectible();
    }

    protected override void OnCollisionExit2D(Collision2D collision)
    {
    }

    protected override void Move()
    {
        // Measured from real displacement since the previous step, so movement caused by
        // collisions or carriers counts too; 0.1 units in 0.02 s gives 5.
        previousVelocity = (transform.position - previousPosition) / Time.fixedDeltaTime;

        if(velocity.y > 0)
        {
            // Rising uses gravity divided by ascendMultiplier, falling uses gravity multiplied by
            // descendMultiplier, and a further full gravity step is subtracted after either. With
            // gravity 1, multipliers 1 and a 0.02 s step, velocity.y drops by 0.04 per step.
            velocity.y -= gravity / ascendMultiplier * Time.fixedDeltaTime;
        }
        else
        {
            velocity.y -= gravity * descendMultiplier * Time.fixedDeltaTime;
        }

        velocity.y -= gravity * Time.fixedDeltaTime;

        Vector3 top = velocity;
        top.x = 0;
        // Only the vertical part is swept, over the distance it would travel this step.
        float distanceToTestTop = top.magnitude * Time.fixedDeltaTime;
        top.Normalize();

        RaycastHit hitCollider;

        // On a vertical hit, upward speed is reversed and scaled by verticalKnockback (10 becomes
        // -5 at 0.5), while downward speed is set to zero. Either hit returns the player to the
        // normal state with the idle animation.
        if(rigidbody.SweepTest(top, out hitCollider, distanceToTestTop))
        {
            float yForce = velocity.y;
            if(top.y > 0)
                yForce *= -1 * verticalKnockback;
            else
                yForce = 0;
            velocity = new Vector3(velocity.x, yForce, 0);
            state = State.normal;
            animator.SetInteger("Direction", IDLE);
        }

        //Deplacement verticale
        if (Input.GetKey(KeyCode.UpArrow) && state == State.normal && previousVelocity.y >= 0)
        {
            // A jump needs the normal state and no downward measured motion; it adds jumpForce
            // plus any current upward speed, e.g. 150 + 0 = 150.
            velocity.y += jumpForce + previousVelocity.y;
            state = State.jumping;
            animator.SetInteger("Direction", JUMP);
        }

        if(state == State.jumping)
        {
            // Reads the velocity written to the rigidbody, so the falling animation starts once
            // the jump begins to descend.
            if(rigidbody.velocity.y < 0)
            {
                animator.SetInteger("Direction", FALLING);
            }
        }

        

        //Deplacement horizontale

        if(Input.GetKey(KeyCode.LeftArrow))
        {
            //move left
            velocity.x = Mathf.Max(velocity.x + acceleration * Time.fixedDeltaTime * -1, -maximumRunSpeed);

            //Animation
            if(state == State.normal)
            {
                // Horizontal speed gains acceleration * fixedDeltaTime per step and is capped at
                // ±maximumRunSpeed. The run animation is only set in the normal state, so jump and
                // fall animations are kept in the air.
                animator.SetInteger("Direction", RUN);
            }
        }
        else if (Input.GetKey(KeyCode.RightArrow))
        {
            //move right
            velocity.x = Mathf.Min(velocity.x + acceleration * Time.fixedDeltaTime, maximumRunSpeed);

            //Animation
            if (state == State.normal)
            {
                animator.SetInteger("Direction", RUN);
            }
        }
        else
        {
            //Set still, neither left or right
            if (state == State.normal)
            {
                animator.SetInteger("Direction", IDLE);
            }
            if (state == State.movingLeft)
            {
                // Only in the movingLeft state does a negative speed rise toward zero.
                velocity.x = Mathf.Min(velocity.x + deceleration * Time.fixedDeltaTime, 0);
            }
            else
            {
                // Otherwise speed falls toward zero and is clamped there: 2 becomes 1.98 with
                // deceleration 1 and a 0.02 s step, and a negative value is set straight to 0.
                velocity.x = Mathf.Max(velocity.x - deceleration * Time.fixedDeltaTime, 0);
            }
        }

        if (Input.GetKey(KeyCode.Space))
        {
            // Holding Space refreshes this stamp every step, so the trigger stays enabled while
            // held and for 0.1 s after release.
            startAttack = Time.time;
            //Going to attack
            if (!transform.FindChild("AttackTrigger").collider.enabled)
            {
                // Enabled only when off, so the sound (index 15 to 17) plays once per attack
                // rather than every step.
                transform.FindChild("AttackTrigger").collider.enabled = true;
                GameObject.Find("SoundManager").GetComponent<SoundPlayer>().LaunchCoroutSound(UnityEngine.Random.Range(15, 18), 0);
            }
            animator.SetInteger("Direction", ATTACK);
        }

        // Once 0.1 s has passed since the last Space step, the attack trigger is turned off and
        // the animation returns to idle.
        if (startAttack != 0 && Time.time - startAttack > 0.1f)
        {
            startAttack = 0;
            transform.FindChild("AttackTrigger").collider.enabled = false;
            
            Debug.Log("unattack");
            animator.SetInteger("Direction", IDLE);
        }

        Vector3 side = velocity;
        side.y = 0;
        float distanceToTestSide = side.magnitude * Time.fixedDeltaTime;
        side.Normalize();

        if (rigidbody.SweepTest(side, out hitCollider, distanceToTestSide))
        {
            // A horizontal hit zeroes x speed but keeps vertical speed.
            velocity = new Vector3(0, velocity.y, 0);
        }

        rigidbody.velocity = velocity;
        // Stored so the next step can measure the actual displacement.
        previousPosition = transform.position;

        // Facing follows the sign of x speed; zero speed keeps the previous facing.
        if(rigidbody.velocity.x > 0)
        {
            isFlipped = false;
        }
        else if(rigidbody.velocity.x < 0)
        {
            isFlipped = true;
        }


        // Mirrors the sprite by negating localScale.x whenever its sign disagrees with the facing.
        if(transform.localScale.x > 0 && isFlipped || transform.localScale.x < 0 && !isFlipped)
        {
            Vector3 normal = transform.localScale;
            normal.x *= -1;
            transform.localScale = normal;
        }
    }

    protected override void Display()
    {
    }

    protected void LooseCollectible()
    {
        // Reads GameSystem.plateformer rather than this instance. When that player's anchor has an
        // entry, its first entry is removed and destroyed and one is added to the mastermind's
        // anchor.
        if (GameSystem.plateformer.transform.FindChild("SpinningAnchor").
            GetComponent<SpinningAnchor>().m_anchorChildren.Count > 0)
        {
            GameSystem.mastermind.transform.FindChild("SpinningAnchor").GetComponent<SpinningAnchor>().Add();

            Transform last = GameSystem.plateformer.transform.FindChild("SpinningAnchor").GetComponent<SpinningAnchor>().m_anchorChildren[0];
            GameSystem.plateformer.transform.FindChild("SpinningAnchor").GetComponent<SpinningAnchor>().m_anchorChildren.Remove(last);

            Destroy(last.gameObject);
        }
    }
}
