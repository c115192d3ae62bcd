/*
 * Player that jumps between blocks instead of walking, steered with the keypad or ZQSD keys. Each
 * FixedUpdate, SetDirection turns held keys into one of eight directions or None. Move then picks
 * the nearest Block inside a cone around that direction, tweens this object to it and stores it as
 * currentBlock. The use key parents this object to currentBlock and calls its Use, so the player
 * rides along as the block moves. LooseCollectible hands one collectible from this player's
 * SpinningAnchor to the platformer's.
 */
using UnityEngine;
using System;

public class Mastermind : Character {

    //Direction
    protected enum Direction {Top, Right, Bot, Left, DiagTopLeft, DiagTopRight, DiagBotRight, DiagBotLeft, None};
    /// <summary>
    /// None means Move starts no tween this step.
    /// </summary>
    protected Direction direction;

    //Switching
    protected bool switching;
    protected Transform rootLocation;
    protected float startTimeMove;
    protected float distanceMove;

    //Movement
    public float switchSpeed = GameSystem.plateformerMovingSpeed;
    protected Block currentBlock;

    // Use this for initialization
    protected override void Start () {
        direction = Direction.None;
        rootLocation = transform;
	}
	
	// Update is called once per frame
	protected override void Update () {
	
	}

    void FixedUpdate()
    {
        // Direction must be set before Move reads it in the same step.
        SetDirection();

        Move();
        Display();
    }

    protected override void OnCollisionEnter2D(Collision2D collision)
    {
    }

    protected override void OnCollisionExit2D(Collision2D collision)
    {
    }

    protected void SetDirection()
    {
        if (!switching)
        {
            if(Input.GetKey(KeyCode.Keypad5) || Input.GetKey(KeyCode.E))
            {
                // iTween adds an iTween component to the object while it tweens, so this waits
                // until any switch move has ended before the block can be used.
                if (!switching && currentBlock != null && GetComponent<iTween>() == null)
                {
                    // Parenting comes first so the player is moved with the block. Holding the key
                    // calls Use every step, but the block's own timer ignores repeated calls.
                    transform.parent = currentBlock.transform;
                    currentBlock.Use();
                }
            }

            // Left is tested first, so Q with D gives Left, and Q with Z gives DiagTopLeft. Z is
            // checked before S, so Q, Z and S together also give DiagTopLeft.
            if (Input.GetKey(KeyCode.Keypad4) || Input.GetKey(KeyCode.Q))
            {
                direction = Direction.Left;

                if (Input.GetKey(KeyCode.Keypad8) || Input.GetKey(KeyCode.Z))
                {
                    direction = Direction.DiagTopLeft;
                }
                else if(Input.GetKey(KeyCode.Keypad2) || Input.GetKey(KeyCode.S))
                {
                    direction = Direction.DiagBotLeft;
                }
            }
            else if(Input.GetKey(KeyCode.Keypad8) || Input.GetKey(KeyCode.Z))
            {
                direction = Direction.Top;

                if (Input.GetKey(KeyCode.Keypad4) || Input.GetKey(KeyCode.Q))
                {
                    direction = Direction.DiagTopLeft;
                }
                else if (Input.GetKey(KeyCode.Keypad6) || Input.GetKey(KeyCode.D))
                {
                    direction = Direction.DiagTopRight;
                }
            }
            else if (Input.GetKey(KeyCode.Keypad6) || Input.GetKey(KeyCode.D))
            {
                direction = Direction.Right;

                if (Input.GetKey(KeyCode.Keypad8) || Input.GetKey(KeyCode.Z))
                {
                    direction = Direction.DiagTopRight;
                }
                else if (Input.GetKey(KeyCode.Keypad2) || Input.GetKey(KeyCode.S))
                {
                    direction = Direction.DiagBotRight;
                }
            }
            else if (Input.GetKey(KeyCode.Keypad2) || Input.GetKey(KeyCode.S))
            {
                direction = Direction.Bot;

                if (Input.GetKey(KeyCode.Keypad4) || Input.GetKey(KeyCode.Q))
                {
                    direction = Direction.DiagBotLeft;
                }
                else if (Input.GetKey(KeyCode.Keypad6) || Input.GetKey(KeyCode.D))
                {
                    direction = Direction.DiagBotRight;
                }
            }
            else
            {
                // No direction key held clears the direction, which stops Move from choosing a
                // target.
                direction = Direction.None;
            }
        }
    }

