/*
 * Shared helpers: Tag names, compared through ToString, must match the scene's tag strings,
 * Percentage rolls a chance, and GetRandomVector gives a random unit direction.
 */
using UnityEngine;

public static class Director{
    public enum Tag
    {
        Start,
        Goal,
        Wall,
        Switch,
        Stone,
        Rabbit,
        Turtle,
        River,
        Toge,
        Root
    }

    public static bool Percentage(float percent)
    {
        // True when Random.value*100 is at least 100-percent; for percent 30 that is rolls of 70
        // and up, about 30%.
        float num = 100 - percent;
        float ran = Random.value;
        ran *= 100;
        if (num <= ran) return true;
        return false;
    }

    public static Vector2 GetRandomVector()
    {
        float rad=Random.value*2*Mathf.PI;
		Vector2 ret=new Vector2(Mathf.Cos(rad),Mathf.Sin(rad));

        return ret;
    }
}
