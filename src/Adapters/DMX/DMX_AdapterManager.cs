/*
 * Keeps a list of DMX_Adapter objects, one per FTDI device found by Initialize or a single
 * placeholder when none are attached, and passes lifecycle and write calls on to every adapter in
 * that list. Initialize must run first, or the other methods have no adapters to act on. Reads
 * come from the first adapter only, while SetData writes the same value to all of them and then
 * raises DMX_DataChanged.
 */
using System;
using System.Collections.Generic;
using FTD2XX_NET;
using Spectrum.Adapters.DMX.Components;

namespace Spectrum.Adapters.DMX
{
    public class DMX_AdapterManager : FTD2XX_NET.FTDI, IDMX_Adapter
    {
        private List<DMX_Adapter> _adapters = new List<DMX_Adapter>();
        public List<DMX_Adapter> Adapters
        {
            get { return _adapters; }
            set { _adapters = value; }
        }

        private FT_STATUS _ftStatus;

        /// <summary>
        /// ID is parsed again for each adapter, and any exception only skips that adapter, so an ID
        /// that is not a valid UInt32 returns null. For example, "3" returns the adapter whose
        /// DeviceInfo.ID is 3.
        /// </summary>
        public DMX_Adapter FindAdapter(string ID)
        {
            foreach (DMX_Adapter adapter in _adapters)
            {
                try
                {
                    if (adapter.DeviceInfo.ID == UInt32.Parse(ID))
                    {
                        return adapter;
                    }
                }
                catch (Exception)
                {
                    continue;
                }
            }
            return null;
        }

        /// <summary>
        /// The placeholder gets ID 0 and an unknown device type, and, unlike the real devices in
        /// Initialize, it is never initialized or started.
        /// </summary>
        public void CreateTestAdapter()
        {
            DMX_Adapter device = new DMX_Adapter();
            device.DeviceInfo.ID = 0;
            device.DeviceInfo.Description = "Test Adapter";
            device.DeviceInfo.Type = FT_DEVICE.FT_DEVICE_UNKNOWN;
            _adapters.Add(device);
        }

        public void Initialize()
        {
            UInt32 ftdiDeviceCount = 0;
            CyclePort();
            ResetDevice();
            GetNumberOfDevices(ref ftdiDeviceCount);

            // Check status
            if (ftdiDeviceCount == 0)
            {
                // With no hardware attached, the single test adapter keeps the list non-empty, so
                // GetData still has a first entry to read.
                CreateTestAdapter();
            }
            else
            {
                // Allocate storage for device info list
                FT_DEVICE_INFO_NODE[] ftdiDeviceList = new FT_DEVICE_INFO_NODE[ftdiDeviceCount];
                // Populate our device list
                _ftStatus = GetDeviceList(ftdiDeviceList);

                // At Fatal_Error level, constructing this exception already shows a stop dialog
                // and calls MainFlow.Shutdown before the throw.
                if (_ftStatus != FT_STATUS.FT_OK)
                    throw new spectrum_exception("Failed to populate the device list (error " + _ftStatus.ToString() + ")", ExceptionLevel.Fatal_Error);

                for (uint i = 0; i < ftdiDeviceCount; i++)
                {
                    DMX_Adapter device = new DMX_Adapter();
                    // Each adapter is added to the list before its Initialize and StartWriting
                    // run, so it stays in the list if either of them throws.
                    device.DeviceInfo = ftdiDeviceList[i];
                    _adapters.Add(device);
                    device.Initialize();
                    device.StartWriting();
                }
            }
        }

        public void Shutdown()
        {
            foreach (DMX_Adapter device in _adapters)
            {
                device.Shutdown();
            }
        }

        public void StartWriting()
        {
            foreach (DMX_Adapter device in _adapters)
            {
                device.StartWriting();
            }
        }
        public void StopWriting()
        {
            foreach (DMX_Adapter device in _adapters)
            {
                device.StopWriting();
            }
        }
        public void ManualWrite()
        {
            foreach (DMX_Adapter device in _adapters)
            {
                device.ManualWrite();
            }
        }

        /// <summary>
        /// Only the first adapter is read, and an empty list throws ArgumentOutOfRangeException.
        /// </summary>
        public DMX_Value GetData(DMX_Channel Channel)
        {
            return _adapters[0].GetData(Channel);
        }
        public void SetData(DMX_Channel Channel, DMX_Value Value)
        {
            foreach (DMX_Adapter device in _adapters)
            {
                device.SetData(Channel, Value);
            }
            OnDMX_DataChanged();
        }

        public event EventHandler DMX_DataChanged;
        public void OnDMX_DataChanged()
        {
            if (DMX_DataChanged != null)
                DMX_DataChanged(this, new EventArgs());
        }
    }
}