    protected Transform GetNearestBlock()
    {
        // visionAngle is the full width of the cone; half of it is used as the test angle below.
        float angle = GameSystem.visionAngle;
        
        Vector3 direct = Vector3.zero;
        switch (direction)
        {
            case Direction.Bot:
                direct = Vector3.down;
                break;
            case Direction.Left:
                direct = Vector3.left;
                break;
            case Direction.Right:
                direct = Vector3.right;
                break;
            case Direction.Top:
                direct = Vector3.up;
                break;
            case Direction.DiagBotLeft:
                direct = new Vector3(-1, -1, 0);
                break;
            case Direction.DiagBotRight:
                direct = new Vector3(1, -1, 0);
                break;
            case Direction.DiagTopLeft:
                direct = new Vector3(-1, 1, 0);
                break;
            case Direction.DiagTopRight:
                direct = new Vector3(1, 1, 0);
                break;
            default:
                break;
        }
        // Normalising diagonals makes the dot product below equal to the cosine of the angle
        // between the two directions.
        direct.Normalize();

        Debug.DrawRay(transform.position, direct, Color.green);

        // Starts as this object's own transform to mean "nothing found"; if no block lies in the
        // cone, this is returned and the tween targets the current position.
        Transform resultat = transform;

        foreach (Block block in FindObjectsOfType(typeof(Block)))
        {
            Vector3 blockpos = block.transform.position;
            Vector3 dirToTarget = blockpos - transform.position;
            dirToTarget.Normalize();

            float dot = Vector3.Dot(dirToTarget, direct);

            // With a 60 degree cone the threshold is cos 30 ≈ 0.866, so a block 45 degrees off the
            // direction (dot ≈ 0.707) is rejected.
            if (dot > Mathf.Cos(angle * Mathf.Deg2Rad / 2))
            {
                if (resultat == transform)
                {
                    resultat = block.transform;
                }
                else
                {
                    // Among blocks in the cone, the one with the shortest straight-line distance
                    // wins. FindObjectsOfType scans every active Block on each call, which happens
                    // every step while a direction is held.
                    if (Vector3.Distance(transform.position, blockpos) < Vector3.Distance(transform.position, resultat.position))
                    {
                        resultat = block.transform;
                    }
                }
            }
        }

        return resultat;
    }

    protected override void Move()
    {
        //Switch
        if (direction != Direction.None)
        {
            Transform move = GetNearestBlock();
            // Takes the Block on whichever transform came back, so it is null when the fallback
            // self transform holds no Block, and the use key then does nothing.
            currentBlock = move.GetComponent<Block>();

            Move(move);
        }
    }

    protected void Move(Transform moveTo)
    {
        if (moveTo != null)
        {
                //We move the character to its new root
            iTween.MoveTo(gameObject, iTween.Hash("position", moveTo.position, "easetype", iTween.EaseType.easeInOutSine, "time", GameSystem.switchTimeInSeconds));

            // Exact equality only holds once the object sits on the target.
            if (transform.position == moveTo.position)
            {
                switching = false;
                rootLocation = transform;
            }
        }
    }

    public void LooseCollectible()
    {
        // Needs a SpinningAnchor child. When it holds at least one entry, the first entry is
        // removed and destroyed and one is added to the platformer's anchor. The sound plays even
        // when nothing was lost; Attack calls this when its trigger meets a Mastermind.
        if(transform.FindChild("SpinningAnchor").GetComponent<SpinningAnchor>().m_anchorChildren.Count > 0)
        {
            GameSystem.plateformer.transform.FindChild("SpinningAnchor").GetComponent<SpinningAnchor>().Add();

            Transform last = transform.FindChild("SpinningAnchor").GetComponent<SpinningAnchor>().m_anchorChildren[0];
            transform.FindChild("SpinningAnchor").GetComponent<SpinningAnchor>().m_anchorChildren.Remove(last);

            Destroy(last.gameObject);
        }

        // System is also imported, so Random is qualified with UnityEngine; the index is 4 to 8.
        GameObject.Find("SoundManager").GetComponent<SoundPlayer>().LaunchCoroutSound(UnityEngine.Random.Range(4, 9), 0);
    }

    protected override void Display()
    {
        
    }
}
