namespace GooglePlayGames.BasicApi.Events
{
    /// <summary>
    /// Event visibility determines if an event should be visible on the queue.
    /// </summary>
    public enum EventVisibility
    {
        /// <summary>
        /// No zero member; default(EventVisibility) is neither Hidden nor Revealed.
        /// </summary>
        Hidden = 1,

        Revealed = 2,
    }
}
