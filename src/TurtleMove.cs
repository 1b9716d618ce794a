/*
 * Moves a turtle straight ahead each frame along its local up axis, so its rotation sets the
 * direction. On a trigger it either snaps to a Maton's position and angle and toggles that Maton
 * to its other angle, or turns round on a Wall or Stone. A short cooldown keeps one contact from
 * being handled twice.
 */
using UnityEngine;

public class TurtleMove: MonoBehaviour {

	//setter
	public enum Speed {
		DEFAULT=0,
		STOP=1,
		LOW=2,
		HIGH=3,
		CRAZY=4
	}
	public enum Direction {
		RIGHT=0,
		LEFT=1,
		FRONT=2,
		BACK=3
	}
	private float speed;
	public Speed i_speed;
	private Speed ispeed;
	
	public Direction i_rot;
	private Direction irot;

	private float precount;
	private float nowcount;
	/// <summary>
	/// Cleared on each handled contact and set again by Update once more than 5 frames have passed.
	/// </summary>
	bool col;
	
	private Vector2 _direction;

	// Use this for initialization
	void Start () {
		
		speed=0;
		ispeed=Speed.DEFAULT;

		ispeed=i_speed;
		irot=Direction.RIGHT;

		irot=i_rot;

		_direction=new Vector2(0,1);
		col=true;

		if(irot==Direction.RIGHT)
		transform.rotation=Quaternion.Euler(Vector3.forward*270);
		if(irot==Direction.LEFT){
			transform.rotation=Quaternion.Euler(Vector3.forward*90);
		}
		if(irot==Direction.FRONT){
			transform.rotation=Quaternion.Euler(Vector3.forward*0);
		}
		if(irot==Direction.BACK){
			transform.rotation=Quaternion.Euler(Vector3.forward*180);
		}

		// Units per frame; Translate scales the local (0,1) direction by this.
		if(ispeed==Speed.DEFAULT) { speed=0.01f; }
		if(ispeed==Speed.STOP) { speed=0f; }
		if(ispeed==Speed.HIGH) { speed=0.02f; }
		if(ispeed==Speed.CRAZY) { speed=0.03f; }

		precount=0;
		// Starting nowcount well above precount keeps the cooldown open from the first frame.
		nowcount=500;
	}
	
	// Update is called once per frame
	void Update () {
		transform.Translate(_direction*speed);
		if(nowcount>precount+5) {
			col=true;
		}
		nowcount++;
	}
	
	void OnTriggerEnter2D(Collider2D other) {
		if(col) {
			col=false;
			precount=nowcount;
			if(other.gameObject.CompareTag("Maton")) {
				// Snapping to the Maton's centre aligns the turtle on its tile before it takes the
				// new heading.
				transform.position=other.gameObject.GetComponent<Maton>().transform.position;
				transform.rotation=Quaternion.Euler(other.gameObject.GetComponent<Maton>().maton);
				//交換.
				if(other.gameObject.GetComponent<Maton>().maton==other.gameObject.GetComponent<Maton>().maton1) {
					other.gameObject.GetComponent<Maton>().maton=other.gameObject.GetComponent<Maton>().maton2;
				}
				else if(other.gameObject.GetComponent<Maton>().maton==other.gameObject.GetComponent<Maton>().maton2) {
					other.gameObject.GetComponent<Maton>().maton=other.gameObject.GetComponent<Maton>().maton1;
				}
			}
			if(other.gameObject.CompareTag("Wall")||other.gameObject.CompareTag("Stone")) {
				// Half a turn about z reverses travel along local up.
				transform.Rotate(0,0,180);
			}
		}

	}
}
