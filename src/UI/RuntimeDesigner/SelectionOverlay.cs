/*
 * Draws a see-through frame over one control during runtime design, and lets the user move it,
 * resize it, edit its properties or delete it. The overlay copies the attached control's bounds
 * and follows its Move and Resize events. Each drag first sets the overlay's own location or size,
 * snapped to the grid, and then copies that value to the control. Focus and mouse presses select
 * the overlay, which shows the three resize handles and the move box. The _moving and _resizing
 * flags track a drag; mouse down sets them and mouse up clears them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Spectrum.UI.Controls;
using Spectrum.UI.Dialogs;

namespace Spectrum.UI.RuntimeDesigner
{
    public partial class SelectionOverlay : UserControl
    {
        Control _attachedTo = null;
        bool _resizing = false;
        bool _moving = false;
        /// <summary>
        /// Point of the press on the move box or the overlay, in that surface's client coordinates.
        /// </summary>
        Point _mouseStartPos;
        bool _selected = false;
        int _snapGridSize = 10;
        public bool Selected
        {
            get { return _selected; }
            set
            {
                _selected = value;
                SetDesignableHandles(value);
                // When selected, the control goes to the front and then the overlay, so the
                // overlay stays above the control. When deselected, only the control repaints.
                if (_attachedTo != null)
                    if (_selected)
                    {
                        _attachedTo.BringToFront();
                        this.BringToFront();
                        this.InvalidateEx();
                        Refresh();
                    }
                    else
                        _attachedTo.Refresh();
            }
        }

        public int SnapGridSize
        {
            get { return _snapGridSize; }
            set { _snapGridSize = value; }
        }

        public Control AttachedTo
        {
            get { return _attachedTo; }
            set
            {
                Control previous = _attachedTo;
                _attachedTo = value;
                if (_attachedTo != null)
                {
                    // Copying the size limits lets the overlay's own MinimumSize and MaximumSize
                    // clamp each resize to what the control allows, before the size is copied back
                    // to the control.
                    MaximumSize = _attachedTo.MaximumSize;
                    MinimumSize = _attachedTo.MinimumSize;
                    this.Location = _attachedTo.Location;
                    this.Size = _attachedTo.Size;

                    _attachedTo.Resize += new EventHandler(AttachedTo_MoveResize);
                    _attachedTo.Move += new EventHandler(AttachedTo_MoveResize);
                }
                else
                {
                    // Setting null unhooks the last control and disposes the overlay, so a
                    // detached overlay is not used again.
                    if (previous != null)
                    {
                        previous.Resize -= new EventHandler(AttachedTo_MoveResize);
                        previous.Move -= new EventHandler(AttachedTo_MoveResize);
                    }
                    Visible = false;
                    Dispose();
                }
            }
        }

        public SelectionOverlay(Control AttachedControl)
        {
            InitializeComponent();
            AttachedTo = AttachedControl;
        }

        void AttachedTo_MoveResize(object sender, EventArgs e)
        {
            if (_attachedTo != null)
            {
                this.Location = _attachedTo.Location;
                this.Size = _attachedTo.Size;
            }
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                // 0x20 is the Win32 WS_EX_TRANSPARENT extended style. With the empty
                // OnPaintBackground, it keeps the attached control visible beneath the overlay.
                cp.ExStyle |= 0x20;
                return cp;
            }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            //Do Nothing
        }

        private void InvalidateEx()
        {
            this.Invalidate();
            // The parent region is invalidated with its children included, so the control under
            // the overlay repaints too; the overlay paints no background of its own.
            if (Parent != null)
                Parent.Invalidate(new Rectangle(Location, Size), true);
        }

        int SnapTo(int value)
        {
            // Rounds to the nearest multiple of the grid, with halves going up. With grid 10: 14
            // gives floor(1.9)*10 = 10, 15 gives 20, and -6 gives floor(-0.1)*10 = -10.
            return (int)Math.Floor((value + _snapGridSize / 2) / (double)_snapGridSize) * _snapGridSize;
        }

        private void ControlGotFocus(object sender, EventArgs e)
        {
            Selected = true;
        }

        private void ControlLostFocus(object sender, EventArgs e)
        {
            Selected = false;
        }

        private void MoveBox_MouseDown(object sender, MouseEventArgs e)
        {
            Selected = true;
            _mouseStartPos = new Point(e.X, e.Y);
            _moving = true;
            _attachedTo.BringToFront();
            this.BringToFront();
        }

        private void MoveBox_MouseMove(object sender, MouseEventArgs e)
        {
            if (_moving && _attachedTo != null)
            {
                // The new position is the control's position plus the mouse offset from the grab
                // point. Example: grabbed at (5,5), control at (100,100), mouse now at (17,5)
                // gives X = 112, snapped to 110, and Y stays 100.
                this.Location = new Point(SnapTo(_attachedTo.Location.X + e.X - _mouseStartPos.X), SnapTo(_attachedTo.Location.Y + e.Y - _mouseStartPos.Y));
                _attachedTo.Location = this.Location;
                this.InvalidateEx();
            }
        }

        private void MoveBox_MouseUp(object sender, MouseEventArgs e)
        {
            Selected = true;
            _moving = false;
        }

        private void Handle_MouseDown(object sender, MouseEventArgs e)
        {
            _resizing = true;
        }

        private void HandleBR_MouseMove(object sender, MouseEventArgs e)
        {
            if (_resizing && _attachedTo != null)
            {
                // The cursor in overlay coordinates plus 4, half of the 8-pixel handle, becomes
                // the new bottom-right corner. Example: a cursor at (93,58) gives 97 and 62, which
                // snap to a size of 100 by 60.
                this.Size = new Size(SnapTo(this.PointToClient(Cursor.Position).X + 4), SnapTo(this.PointToClient(Cursor.Position).Y + 4));
                _attachedTo.Size = this.Size;
                this.InvalidateEx();
            }
        }

        private void HandleBC_MouseMove(object sender, MouseEventArgs e)
        {
            if (_resizing && _attachedTo != null)
            {
                // Keeps the control's width and changes only the height. The right-centre handle
                // below does the reverse.
                this.Size = new Size(_attachedTo.Width, SnapTo(this.PointToClient(Cursor.Position).Y + 4));
                _attachedTo.Size = this.Size;
                this.InvalidateEx();
            }
        }

        private void HandleRC_MouseMove(object sender, MouseEventArgs e)
        {
            if (_resizing && _attachedTo != null)
            {
                this.Size = new Size(SnapTo(this.PointToClient(Cursor.Position).X + 4), _attachedTo.Height);
                _attachedTo.Size = this.Size;
                this.InvalidateEx();
            }
        }

        private void Handle_MouseUp(object sender, MouseEventArgs e)
        {
            _resizing = false;
        }

        private void SetDesignableHandles(bool Setting)
        {
            // Mono's anchoring skips hidden children, so the handles are put on the overlay's
            // current edges before they show.
            HandleRC.Location = new Point(ClientSize.Width - HandleRC.Width, (ClientSize.Height - HandleRC.Height) / 2);
            HandleBC.Location = new Point((ClientSize.Width - HandleBC.Width) / 2, ClientSize.Height - HandleBC.Height);
            HandleBR.Location = new Point(ClientSize.Width - HandleBR.Width, ClientSize.Height - HandleBR.Height);
            HandleRC.Visible = Setting;
            HandleBC.Visible = Setting;
            HandleBR.Visible = Setting;
            MoveBox.Visible = Setting;
        }

        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DeleteControl();
        }

        private void EditToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // ShowDialog blocks until the property box closes, and the using block then disposes
            // it. The box edits the attached control, not the overlay.
            using (PropertyBox box = new PropertyBox() { PropertyGrid = { SelectedObject = AttachedTo } }) box.ShowDialog();
        }

        private void SelectionOverlay_KeyDown(object sender, KeyEventArgs e)
        {
            // Backspace deletes the control as well as Delete.
            if (e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back)
            {
                DeleteControl();
            }
        }

        /// <summary>
        /// Nothing changes unless the user confirms with OK. The control is removed from its parent
        /// and disposed first, then the overlay removes and disposes itself, so no overlay is left
        /// over a disposed control.
        /// </summary>
        private void DeleteControl()
        {
            if (MessageBox.Show("Are you sure you wish to delete this control?", "Warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
            {
                _attachedTo.Parent.Controls.Remove(_attachedTo);
                _attachedTo.Dispose();
                Parent.Controls.Remove(this);
                Dispose();
            }
        }
    }
}
