// Stand-in for the Oculus integration's screen fade: its alpha moves toward the target over fadeTime.
using UnityEngine;

public class OVRScreenFade : MonoBehaviour
{
    public Color fadeColor = Color.black;
    public float fadeTime = 2f;

    // Host side: readable, how far the screen has faded.
    public float currentAlpha { get; private set; }

    private float targetAlpha;

    public void FadeOut() => targetAlpha = 1f;

    public void FadeIn() => targetAlpha = 0f;

    private void Update()
    {
        float step = fadeTime > 0f ? Time.deltaTime / fadeTime : 1f;
        if (currentAlpha < targetAlpha)
            currentAlpha = Mathf.Clamp(currentAlpha + step, currentAlpha, targetAlpha);
        else
            currentAlpha = Mathf.Clamp(currentAlpha - step, targetAlpha, currentAlpha);
    }
}
