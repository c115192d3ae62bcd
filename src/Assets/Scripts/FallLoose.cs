using UnityEngine;

public class FallLoose : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.GetComponent<Plateformer>() != null)
        {
            col.gameObject.GetComponent<Plateformer>().Crush(true);
        }
    }
}
