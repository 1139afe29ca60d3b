/*
 * Base for schedule events, where each subclass supplies its own Execute action.
 */
using System.ComponentModel;
using Spectrum.Data;

namespace Spectrum.Adapters.MacroEngine
{
    public abstract class MacroEvent : Component
    {
        public abstract void Execute();
    }
}
