using UnityEngine;

public class Attack : MonoBehaviour {

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter(Collider col)
    {
        if (col != null && col.gameObject.GetComponent<Mastermind>() != null)
        {
            GameSystem.mastermind.GetComponent<Mastermind>().LooseCollectible();
        }
    }
}
