/*
 * Blows the level apart: ExplodeField makes each child's Rigidbody2D dynamic and pushes it in a
 * random direction. The A key triggers it and D loads the "Test" scene.
 */
using UnityEngine;
using System.Collections.Generic;

public class MapParent : MonoBehaviour {
	private List<Rigidbody2D> rigids=new List<Rigidbody2D>();

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		 if(Input.GetKeyDown(KeyCode.A))
        {
			ExplodeField();
        }
		if (Input.GetKeyDown (KeyCode.D)) {
			Application.LoadLevel("Test");
		}
	}

	public void ExplodeField()
	{
		foreach(Transform child in transform)
		{
			rigids.Add(child.gameObject.GetComponent<Rigidbody2D>());
		}
		 Debug.Log(rigids.Count);
		for (int i = 0; i < rigids.Count; i++)
		{
			rigids[i].isKinematic=false;
			// Force size is 600 times a random fraction, so between 0 and 600 along a random unit
			// vector.
			rigids[i].AddForce(600*Random.value*Director.GetRandomVector());
		}
	}
}
