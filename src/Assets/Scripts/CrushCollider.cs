/*
 * Detects when the parent Plateformer is squeezed between two objects. When any trigger other than
 * an orb collectible enters, it sphere-casts up, down and along both horizontal directions from
 * this object. If both casts of a vertical or horizontal pair hit within one unit, it calls Crush
 * on the parent's Plateformer, passing true for the vertical pair and false for the horizontal
 * pair. Both pairs can fire in the same call.
 */
using UnityEngine;
using System.Collections.Generic;

public class CrushCollider : MonoBehaviour {

    private List<Vector3> contacts = new List<Vector3>();

	// Use this for initialization
	void Start () {
	
	}

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.GetComponent<OrbCollectible>())
        {
            return;
        }

        RaycastHit[] hits;

        float distance = 1f;
        float radius = 0.42f;
        Vector3 dir;

        //Check if we have block incoming on top
        bool hitBottomSide = false;
        dir = new Vector3(0, 1, 0);
        // The start is shifted one radius against the cast direction, e.g. 0.42 below the centre
        // for the upward cast; the cast length is infinite, so the loop keeps only hits within
        // distance 1.
        hits = Physics.SphereCastAll(transform.position + dir * -radius, radius, dir, Mathf.Infinity);
        for (int i = 0; i < hits.Length; i++)
        {
            if (hits[i].distance <= distance)
            {
                hitBottomSide = true;
                break;
            }
        }

        bool hitTopSide = false;
        dir = new Vector3(0, -1, 0);
        hits = Physics.SphereCastAll(transform.position + dir * -radius, radius, dir, Mathf.Infinity);
        for (int i = 0; i < hits.Length; i++)
        {
            if (hits[i].distance <= distance)
            {
                hitTopSide = true;
                break;
            }
        }

        if (hitBottomSide && hitTopSide)
        {
            // Requires a Plateformer component on the parent object.
            transform.parent.GetComponent<Plateformer>().Crush(true);
        }

        //Check if we have block incoming on the left
        bool hitLeftSide = false;
        dir = new Vector3(1, 0, 0);
        hits = Physics.SphereCastAll(transform.position + dir * -radius, radius, dir, Mathf.Infinity);
        for (int i = 0; i < hits.Length; i++)
        {
            if (hits[i].distance <= distance)
            {
                hitLeftSide = true;
                break;
            }
        }

        //Check if we have block incoming on the right
        bool hitRightSide = false;

        dir = new Vector3(-1, 0, 0);
        hits = Physics.SphereCastAll(transform.position + dir * -radius, radius, dir, Mathf.Infinity);
        for (int i = 0; i < hits.Length; i++)
        {
            if (hits[i].distance <= distance)
            {
                hitRightSide = true;
                break;
            }
        }

        // Checked independently of the vertical pair, so Crush can run twice for one trigger
        // entry.
        if (hitLeftSide && hitRightSide)
        {
            transform.parent.GetComponent<Plateformer>().Crush(false);
        }
    }

	// Update is called once per frame
	void Update () {
	
	}
}
