/*
 * A persistent singleton that configures Google Play Games sign-in once at startup, then
 * authenticates the local user on request and passes the server auth code to the success callback.
 */
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using System;
using UnityEngine;

public class SocialManager : MonoBehaviour 
{
	public static SocialManager instance;
	private string authCode = string.Empty;

	private void Awake()
	{
		// A later duplicate destroys itself before Initialize runs, so only the first instance
		// configures the platform.
		if (instance != null)
		{
			GameObject.DestroyImmediate (gameObject);
			return;
		}

		instance = this;

		DontDestroyOnLoad (gameObject);

		Initialize ();
	}

	private void Initialize()
	{
		PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder()
			.AddOauthScope("profile").RequestServerAuthCode(false).Build();
		
		PlayGamesPlatform.InitializeInstance(config);
		PlayGamesPlatform.Activate();
	}

	public void Login(Action<string> OnSuccess, Action OnFailure)
	{		
		Social.localUser.Authenticate((bool success) => 
			{
				if (success == true)
				{
					// The auth code is fetched only after a successful sign-in and is cached in
					// authCode.
					authCode = PlayGamesPlatform.Instance.GetServerAuthCode ();
					
					if(OnSuccess != null)
						OnSuccess(authCode);
				} 
				else 
				{
					if(OnFailure != null)
						OnFailure();
				}
			});		
	}
}
