/*
 * A macro event that blocks the macro thread for a number of milliseconds read from an integer
 * component created with a 0–100000 range.
 */
using System;
using System.Threading;
using Spectrum.Data.Components;

namespace Spectrum.Adapters.MacroEngine.Events
{
	[Serializable()]
	public class Wait : MacroEvent
	{
		Components.Int.IntComponent _time = new Components.Int.IntComponent(new IntRange(0, 100000));
		public Components.Int.IntComponent Time
		{
			get { return _time; }
			set { _time = value; }
		}
		
		public override void Execute()
		{
			// GetValue is called on every execution, so a Random or Range component gives a
			// different delay each time.
			Thread.Sleep(_time.Value.GetValue());
		}
	}
}
