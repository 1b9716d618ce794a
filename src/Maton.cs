/*
 * Turning point for turtles: two inspector directions become z-rotation angles. On contact,
 * TurtleMove reads maton and swaps it between maton1 and maton2, and maton starts as maton1.
 */
using UnityEngine;

public class Maton : MonoBehaviour {
	public enum Direction {
		RIGHT,//右向き.
		LEFT,//左向き.
		BACK,//後向き.
		FRONT,//前向き.
	}
	public Direction itag1;
	public Direction itag2;
	public Vector3 maton;
	public Vector3 maton1;//分割
	public Vector3 maton2;//分割
	public bool On_Off;

	private Vector3 _right;
	private Vector3 _left;
	private Vector3 _front;
	private Vector3 _back;

	void Start () {
		
		// Euler z degrees, the same mapping TurtleMove uses for its own starting direction.
		_right=new Vector3(0, 0, 270); //右向き.
		_left=new Vector3(0, 0, 90); //左向き.
		_front=new Vector3(0, 0, 0); //前向き.
		_back=new Vector3(0, 0, 180); //後ろ向き.


		maton1=new Vector3();
		maton2=new Vector3();
		On_Off=false;

		if(itag1==Direction.RIGHT) { maton1=_right; }
		if(itag1==Direction.LEFT) { maton1=_left; }
		if(itag1==Direction.FRONT) { maton1=_front; }
		if(itag1==Direction.BACK) { maton1=_back; }

		if(itag2==Direction.RIGHT) { maton2=_right; }
		if(itag2==Direction.LEFT) { maton2=_left; }
		if(itag2==Direction.FRONT) { maton2=_front; }
		if(itag2==Direction.BACK) { maton2=_back; }
		maton=maton1;
		On_Off=true;
	}
}
