/*
 * Drives a computer-controlled rabbit that jumps at random. Each frame a child point named
 * "Grounded" is tested against Wall-tagged colliders. While grounded, the rabbit may get an upward
 * impulse; while airborne, it drifts left and changes sprite after a few frames. It destroys
 * itself once it falls to deleteY.
 */
using UnityEngine;

public class AutoRabbit : MonoBehaviour {

    public float speed=0.04f;
    public float deleteY=-4;
    public Vector2 addedForce=new Vector2(0,300);
    public Sprite[] sprites;
    public Vector2 firstPosition=new Vector2(6,0);
    /// <summary>
    /// Chance in percent, per grounded frame, passed to Director.Percentage; 50 means a jump on
    /// about half of the grounded frames.
    /// </summary>
    public int percentage = 50;

    SpriteRenderer spriteRenderer;
    Rigidbody2D rigid;

    Transform groundChecker;

    /// <summary>
    /// Counts airborne frames since the last triggered jump, and picks the sprite.
    /// </summary>
    int i;
    int deltaAct = 8;

	// Use this for initialization
	void Start () {
        // Start places the object at firstPosition, wherever it was instantiated.
        transform.position = firstPosition;
        spriteRenderer = GetComponent<SpriteRenderer>();
        rigid=GetComponent<Rigidbody2D>();
        foreach(Transform child in transform)
        {
            if (child.name == "Grounded")
            {
                groundChecker = child;
            }
        }
    }
	
	// Update is called once per frame
	void Update () {
        bool isGrounded=false;
        Collider2D ground= Physics2D.OverlapPoint(groundChecker.position);

        if (ground != null)
        {
            if (ground.tag == Director.Tag.Wall.ToString())
            {
                isGrounded=true;
            }
        }

        if (isGrounded)
        {
            spriteRenderer.sprite = sprites[0];

            if (Director.Percentage(percentage))
            {
                i = 0;
                rigid.AddForce(addedForce);
            }
        }
        else
        {
            transform.position = new Vector2(transform.position.x - speed, transform.position.y);
            i++;
            // With deltaAct 8, sprites[1] shows from the ninth airborne frame after a jump.
            if (i > deltaAct)
            {
                spriteRenderer.sprite = sprites[1];
            }

        }

        if (transform.position.y <= deleteY)
        {
            Destroy(gameObject);
        }
	}
}
