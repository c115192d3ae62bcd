using UnityEngine;

public class BackgroundLoop : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        Vector2 offset = renderer.material.mainTextureOffset;
        offset.x += 0.01f;
        renderer.material.mainTextureOffset = offset;
	}
}
