/*
 * A serializable triple of sender, value and MenuExecutation action type, with three constructors
 * covering the common combinations.
 */
using System;

namespace IxlaVel.Gaming.Engine
{
    [Serializable]
    public class NotificationData
    {
        public string Sender = string.Empty;
        public string Value = string.Empty;
        public MenuExecutation ActionType;
        /// <summary>
        /// Sender keeps its empty field initializer, and the default action is SelectionTap.
        /// </summary>
        public NotificationData()
        {
            Value = string.Empty;
            ActionType = MenuExecutation.SelectionTap;
        }
        public NotificationData(string value, MenuExecutation type)
        {
            Sender = string.Empty;
            Value = value;
            ActionType = type;
        }
        public NotificationData(string sender, string value, MenuExecutation type)
        {
            Sender = sender;
            Value = value;
            ActionType = type;
        }
    }
}
