/*
 * Spike trap cycling on a frame counter. After an initial wait of deltaPhase frames it stays up
 * for deltaUpFlame frames and down for deltaDownFlame frames, and ChangeState enables its collider
 * only while up.
 */
using UnityEngine;

public class Toge : MonoBehaviour {

	public Sprite upSprite;
	public Sprite downSprite;
	public bool firstOn; 
	public int deltaPhase;
	public int deltaDownFlame=120;
	public int deltaUpFlame=120;
	
	private SpriteRenderer spriteRenderer;
	private BoxCollider2D box;
	private bool on;
	
	private int i;
	private bool isFirst=true;

	// Use this for initialization
	void Start () {
		spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
		box=gameObject.GetComponent<BoxCollider2D>();

		on = firstOn;
		if (on)
		{
			spriteRenderer.sprite = upSprite;

		}
		else
		{
			spriteRenderer.sprite = downSprite;

		}
	}
	
	void ChangeState()
	{
		if (on)
		{
			spriteRenderer.sprite = downSprite;
			box.enabled=false;
		}
		else
		{
			spriteRenderer.sprite = upSprite;
			box.enabled=true;
		}
		on = !on;
	}
	
	void Update()
	{
		if (isFirst)
		{
			// The counter switches phase once it passes the limit, then is reset and incremented,
			// so with deltaUpFlame 120 the spike stays up for 121 frames.
			if (i > deltaPhase)
			{
				isFirst = false;
				i = 0;
			}
		}
		else
		{
			if (on)
			{
				if (i > deltaUpFlame)
				{
					ChangeState();
					i = 0;
				}
			}
			else
			{
				if (i > deltaDownFlame)
				{
					ChangeState();
					i = 0;
				}
			}
		}
		i++;
	}
}
