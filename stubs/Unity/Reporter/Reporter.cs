// Stand-in for the Reporter plug-in (Unity Logs Viewer): a component that keeps the log messages from the time it
// wakes, and doShow that opens its window. Nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class Reporter : MonoBehaviour
{
    internal readonly List<string> m_Logs = new List<string>();
    internal bool m_Show;

    void Awake() { Application.logMessageReceived += OnLog; }
    void OnDestroy() { Application.logMessageReceived -= OnLog; }
    void OnLog(string condition, string stackTrace, LogType type) { m_Logs.Add("[" + type + "] " + condition); }

    public void doShow() { m_Show = true; }
}
