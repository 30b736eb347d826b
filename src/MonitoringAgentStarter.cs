/**
 * This script is attached to a game object on the main scene
 * It kicks off the monitoring agent executable
 * */ 
using UnityEngine;
using System.Diagnostics;

/// <summary>
/// Runs the agent only on PlayFab-hosted servers.
/// </summary>
public class MonitoringAgentStarter : MonoBehaviour {

	public string args = string.Empty;

	// Use this for initialization
	void Start () 
	{
		if (!PlayFabServerSettings.Instance.isPlayFabRun)
			return;		

		StartMonitoringAgent();
	}


    /** Starts an executable in the monitoring folder
     */ 
	void StartMonitoringAgent ()
    {
        // input arguments are supported
        string executablePath = Application.dataPath + "/../monitoring/monitor.exe";
		// The agent is started from a monitoring folder placed next to the data folder, and the
		// inspector args are passed to it.
		Process.Start(executablePath, args);
	}
}
