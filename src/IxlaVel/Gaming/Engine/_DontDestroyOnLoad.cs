/*
 * A base component that keeps its game object alive across scene loads by calling
 * DontDestroyOnLoad in Awake; a subclass that overrides Awake must call the base method to keep
 * this.
 */
using UnityEngine;

/// <summary>
/// Assigns Persistence to game object. Active in all levels.
/// </summary>
namespace IxlaVel.Gaming.Engine
{
    public abstract class _DontDestroyOnLoad : MonoBehaviour
    {
        /// <summary>
        /// Called when ever class instance is loaded
        /// </summary>
        protected virtual void Awake()
        {
            if(gameObject)
			{
				// Passing the component makes Unity preserve the game object it belongs to.
				DontDestroyOnLoad(this);
			}
        }
    }
}
