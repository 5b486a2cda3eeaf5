using UnityEngine;

/// <summary>
/// Tells whether a scene change is under way; VideoPlay clears it before loading the login scene.
/// </summary>
public class DummyScene : MonoBehaviour
{
	public static bool sceneChange;
}
