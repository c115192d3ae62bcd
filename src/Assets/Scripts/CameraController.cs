/*
 * Keeps both players in view: each frame it centres the camera horizontally between the two
 * GameSystem players at a fixed height and scales the orthographic size so their horizontal gap
 * plus a border fits. The player references come from GameSystem statics, so GameSystem.Start must
 * have run first.
 */
using UnityEngine;

public class CameraController : MonoBehaviour {

    private GameObject player1;
    private GameObject player2;
    public float verticalOffset;
    private Camera camera;
    public float zooming = 3;
    public float zoomMin = 2;
    public float zoomMax = 5;
    public float viewHeight = 24f;
    public float borderRatio = 0.2f;

	// Use this for initialization
	void Start () {
        camera = GetComponent<Camera>();
        player1 = GameSystem.mastermind;
        player2 = GameSystem.plateformer;
	}
	
	// Update is called once per frame
	void Update () {
        float frustumHeight = 2.0f * camera.orthographicSize;
        float frustumWidth = frustumHeight * camera.aspect;

        float distanceX = Mathf.Abs(player1.transform.position.x - player2.transform.position.x) * (1 + borderRatio);
        // Example: size 12, aspect 2 give width 48; players 60 apart with borderRatio 0.2 give 72,
        // so size becomes 72/48*12 = 18, and never less than viewHeight/2 = 12.
        camera.orthographicSize = Mathf.Max((distanceX / frustumWidth) * camera.orthographicSize, viewHeight / 2.0f);
        transform.position = new Vector3((player1.transform.position.x + player2.transform.position.x) / 2, viewHeight / 2.0f + verticalOffset, transform.position.z);
    }
}
