/*
 * Collects text messages grouped under integer type codes and hands them back one type at a time
 * or all together. AddMessage creates the dictionary on first use and keeps each message at most
 * once per type. The reading methods never return null: when nothing is stored they return a new
 * empty list. The manager passed to the constructor is kept in a field.
 */
namespace Com.Sydevan.GET.BusinessLayer.CaseManagement.BusinessEntities
{
    using System.Collections.Generic;

    public class CaseManagementMessageManager : ICaseManagementMessageManager
    {
        #region Fields

        private ICaseManagementMessageManager _messageManager;

        //This dictionary is intdedend to store messages according to the message type
        //each message type may have different meaning according to the application or subcomponent that uses it
        private Dictionary<int, List<string>> _messageDict;

        #endregion

        #region Public Methods

        public void AddMessage(string msg, int msgType = 0)
        {
            _messageDict = _messageDict ?? new Dictionary<int, List<string>>();

            if (!_messageDict.ContainsKey(msgType))
            {
                _messageDict.Add(msgType, new List<string>());
                _messageDict[msgType].Add(msg);
            }

            // For a type seen for the first time the message was already added just above, so the
            // Contains check is what stops it going in twice.
            List<string> messages = _messageDict[msgType];

            if (!messages.Contains(msg))
            {
                messages.Add(msg);
            }
        }

        /// <summary>
        /// Returns the current list of messages.
        /// </summary>
        /// <returns></returns>
        public List<string> ReturnMessagesByMessageType(int msgType = 0)
        {
            if (_messageDict == null || !_messageDict.ContainsKey(msgType) || _messageDict[msgType] == null)
            {
                return new List<string>();
            }

            // Returns the stored list itself, so a caller that changes it also changes what the
            // manager holds.
            return _messageDict[msgType];
        }

        public List<string> ReturnAllMessages()
        {
            List<string> messagesList = new List<string>();

            if (_messageDict == null)
            {
                return new List<string>();
            }

            // Messages are joined in the dictionary's key enumeration order, and the same text
            // stored under two types appears twice.
            foreach (int key in _messageDict.Keys)
            {
                messagesList.AddRange(_messageDict[key]);

            }

            return messagesList;
        }

        #endregion

        #region Constructors and Destructors

        public CaseManagementMessageManager(ICaseManagementMessageManager messageManager)
        {
            this._messageManager = messageManager;
        }

        #endregion
    }
}
