/*
 * Leaderboard collection kinds; Public is one and Social follows as two.
 */
namespace GooglePlayGames.BasicApi
{
	public enum LeaderboardCollection
	{
		Public = 1,
		Social
	}
}
