// Stand-in for the GET server: what its three web services share (answers in the client's DataResponse form,
// the session check, the lock over the data, the notifications carried in the answers).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Services;
using System.Xml.Serialization;
using Com.Sydevan.GET.BusinessLayer.Communication;
using Com.Sydevan.GET.BusinessLayer.Communication.Containers;

namespace GETServer
{
    public abstract class Service : WebService
    {
        protected static DataResponse<T> Ok<T>(T content) where T : IXmlSerializable
        {
            return new DataResponse<T>(ResponseStatus.NoError, ResponseIsolationStatus.NoStatus, content, TimeSpan.Zero, null, 0, false, null);
        }

        protected static DataResponse<T> No<T>(ResponseStatus status, string message) where T : IXmlSerializable
        {
            return new DataResponse<T>(status, ResponseIsolationStatus.NoStatus, default(T), TimeSpan.Zero, message, 0, false, null);
        }

        protected static DataResponse<ArrayContainer<T>> List<T>(IEnumerable<T> items) where T : IXmlSerializable
        {
            return Ok(new ArrayContainer<T>(items.ToArray()));
        }

        protected static DataResponse<BooleanContent> Bool(bool value)
        {
            return Ok(new BooleanContent(value));
        }

        /// <summary>Runs the work for the signed-in user of the session, under the data lock, and adds to its answer the
        /// notifications not yet carried to the user in this session; without a session, the ClientSessionNotFound status.</summary>
        protected static DataResponse<T> Run<T>(string cid, Func<User, DataResponse<T>> work) where T : IXmlSerializable
        {
            lock (Store.Lock)
            {
                User u = Store.Session(cid);
                if (u == null)
                    return No<T>(ResponseStatus.ClientSessionNotFound, "No session");
                DataResponse<T> answer = work(u);
                for (int i = 0; i < Store.Notifications.Count; i++)
                {
                    Notice n = Store.Notifications[i];
                    if ((n.Users.Length == 0 || n.Users.Contains(u.Login)) && u.Notified.Add(i))
                        answer.AddNotification(new Notification(n.Type, n.Title, n.Text), null);
                }
                return answer;
            }
        }

        /// <summary>The same for answers that are not a DataResponse: without a session, the fallback.</summary>
        protected static T Do<T>(string cid, Func<User, T> work, T fallback = default(T))
        {
            lock (Store.Lock)
            {
                User u = Store.Session(cid);
                return u == null ? fallback : work(u);
            }
        }

        protected static T Locked<T>(Func<T> work)
        {
            lock (Store.Lock)
                return work();
        }
    }
}
