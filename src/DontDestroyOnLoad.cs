/*
 * A concrete, global-namespace subclass of the abstract _DontDestroyOnLoad, so that it can be
 * attached as a component; it inherits the persistence Awake unchanged.
 */
using IxlaVel.Gaming.Engine;
using UnityEngine;

public class DontDestroyOnLoad : _DontDestroyOnLoad
{
}
