using UnityEngine;

namespace IxlaVel.Gaming.Engine
{
	/// <summary>
	/// The pointer in screen pixels with a top-left origin, as the menus' rects are measured.
	/// Each touch point holds a value only on its own frame and is far off screen otherwise.
	/// </summary>
	public static class IxlaVelInputBase
	{
		static readonly Vector2 invalid = new Vector2 (-99999f, -99999f);

		public static Vector2 MousePosition
		{
			get { return new Vector2 (Input.mousePosition.x, Screen.height - Input.mousePosition.y); }
		}

		/// <summary>Where the press started, on that frame only.</summary>
		public static Vector2 TouchDown
		{
			get { return Input.GetMouseButtonDown (0) ? MousePosition : invalid; }
		}

		/// <summary>Where the pointer is, on every frame the press is held.</summary>
		public static Vector2 TouchPressed
		{
			get { return Input.GetMouseButton (0) ? MousePosition : invalid; }
		}

		/// <summary>Where the press ended, on the release frame only.</summary>
		public static Vector2 TouchUp
		{
			get { return Input.GetMouseButtonUp (0) ? MousePosition : invalid; }
		}
	}
}
