namespace GooglePlayGames
{
    using System;
    using GooglePlayGames.BasicApi;
    using GooglePlayGames.BasicApi.Multiplayer;
    using GooglePlayGames.BasicApi.Nearby;
    using GooglePlayGames.OurUtils;
    using UnityEngine;

    // Provides internal implementation. This interface is subject to change
    // without notice. Users of the API should not rely on it (i.e., backwards
    // compatibility is not guaranteed).
    internal interface IClientImpl
    {
        TokenClient CreateTokenClient(bool reset);

        void SetGravityForPopups(IntPtr apiClient, Gravity gravity);

        Native.PInvoke.PlatformConfiguration CreatePlatformConfiguration(
            PlayGamesClientConfiguration clientConfig);

        /// <summary>
        /// Outcome comes back through callback as a CommonStatusCodes value plus PlayerStats;
        /// apiClientPtr is a raw native handle, not a managed object.
        /// </summary>
        void GetPlayerStats(
            IntPtr apiClientPtr,
            Action<CommonStatusCodes, PlayerStats> callback);
    }
}
