/*
 * Declares a request for player stats that takes an API client and a flag and returns a pending
 * result.
 */
namespace Com.Google.Android.Gms.Games.Stats {
    public interface Stats
        {
            global::Com.Google.Android.Gms.Common.Api.PendingResult<Stats_LoadPlayerStatsResultObject> loadPlayerStats(global::Com.Google.Android.Gms.Common.Api.GoogleApiClient arg_GoogleApiClient_1, bool arg_bool_2);
        }
}
