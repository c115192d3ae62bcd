/*
 * Stops a block's iTween move when its motion this physics step runs into another ParentBlock.
 * Each FixedUpdate it sweeps the rigidbody along the displacement since the previous step and, on
 * hitting a ParentBlock, destroys its iTween component to end the tween where it is.
 */
using UnityEngine;

public class ParentBlock : MonoBehaviour
{
    private Vector2 lastPosition;

    // Use this for initialization
    void Start ()
    {
	
	}

    void FixedUpdate()
    {
        Vector3 change = new Vector3(transform.position.x - lastPosition.x, transform.position.y - lastPosition.y, 0);

        float distance = change.magnitude;
        change.Normalize();

        RaycastHit hit;
        if (rigidbody.SweepTest(change, out hit, distance))
        {
            if (hit.collider.GetComponent<ParentBlock>())
            {
                Component iTweening = GetComponent<iTween>();

                if (iTweening != null)
                {
                    Destroy(iTweening);
                }
            }
        }
        lastPosition = transform.position;
    }

    void Update()
    {

    }
}
