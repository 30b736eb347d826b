using UnityEngine;

public class ServerHealthMonitor : MonoBehaviour
{ 
	/** Max time to wait for idle server, 30 mins, before
	    shutting the server down.  Regardless of a match 
	    was played or not.
	 */ 
	public const int MAX_IDLE_UP_TIME = 30 * 60;

	/** Max up time the server can be up before it needs to 
	    be cycled.
	 */ 
	public const int MAX_UP_TIME = 60 * 60 * 24;

	// max time to WAIT for ready state of the SERVER (not the client with the server)
	public const float MAX_READY_STATE_WAIT_TIME = 30f;

	/// <summary>
	/// Zero means no match has finished yet.
	/// </summary>
	private float lastMatchFinishTime = 0f;
	
	/** Sets the end match time to record when is the end time (when this value is not 0)
	 */
	public void SetEndMatchTime()
	{
		lastMatchFinishTime = Time.time;
	}







	/** Check to see if it is time to cycle the server
	 */
	public bool CheckRunTimeAndCycleIfNeeded()
	{	
		// if play more than "a day" then quit server
		if (Time.realtimeSinceStartup > MAX_UP_TIME)
		{
			// Real time since startup is used, so a server is cycled after 86400 seconds even when
			// the game clock is scaled or paused.
			QuitServer();
			return true;
		}

		return false;
	}
	
	/** Static method to quit the server
	 */ 
	public static void QuitServer()
	{
		NorsavoLogger.Log("Quitting the server for cycling");
		Application.Quit();
	}


}
