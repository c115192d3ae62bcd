/*
 * Holds game-wide tuning values and static references to the two players and the start point,
 * found by object name in Start. Each frame it reads each player's SpinningAnchor child count as
 * their score and loads the "End" scene once either reaches five. Repop hides the platformer for
 * two seconds and must be run with StartCoroutine on an active MonoBehaviour.
 */
using UnityEngine;
using System.Collections;

public class GameSystem : MonoBehaviour {

    public static float jumpForce = 150;
    public static float plateformerMovingSpeed = 5;
    public static float switchTimeInSeconds = 0.6f;
    public static float visionAngle = 60;

    public static GameObject mastermind;
    public static GameObject plateformer;
    public static GameObject startPoint;

    public static int scoreIgor;
    public static int scoreFerdinor;

    public GameSystem () {

	}
	
    public void Start()
    {
        mastermind = GameObject.Find("Ferdinor");
        plateformer = GameObject.Find("Igor");
        startPoint = GameObject.Find("StartPoint");
    }

    public void Update()
    {
        scoreFerdinor = mastermind.transform.FindChild("SpinningAnchor").GetComponent<SpinningAnchor>().m_anchorChildren.Count;
        scoreIgor = plateformer.transform.FindChild("SpinningAnchor").GetComponent<SpinningAnchor>().m_anchorChildren.Count;
        if (scoreFerdinor >= 5 || scoreIgor >= 5)
        {
            Application.LoadLevel("End");
        }
    }

    public static IEnumerator Repop()
    {
        plateformer.SetActive(false);
        yield return new WaitForSeconds(2);
        plateformer.SetActive(true);
    }
}
