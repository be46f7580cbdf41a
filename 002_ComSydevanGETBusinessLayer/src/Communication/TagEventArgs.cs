/*
 * Event-argument classes that carry an optional caller-supplied tag, with two sealed subclasses
 * that add a response or a notification. Every value is set once in the constructor and exposed
 * read-only.
 */
using System;

namespace Com.Sydevan.GET.BusinessLayer.Communication
{

    /// <summary>Defines an event with a 'Tag' parameter.</summary>
    public class TagEventArgs : EventArgs
    {
        private readonly object tag;

        public TagEventArgs(object tag = null)
        {
            this.tag = tag;
        }

        public object Tag
        {
            get { return tag; }
        }

        public override string ToString()
        {
            // A null tag prints as "=> ".
            return String.Format("=> {0}", this.Tag);
        }
    }

    /// <summary>
    /// EvetArgs which wrap a response object and provide a tag.
    /// </summary>
    public sealed class ResponseEventArgs : TagEventArgs
    {
        private readonly EventResponseBase response;

        public ResponseEventArgs(EventResponseBase response, object tag = null)
            : base(tag)
        {
            this.response = response;
        }

        public EventResponseBase Response
        {
            get
            {
                return this.response;
            }
        }
    }

    public sealed class NotificationEventArgs : TagEventArgs
    {
        private readonly Notification notif;

        /// <summary>
        /// Unlike the other constructors, this one gives the tag no default, so it must be passed,
        /// even as null.
        /// </summary>
        public NotificationEventArgs(Notification notif, object tag) : base(tag)
        {
            this.notif = notif;
        }

        public Notification Notification
        {
            get { return this.notif; }
        }

        public override string ToString()
        {
            // With a notification and no tag, the result is the notification's ToString followed
            // by "[TAG=null]".
            if (this.notif != null)
                return String.Format("{0} [TAG={1}]", this.notif.ToString(), (this.Tag == null) ? "null" : this.Tag.ToString());
            return "No notification";
        }


    }



}
