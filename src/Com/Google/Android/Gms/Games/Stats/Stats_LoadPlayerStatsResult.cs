/*
 * Declares a result that carries player stats as well as the inherited status.
 */
namespace Com.Google.Android.Gms.Games.Stats {
    public interface Stats_LoadPlayerStatsResult : global::Com.Google.Android.Gms.Common.Api.Result
        {
            PlayerStats getPlayerStats();
        }
}
