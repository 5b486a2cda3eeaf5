/*
 * Concrete component form of the abstract background-music controller; it adds no members.
 */
using UnityEngine;
using IxlaVel.Gaming.Engine;

public class BGSoundController : _BGSoundController
{
}
