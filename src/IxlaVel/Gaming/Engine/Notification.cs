/*
 * A plain message object passed to NotificationCentre. ButtonBase fills Sender with the button,
 * FunctionName with a ButtonEvents Function or "AudioPlaySFX", and Data with null, a
 * ButtonEventArgs or a clip number.
 */
using UnityEngine;

namespace IxlaVel.Gaming.Engine
{
    /// <summary>
    /// This class encapsulates the basic information of a notification:
    /// its name, who sent it (if anyone) and any data to be transferred.
    /// </summary>
    public class Notification
    {
        /// <summary>
        /// The sender of this notification
        /// </summary>
        public Component Sender;
        /// <summary>
        /// The notification name
        /// </summary>
        public string FunctionName;
        /// <summary>
        /// Any data to be transferred along with the notification (optional)
        /// </summary>
        public object Data;

        /// <summary>
        /// Constructs a notification instance from a given name and sender
        /// </summary>
        /// <param name="sender">The sender of this notification</param>
        /// <param name="functionName">The notification name</param>
        public Notification(Component sender, string functionName)
        {
            Sender = sender;
            FunctionName = functionName;
            // Null marks a notification that is posted by name only.
            Data = null;
        }
        /// <summary>
        /// Constructs a notification instance from a given name, sender and data
        /// </summary>
        /// <param name="sender">The sender of this notification</param>
        /// <param name="functionName">The notification name</param>
        /// <param name="data">The optional data to be transferred</param>
        public Notification(Component sender, string functionName, object data)
        {
            Sender = sender;
            FunctionName = functionName;
            // Stored by reference, not copied, so a ButtonEventArgs payload is the very instance
            // the button keeps and restamps on its next post.
            Data = data;
        }
    }
}
