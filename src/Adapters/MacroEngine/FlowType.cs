using System;

namespace Spectrum.Adapters.MacroEngine
{
	/// <summary>
	/// Summary description for FlowType.
	/// </summary>
	public enum FlowType
	{
		Once,
		Repeat,
		Random
	}
}
