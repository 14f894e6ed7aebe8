/*
 * Shows an averaged frame rate and the process's memory use on the UILabel of the same GameObject,
 * refreshing every updateInterval seconds and colouring the text by the frame rate.
 */
using UnityEngine;
using System.Diagnostics;

public class HudLabelFps : MonoBehaviour
{
    public float updateInterval = 0.5f; //프레임 계산 주기
    private float accum = 0.0f;
    private int frames = 0;
    private float timeleft;
    private UILabel labelFps;
	
	void Start()
	{
        timeleft = updateInterval;
		labelFps = GetComponent<UILabel>();
	}
	
	void Update()
	{
        timeleft -= Time.deltaTime;
        // Sums the per-frame rate (timeScale / deltaTime), and dividing by the frame count gives
        // the mean. For example, 30 frames of 0.0167 s each sum to about 1800, which gives 60 FPS.
        accum += Time.timeScale / Time.deltaTime;
        ++frames;

        if (timeleft <= 0f)
        {
            float fps = accum / (float)frames;
			string stat = System.String.Format("({0}){1:F2} FPS", frames, fps);
			
			Process currentProcess = Process.GetCurrentProcess();
			long memory = currentProcess.PrivateMemorySize64;
			long vmemory = currentProcess.VirtualMemorySize64;
			
			// Byte counts are divided by 1024 so the label shows kilobytes.
			stat += System.String.Format("\n used:{0}k \n total:{1}k", memory/1024, vmemory/1024);
			
            labelFps.text = stat;

            if (fps < 10)
            {
                labelFps.material.color = Color.red;
            }
            else if (fps < 30)
            {
                labelFps.material.color = Color.yellow;
            }
            else
            {
                labelFps.material.color = Color.green;
            }

            // Resetting all three counters makes each window average only its own frames.
            timeleft = updateInterval;
            accum = 0.0f;
            frames = 0;
		}
	}
}
