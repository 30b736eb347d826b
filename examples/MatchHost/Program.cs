using UnityEngine;

/// <summary>
/// The start: a host match against a bot, stepped until it is finalized; with "replay", the
/// ReplayScene playing back the replay saved in the working directory; with "server" (then
/// PlayFab's arguments, or none), the dedicated server playing one remote client's match.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        if (args.Length > 0 && args[0] == "server")
        {
            MatchStateController server = MatchScene.PlayServerMatch();
            Debug.Log("Server " + server.status + " at " + Time.time.ToString("0.00") + " s");
            return 0;
        }

        bool replay = args.Length > 0 && args[0] == "replay";
        if (replay)
        {
            MatchScene.LoadReplay();
            if (ReplayDataManager.FindAllMatchFiles(Application.dataPath).Length == 0)
            {
                // ReplayManager.Start logs that there is nothing to play back.
                Engine.Step(1f / 50f);
                return 1;
            }
        }
        else
        {
            MatchScene.LoadHostMatch();
        }

        MatchStateController matchState = MatchScene.RunUntilFinalized();
        Debug.Log("Match " + matchState.status + " at " + Time.time.ToString("0.00") + " s");
        return 0;
    }
}
