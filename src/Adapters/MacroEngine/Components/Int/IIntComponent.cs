/*
 * Declares components that give a name, a string form and an int value, plus enums for value kind
 * and direction.
 */
using System;
using System.ComponentModel;

namespace Spectrum.Adapters.MacroEngine.Components.Int
{
	/// <summary>
	/// Summary description for IIntComponent.
	/// </summary>
	[TypeConverter(typeof(ClassConverters.InterfaceValConverter))]
	public interface IIntComponent
	{
		string GetName();
		string GetStringValue();
		int GetValue();
	}

	public enum ValueComponentType
	{
		Static,
		Random,
		Range
	}
	public enum Direction
	{
		LowToHigh,
		HighToLow
	}
}
