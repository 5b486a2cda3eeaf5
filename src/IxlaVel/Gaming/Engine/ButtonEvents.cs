/*
 * A ButtonEvents entry names the notification a button posts and says whether a sound request
 * follows and which clip it uses. ButtonEventArgs is the payload; Sender and Container are hidden
 * in the Inspector because ButtonBase fills them in when posting.
 */
using System;
using UnityEngine;

namespace IxlaVel.Gaming.Engine
{
    [Serializable]
    public class ButtonEvents
    {
        public bool IsSound;
        public ButtonEventArgs EventData;
        /// <summary>
        /// Used as the FunctionName of the posted Notification.
        /// </summary>
        public string Function = string.Empty;
        public int SFXClipNo = -1;
    }
    
    [Serializable]
    public class ButtonEventArgs
    {
        /// <summary>
        /// A non-null ExtraGameObject, like non-empty Data, makes ButtonBase send this object as
        /// the payload.
        /// </summary>
        public GameObject ExtraGameObject;
        [HideInInspector]
        public Component Sender;
        public string Data;
        [HideInInspector]
        public object ComplexData;
        [HideInInspector]
        public GameObject Container;

        /// <summary>
        /// Data starts empty rather than null, so an untouched entry is posted by name alone.
        /// </summary>
        public ButtonEventArgs()
        {
            Sender = null;
            Data = string.Empty;
            ComplexData = null;
            Container = null;
        }

        public ButtonEventArgs(Component sender, string data, GameObject container)
            : this(sender, data, null, container)
        {
        }

        public ButtonEventArgs(Component sender, string data, object complexData, GameObject container)
        {
            Sender = sender;
            Data = data;
            ComplexData = complexData;
            Container = container;
        }
    }
}
