/*
 * Spawns the player rabbit at this object's position and hands it the camera and next stage name;
 * both are set before the new Rabbit's Start runs, which needs the camera.
 */
using UnityEngine;

public class RabbitStarter : MonoBehaviour {

	public GameObject rabbit;
	public GameObject mainCamera;
	public string nextstagename;

	// Use this for initialization
	void Start () {
		GameObject _rabbit=Instantiate(rabbit,gameObject.transform.position,Quaternion.identity) as GameObject;
		_rabbit.GetComponent<Rabbit>().camera=mainCamera;
		_rabbit.GetComponent<Rabbit>().nextstage=nextstagename;
	}
}
