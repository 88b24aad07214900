/*
 * Delegate type that reports numeric progress for an id, then calls back with success.
 */
namespace GooglePlayGames
{
    internal delegate void ReportProgress(string id, double progress, System.Action<bool> callback);
}
