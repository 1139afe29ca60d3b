// STAND-IN for FTDI's managed D2XX driver (FTD2XX_NET.dll), which drives the FTDI chip of a
// USB-DMX interface. It is not the vendor's code: it holds only what DMX_Adapter and
// DMX_AdapterManager call, written from those callers, and simulates the interfaces:
// - FTD2XX_DEVICES=N simulates N attached interfaces (none when unset), with IDs 1..N.
// - A device opened through one FTDI object cannot be opened through another until it is
//   closed; a call on an object that holds no open device returns FT_DEVICE_NOT_OPENED.
// - SetBreak(true) starts a new frame. When FTD2XX_CAPTURE names a folder, each Write leaves
//   everything written to the device since the last break in FTDI_<ID>.dmx in that folder.
using System;
using System.Collections.Generic;
using System.IO;

namespace FTD2XX_NET
{
    public class FTDI
    {
        public enum FT_STATUS
        {
            FT_OK,
            FT_DEVICE_NOT_FOUND,
            FT_DEVICE_NOT_OPENED
        }

        public enum FT_DEVICE
        {
            FT_DEVICE_232R,
            FT_DEVICE_UNKNOWN
        }

        public class FT_FLOW_CONTROL
        {
            public const ushort FT_FLOW_NONE = 0x0000;
        }

        public class FT_DEVICE_INFO_NODE
        {
            public uint ID;
            public string Description;
            public FT_DEVICE Type;
        }

        // The simulated devices held open, by index, and the object holding each.
        private static readonly Dictionary<uint, FTDI> _openDevices = new Dictionary<uint, FTDI>();

        private bool _open = false;
        private uint _index;
        private MemoryStream _frame = new MemoryStream();

        private static uint AttachedCount()
        {
            uint count;
            return uint.TryParse(Environment.GetEnvironmentVariable("FTD2XX_DEVICES"), out count) ? count : 0;
        }

        private static string Description(uint index)
        {
            return "USB-DMX Interface " + (index + 1);
        }

        private FT_STATUS OpenStatus()
        {
            return _open ? FT_STATUS.FT_OK : FT_STATUS.FT_DEVICE_NOT_OPENED;
        }

        public FT_STATUS GetNumberOfDevices(ref uint devcount)
        {
            devcount = AttachedCount();
            return FT_STATUS.FT_OK;
        }

        public FT_STATUS GetDeviceList(FT_DEVICE_INFO_NODE[] devicelist)
        {
            uint count = Math.Min(AttachedCount(), (uint)devicelist.Length);
            for (uint i = 0; i < count; i++)
            {
                devicelist[i] = new FT_DEVICE_INFO_NODE();
                devicelist[i].ID = i + 1;
                devicelist[i].Description = Description(i);
                devicelist[i].Type = FT_DEVICE.FT_DEVICE_232R;
            }
            return FT_STATUS.FT_OK;
        }

        public FT_STATUS OpenByDescription(string description)
        {
            uint index = 0;
            while (index < AttachedCount() && Description(index) != description)
                index++;
            if (index >= AttachedCount())
                return FT_STATUS.FT_DEVICE_NOT_FOUND;
            lock (_openDevices)
            {
                if (_open || _openDevices.ContainsKey(index))
                    return FT_STATUS.FT_DEVICE_NOT_OPENED;
                _openDevices[index] = this;
            }
            _index = index;
            _open = true;
            _frame.SetLength(0);
            return FT_STATUS.FT_OK;
        }

        public FT_STATUS Close()
        {
            if (!_open)
                return FT_STATUS.FT_DEVICE_NOT_OPENED;
            lock (_openDevices)
                _openDevices.Remove(_index);
            _open = false;
            return FT_STATUS.FT_OK;
        }

        public FT_STATUS CyclePort() { return OpenStatus(); }
        public FT_STATUS ResetDevice() { return OpenStatus(); }
        public FT_STATUS SetBaudRate(uint BaudRate) { return OpenStatus(); }
        public FT_STATUS SetDataCharacteristics(byte DataBits, byte StopBits, byte Parity) { return OpenStatus(); }
        public FT_STATUS SetFlowControl(ushort FlowControl, byte Xon, byte Xoff) { return OpenStatus(); }
        public FT_STATUS SetRTS(bool Enable) { return OpenStatus(); }
        public FT_STATUS SetDTR(bool Enable) { return OpenStatus(); }
        public FT_STATUS SetTimeouts(uint ReadTimeout, uint WriteTimeout) { return OpenStatus(); }

        public FT_STATUS SetBreak(bool Enable)
        {
            if (_open && Enable)
                _frame.SetLength(0);
            return OpenStatus();
        }

        public FT_STATUS Write(byte[] dataBuffer, int numBytesToWrite, ref uint numBytesWritten)
        {
            numBytesWritten = 0;
            if (!_open)
                return FT_STATUS.FT_DEVICE_NOT_OPENED;
            _frame.Write(dataBuffer, 0, numBytesToWrite);
            numBytesWritten = (uint)numBytesToWrite;

            string capture = Environment.GetEnvironmentVariable("FTD2XX_CAPTURE");
            try
            {
                if (!string.IsNullOrEmpty(capture))
                    File.WriteAllBytes(Path.Combine(capture, "FTDI_" + (_index + 1) + ".dmx"), _frame.ToArray());
            }
            catch (IOException)
            {
                // Held open by a reader of this process (Mono locks it): the next frame is captured.
            }
            return FT_STATUS.FT_OK;
        }
    }
}
