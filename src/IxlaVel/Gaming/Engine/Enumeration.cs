/*
 * Shared enums for axis selection, add or subtract modes, setting targets, rotation direction,
 * serialization format, menu triggers, search comparisons, message boxes and button hit tests;
 * several are marked Serializable.
 */
using UnityEngine;
using IxlaVel.Gaming.Engine.Map;
using System;

namespace IxlaVel.Gaming.Engine
{	
	public enum AxisToSet { 
		X, Y, Z, XY, XZ, YZ, XYZ
	}
	
	public enum SettingMode { 
		Addition, Subtraction
	}
	
	public enum SettingOption { 
		None, Position ,Rotation, Scale, CameraFoV
	}
	[Serializable]
	public enum RotaionDirection
	{
		Forward,
		Reverse
	}
	[Serializable]
	public enum SerializationType
	{
		XML,
		Binary
	}
	[Serializable]
	public enum MenuExecutation
	{
		SelectionTap,
		PitPoint,
		Both
	}
	[Serializable]
	public enum SearchOption
	{
		Equal,
		NotEqual,
		StartWith,
		EndWith,
		Contians,
		NotContains,
		NotStartWith,
		NotEndWith,
		Greater,
		Less,
		GreaterOrEqual,
		LessOrEqual,
		IN
	}
	
	[Serializable]
	public enum MessageResult
	{
		/// <summary>
		/// Values are pinned explicitly, so casting to int or storing the number keeps Yes as 0
		/// through Cancel as 3.
		/// </summary>
		Yes=0,
		No=1,
		Ok=2,
		Cancel=3	
	}
	
	[Serializable]
	public enum MessageBoxType
	{
		Information,
		Warning,
		Error	
	}
	
	[Serializable]
	public enum MessageBoxStyle
	{
		YesNo,
		Ok,
		OkCancel,
		YesOkNo
	}
	
	[Serializable]
	public enum ButtonType
	{
		Ray,
		Rect		
	}
}
