using UnityEngine;
using UnityEngine.UI;

public class HUDFPS : MonoBehaviour
{
    // Attach this to a UI Text to make a frames/second indicator.
    //
    // It calculates frames/second over each updateInterval,
    // so the display does not keep changing wildly.
    //
    // It is also fairly accurate at very low FPS counts (<10).
    // We do this not by simply counting frames per interval, but
    // by accumulating FPS for each frame. This way we end up with
    // correct overall FPS even if the interval renders something like
    // 5.5 frames.

    Text text;
    public float updateInterval = 0.5f;

    
    float accum; // FPS accumulated over the interval
    int frames;  // Frames drawn over the interval
    float timeleft;

    // Use this for initialization
    void Start()
    {
        // This caps the frame rate for the whole app, not just for this display.
        Application.targetFrameRate = 60;

        text = GetComponent<Text>();
        timeleft = updateInterval;
    }

    // Update is called once per frame
    void Update()
    {
        timeleft -= Time.deltaTime;
        // Each frame adds timeScale / deltaTime. At 50 fps and timeScale 1 that is 50 per frame,
        // and 25 frames over 0.5 s average 50. At timeScale 0 each frame adds 0.
        accum += Time.timeScale / Time.deltaTime;
        ++frames;

        // Interval ended - update GUI text and start new interval
        if (timeleft <= 0.0)
        {
            // display two fractional digits (f2 format)
            float fps = accum / frames;
            text.text = string.Format("{0:F2} FPS", fps);

            // Resets to the full interval, so any overshoot below zero is dropped.
            timeleft = updateInterval;
            accum = 0.0F;
            frames = 0;
        }
    }
}
