using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace IxlaVel.Gaming.Engine
{
	/// <summary>
	/// Delivers a notification to the method of its name on every observer registered for it.
	/// </summary>
	public static class NotificationCentre
	{
		static Dictionary<string, List<Component>> observers = new Dictionary<string, List<Component>> ();

		public static void AddObserver (Component observer, string name)
		{
			if (!observers.ContainsKey (name)) {
				observers [name] = new List<Component> ();
			}
			if (!observers [name].Contains (observer)) {
				observers [name].Add (observer);
			}
		}

		/// <summary>
		/// Destroyed observers are dropped. A method with a parameter gets the notification's data, and
		/// one that returns an IEnumerator runs as a coroutine.
		/// </summary>
		public static void PostNotification (Notification notification)
		{
			List<Component> list;
			if (!observers.TryGetValue (notification.FunctionName, out list)) {
				return;
			}
			list.RemoveAll (observer => !observer);
			foreach (Component observer in list.ToArray ()) {
				MethodInfo method = FindMethod (observer.GetType (), notification.FunctionName);
				if (method != null) {
					object result = method.Invoke (observer, method.GetParameters ().Length == 0 ? null : new object[] { notification.Data });
					if (result is IEnumerator) {
						((MonoBehaviour)observer).StartCoroutine ((IEnumerator)result);
					}
				}
			}
		}

		static MethodInfo FindMethod (System.Type type, string name)
		{
			for (; type != null; type = type.BaseType) {
				MethodInfo method = type.GetMethod (name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
				if (method != null) {
					return method;
				}
			}
			return null;
		}
	}
}
