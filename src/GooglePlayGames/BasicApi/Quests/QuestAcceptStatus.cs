/*
 * Quest acceptance outcomes, with Success at zero followed by six failure reasons.
 */
namespace GooglePlayGames.BasicApi.Quests
{
	public enum QuestAcceptStatus
	{
		Success,
		BadInput,
		InternalError,
		NotAuthorized,
		Timeout,
		QuestNoLongerAvailable,
		QuestNotStarted
	}
}
