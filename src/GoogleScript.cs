using UnityEngine;
using GooglePlayGames;

/// <summary>
/// The achievement and leaderboard ids of the game's Play Games console, and the calls that report to
/// it.
/// </summary>
public class GoogleScript : MonoBehaviour
{
	public const string achievement_JOVEMSAYADIM = "achievement_jovem_sayadim";
	public const string achievement_GUERREIROSAYAJIM = "achievement_guerreiro_sayajim";
	public const string achievement_REIDOSDIAMANTES = "achievement_rei_dos_diamantes";
	public const string Pulou_10 = "achievement_pulou_10";
	public const string Pulou_100 = "achievement_pulou_100";
	public const string Leaderboard_Diamante = "leaderboard_diamante";

	public static void UnlockAchievement(string id){
		PlayGamesPlatform.Instance.ReportProgress (id, 100.0, (bool success) => {});
	}
	/// <summary>
	/// Adds steps to an incremental achievement.
	/// </summary>
	public static void unlockProgressAchievment(string id, int steps){
		PlayGamesPlatform.Instance.IncrementAchievement (id, steps, (bool success) => {});
	}
	public static void SetScore(int score, string board){
		PlayGamesPlatform.Instance.ReportScore (score, board, (bool success) => {});
	}
}
