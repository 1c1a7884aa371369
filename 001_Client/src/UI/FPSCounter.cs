/*
 * Counts rendered frames and, every half second of real time, writes the average frame rate into
 * m_Text; Awake publishes the most recently woken instance through Inst.
 */
using UnityEngine;
using UnityEngine.UI;

public class FPSCounter : MonoBehaviour
{
    public static FPSCounter Inst;
    const float fpsMeasurePeriod = 0.5f;
    private int m_FpsAccumulator = 0;
    private float m_FpsNextPeriod = 0;
    private int m_CurrentFps;
    const string display = "FPS {0}";
    public Text m_Text;
    public Text NetDelay;
    public Text RTT;
    public Text NetPackageCount;
    private int m_FixedFpsAccumulator = 0;
    private float m_FixedFpsNextPeriod = 0;
    private int m_CurrentFixedFps;
    private void Awake()
    {
        Inst = this;
    }
    // Use this for initialization
    void Start()
    {

    }

    private void OnEnable()
    {
        // Uses unscaled real time, so changes to Time.timeScale do not skew the reading; each
        // enable starts a fresh window.
        m_FpsNextPeriod = Time.realtimeSinceStartup + fpsMeasurePeriod;
        m_FpsAccumulator = 0;

        m_FixedFpsNextPeriod = Time.realtimeSinceStartup + fpsMeasurePeriod;
        m_FixedFpsAccumulator = 0;
    }

    // Update is called once per frame
    void Update()
    {

        // measure average frames per second
        m_FpsAccumulator++;
        if (Time.realtimeSinceStartup >= m_FpsNextPeriod)
        {
            // Frames counted divided by the window length, e.g. 31 frames in 0.5 s gives 62; the
            // next window starts from now rather than from the old deadline.
            m_CurrentFps = (int)(m_FpsAccumulator / fpsMeasurePeriod);
            m_FpsAccumulator = 0;
            m_FpsNextPeriod = Time.realtimeSinceStartup + fpsMeasurePeriod;
            m_Text.text = string.Format(display, m_CurrentFps);
        }

    }
}
