using UnityEngine;

/// <summary>
/// The start: a host match against a bot, stepped until it is finalized; with "replay", the
/// ReplayScene playing back the replay saved in the working directory.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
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
