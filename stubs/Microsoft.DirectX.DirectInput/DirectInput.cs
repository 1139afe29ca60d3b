// STAND-IN for Managed DirectX's DirectInput (Microsoft.DirectX.DirectInput.dll), the Windows
// game-controller input. It is not Microsoft's code: it holds only what DMX_Joystick calls,
// written from that caller. No controller is attached unless the environment variable
// DIRECTINPUT_JOYSTICK names a file; then one controller is listed, and each Poll reads its two
// axes, "X Y" (0..65535), from that file. A missing or unreadable file throws, as an unplugged
// controller does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Microsoft.DirectX.DirectInput
{
    public enum DeviceClass
    {
        GameControl
    }

    public enum EnumDevicesFlags
    {
        AttachedOnly
    }

    public enum DeviceDataFormat
    {
        Joystick
    }

    public struct DeviceInstance
    {
        public Guid InstanceGuid { get; internal set; }
        public string InstanceName { get; internal set; }
        internal string AxesFile { get; set; }
    }

    public struct JoystickState
    {
        public int X { get; internal set; }
        public int Y { get; internal set; }
    }

    public class DeviceList : IEnumerable
    {
        private List<DeviceInstance> _devices = new List<DeviceInstance>();

        internal DeviceList(List<DeviceInstance> devices)
        {
            _devices = devices;
        }

        public int Count
        {
            get { return _devices.Count; }
        }

        public IEnumerator GetEnumerator()
        {
            return _devices.GetEnumerator();
        }
    }

    public static class Manager
    {
        public static DeviceList GetDevices(DeviceClass deviceClass, EnumDevicesFlags flags)
        {
            List<DeviceInstance> devices = new List<DeviceInstance>();
            string file = Environment.GetEnvironmentVariable("DIRECTINPUT_JOYSTICK");
            if (!string.IsNullOrEmpty(file))
            {
                string path = Path.GetFullPath(file);
                DeviceInstance device = new DeviceInstance();
                // The same file always gives the same controller.
                using (MD5 md5 = MD5.Create())
                    device.InstanceGuid = new Guid(md5.ComputeHash(Encoding.UTF8.GetBytes(path)));
                device.InstanceName = "Game Controller (" + Path.GetFileName(path) + ")";
                device.AxesFile = path;
                devices.Add(device);
            }
            return new DeviceList(devices);
        }
    }

    public class Device
    {
        private DeviceInstance _information;
        private bool _acquired = false;
        private JoystickState _state = new JoystickState();

        public Device(Guid instanceGuid)
        {
            foreach (DeviceInstance device in Manager.GetDevices(DeviceClass.GameControl, EnumDevicesFlags.AttachedOnly))
                if (device.InstanceGuid == instanceGuid)
                {
                    _information = device;
                    return;
                }
            throw new ArgumentException("No attached device has the instance " + instanceGuid + ".");
        }

        public DeviceInstance DeviceInformation
        {
            get { return _information; }
        }

        public JoystickState CurrentJoystickState
        {
            get { return _state; }
        }

        /// <summary>
        /// This stub leaves the body empty and ignores the format, so Poll always fills X and Y.
        /// DirectInput, by contrast, uses this call to set the layout in which the device reports
        /// its state.
        /// </summary>
        public void SetDataFormat(DeviceDataFormat format)
        {
        }

        public void Acquire()
        {
            _acquired = true;
        }

        public void Unacquire()
        {
            _acquired = false;
        }

        public void Poll()
        {
            if (!_acquired)
                throw new InvalidOperationException("The device is not acquired.");
            string[] axes = File.ReadAllText(_information.AxesFile).Split(new char[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            _state = new JoystickState();
            _state.X = int.Parse(axes[0]);
            _state.Y = int.Parse(axes[1]);
        }
    }
}
