using System;
using System.Windows.Forms;
using Spectrum.Data;

namespace Spectrum
{
    static class MainFlow
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Workers are started here, before the message loop, so output is running when the
            // window appears.
            Initialize();
            // Blocks until the main form closes; Shutdown runs only after that.
            Application.Run(StaticItems.Main);
            Shutdown();
        }

        private static void Initialize()
        {
            // Startup Code
            // Visual styles come first: touching StaticItems creates the main window.
            Application.EnableVisualStyles();
            // Must be set before the workers start, since their loops check it and would exit
            // immediately otherwise.
            StaticItems.Running = true;
            // Well this makes things alot easier...
            Control.CheckForIllegalCrossThreadCalls = false;
            // For each output, start thread to process the input...
            StaticItems.DMX_AdapterManager.Initialize();
            // Make the write happen
            StaticItems.DMX_AdapterManager.StartWriting();
        }

        /// <summary>
        /// Clearing Running lets every worker loop end after its current pass.
        /// </summary>
        public static void Shutdown()
        {
            // System shutdown
            StaticItems.Running = false;
            // Stop writing
            StaticItems.DMX_AdapterManager.Shutdown();
            // Exit application
            Application.Exit();
        }
    }
}
