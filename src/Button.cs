/*
 * Declares a Button type that adds no members to ButtonBase.
 */
using UnityEngine;

public class Button : IxlaVel.Gaming.Engine.ButtonBase {

}
