/*
 * Milestone progress states numbered one to four, from not started to claimed.
 */
namespace GooglePlayGames.BasicApi.Quests
{
	public enum MilestoneState
	{
		NotStarted = 1,
		NotCompleted,
		CompletedNotClaimed,
		Claimed
	}
}
