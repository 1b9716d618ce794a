/*
 * Water tile that fades in or out over deltaFlame frames when ChangeState is called. The on setter
 * snaps alpha and collider to the final state, and Update only uses it when a fade ends, so the
 * collider keeps its old state for the whole fade. isChanging marks a fade in progress.
 */
using UnityEngine;

public class Water : WaterBase
{

    private SpriteRenderer sprite;
    private BoxCollider2D box;
    /// <summary>
    /// Static because the field initializer below reads it; with 10, alpha moves by 0.1 per frame.
    /// </summary>
    static int deltaFlame = 10;
    float deltaAlfa = 1f / deltaFlame;
    public bool firstOn;

    private bool _on;
    private float nowAlfa;
    public bool isChanging { get; protected set; }

    bool on
    {
        get
        {
            return _on;
        }
        set
        {
            _on = value;
            if (value)
            {
                sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, 1);
                box.enabled = true;
                nowAlfa = 1;
            }
            else
            {
                sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, 0);
                box.enabled = false;
                nowAlfa = 0;
            }
        }
    }
    // Use this for initialization
    void Start()
    {
        sprite = GetComponent<SpriteRenderer>();
        box = GetComponent<BoxCollider2D>();
        isChanging = false;
        on = firstOn;
    }

    public override void ChangeState()
    {
        // A change during a fade turns it back from the alpha it has reached.
        if (isChanging)
        {
            // Writing _on skips the setter, so alpha and collider stay put and Update simply runs
            // the other way. A fade out at 0.4 climbs back to 1 and ends with on = true.
            _on = !_on;
            return;
        }
        isChanging = true;
        // The fade starts from the state being left: 1 when fading out, 0 when fading in.
        if (on)
        {
            nowAlfa = 1;
        }
        else
        {
            nowAlfa = 0;
        }
    }

    void Update()
    {
        if (isChanging)
        {
            // on still holds the state being left until the fade completes.
            if (on)
            {
                sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, nowAlfa);
                nowAlfa -= deltaAlfa;
                if (nowAlfa <= 0)
                {
                    on = false;
                    isChanging = false;
                }
            }
            else
            {
                sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, nowAlfa);
                nowAlfa += deltaAlfa;
                Debug.Log(deltaAlfa);
                if (nowAlfa >= 1)
                {
                    on = true;
                    isChanging = false;
                }
            }
        }
    }
}
