/*
 * Runs a two-axis pad that shows a position as a red crosshair and box and feeds it to two DMX
 * channels. The position can come from a DirectInput game controller chosen in the combo box and
 * polled every 50 ms by RefreshTimer, from mouse dragging on the display, or from the adapter's
 * change event. Writing AxisX or AxisY redraws the pad and sends the value to the adapter. Adapter
 * changes are stored without being sent back, and they switch the device to Disabled. The control
 * also hides many inherited properties from the designer and saves and restores its layout,
 * channels and label as XML.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using Spectrum.UI.RuntimeDesigner;
using Spectrum.Adapters.DMX;
using Spectrum.Adapters.XML;
using Spectrum.Adapters.DMX.Components;

using System.Collections;
using System.Reflection;
using System.Xml;
using Microsoft.DirectX.DirectInput;

#endregion

namespace Spectrum.UI.Controls
{
	public class DMX_Joystick : UserControl, IDesignableControl, ICustomTypeDescriptor, Adapters.DMX.IDMX_Adaptable, IXMLpersistable
	{
		/// <summary>
		/// Full-scale reading that UpdateStatus treats as the top of each DirectInput axis when
		/// scaling it down to the DMX range.
		/// </summary>
		private const int _joystickMax = 65535;

		#region Private Members

		private System.ComponentModel.IContainer components = null;

		private PictureBox JoystickDisplay;
		private ComboBox DeviceSelector;
		private Timer RefreshTimer;
		private JoystickState _state = new JoystickState();
		private Device _joystickDevice;

		/// <summary>
		/// True between mouse down and mouse up on the display; while it is set, mouse moves drive
		/// both axes and DMX_DataChanged ignores adapter updates.
		/// </summary>
		private bool _mouseDown = false;
		private DMX_Value _axisX = new DMX_Value();
		private DMX_Value _axisY = new DMX_Value();
        private DMX_Channel _channelX = new DMX_Channel();
        private DMX_Channel _channelY = new DMX_Channel();
        private DMX_Adapter _adapter;
        private Label JoystickLabel;

		#endregion

		#region Initialization & Serialization Methods

		public DMX_Joystick()
		{
			InitializeComponent();
			
			// Must follow InitializeComponent because it writes to DeviceSelector; it leaves the
			// selector on Disabled with the current device list.
			ResetJoystick();
		}

		/// <summary>
		/// Dispose does not release the device, so the finalizer unacquires it if one was ever
		/// created.
		/// </summary>
		~DMX_Joystick()
		{
			ReleaseJoystick();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			// Unhooked from the adapter, which would otherwise keep drawing on the disposed pad.
			if (disposing) Adapter = null;
			base.Dispose(disposing);
		}


		#region Designer Generated Code

		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.JoystickDisplay = new System.Windows.Forms.PictureBox();
			this.DeviceSelector = new System.Windows.Forms.ComboBox();
			this.RefreshTimer = new System.Windows.Forms.Timer(this.components);
			this.JoystickLabel = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.JoystickDisplay)).BeginInit();
			this.SuspendLayout();
			// 
			// JoystickDisplay
			// 
			this.JoystickDisplay.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.JoystickDisplay.BackColor = System.Drawing.SystemColors.ControlDark;
			this.JoystickDisplay.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.JoystickDisplay.Location = new System.Drawing.Point(0, 0);
			this.JoystickDisplay.Margin = new System.Windows.Forms.Padding(0);
			this.JoystickDisplay.Name = "JoystickDisplay";
			this.JoystickDisplay.Size = new System.Drawing.Size(121, 83);
			this.JoystickDisplay.TabIndex = 2;
			this.JoystickDisplay.TabStop = false;
			this.JoystickDisplay.MouseMove += new System.Windows.Forms.MouseEventHandler(this.JoystickDisplay_MouseMove);
			this.JoystickDisplay.MouseDown += new System.Windows.Forms.MouseEventHandler(this.JoystickDisplay_MouseDown);
			this.JoystickDisplay.MouseUp += new System.Windows.Forms.MouseEventHandler(this.JoystickDisplay_MouseUp);
			// 
			// DeviceSelector
			// 
			this.DeviceSelector.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.DeviceSelector.FormattingEnabled = true;
			this.DeviceSelector.Location = new System.Drawing.Point(3, 106);
			this.DeviceSelector.Name = "DeviceSelector";
			this.DeviceSelector.Size = new System.Drawing.Size(114, 21);
			this.DeviceSelector.TabIndex = 3;
			this.DeviceSelector.Text = "Select a device";
			this.DeviceSelector.SelectedIndexChanged += new System.EventHandler(this.DeviceSelector_SelectedIndexChanged);
			this.DeviceSelector.MouseEnter += new System.EventHandler(this.DeviceSelector_MouseEnter);
			// 
			// RefreshTimer
			// 
			this.RefreshTimer.Interval = 50;
			this.RefreshTimer.Tick += new System.EventHandler(this.RefreshTimer_Tick);
			// 
			// JoystickLabel
			// 
			this.JoystickLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.JoystickLabel.Location = new System.Drawing.Point(3, 90);
			this.JoystickLabel.Name = "JoystickLabel";
			this.JoystickLabel.Size = new System.Drawing.Size(114, 13);
			this.JoystickLabel.TabIndex = 4;
			this.JoystickLabel.Text = "My Joystick";
			this.JoystickLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.JoystickLabel.UseCompatibleTextRendering = true;
			// 
			// DMX_Joystick
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Controls.Add(this.JoystickLabel);
			this.Controls.Add(this.DeviceSelector);
			this.Controls.Add(this.JoystickDisplay);
			this.MinimumSize = new System.Drawing.Size(120, 130);
			this.Name = "DMX_Joystick";
			this.Size = new System.Drawing.Size(120, 130);
			((System.ComponentModel.ISupportInitialize)(this.JoystickDisplay)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion


		#endregion

		#region Public Properties

        public int AxisX
		{
			get
			{
				return _axisX.Value;
			}
			set
			{
                _axisX.Value = value;
				DrawDisplay();
                // The value is drawn first and then written to the adapter on ChannelX; with no
                // adapter, only the display changes.
                if (Adapter != null) _adapter.SetData(_channelX,_axisX);
			}
		}
        public int AxisY
        {
            get
            {
                return _axisY.Value;
            }
            set
            {
                _axisY.Value = value;
                DrawDisplay();
                if (Adapter != null) _adapter.SetData(_channelY, _axisY);
            }
        }
        /// <summary>
        /// Only records the channel number; nothing is read from or sent to the adapter until the
        /// next axis write or data change.
        /// </summary>
        public int ChannelX
        {
            get
            {
                return _channelX.Value;
            }
            set
            {
                _channelX.Value = value;
            }
        }

        public int ChannelY
        {
            get
            {
                return _channelY.Value;
            }
            set
            {
                _channelY.Value = value;
            }
        }

        public string Label
        {
            get
            {
                return JoystickLabel.Text;
            }
            set
            {
                JoystickLabel.Text = value;
            }
        }
		#endregion

		#region Public Methods

		/// <summary>
		/// Entry zero is always Disabled, followed by the instance name of each attached game
		/// controller; a Device is built for each entry only to read its name.
		/// </summary>
		public List<string> GetJoysticks()
		{
			List<string> joystickList = new List<string>();
			joystickList.Add("Disabled");

			DeviceList dl = Manager.GetDevices(DeviceClass.GameControl,
				EnumDevicesFlags.AttachedOnly);
			if (dl.Count == 0)
				return joystickList;
			
			foreach(DeviceInstance di in dl)
			{
				//Device was detected, create it. The acquired device in _joystickDevice stays as it is.
				Device device = new Device(di.InstanceGuid);
				joystickList.Add(device.DeviceInformation.InstanceName);
			}

			return joystickList;
		}


		/// <summary>
		/// Disabled, or a name with no attached match, returns before acquiring anything and leaves
		/// _joystickDevice as it was; when names repeat, the first match wins.
		/// </summary>
		public void AcquireJoystick(string name)
		{
			DeviceList dl = Manager.GetDevices(DeviceClass.GameControl, EnumDevicesFlags.AttachedOnly);

			bool pass=false;
			if (name == "Disabled") return;

			foreach(DeviceInstance di in dl)
			{
				if (di.InstanceName == name)
				{
					pass = true;
					_joystickDevice = new Device(di.InstanceGuid);
					break;
				}
			}
			if (!pass) return;			

			_joystickDevice.SetDataFormat(DeviceDataFormat.Joystick);
			
			_joystickDevice.Acquire();
			
			UpdateStatus();
		}
		public void ReleaseJoystick()
		{
			if (_joystickDevice == null)
				return;

			_joystickDevice.Unacquire();
		}

		/// <summary>
		/// The selector text is set to Disabled so the UpdateStatus guard stops polling, and then
		/// the list is rebuilt from the attached devices.
		/// </summary>
		private void ResetJoystick()
		{
			DeviceSelector.Text = "Disabled";
			ReleaseJoystick();
			DeviceSelector.Items.Clear();
			DeviceSelector.Items.AddRange(GetJoysticks().ToArray());
		}

		public void UpdateStatus()
		{
			if (_joystickDevice == null || DeviceSelector.Text == "Disabled") return;
			try
			{
				// update joystick
				_joystickDevice.Poll();

				// Read joystick axis positions and convert it from 65535-0 range to 255-0
				// also record the value in DMX value for DMX adaptation.
				_state = _joystickDevice.CurrentJoystickState;
                // Goes through the AxisX property, so each poll redraws and sends to the adapter;
                // with a range maximum of 255 and a reading of 32767, 255/65535*32767 is about
                // 127.5, which truncates to 127.
                AxisX = ConvertDepth(_axisX.Range.Maximum, _joystickMax, _state.X);
                AxisY = ConvertDepth(_axisY.Range.Maximum, _joystickMax, _state.Y);
			}
			catch (Exception)
			{
				// Any failure while polling or reading drops back to Disabled, after which later
				// timer ticks return at the guard.
				ResetJoystick();
			}
		}


		public int ConvertDepth(int smallerMax, int largerMax, int value)
		{
			// Divides in decimal before multiplying so the fraction survives, then truncates
			// toward zero, so 121/255*255 gives 121; a largerMax of zero throws
			// DivideByZeroException.
			return (int)((decimal)smallerMax/largerMax*value);
		}

		/// <summary>
		/// Redraws the joystick velocity display.
		/// </summary>
		public void DrawDisplay()
		{
			// Drawing goes straight onto the PictureBox surface and is not kept, so anything that
			// repaints the box erases it until the next update.
			Graphics graphics = JoystickDisplay.CreateGraphics();
			Pen pen = new Pen(Color.Red);

			// convert velocity axes values to display positions.
			int displayX = ConvertDepth(JoystickDisplay.Width, _axisX.Range.Maximum, AxisX);
			// Maps axis values to pixels; 127 out of a 255 maximum on a 121-pixel width gives 60.
			int displayY = ConvertDepth(JoystickDisplay.Height, _axisY.Range.Maximum, AxisY);

			// 5% of width & height
			int boxRadiusX = (int)(JoystickDisplay.Width*0.05);
			// With the default 121 by 83 display, this gives radii of 6 and 4, so the box around
			// the crosshair is 12 by 8 pixels.
			int boxRadiusY = (int)(JoystickDisplay.Height*0.05);

			// erase old lines
			graphics.Clear(JoystickDisplay.BackColor);
			
			// draw updated lines.
			graphics.DrawLine(pen, displayX, 0, displayX, JoystickDisplay.Height);
			graphics.DrawLine(pen, 0, displayY, JoystickDisplay.Width, displayY);
			graphics.DrawRectangle(pen, new Rectangle(displayX-boxRadiusX, displayY-boxRadiusY,
				boxRadiusX*2, boxRadiusY*2));
		
			// dispose resources
			pen.Dispose();
			graphics.Dispose();
		}
		#endregion

		#region Event Handlers
		private void DeviceSelector_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The current device is unacquired first so that switching devices never leaves the
			// old one held; empty or Disabled stops the timer, and any other name is acquired and
			// polled.
			ReleaseJoystick();
			//if previous selection was "Disabled" and now it isn't, then
			//configure joystick; else turn it off if it is "Disabled".
			if (DeviceSelector.Text == "" || DeviceSelector.Text == "Disabled") 
                RefreshTimer.Enabled = false;			
			else 
            { 
                AcquireJoystick(DeviceSelector.Text);
                RefreshTimer.Enabled = true;                
            }
		}
		/// <summary>
		/// Rebuilding the list each time the pointer enters lets devices attached after start-up
		/// appear.
		/// </summary>
		private void DeviceSelector_MouseEnter(object sender, EventArgs e)
		{
			DeviceSelector.Items.Clear();
			DeviceSelector.Items.AddRange(GetJoysticks().ToArray());
		}

		private void RefreshTimer_Tick(object sender, EventArgs e)
		{
			UpdateStatus();
		}

		private void JoystickDisplay_MouseDown(object sender, MouseEventArgs e)
		{
			_mouseDown = true;
		}

		private void JoystickDisplay_MouseMove(object sender, MouseEventArgs e)
		{
			if (!_mouseDown)
				return;

			// Convert plot point to absolute DMX value.
			AxisX = ConvertDepth(_axisX.Range.Maximum, JoystickDisplay.Width, e.X);
			// Converts pixels back to DMX values as the inverse of DrawDisplay, so x 60 on a
			// 121-pixel width with maximum 255 gives 126; coordinates are used as they arrive,
			// with no clamping here.
			AxisY = ConvertDepth(_axisY.Range.Maximum, JoystickDisplay.Height, e.Y);
		}

		private void JoystickDisplay_MouseUp(object sender, MouseEventArgs e)
		{
			_mouseDown = false;
		}

		//filter out all the properties that we don't need to show
		PropertyDescriptorCollection FilterProperties(PropertyDescriptorCollection pdc)
		{
			// Names hidden from the designer's property list, Adapter among them; matching below
			// uses the exact name.
			string[] removeList=new string[]{"AccessibleDescription",
				"AccessibleName",
				"AccessibleRole",
				"Adapter",
				"BackColor",
				"BackgroundImage",
				"BackgroundImageLayout",
				"BorderStyle",
                "Cursor",
                "Font",
				"ForeColor",
				"RightToLeft",
				"UseWaitCursor",
				"AllowDrop",
				"AutoValidate",
				"ContextMenuStrip",
				"Enabled",
                "ImeMode",
                "TabIndex",
                "TabStop",
                "Visible",
                "DataBindings",
                "Tag",
                "CausesValidation",
                "AutoScroll",
                "AutoScrollMargin",
                "AutoScrollMinSize",
                "AutoSize",
                "AutoSizeMode",
                "Margin",
                "Padding",
                "MinimumSize",
                "MaximumSize",
                "Anchor",
                "Dock"};

			ArrayList props=new ArrayList();
			PropertyDescriptorCollection filteredPdc=new PropertyDescriptorCollection(new PropertyDescriptor[0]);

			foreach(string s in removeList)props.Add(s);

			// Kept descriptors stay in their original order in a new collection, and pdc itself is
			// not changed.
			foreach(PropertyDescriptor pd in pdc)
				if(!props.Contains(pd.Name)) filteredPdc.Add(pd);
			
			return filteredPdc;
		}
		#endregion

		#region ICustomTypeDescriptor explicit interface definitions
		//Most of the member of this interface just delegate to TypeDescriptor's methods
		//For more information on these methods, look up ICustomTypeDescriptor in MSDN.
		AttributeCollection ICustomTypeDescriptor.GetAttributes()
		{
			return TypeDescriptor.GetAttributes(this,true);
		}

		string ICustomTypeDescriptor.GetClassName()
		{
			return TypeDescriptor.GetClassName(this,true);
		}

		string ICustomTypeDescriptor.GetComponentName()
		{
			return TypeDescriptor.GetComponentName(this,true);
		}

		TypeConverter ICustomTypeDescriptor.GetConverter()
		{
			return TypeDescriptor.GetConverter(this,true);
		}

		EventDescriptor ICustomTypeDescriptor.GetDefaultEvent()
		{
			return TypeDescriptor.GetDefaultEvent(this,true);
		}

		PropertyDescriptor ICustomTypeDescriptor.GetDefaultProperty()
		{
			return TypeDescriptor.GetDefaultProperty(this,true);
		}

		object ICustomTypeDescriptor.GetEditor(Type editorBaseType)
		{
			return TypeDescriptor.GetEditor(this,editorBaseType,true);
		}

		EventDescriptorCollection ICustomTypeDescriptor.GetEvents(Attribute[] attributes)
		{
			return TypeDescriptor.GetEvents(this,attributes,true);
		}

		EventDescriptorCollection ICustomTypeDescriptor.GetEvents()
		{
			return TypeDescriptor.GetEvents(this,true);
		}

		PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties(Attribute[] attributes)
		{
			//We need to filter the property here, that's the purpose of the 
			//ICustomTypeDescriptor interface
			return FilterProperties(TypeDescriptor.GetProperties(this,attributes,true));
		}

		/// <summary>
		/// Unlike the overload above, this one returns the full unfiltered set.
		/// </summary>
		PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties()
		{
			return TypeDescriptor.GetProperties(this,true);
		}

		object ICustomTypeDescriptor.GetPropertyOwner(PropertyDescriptor pd)
		{
			return this;
		}
		#endregion // ICustomTypeDescriptor explicit interface definitions


        #region IDMX_Adaptable Interface

        public DMX_Adapter Adapter
        {
            get
            {
                return _adapter;
            }
            set
            {
                // Removing with a new delegate works because delegates compare equal by target and
                // method; a new adapter is read once before subscribing so the pad shows its
                // current channel values, and null just detaches.
                if (_adapter != null)
                    _adapter.DMX_DataChanged -= new EventHandler(DMX_DataChanged);
                _adapter = value;
                if (_adapter != null)
                {
                    DMX_DataChanged(this, new EventArgs());
                    _adapter.DMX_DataChanged += new EventHandler(DMX_DataChanged);
                }
            }
        }
        public void DMX_DataChanged(object o, EventArgs e)
        {
            // Ignored while dragging so that only the mouse sets the position.
            if (_mouseDown)
                return;
            DMX_Value axisX = _adapter.GetData(_channelX);
            DMX_Value axisY = _adapter.GetData(_channelY);
            // If either channel differs from the pad, the selected joystick is switched to
            // Disabled, so an outside DMX change takes over from the device.
            if ((axisX.Value != _axisX.Value) || (axisY.Value != _axisY.Value))
                ResetJoystick();
            // The fields are written directly rather than through AxisX and AxisY, so the new
            // values are drawn but not sent back to the adapter.
            _axisX.Value = axisX.Value;
            _axisY.Value = axisY.Value;
            DrawDisplay();
        }

        #endregion

        #region IXMLpersistable Members

        /// <summary>
        /// Writes an element named by the full type name, with Left, Top, Width and Height as
        /// attributes and the channels and label as child elements; axis values and the chosen
        /// device are not stored.
        /// </summary>
        public void XML_Persist(System.Xml.XmlDocument doc, System.Xml.XmlNode parent)
        {
            XmlNode node = parent.AppendChild(doc.CreateElement(GetType().FullName));
            node.Attributes.Append(XML_Persister.SetAttribute(doc, "X", Left));
            node.Attributes.Append(XML_Persister.SetAttribute(doc, "Y", Top));
            node.Attributes.Append(XML_Persister.SetAttribute(doc, "Width", Width));
            node.Attributes.Append(XML_Persister.SetAttribute(doc, "Height", Height));
            node.AppendChild(XML_Persister.SetElement(doc, "ChannelX", ChannelX));
            node.AppendChild(XML_Persister.SetElement(doc, "ChannelY", ChannelY));
            node.AppendChild(XML_Persister.SetElement(doc, "Label", Label));
        }

        /// <summary>
        /// Restores what XML_Persist wrote.
        /// </summary>
        public DMX_Joystick(XmlDocument doc, XmlElement node)
            : this()
        {
            // Run a second time on the same instance, InitializeComponent does not scale the
            // children under Mono; setting the designer's dimensions again scales them.
            AutoScaleDimensions = new SizeF(6F, 13F);
            // A missing ChannelX, ChannelY or Label element is null and throws on InnerText, and
            // int.Parse throws on non-numeric text, so a malformed node fails construction; no
            // adapter is attached here.
            Location = new Point(int.Parse(XML_Persister.getAttribute(node, "X")), int.Parse(XML_Persister.getAttribute(node, "Y")));
            Size = new Size(int.Parse(XML_Persister.getAttribute(node, "Width")), int.Parse(XML_Persister.getAttribute(node, "Height")));
            ChannelX = int.Parse(node["ChannelX"].InnerText);
            ChannelY = int.Parse(node["ChannelY"].InnerText);
            Label = node["Label"].InnerText;
        }

        #endregion

    }
}
