/*
 * Floor switch: when a Rabbit-tagged collider enters it, it calls ChangeState on every sibling
 * tagged River under the same parent and flips its own up/down sprite. Targets are gathered once
 * in Start, so objects added later are not toggled.
 */
using UnityEngine;
using System.Collections.Generic;

public class WaterSwitch : MonoBehaviour
{

    public Sprite upped;
    public Sprite downed;
    private SpriteRenderer spriteRenderer;
    private bool isDowned;

    private List<WaterBase> waterScripts = new List<WaterBase>();
    // Use this for initialization
    void Start()
    {

        spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
        spriteRenderer.sprite = upped;
        // The switch needs a parent, and only children of that parent can be targets.
        GameObject parent = transform.parent.gameObject;


        foreach (Transform child in parent.transform)
        {
            if (child.tag == Director.Tag.River.ToString())
            {
                // GetComponent<WaterBase> also returns Water, Bridge or WaterGate components,
                // which derive from it.
                waterScripts.Add(child.GetComponent<WaterBase>());
            }
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == Director.Tag.Rabbit.ToString())
        {
            foreach (WaterBase script in waterScripts)
            {
                script.ChangeState();
            }
            // Each entry toggles, so a second entry puts the switch and its targets back.
            isDowned = !isDowned;
            if (isDowned)
            {
                spriteRenderer.sprite = downed;
            }
            else
            {
                spriteRenderer.sprite = upped;
            }
        }
    }
}
