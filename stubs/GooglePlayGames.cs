// Stand-in for the Google Play Games plugin (GooglePlayGames): PlayGamesPlatform.Instance prints what
// is reported and answers success.
using System;

namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		public static readonly PlayGamesPlatform Instance = new PlayGamesPlatform ();

		public void ReportProgress (string achievementID, double progress, Action<bool> callback)
		{
			Console.WriteLine ("Play Games achievement " + achievementID + ": " + progress + "%");
			// Always success, at once, here; the plugin answers later and may report failure.
			callback (true);
		}
		public void IncrementAchievement (string achievementID, int steps, Action<bool> callback)
		{
			Console.WriteLine ("Play Games achievement " + achievementID + ": +" + steps + " steps");
			callback (true);
		}
		public void ReportScore (long score, string board, Action<bool> callback)
		{
			Console.WriteLine ("Play Games leaderboard " + board + ": " + score);
			callback (true);
		}
	}
}
