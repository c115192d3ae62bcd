using UnityEngine;
using System.Collections;

public class IntroFin : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        StartCoroutine(waitScreen(5));
    }

    // Update is called once per frame
    void Update()
    {

    }

    IEnumerator waitScreen(float delay)
    {
        yield return new WaitForSeconds(delay);
        Application.LoadLevel("Master");
    }

}
