using System;
using System.Net.Sockets;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Threading;
using System.Text;

using Com.Sydevan.GET.AdminLayer;
using Com.Sydevan.GET.ClientApp.ECAS.v2;
using Com.Sydevan.GET.ConfigurationLayer;

namespace Com.Sydevan.GET.ClientApp.ECAS
{
  /// <summary>
  /// Listener to handle return on ECAS HTTP protocol.
  /// Triggers event EventTicketRecieved() when ticket is received...
  /// </summary>
  public sealed class EcasHTTPSession
  {
    public event EventHandler<ProxyTicketEventArgs> EventTicketRecieved;
    public event EventHandler ListenerThreadStopped;

    /// <summary>
    /// Crée une session HTTP
    /// </summary>
    /// <param name="serverSocket">Socket HTTP d'écoute</param>
    public EcasHTTPSession(Socket serverSocket)
    {
      this.serverSocket = serverSocket;
    }

    public void StartListening()
    {
      TraceLog.Append(Severity.DEBUG, "ECAS - Starting listener thread");
      // Backlog of 10 pending connections.
      this.serverSocket.Listen(10);
      ParameterizedThreadStart tDelegate = new ParameterizedThreadStart(EcasHTTPSession.ListeningThreadFunction);
      this.listenerThread = new Thread(tDelegate);
      // The sync object carries the session, stop flag, reset event and received ticket between
      // the listener thread and the accept callbacks.
      this.syncObj = new ListenerThreadSyncObject(this);
      this.listenerThread.Start(this.syncObj);
    }

    public void StopListening()
    {
      TraceLog.Append(Severity.DEBUG, "ECAS - Stopping listener thread");
      // Nothing happens if the thread already exited on its own, for example after a ticket or a
      // socket error.
      if (!this.syncObj.ThreadExited)
      {
        this.syncObj.AskStopThread();
        // Gives the loop 100 ms to see the stop request before it is aborted.
        Thread.Sleep(100);

        // Au cas où la thread est encore en vie, on arrête brutalement
        if (this.listenerThread.ThreadState != ThreadState.Stopped)
        {
          this.listenerThread.Abort();
          while (this.listenerThread.ThreadState == ThreadState.AbortRequested) Thread.Sleep(1);
        }

        this.listenerThread = null;
      }
    }

    #region Notifications

    /// <summary>
    /// Déclenche l'event "TicketRecieved"
    /// </summary>
    private void RaiseTicketReceivedEvent()
    {
      if(EventTicketRecieved!=null)
        EventTicketRecieved(this, new ProxyTicketEventArgs(syncObj.Data));
    }

    #endregion

    #region Implementation Thread d'écoute sur un port donné

    /// <summary>
    /// Fonction d'exécution de la thread d'écoute sur un port HTTP
    /// </summary>
    private static void ListeningThreadFunction(object sync)
    {
      ListenerThreadSyncObject syncObj = sync as ListenerThreadSyncObject;
      // The stop flag is read only between accepts, so a stop request takes effect when the next
      // connection arrives or waiting ends.
      while (!syncObj.MustStopThread)
      {
        try
        {
          // on ne bloque pas l'attente avec WaitHandle.WaitOne, sinon la thread ne s'arrête pas si le socket client était déjà fermé
          syncObj.ResetEvent.Reset();
          // Each loop pass accepts one connection; the callback sets the event so the next accept
          // is posted.
          syncObj.Session.serverSocket.BeginAccept(new AsyncCallback(AcceptCallback), syncObj);
          syncObj.ResetEvent.WaitOne();
        }
        catch (InvalidOperationException e)
        {
          // Socket or state errors end the loop and are stored for callers instead of being thrown
          // on this thread.
          syncObj.Error = e;
          break;
        }
        catch (SocketException e)
        {
          syncObj.Error = e;
          break;
        }
      }
      // Set on every exit path so StopListening knows no abort is needed.
      syncObj.ThreadExited = true;
    }

    /// <summary>
    /// Gestion de l'écoute sur le port, on regarde si il y a retour ticket
    /// </summary>
    /// <param name="result"></param>
    public static void AcceptCallback(IAsyncResult result)
    {
      ListenerThreadSyncObject syncObj = result.AsyncState as ListenerThreadSyncObject;
      EcasHTTPSession session = syncObj.Session;
      // Released first so the listener thread can post the next accept while this request is
      // handled.
      syncObj.ResetEvent.Set();

      Socket listenerSocket = session.serverSocket;

      Socket clientSocket;
      try
      {
        clientSocket = listenerSocket.EndAccept(result);
      }
      catch (ObjectDisposedException)
      {
        // The listening socket was closed while this accept waited: there is no request.
        return;
      }

      string ticket = ReadServiceTicket(clientSocket);
      if (ticket != null)
      {
        // Stops listening after the first valid ticket; the event is raised on this callback's
        // thread, not the UI thread.
        syncObj.AskStopThread();
        syncObj.Data = ticket;
        session.RaiseTicketReceivedEvent();
      }
    }

