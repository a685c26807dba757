/*
 * Initialization outcomes numbered from zero: success, version update required, or internal error.
 */
namespace GooglePlayGames.BasicApi.Nearby
{
	public enum InitializationStatus
	{
		Success,
		VersionUpdateRequired,
		InternalError
	}
}
