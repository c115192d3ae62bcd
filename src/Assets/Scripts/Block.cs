/*
 * Moves the block's parent object back and forth between two fixed points, each toggle started by
 * Use. Start records the parent's starting position as one limit and that position offset by
 * movementVector as the other. Use switches to the other limit and starts an iTween move, and
 * moveTimer, counted down in FixedUpdate, ignores further Use calls until moveTime has passed. The
 * block never moves itself each step; the tween does, and a random sound plays with each move.
 */
using UnityEngine;

public class Block : Character {

    /// <summary>
    /// Field initializers copy the GameSystem static values when the component is created, so later
    /// changes to those statics do not reach this instance.
    /// </summary>
    public float jumpForce = GameSystem.jumpForce;
    public float plateformerMovingSpeed = GameSystem.plateformerMovingSpeed;
    public bool isMovingVertically = true;
    public float moveTime = 1;

    /// <summary>
    /// Empty GameObjects created in Start and used only as position markers for the two ends of
    /// travel.
    /// </summary>
    private GameObject limitA;
    private GameObject limitB;

    public Vector2 movementVector;

    /// <summary>
    /// Positive while a move is in progress; FixedUpdate counts it down and clamps it at zero.
    /// </summary>
    private float moveTimer;

    private enum Position { PositionA, PositionB };

    private Position position;

	// Use this for initialization
	protected override void Start () {
        position = Position.PositionA;

        limitA = new GameObject();
        limitA.transform.position = transform.parent.position;
        limitB = new GameObject();
        // Example: parent at (2,0,0) and movementVector (0,3) give limitB at (2,3,0); both limits
        // are fixed at Start and do not follow later moves of the parent.
        limitB.transform.position = transform.parent.position + new Vector3(movementVector.x, movementVector.y, 0);
	}
	
	// Update is called once per frame
	protected override void Update () {
	
	}

    void FixedUpdate()
    {
        moveTimer -= Time.deltaTime;
        if(moveTimer < 0)
        {
            moveTimer = 0;
        }
        Move();
        Display();
    }

    protected override void OnCollisionEnter2D(Collision2D collision)
    {
        state = State.normal;
        Debug.Log("A BASE DE POPOPOPOP ??!");
        if (collision.gameObject.GetComponent<Block>() != null)
        {
            Debug.Log("A BASE DE POPOPOPOP !");
        }
    }

    protected override void OnCollisionExit2D(Collision2D collision)
    {
    }

    public void Use()
    {
        // Cooldown guard: with moveTime 1, a Use at t=0 sets the timer to 1, so a Use at t=0.5 is
        // ignored and one at t=1.1 moves back.
        if (moveTimer > 0)
        {
            return;
        }

        if(position == Position.PositionA)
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

    protected override void Move()
    {
        //We dont move the block manually, the tween tool do it
    }

    protected override void Display()
    {
        
    }

    private void moveToLimit(GameObject limit)
    {
        // The tween moves the parent, so every child of that parent moves with it, including a
        // Mastermind that has parented itself to this block.
        iTween.MoveTo(transform.parent.gameObject, iTween.Hash("position", limit.transform.position, "easetype", iTween.EaseType.easeInOutSine, "time", moveTime));
        // Needs an object named "SoundManager"; the integer Random.Range excludes its upper bound,
        // so the index is 0, 1 or 2.
        GameObject.Find("SoundManager").GetComponent<SoundPlayer>().LaunchCoroutSound(Random.Range(0, 3), 0.2f);
    }
}