    /// <summary>
    /// Interprêter la réponse de ECAS, et retourner le ticket (complet)
    /// </summary>
    /// <param name="clientSocket"></param>
    /// <returns></returns>
    private static string ReadServiceTicket(Socket clientSocket)
    {
      // A browser may connect before it sends its request: wait for it (10 s at most), then read
      // what has come.
      clientSocket.Poll(10000000, SelectMode.SelectRead);
      int length = clientSocket.Available;
      if (length > 0)
      {
        TraceLog.Append(Severity.DEBUG, "ECAS - Listener received an answer of {0} bytes", length);

        byte[] buffer = new byte[length];
        clientSocket.Receive(buffer);

        string data = Encoding.ASCII.GetString(buffer);
        // Only the request line matters; for "GET /?ticket=X HTTP/1.1" the second token is the
        // URL.
        string[] lines = data.Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
        if (lines.Length == 0)
          return null;
        string[] tokens = lines[0].Split(new char[] { ' ' });
        if (tokens.Length >= 3 && tokens[0] == "GET")
        {
          string url = tokens[1];
          string protocolVersion = tokens[2];


          // On est dans la string de retour ECAS "?ticket=ST-..." 
          // c'est cela qui nous intéresse et on n'envoie pas à l'utilisateur la page 'index.htm?ticket=...' dont il n'a que faire
          if (url.StartsWith("/?ticket="))
          {
            SendHtmlResponse(clientSocket, TranslationDictionary.TranslateKey("m_ECAS_ServiceTicketReceived"));
            // Returns everything after the first '=', so "/?ticket=ST-1" yields "ST-1", including
            // any further query text.
            return url.Substring(1 + url.IndexOf('='));
          }

          // demande du favicon
          if (url.StartsWith("/favicon.ico") && tokens[2].StartsWith("Accept: image/png"))
          {
            SendFavIcon(clientSocket);
          }
          else
          {
            SendHtmlResponse(clientSocket, null);
          }
        }
        return null;
      }
      else
      {
        TraceLog.Append(Severity.DEBUG, "ECAS - Listener received an empty answer");
      }
      return null;
    }

    private static void SendFavIcon(Socket clientSocket)
    {
      Image image = GeneralResources.webservice;

      byte[] array;

      using (MemoryStream stream = new MemoryStream())
      {
        image.Save(stream, ImageFormat.Png);
        array = new Byte[stream.Length];
        // GetBuffer can be longer than Length, so only Length bytes are kept.
        stream.GetBuffer().CopyTo(array, 0);
      }

      byte[] header = CreateHtmlHeader("GET Client Listener", "image/png", array.Length);
      try
      {
        clientSocket.Send(header);
        clientSocket.Send(array);
        clientSocket.Shutdown(SocketShutdown.Both);
        clientSocket.Close();
      }
      catch (SocketException)
      {
        // A client that disconnected early is ignored and the socket is left open.
        return;
      }
    }

    private static byte[] CreateHtmlHeader(string serverName, string mimeType, int contentLength)
    {

      byte[] array;

      using (MemoryStream stream = new MemoryStream())
      {
        TextWriter writer = new StreamWriter(stream, Encoding.ASCII);

        writer.WriteLine("HTTP/1.1 200 OK");
        writer.WriteLine("Server: {0}", serverName);
        writer.WriteLine("Content-Type: {0}", mimeType);
        writer.WriteLine("Content-Length: {0}", contentLength);
        writer.WriteLine("Cache-Control: no-cache");
        // The blank line ends the header block; the body follows in a separate send.
        writer.WriteLine();
        writer.Flush();
        array = stream.ToArray();
      }

      return array;
    }

    /// <summary>
    /// Do you want to get rid of those funny network windows ? Just reply complaint HTTP response so
    /// that browser will close itself !
    /// </summary>
    /// <param name="clientSocket"></param>
    private static void SendHtmlResponse(Socket clientSocket, string htmlCode)
    {
      StringBuilder sb = new StringBuilder();
      sb.AppendLine("<!DOCTYPE html>");
      sb.AppendFormat("<html lang=\"{0}\">", UIDictionary.Instance.LangCode.ToLower());
      sb.AppendLine();
      sb.AppendLine("<head>");
      sb.AppendLine("<meta charset=\"UTF-8\" />");
      sb.AppendLine("<title>GET Client listener</title>");
      sb.AppendLine("</head>");
      sb.AppendLine("<body>");

      // A null body adds an empty line, giving a blank page that still completes the browser
      // request.
      sb.AppendLine(htmlCode);

      sb.AppendLine("</body>");
      sb.AppendLine("</html>");

      byte[] data = Encoding.UTF8.GetBytes(sb.ToString());
      byte[] header = CreateHtmlHeader("GET Client Listener", "text/html; charset=utf-8", data.Length);

      try
      {
        clientSocket.Send(header, 0, header.Length, SocketFlags.None);
        clientSocket.Send(data, 0, data.Length, SocketFlags.None);
        clientSocket.Shutdown(SocketShutdown.Both);
      }
      catch (SocketException)
      {
        // The error reaches the caller, but finally still closes the socket if it is connected.
        throw;
      }
      finally
      {
        if (clientSocket.Connected)
        {
          clientSocket.Close();
        }
      }
    }
    #endregion

    private Socket serverSocket = null;
    private Thread listenerThread = null;
    private ListenerThreadSyncObject syncObj;
  }
}
