/*
 * Covers the screen with a growing grid of fader tiles once StartTransion is called, here also by
 * the A key.
 */
using UnityEngine;

public class FadeAnimator : MonoBehaviour {

    private int i;
    private bool changing;

    public Texture fader;

    public void StartTransion()
    {
        changing = true;

    }

    void OnGUI()
    {
        if (changing)
        {
            // One more tile per OnGUI call; tile j sits at column j%10 and row j/10, so j=13 lands
            // at (192,64).
            i++;
            for (int j = 0; j < i; j++)
            {
                GUI.DrawTexture(new Rect((j % 10) * 64, (j - (j % 10)) * 64 / 10, 64, 64), fader);
            }
        }
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.A))
        {
            StartTransion();
        }
    }
}
