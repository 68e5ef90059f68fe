using UnityEngine;

public class FPS : MonoBehaviour
{
    private float lastInterval;				// Last interval end time
    private int frames = 0;					// Frames over current interval
    public float updateInterval = 0.5f;	// How often should the number update?
    private float fps;					// The current FPS

    void Start()
    {
        // Real time ignores Time.timeScale, so paused or slowed gameplay still shows true frame
        // rate.
        lastInterval = Time.realtimeSinceStartup;
        frames = 0;
    }

    void OnGUI()
    {
        GUILayout.Label("fps:" + fps);
    }

    // Update is called once per frame
    void Update()
    {
        ++frames;
        float timeNow = Time.realtimeSinceStartup;
        if (timeNow > lastInterval + updateInterval)
        {
            // Average over the interval, e.g. 30 frames in 0.5 s gives 60.
            fps = frames / (timeNow - lastInterval);
            frames = 0;
            lastInterval = timeNow;
        }
    }
}
