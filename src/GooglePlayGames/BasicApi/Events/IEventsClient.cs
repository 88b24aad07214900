namespace GooglePlayGames.BasicApi.Events
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Defines the games events interface.
    /// </summary>
    public interface IEventsClient
    {
        /// <summary>
        /// Increment the specified event by a specified number of steps.
        /// </summary>
        /// <param name="eventId">The id of the event to be incremented.</param>
        /// <param name="stepsToIncrement">The number of steps to increment the event.</param>
        void IncrementEvent(string eventId, uint stepsToIncrement);

        /// <summary>
        /// Fetch all the events.
        /// </summary>
        /// <param name="source">Specifies if data should be fetched from cache or from the network.</param>
        /// <param name="callback">A callback invoked after an event is retrieved from the server.</param>
        void FetchAllEvents(
            DataSource source,
            Action<ResponseStatus, List<IEvent>> callback);

        /// <summary>
        /// Fetch the specified event.
        /// </summary>
        /// <param name="source">Specifies if data should be fetched from cache or from the network.</param>
        /// <param name="eventId">The id of the event to be fetched.</param>
        /// <param name="callback">A callback invoked after an event is retrieved from the server.</param>
        void FetchEvent(
            DataSource source,
            string eventId,
            Action<ResponseStatus, IEvent> callback);
    }
}
