/*
 * Concrete component for the abstract web-service base, so its Start can fill the URL templates.
 */
using UnityEngine;
using IxlaVel.Gaming.Engine.GoKart;

public class WebServiceManager : _WebServiceManagerBase
{
}
