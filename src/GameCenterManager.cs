/*
 * Signs the local user in to Unity's Social platform when the manager is initialized, and logs
 * whether it worked. On success it also logs the user's name, id and underage flag; nothing is
 * stored afterwards.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class GameCenterManager : ManagerBase
{
	public static GameCenterManager Instance = new GameCenterManager();
	/// <summary>
	/// Asks the local user to sign in; the answer goes to ProcessAuthentication.
	/// </summary>
	public override void Init()
	{
		UnityEngine.Debug.Log("Authentication.");
		Social.localUser.Authenticate(ProcessAuthentication);
	}

	/// <summary>
	/// Callback passed to Social.localUser.Authenticate; it receives the sign-in result for that
	/// Init call.
	/// </summary>
	void ProcessAuthentication(bool success)
	{
		if (success)
		{
			UnityEngine.Debug.Log("Authentication successful");
			string userInfo = "Username: " + Social.localUser.userName + 
				"\nUser ID: " + Social.localUser.id + 
				"\nIsUnderage: " + Social.localUser.underage;
			UnityEngine.Debug.Log(userInfo);
		}
		else
		{
			UnityEngine.Debug.Log("Authentication failed");
		}
	}
	public override void Release(){}
}
