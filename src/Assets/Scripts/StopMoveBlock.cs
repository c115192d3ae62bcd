/*
 * Every handler is empty, so this component does nothing at runtime.
 */
using UnityEngine;

public class StopMoveBlock : MonoBehaviour {

	void Start () 
	{
		
	}
	
	void Update () 
	{
	
	}

	void OnCollisionEnter2D(Collision2D col){

	}
}
