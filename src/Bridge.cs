/*
 * Shows a bridge sprite that flips between a watered and a dry look on each ChangeState call,
 * starting from firstWater; only the sprite changes, no collider is touched.
 */
using UnityEngine;

public class Bridge : WaterBase
{
    public Sprite waterBridge;
    public Sprite groundBridge;
    public bool firstWater;

    private bool watered;
    private SpriteRenderer spriteRenderer;
    // Use this for initialization
    void Start()
    {
        spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
        watered = firstWater;
        if (watered)
        {
            spriteRenderer.sprite = waterBridge;
        }
        else
        {
            spriteRenderer.sprite = groundBridge;
        }
    }

    public override void ChangeState()
    {
        if (watered)
        {
            spriteRenderer.sprite = groundBridge;
        }
        else
        {
            spriteRenderer.sprite = waterBridge;
        }
        // Flipped after the sprite swap so the branch above reads the old state.
        watered = !watered;
    }

}
