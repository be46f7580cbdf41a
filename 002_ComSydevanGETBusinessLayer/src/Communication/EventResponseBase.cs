/*
 * Lets code outside a response observe it through static events. The events fire when a response
 * is constructed, when a notification is added to it, and when a response finishes deserializing.
 * The events are static, so one subscription sees every response of every type, and the sender is
 * always null; handlers must take the response from the event arguments. The class also keeps each
 * response's notification list, created on first access, and AddNotification is the only path that
 * raises the notification event.
 */
namespace Com.Sydevan.GET.BusinessLayer.Communication
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Serialization;
    using System.CodeDom.Compiler;

    /// <summary>
    /// Provides relevant events when a response or notification has been created or received
    /// </summary>
    public abstract class EventResponseBase
    {
        /// <summary>
        /// [Static Event]
        /// Fires when a DataResponse object has been created by the server and is being prepared to be serialized
        /// </summary>
        public static event EventHandler<ResponseEventArgs> DataResponseObjectCreated;
        /// <summary>
        /// [Static Event]
        /// Fires when a DataResponse object has received a Notification and prepares to store it
        /// </summary>
        public static event EventHandler<NotificationEventArgs> NotificationReceivedFromResponse;
        /// <summary>
        /// [Static Event]
        /// Fires after a DataResponse object has completed deserializing itself
        /// </summary>
        public static event EventHandler<ResponseEventArgs> ResponseDeserialized;

        /// <summary>
        /// Fires the DataResponseObjectCreated event
        /// </summary>
        /// <param name="tag">An object passed to the subscribers of this event</param>
        protected void RaiseResponseCreatedEvent(object tag)
        {
            // The null check skips the event when nobody is subscribed; a null handler would
            // throw.
            if (EventResponseBase.DataResponseObjectCreated != null)
            {
                EventResponseBase.DataResponseObjectCreated(null, new ResponseEventArgs(this, tag));
            }
        }

        /// <summary>
        /// Function fires the ResponseDeserialized event
        /// </summary>
        protected void RaiseResponseDeserializedEvent()
        {
            if (EventResponseBase.ResponseDeserialized != null)
            {
                // No tag is passed here, so subscribers receive null for it.
                EventResponseBase.ResponseDeserialized(null, new ResponseEventArgs(this, null));
            }
        }

        /// <summary>
        /// List of notifications for this response
        /// </summary>
        private List<Notification> notif;

        /// <summary>
        /// Get the collection of notifications
        /// </summary>
        public ICollection<Notification> Notifications
        {
            get
            {
                // The list is created lazily, so Notifications never returns null and an unused
                // response allocates nothing.
                if (this.notif == null)
                {
                    this.notif = new List<Notification>();
                }
                return this.notif;
            }
        }

        /// <summary>
        /// Adds a notification to the responses
        /// </summary>
        /// <param name="notif">The notification</param>
        /// <param name="tag">A notification tag passed to the event</param>
        public void AddNotification(Notification notif, object tag)
        {
            // Duplicates, as judged by Notification's own equality, are dropped silently and raise
            // no event.
            if (!this.Notifications.Contains(notif))
            {
                this.Notifications.Add(notif);
                if (EventResponseBase.NotificationReceivedFromResponse != null)
                {
                    // The tag passed to AddNotification goes only to the event; it is not stored
                    // with the notification.
                    EventResponseBase.NotificationReceivedFromResponse(null, new NotificationEventArgs(notif, tag));
                }
            }
        }
    }
}
