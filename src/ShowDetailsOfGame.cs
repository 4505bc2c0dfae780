/*
 * Shows a frame-rate reading in a Text label, using display as the format string.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowDetailsOfGame : MonoBehaviour
{

    public float timer, refresh, avgFramerate;
    public string display = "{0} FPS";
    public Text m_Text;

    void Start()
    {
        
    }

    void Update()
    {

        float timelapse = Time.smoothDeltaTime;
        // Counts down by the smoothed delta time and reloads refresh on the frame after reaching
        // zero. The reading changes only when the countdown drops to zero or below; for example,
        // (int)(1/0.016) gives 62.
        timer = timer <= 0 ? refresh : timer -= timelapse;

        if (timer <= 0) avgFramerate = (int)(1f / timelapse);
        m_Text.text = string.Format(display, avgFramerate.ToString());
    }

 
}
