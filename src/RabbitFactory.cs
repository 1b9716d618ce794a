/*
 * Spawns an AutoRabbit prefab on a random share of frames: with percentage 30, about three frames
 * in ten each add one.
 */
using UnityEngine;

public class RabbitFactory : MonoBehaviour {
    public GameObject autoRabbitPrefab;
    public float percentage = 30;
    public Vector3 generatingPosition=Vector3.zero;

	// Update is called once per frame
	void Update () {
        if (Director.Percentage(percentage))
        {
            Instantiate(autoRabbitPrefab,generatingPosition,Quaternion.identity);
        }
	}
}
