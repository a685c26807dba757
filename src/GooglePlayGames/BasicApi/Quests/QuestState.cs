/*
 * Quest lifecycle states numbered one to six, from upcoming to failed.
 */
namespace GooglePlayGames.BasicApi.Quests
{
	public enum QuestState
	{
		Upcoming = 1,
		Open,
		Accepted,
		Completed,
		Expired,
		Failed
	}
}
