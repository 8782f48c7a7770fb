/*
 * Shows the average frame rate in the attached GUIText, refreshed every updateInterval seconds.
 * Start caps the target frame rate at 30, and disables the script when no GUIText is present.
 */
using UnityEngine;

[System.Serializable]
public class fps : MonoBehaviour {
    public float updateInterval;
    private float accum;
    private int frames;
    private float timeleft;
    public  fps() {
        this.updateInterval = 0.5f;
    }

    public void Start() {
        Application.targetFrameRate = 30;
        if (!this.guiText) {
            print("FramesPerSecond needs a GUIText component!");
            this.enabled = false;
            return;
        }
        this.timeleft = this.updateInterval;
    }

    public void Update() {
        this.timeleft -= Time.deltaTime;
        // Adds this frame's rate, scaled by timeScale. For example, timeScale 1 at a deltaTime of
        // 1/30 adds 30, and dividing by frames later gives the mean over the interval.
        this.accum += Time.timeScale / Time.deltaTime;
        this.frames += 1;
        if (!(this.timeleft > 0)) {
            this.guiText.text = string.Empty + (this.accum / this.frames).ToString("f2");
            this.timeleft = this.updateInterval;
            this.accum = 0;
            this.frames = 0;
        }
    }
}
