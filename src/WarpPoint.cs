/*
 * Loads destinationSceneName when a collider whose tag equals Director.Tag.Rabbit's name hits this
 * object.
 */
using UnityEngine;

public class WarpPoint : MonoBehaviour {
    public string destinationSceneName = string.Empty;

	void Start () {
	}

    void OnCollisionEnter2D(Collision2D col) {
        if(col.gameObject.tag == Director.Tag.Rabbit.ToString()) {
            Application.LoadLevel(destinationSceneName);
        }
    }
}
