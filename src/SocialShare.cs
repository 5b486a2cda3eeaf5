/*
 * A concrete, global-namespace subclass of _SocialShare that adds no members of its own.
 */
using IxlaVel.Gaming.Engine;
using UnityEngine;

public class SocialShare : _SocialShare
{
}
