using UnityEngine;

public class OrbCollectible : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter(Collider other)
    {
        Plateformer plateformer = other.GetComponent<Plateformer>();
        // Only objects with a Plateformer collect the orb, which is destroyed after calling Add on
        // their SpinningAnchor child.
        if (plateformer)
        {            
            plateformer.transform.FindChild("SpinningAnchor").GetComponent<SpinningAnchor>().Add();
            Destroy(gameObject);
        }
    }
}
