// Stand-in declarations for the Google Play Games plugin types that the plugin's files and the
// scripts only name: the client configuration and the types of unused signatures.
namespace GooglePlayGames {
	public class TokenClient { }
}

namespace GooglePlayGames.Native.PInvoke {
	public class PlatformConfiguration { }
}

namespace GooglePlayGames.OurUtils {
	public static class Logger { }
}

namespace GooglePlayGames.BasicApi {
	public struct PlayGamesClientConfiguration {
		public class Builder {
			public PlayGamesClientConfiguration Build () => new PlayGamesClientConfiguration();
		}
	}

	public enum CommonStatusCodes { Success = 0 }

	public enum ResponseStatus { Success = 1 }

	public class PlayerStats { }
}

namespace GooglePlayGames.BasicApi.Events {
	public interface IEvent { }
}

namespace GooglePlayGames.BasicApi.Multiplayer {
	public class TurnBasedMatch { }

	public class Invitation { }
}

namespace GooglePlayGames.BasicApi.Nearby {
	public struct EndpointDetails { }
}
