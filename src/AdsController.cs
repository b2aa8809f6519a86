using UnityEngine;

public static class AdsController
{
	/// <summary>
	/// Opens the studio's page on the store, as the rate and review buttons open the game's.
	/// </summary>
	public static void MoreGames()
	{
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
	}
}
