using IxlaVel.Gaming.Engine;

/// <summary>
/// Concrete subclass so the abstract login screen can be added to a GameObject as a component.
/// </summary>
public class ProfileSettings : _ProfileSettings
{
}
