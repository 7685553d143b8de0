using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Timed animations, run as coroutines. Each eases linearly from the current value to the target
/// over the given seconds of scaled time, so they stall while the game is paused.
/// </summary>
public static class Action
{
    public static IEnumerator ZoomTo(GameObject target, Vector3 scale, float seconds)
    {
        Vector3 from = target.transform.localScale;
        return Tween(seconds, (float k) => target.transform.localScale = Vector3.Lerp(from, scale, k));
    }

    public static IEnumerator Move(GameObject target, Vector3 position, float seconds)
    {
        Vector3 from = target.transform.localPosition;
        return Tween(seconds, (float k) => target.transform.localPosition = Vector3.Lerp(from, position, k));
    }

    /// <summary>
    /// Changes only the alpha of the object's SpriteRenderer, or else its Image. The alpha is not
    /// clamped: -1 over 0.4 s is clear at 0.2 s.
    /// </summary>
    public static IEnumerator FadeTo(GameObject target, float alpha, float seconds)
    {
        SpriteRenderer sprite = target.GetComponent<SpriteRenderer>();
        if (sprite == null)
            return FadeTo(target.GetComponent<Image>(), alpha, seconds);
        float from = sprite.color.a;
        return Tween(seconds, (float k) => sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, from + (alpha - from) * k));
    }

    public static IEnumerator FadeTo(Image image, float alpha, float seconds)
    {
        float from = image.color.a;
        return Tween(seconds, (float k) => image.color = new Color(image.color.r, image.color.g, image.color.b, from + (alpha - from) * k));
    }

    public static IEnumerator ChangeColor(GameObject target, Color color, float seconds)
    {
        SpriteRenderer sprite = target.GetComponent<SpriteRenderer>();
        Color from = sprite.color;
        return Tween(seconds, (float k) => sprite.color = Color.Lerp(from, color, k));
    }

    /// <summary>
    /// Calls step with the elapsed fraction, once a frame, until it reaches 1.
    /// </summary>
    static IEnumerator Tween(float seconds, System.Action<float> step)
    {
        for (float time = 0; ; )
        {
            time += Time.deltaTime;
            step(seconds > 0 ? Mathf.Clamp01(time / seconds) : 1);
            if (time >= seconds)
                yield break;
            yield return null;
        }
    }
}
