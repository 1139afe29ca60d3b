using System;
using Spectrum.Adapters.DMX;

namespace Spectrum.Adapters.DMX
{
    /// <summary>
    /// Summary description for IDMX_Adaptable.
    /// </summary>
    public interface IDMX_Adaptable
    {
        DMX_Adapter Adapter { get; set; }
        /// <summary>
        /// Signature matches EventHandler so it can subscribe to DMX_DataChanged.
        /// </summary>
        void DMX_DataChanged(object o, EventArgs e);
    }
}
