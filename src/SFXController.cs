/*
 * Component subclass of _SFXController that adds nothing to it.
 */
using UnityEngine;
using IxlaVel.Gaming.Engine;

public class SFXController : _SFXController
{
}
