/*
 * Moves a player sprite sideways with the arrow keys and makes it jump with Z when a ground probe
 * touches a collider. The camera follows the sprite's x position. A title sprite fades in as the
 * player nears its x position. The application quits once the player falls below a fixed height.
 */
using UnityEngine;

public class TittleRabbit : MonoBehaviour {
    public GameObject mainCamera = null;
    public GameObject tittleSprite = null;
    public Sprite[] walkSprites = null;
    public Sprite[] jumpSprites = null;
    private Rigidbody2D rigid = null;
    private Transform groundChecker = null;
    private SpriteRenderer spriteRenderer = null;
    private SpriteRenderer tittleSpriteRenderer = null;
    private AudioSource audioSource = null;
    private int i = 0;
    private int index = 0;
    public Vector2 addedForce = new Vector2(0f, 300);
    public float transionDeltaSize = 3.2f;
    public float onDeltaSize = 1f;
    private float endingY = -2f;

    void Start() {
        rigid = GetComponent<Rigidbody2D>();
        spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
        audioSource = gameObject.GetComponent<AudioSource>();
        tittleSpriteRenderer = tittleSprite.GetComponent<SpriteRenderer>();

        // Only a direct child named "Grounded" becomes the ground probe; Update reads its position
        // every frame, so it must exist.
        foreach(Transform child in transform) {
            if(child.name == "Grounded") {
                groundChecker = child;
            }
        }

        // The title starts fully transparent, and Update raises its alpha as the player
        // approaches.
        tittleSpriteRenderer.color
            = new Color(tittleSpriteRenderer.color.r,
                        tittleSpriteRenderer.color.g,
                        tittleSpriteRenderer.color.b,
                        0f);

        // The camera's y is fixed at 0 here, and afterwards only its x follows the player.
        mainCamera.transform.position
            = new Vector3(gameObject.transform.position.x,
                          0,
                          mainCamera.transform.position.z);

        spriteRenderer.sprite = walkSprites[0];
    }
    
    void Update() {
        // 今ウサギが着地しているかどうか
        bool isGrounded = Physics2D.OverlapPoint(groundChecker.position) != null;
        bool xmoved = false;

        // Xの移動
        if(Input.GetKey(KeyCode.RightArrow)) {
            transform.position = new Vector2(transform.position.x + 0.04f, transform.position.y);
            spriteRenderer.sprite = walkSprites[index];
            transform.localScale = new Vector3(-1, 1, 1);
            mainCamera.transform.position = new Vector3(gameObject.transform.position.x,
                                                        mainCamera.transform.position.y,
                                                        mainCamera.transform.position.z);
            // With i starting at 0, the walk frame flips between walkSprites[0] and [1] on the
            // tenth held frame and then every ninth, so walkSprites needs at least two entries.
            if(i > 8) {
                i = 0;
                index = index == 0 ? 1 : 0;
            }
            i += 1;
            xmoved = true;
        }
        if(Input.GetKey(KeyCode.LeftArrow)) {
            transform.position = new Vector2(transform.position.x - 0.04f, transform.position.y);
            spriteRenderer.sprite = walkSprites[index];
            transform.localScale = new Vector3(1, 1, 1);
            mainCamera.transform.position = new Vector3(gameObject.transform.position.x,
                                                        mainCamera.transform.position.y,
                                                        mainCamera.transform.position.z);
            if(i > 8) {
                i = 0;
                index = index == 0 ? 1 : 0;
            }
            i += 1;
            xmoved = true;
        }
        
        // Releasing both keys restarts the frame count, but index keeps the last walk frame.
        if(xmoved == false) {
            i = 0;
        }

        // 歩いたり飛んだり
        if(isGrounded) {
            spriteRenderer.sprite = walkSprites[index];
        }else{
            spriteRenderer.sprite = jumpSprites[0];
        }

        // ジャンプ
        if(Input.GetKeyDown(KeyCode.Z)) {
            if(isGrounded) {
                spriteRenderer.sprite = jumpSprites[0];
                rigid.AddForce(addedForce);
                audioSource.Play();
            }
        }

        // タイトルの位置に来たら文字表示
        if(Mathf.Abs(transform.position.x - tittleSprite.transform.position.x) <= transionDeltaSize){
            // With the defaults, deltaSize is 2.2. At 3.2 units from the title, currentDeltaSize
            // is 2.2 and alpha is 0. At 2 units it is 1, giving alpha (2.2-1)/2.2 ≈ 0.55. At 1
            // unit it is 0, giving alpha 1. Outside the outer range the alpha stays at its last
            // value.
            float deltaSize = transionDeltaSize - onDeltaSize;
            float currentDeltaSize = Mathf.Abs(tittleSprite.transform.position.x - onDeltaSize - transform.position.x);
            if(transform.position.x > tittleSprite.transform.position.x) {
                currentDeltaSize = Mathf.Abs(transform.position.x - tittleSprite.transform.position.x - onDeltaSize);
            }
            float alpha = (deltaSize - currentDeltaSize) / deltaSize;

            tittleSpriteRenderer.color
                = new Color(tittleSpriteRenderer.color.r,
                            tittleSpriteRenderer.color.g,
                            tittleSpriteRenderer.color.b,
                            alpha);

            // Closer than onDeltaSize, currentDeltaSize grows again and would dim the title, so
            // alpha is pinned to 1.
            if(Mathf.Abs(transform.position.x - tittleSprite.transform.position.x) <= onDeltaSize) {
                tittleSpriteRenderer.color
                    = new Color(tittleSpriteRenderer.color.r,
                                tittleSpriteRenderer.color.g,
                                tittleSpriteRenderer.color.b,
                                1f);
            }
        }

        // 終わり
        if(transform.position.y <= endingY) {
            // Application.Quit has no effect when running inside the Unity editor.
            Application.Quit();
        }
    }
}
