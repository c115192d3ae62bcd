/*
 * Abstract base for the player characters, holding shared state, points and an animator, and
 * requiring each subclass to supply movement, display, lifecycle and 2D collision handlers.
 */
using UnityEngine;

public abstract class Character : MonoBehaviour {

    protected enum State { normal, movingLeft, movingRight, jumping, falling, dead, attacking};
    protected int points;
    protected State state;

    protected Animator animator;

    protected abstract void Move();
    protected abstract void Display();

    protected abstract void Start();
    protected abstract void Update();
    protected abstract void OnCollisionEnter2D(Collision2D collision);
    protected abstract void OnCollisionExit2D(Collision2D collision);
}
