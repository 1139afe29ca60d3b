using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using Spectrum.UI.RuntimeDesigner;
using Spectrum.Adapters.DMX;

namespace Spectrum.UI.RuntimeDesigner
{
	/// <summary>
	/// Dock panel whose controls live in the IDesigner design container. While designing, each
	/// designable control gets a SelectionOverlay placed above it.
	/// </summary>
	public class DesignerForm : DockContent
	{
        //Snap Grid Size
        private int _snapGridSize = 10;

        //Designing?
        private bool _designing = false;

        //Designing?
        public bool Designing
        {
            get { return _designing; }
            set
            {
                // Setting the value it already has changes nothing, so no overlay is added twice.
                if (_designing == value) return;
                _designing = value;
                if (_designing) ActivateDesigner();
                else { DeactivateDesigner(); }
            }
        }

        //SnapGridSize
        public int SnapGridSize
        {
            get { return _snapGridSize; }
            set
            {
                _snapGridSize = value;

                // Overlays exist only while designing. When not designing there is nothing to
                // update, and AddOverlay gives new overlays the current size.
                if (_designing)
                    foreach (Control c in ((IDesigner)this).DesignContainer.Controls)
                        if (c.GetType() == typeof(SelectionOverlay))
                            ((SelectionOverlay)c).SnapGridSize = value;
            }
        }

        //Add a control
        protected void Add_Control(Control c)
        {
            //Add it
            ((IDesigner)this).DesignContainer.Controls.Add(c);
            // The control comes to the front first, so an overlay added afterwards ends up above
            // it.
            c.BringToFront();

            //Add Overlay if designing
            if (Designing) AddOverlay(c);
        }

        //Remove a control
        protected void Remove_Control(Control c)
        {
            ((IDesigner)this).DesignContainer.Controls.Remove(c);
            if (Designing) RemoveOverlay(c);
        }

        //Add an overlay
        private void AddOverlay(Control c)
        {
            // Only IDesignableControl instances get an overlay. Other controls are ignored without
            // error.
            if (!(c is IDesignableControl)) return;

            SelectionOverlay overlay = new SelectionOverlay(c);
            ((IDesigner)this).DesignContainer.Controls.Add(overlay);
            overlay.SnapGridSize = SnapGridSize;
            // Brought to the front so it covers its control and any controls added earlier.
            overlay.BringToFront();
            overlay.Focus();
        }

        //Remove an overlay
        private void RemoveOverlay(Control c)
        {
            if (!(c is IDesignableControl)) return;

            // A copy is enumerated, so removing an overlay skips none of the controls after it.
            foreach (Control o in new System.Collections.ArrayList(((IDesigner)this).DesignContainer.Controls))
            {
                SelectionOverlay overlay = o as SelectionOverlay;
                if (o.GetType() == typeof(SelectionOverlay)) //Is a SelectionOverlay
                    if (overlay.AttachedTo == c) //Attached to the same control
                        ((IDesigner)this).DesignContainer.Controls.Remove(o);
            }
        }

        //Activate all the overlays
        private void ActivateDesigner()
        {
            // Snapshot the controls first, because AddOverlay adds to the same collection during
            // the loop.
            List<Control> newControls = new List<Control>();

            foreach (Control c in ((IDesigner)this).DesignContainer.Controls)
                newControls.Add(c);

            // Suspending layout gives one layout pass for all the overlays instead of one per
            // control.
            this.SuspendLayout();

            foreach (Control c in newControls) //Add a SelectionOverlay
                AddOverlay(c);

            this.ResumeLayout();
        }

        //Deactivate all the overlays
        private void DeactivateDesigner()
        {
            // Overlays are collected first and removed afterwards, so the container's collection
            // does not change while it is being enumerated.
            List<Control> Overlays = new List<Control>();
                //Identify the SelectionOverlays
            foreach (Control c in ((IDesigner)this).DesignContainer.Controls)
                if (c.GetType() == typeof(SelectionOverlay))
                    Overlays.Add(c);

            this.SuspendLayout();

            //Remove the SelectionOverlays
            for (int i = Overlays.Count - 1; i >= 0; i--)
                ((IDesigner)this).DesignContainer.Controls.Remove(Overlays[i]);

            this.ResumeLayout();
        }
	}// End Class		
}// End Namespace
