/*
 * Interface that loads player stats through a client, optionally forcing a reload, and returns a
 * pending result.
 */
using UnityEngine;
using Com.Google.Android.Gms.Common.Api;

namespace Com.Google.Android.Gms.Games.Stats
{
	public interface Stats
	{
		PendingResult<Stats_LoadPlayerStatsResultObject> loadPlayerStats (GoogleApiClient apiClient, bool forceReload);
	}
}
