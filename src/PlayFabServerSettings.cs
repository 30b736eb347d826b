using System;

/// <summary>
/// The dedicated server's PlayFab settings, read from its command line. The arguments come in
/// pairs, name then value:
///   -title_id &lt;id&gt;                    the PlayFab title; given only on a PlayFab run
///   -server_host_domain &lt;host&gt;        the address the server listens on
///   -server_host_port &lt;port&gt;          the port the server listens on
///   -output_files_directory &lt;dir&gt;    where the server writes its files (replays)
/// A run is a PlayFab run when a title id is given. Instance reads the process's command line the
/// first time it is asked for; a caller may set another one.
/// </summary>
public class PlayFabServerSettings
{
    private static PlayFabServerSettings instance;

    public static PlayFabServerSettings Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new PlayFabServerSettings(Environment.GetCommandLineArgs());
            }
            return instance;
        }
        set
        {
            instance = value;
        }
    }

    public bool isPlayFabRun;
    public string TitleId;
    public string ServerHostDomain;
    public int ServerHostPort;
    public string OutputFilesDirectory;

    public PlayFabServerSettings(string[] args)
    {
        for (int i = 0; i + 1 < args.Length; i++)
        {
            switch (args[i])
            {
                case "-title_id":
                    TitleId = args[i + 1];
                    break;
                case "-server_host_domain":
                    ServerHostDomain = args[i + 1];
                    break;
                case "-server_host_port":
                    ServerHostPort = int.Parse(args[i + 1]);
                    break;
                case "-output_files_directory":
                    OutputFilesDirectory = args[i + 1];
                    break;
            }
        }

        isPlayFabRun = !string.IsNullOrEmpty(TitleId);
    }
}
