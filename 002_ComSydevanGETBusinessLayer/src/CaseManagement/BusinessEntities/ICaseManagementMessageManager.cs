namespace Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities
{
    using System.Collections.Generic;

    /// <summary>
    /// Collects the messages raised while a case is handled, grouped by message type.
    /// </summary>
    public interface ICaseManagementMessageManager
    {
        void AddMessage(string msg, int msgType = 0);
        List<string> ReturnMessagesByMessageType(int msgType = 0);
        List<string> ReturnAllMessages();
    }
}
