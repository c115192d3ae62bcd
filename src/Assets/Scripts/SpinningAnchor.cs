/*
 * Keeps child copies of m_instance spread at even angles around this anchor and spins the whole
 * anchor about its z axis.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpinningAnchor : MonoBehaviour {

	public Transform m_instance;
	public float m_spinningSpeed;
	public List<Transform> m_anchorChildren = new List<Transform>();

	void Start () 
	{	
	}

	public void Add() {		
		Transform t = Instantiate(m_instance, Vector3.zero, Quaternion.identity) as Transform;
		t.parent = transform;
		t.localPosition = new Vector3(0, 0, 0);
		m_anchorChildren.Add (t);
		// Example: a third child gives steps of 120, so children tween to 0, 120 and 240 degrees
		// over 0.75 seconds.
		float angleStep = 360.0f/m_anchorChildren.Count;
		for (int i=0; i<m_anchorChildren.Count; i++) {
			iTween.RotateTo(m_anchorChildren[i].gameObject, new Vector3(0, 0, angleStep*i), 0.75f);
		}
	}
	
	void Update () 
	{
		transform.Rotate(new Vector3(0, 0, 1), Time.deltaTime * m_spinningSpeed);
	}
}
