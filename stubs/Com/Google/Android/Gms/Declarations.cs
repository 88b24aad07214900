// Stand-in declarations for the Play Games services' Java API types that the plugin's bindings name.
namespace Com.Google.Android.Gms.Common.Api {
	public class Status { }

	public class PendingResult<R> { }

	public class GoogleApiClient { }
}

namespace Com.Google.Android.Gms.Games.Stats {
	public class PlayerStats { }

	public class Stats_LoadPlayerStatsResultObject { }
}
