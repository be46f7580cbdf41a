/*
 * Shared state between a listener thread and its controller: a stop request, an exit flag, the
 * session, the thread's result data or exception, and an event to wait on.
 */
using System;
using System.Threading;
namespace Com.Sydevan.GET.ClientApp.ECAS.v2 {
  internal sealed class ListenerThreadSyncObject {
    #region Fields
    /// <summary>
    /// Created unsignalled, so anyone waiting on ResetEvent blocks until some code calls Set on it.
    /// </summary>
    ManualResetEvent allDone = new ManualResetEvent(false);
    bool mustStopThread;
    bool threadExited;
    EcasHTTPSession session;
    Exception error;
    string data;
    #endregion
    public ListenerThreadSyncObject(EcasHTTPSession session) {
      this.session = session;
    }
    public void AskStopThread() {
      // Setters here lock on this instance, while the getters read the fields without locking.
      lock (this) {
        mustStopThread = true;
      }
    }
    public ManualResetEvent ResetEvent {
      get { return allDone; }
    }
    public bool MustStopThread {
      get { return mustStopThread; }
    }
    public bool ThreadExited {
      get { return threadExited; }
      set { threadExited = value; }
    }
    public EcasHTTPSession Session {
      get { return session; }
    }

    public Exception Error {
      get {
        return error;
      }
      set {
        lock (this) {
          error = value;
        }
      }
    }

    public string Data {
      get {
        return data;
      }
      set {
        lock (this) {
          data = value;
        }
      }
    }

  }

}
