/*
 * Holds process-wide static state: a running flag, the DMX adapter manager and the main form. Both
 * objects are created when the class is first used, so that first access builds the Main form.
 */
using System.Windows.Forms;
using Spectrum.Adapters.XML;
using Spectrum.Adapters.DMX;
using Spectrum.UI.Dialogs;

using FTD2XX_NET;


namespace Spectrum.Data
{
    /// <summary>
    /// Summary description for StaticItems.
    /// </summary>
    public static class StaticItems
    {
        private static bool _running = false;
        private static Spectrum.Adapters.DMX.DMX_AdapterManager _DMX_AdapterManager = new Spectrum.Adapters.DMX.DMX_AdapterManager();
        private static Spectrum.UI.Main _main = new Spectrum.UI.Main();




        public static bool Running
        {
            get { return _running; }
            set { _running = value; }
        }

        public static DMX_AdapterManager DMX_AdapterManager
        {
            get { return _DMX_AdapterManager; }
            set { _DMX_AdapterManager = value; }
        }

        public static Spectrum.UI.Main Main
        {
            get { return _main; }
            set { _main = value; }
        }

        // Special functions
        public static Form GetRootForm(Control Child)
        {
            bool rootfound = false;
            Control control = Child;
            // The walk starts at Child.Parent, so Child itself is never returned even if it is a
            // Form; it returns the nearest Form ancestor or null, and a null Child throws
            // NullReferenceException.
            while (control.Parent != null && rootfound == false)
            {
                if (control.Parent is Form)
                {
                    rootfound = true;
                    return (Form)control.Parent;
                }
                control = control.Parent;
            }
            return null;
        }
    }
}
