/*
 * Drives an FTDI USB serial device as a DMX512 transmitter, using the device calls it inherits
 * from the FTDI class. Initialize opens the device whose description DeviceInfo holds and sets the
 * DMX line format. StartWriting then hands output to a DMX_WriteWorker on its own thread, while
 * ManualWrite sends a single frame on the caller's thread. GetData and SetData read and write a
 * shared 512-byte channel buffer, and each SetData raises DMX_DataChanged. Shutdown stops the
 * worker thread before it closes the device.
 */
using System;
using FTD2XX_NET;

namespace Spectrum.Adapters.DMX
{
    /// <summary>
    /// Summary description for DMX_Adapter.
    /// </summary>
    public class DMX_Adapter : FTDI, IDMX_Adapter
    {
        /// <summary>
        /// DMX512 serial format: 250 kbaud, 8 data bits, 2 stop bits and parity value 0.
        /// </summary>
        private const int _baudRate = 250000;
        private const byte _dataBits = 8;
        private const byte _stopBits = 2;
        private const byte _parity = 0;

        private FT_STATUS _ftStatus;
        private uint _numBytesWritten = 0;

        /// <summary>
        /// Set only after every Initialize step succeeds; StartWriting, ManualWrite and Shutdown
        /// all check it.
        /// </summary>
        private bool _initialized = false;

        private FT_DEVICE_INFO_NODE _deviceInfo = new FT_DEVICE_INFO_NODE();
        /// <summary>
        /// One byte per channel, indexed directly by DMX_Channel.Value, so valid indices are 0 to
        /// 511; any other index throws IndexOutOfRangeException in GetData or SetData.
        /// </summary>
        private byte[] _data = new byte[512];
        private DMX_WriteWorker _writeWorker;
        private System.Threading.Thread _writeThread;

        public DMX_Adapter()
            : base()
        {
            // The worker gets a reference to this adapter and lasts as long as the adapter, while
            // StartWriting creates a new thread to run it each time.
            _writeWorker = new DMX_WriteWorker(this);
        }

        public FT_DEVICE_INFO_NODE DeviceInfo
        {
            get { return _deviceInfo; }
            set { _deviceInfo = value; }
        }

        /// <summary>
        /// Opens the FTDI device that DeviceInfo describes and configures it for DMX. Any failing
        /// step throws and leaves the adapter uninitialized, so a retry runs the full sequence.
        /// </summary>
        public void Initialize()
        {
            // A second call fails with a Minor_Error instead of reopening the device.
            if (_initialized)
                throw new spectrum_exception("Device is already initialized", ExceptionLevel.Minor_Error);

            CyclePort();
            ResetDevice();

            _ftStatus = OpenByDescription(_deviceInfo.Description);
            if (_ftStatus != FT_STATUS.FT_OK)
                throw new spectrum_exception("Failed to open device (error " + _ftStatus.ToString() + ")", ExceptionLevel.Fatal_Error);

            _ftStatus = SetBaudRate(_baudRate);
            if (_ftStatus != FT_STATUS.FT_OK)
                throw new spectrum_exception("Failed to set Baud rate (error " + _ftStatus.ToString() + ")", ExceptionLevel.Fatal_Error);

            _ftStatus = SetDataCharacteristics(_dataBits, _stopBits, _parity);
            if (_ftStatus != FT_STATUS.FT_OK)
                throw new spectrum_exception("Failed to set data characteristics (error " + _ftStatus.ToString() + ")", ExceptionLevel.Fatal_Error);

            _ftStatus = SetFlowControl(FT_FLOW_CONTROL.FT_FLOW_NONE, 0, 0);
            if (_ftStatus != FT_STATUS.FT_OK)
                throw new spectrum_exception("Failed to set flow control (error " + _ftStatus.ToString() + ")", ExceptionLevel.Fatal_Error);

            _ftStatus = SetRTS(false);
            if (_ftStatus != FT_STATUS.FT_OK)
                throw new spectrum_exception("Failed to set RTS off (error " + _ftStatus.ToString() + ")", ExceptionLevel.Fatal_Error);

            _ftStatus = SetDTR(false);
            if (_ftStatus != FT_STATUS.FT_OK)
                throw new spectrum_exception("Failed to set DTR off (error " + _ftStatus.ToString() + ")", ExceptionLevel.Fatal_Error);

            _ftStatus = SetTimeouts(5000, 5000);
            if (_ftStatus != FT_STATUS.FT_OK)
                throw new spectrum_exception("Failed to set timeouts (error " + _ftStatus.ToString() + ")", ExceptionLevel.Fatal_Error);

            _initialized = true;
        }
        public void Shutdown()
        {
            if (!_initialized)
                return;

            // The output thread is stopped before Close is called.
            StopWriting();


            // If Close fails, the throw skips the reset below, so the adapter still counts as
            // initialized.
            _ftStatus = Close();
            if (_ftStatus != FT_STATUS.FT_OK)
                throw new spectrum_exception("Failed to close the adapter (error " + _ftStatus.ToString() + ")", ExceptionLevel.Fatal_Error);

            _initialized = false;
        }
        /// <summary>
        /// Does nothing when the adapter is uninitialized or the worker already runs; otherwise a
        /// new thread runs the worker's StartWrite.
        /// </summary>
        public void StartWriting()
        {
            if (!_initialized)
                return;
            if (_writeWorker.Running)
                return;

            _writeThread = new System.Threading.Thread(new System.Threading.ThreadStart(_writeWorker.StartWrite));
            _writeThread.Start();

            // Yield to the new thread for a short time. This gets it
            // "warmed-up" quicker.
            System.Threading.Thread.Sleep(1);
        }
        public void StopWriting()
        {
            if (!_writeWorker.Running)
                return;

            _writeWorker.StopWrite();
            _writeThread.Join();
            while (_writeThread.IsAlive)
                System.Threading.Thread.Sleep(100);
            // Dropping the finished thread lets the next StartWriting create a fresh one.
            _writeThread = null;
        }
        public void ManualWrite()
        {
            // Do not write if not initialized
            if (!_initialized)
                throw new spectrum_exception("An attempt to write data with an uninitialized device has occurred.", ExceptionLevel.Minor_Error);


            // Setting the break on and then off starts a DMX frame; the start code byte and all
            // 512 channels follow, 513 bytes in all.
            SetBreak(true);
            SetBreak(false);

            // The DMX standard requires that a zero byte DMX-start bit is sent before
            // any channel data.
            _ftStatus = Write(new byte[] { 0 }, 1, ref _numBytesWritten);
            _ftStatus = Write(_data, 512, ref _numBytesWritten);
        }
        public Components.DMX_Value GetData(Components.DMX_Channel Channel)
        {
            return new Components.DMX_Value(_data[Channel.Value]);
        }
        public void SetData(Components.DMX_Channel Channel, Components.DMX_Value Value)
        {
            // Every call raises DMX_DataChanged, even when the stored byte does not change.
            _data[Channel.Value] = (byte)Value.Value;
            OnDMX_DataChanged();
        }

        public event EventHandler DMX_DataChanged;
        /// <summary>
        /// Raises the event with empty EventArgs; with no subscribers, nothing happens.
        /// </summary>
        public void OnDMX_DataChanged()
        {
            if (DMX_DataChanged != null)
                DMX_DataChanged(this, new EventArgs());
        }
    }
}
