/*
 * Declares what a DMX adapter offers: starting and stopping the device, continuous or one-off
 * output, per-channel data access and a change event.
 */
using System;
using Spectrum.Adapters.DMX.Components;

namespace Spectrum.Adapters.DMX
{
    /// <summary>
    /// Summary description for IDMX_Adapter.
    /// </summary>
    public interface IDMX_Adapter
    {
        void Initialize();
        void Shutdown();
        void StartWriting();
        void StopWriting();
        void ManualWrite();
        DMX_Value GetData(DMX_Channel Channel);
        void SetData(DMX_Channel Channel, DMX_Value Value);

        event EventHandler DMX_DataChanged;
        void OnDMX_DataChanged();
    }
}
