/*
 * Gate sprite that flips between opened and closed on each ChangeState, starting from firstOpened;
 * only the sprite changes.
 */
using UnityEngine;

public class WaterGate : WaterBase {

    public Sprite openedSprite;
    public Sprite closedSprite;
    public bool firstOpened;
    bool opened;

    private SpriteRenderer spriteRenderer;
	// Use this for initialization
	void Start () {
        spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
        opened = firstOpened;
        if (opened)
        {
            spriteRenderer.sprite = openedSprite;
        }
        else
        {
            spriteRenderer.sprite = closedSprite;
        }

    }
	
    public override void ChangeState()
    {
        if (opened)
        {
            spriteRenderer.sprite = closedSprite;

        }
        else
        {
            spriteRenderer.sprite = openedSprite;
        }
        // opened tracks the shown sprite, so two calls return to the start.
        opened = !opened;
    }

}
