// Stand-in for the GET server: the ECAS sign-in pages the client's ECAS code calls (login, ticket validation,
// desktop ticket), reached as /cas/login, /cas/TicketValidationService and /cas/proxy. It accepts the data file's users.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using System.Web;

namespace GETServer
{
    public class Cas : IHttpHandler
    {
        // ticket -> login, for each kind (service ticket, proxy-granting ticket, desktop ticket)
        static readonly Dictionary<string, string> Tickets = new Dictionary<string, string>();

        public bool IsReusable { get { return true; } }

        static string Issue(string prefix, string login)
        {
            string t = prefix + "-" + Guid.NewGuid().ToString("N");
            Tickets[t] = login;
            return t;
        }

        static string Take(string ticket, string prefix)
        {
            string login;
            if (ticket == null || !ticket.StartsWith(prefix + "-") || !Tickets.TryGetValue(ticket, out login))
                return null;
            Tickets.Remove(ticket);
            return login;
        }

        /// <summary>The login of a desktop ticket (used once), or null.</summary>
        public static string TakeDesktopTicket(string ticket)
        {
            lock (Tickets)
                return Take(ticket, "PT");
        }

        public void ProcessRequest(HttpContext context)
        {
            HttpRequest q = context.Request;
            HttpResponse r = context.Response;
            User u;
            lock (Store.Lock)
                u = Store.Users.FirstOrDefault(x => x.Login == q.Form["username"] && x.Password == q.Form["password"]);
            lock (Tickets)
                switch (q.QueryString["op"])
                {
                    case "login":
                        if (u != null)
                        {
                            string service = q.QueryString["service"];
                            r.Redirect(service + (service.Contains("?") ? "&" : "?") + "ticket=" + Issue("ST", u.Login));
                            return;
                        }
                        r.ContentType = "text/html";
                        r.Write("<html><body><p>GETServer stand-in: ECAS sign-in</p><form method=\"post\">User <input name=\"username\"/> Password <input type=\"password\" name=\"password\"/> <input type=\"submit\"/></form></body></html>");
                        break;
                    case "TicketValidationService":
                        string login = Take(q.QueryString["ticket"], "ST");
                        // The validation answer carries the proxy-granting ticket itself, and
                        // gives one whether or not the request names a callback address. This
                        // differs from the CAS protocol, where that element holds only an IOU and
                        // the ticket is sent separately to the client's pgtUrl.
                        Reply(r, login == null ? "<cas:authenticationFailure code=\"INVALID_TICKET\">Unknown ticket</cas:authenticationFailure>"
                            : "<cas:authenticationSuccess><cas:user>" + SecurityElement.Escape(login) + "</cas:user><cas:proxyGrantingTicket>" + Issue("PGT", login) + "</cas:proxyGrantingTicket></cas:authenticationSuccess>");
                        break;
                    case "proxy":
                        string pgt = q.QueryString["pgt"], owner;
                        Reply(r, pgt != null && Tickets.TryGetValue(pgt, out owner) ? "<cas:proxySuccess><cas:proxyTicket>" + Issue("PT", owner) + "</cas:proxyTicket></cas:proxySuccess>"
                            : "<cas:proxyFailure code=\"INVALID_TICKET\">Unknown proxy-granting ticket</cas:proxyFailure>");
                        break;
                    default:
                        r.StatusCode = 404;
                        break;
                }
        }

        static void Reply(HttpResponse r, string body)
        {
            r.ContentType = "text/xml";
            r.Write("<cas:serviceResponse xmlns:cas=\"http://cas.example/\">" + body + "</cas:serviceResponse>");
        }
    }
}
