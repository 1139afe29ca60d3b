using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Spectrum.Data;
using Spectrum.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Spectrum.Tests
{
    /// <summary>
    /// Starts the program as MainFlow does, with two simulated interfaces whose frames are captured
    /// in a folder, and shows the main window; shuts it down at the end.
    /// </summary>
    public class ProgramFixture : IDisposable
    {
        public readonly string CaptureFolder = Path.Combine(Path.GetTempPath(), "spectrum-tests-" + Guid.NewGuid());

        public ProgramFixture()
        {
            Directory.CreateDirectory(CaptureFolder);
            Environment.SetEnvironmentVariable("FTD2XX_DEVICES", "2");
            Environment.SetEnvironmentVariable("FTD2XX_CAPTURE", CaptureFolder);
            MainFlow.GetMethod("Initialize", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
            StaticItems.Main.Show();
            Application.DoEvents();
        }

        public static Type MainFlow
        {
            get { return typeof(StaticItems).Assembly.GetType("Spectrum.MainFlow"); }
        }

        public DesignPanel Panel
        {
            get { return (DesignPanel)StaticItems.Main.ActiveMdiChild; }
        }

        public ToolStripButton Button(string text)
        {
            return StaticItems.Main.Controls.OfType<ToolStrip>().Single().Items.OfType<ToolStripButton>().Single(b => b.Text == text);
        }

        /// <summary>
        /// Clicks a tool strip button and returns the control of type T that the click added.
        /// </summary>
        public T Add<T>(string button) where T : Control
        {
            List<T> before = Panel.Controls.OfType<T>().ToList();
            Button(button).PerformClick();
            return Panel.Controls.OfType<T>().Single(c => !before.Contains(c));
        }

        /// <summary>
        /// The last frame the simulated interface wrote: start code, then 512 channel values.
        /// </summary>
        public byte[] Frame(int device)
        {
            for (int tries = 0; ; tries++)
            {
                System.Threading.Thread.Sleep(100);
                try
                {
                    byte[] frame = File.ReadAllBytes(Path.Combine(CaptureFolder, "FTDI_" + device + ".dmx"));
                    if (frame.Length == 513 || tries > 20) return frame;
                }
                catch (IOException) { if (tries > 20) throw; }
            }
        }

        public void Dispose()
        {
            MainFlow.GetMethod("Shutdown").Invoke(null, null);
            StaticItems.Main.Close();
        }

        /// <summary>
        /// Raises a protected On... event method of a control, as Windows Forms does for input.
        /// </summary>
        public static void Raise(Control control, string method, EventArgs e)
        {
            typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance, null, new Type[] { e.GetType() }, null).Invoke(control, new object[] { e });
        }

        public static MouseEventArgs Mouse(int x, int y)
        {
            return new MouseEventArgs(MouseButtons.Left, 1, x, y, 0);
        }

        public static object Field(object o, string name)
        {
            return o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        /// <summary>
        /// Answers the next dialog whose title is <paramref name="title"/> from within its modal loop.
        /// </summary>
        public static void Answer(string title, Action<Form> answer)
        {
            Timer timer = new Timer() { Interval = 100 };
            timer.Tick += delegate
            {
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == title && f.Visible);
                if (dialog == null) return;
                timer.Dispose();
                answer(dialog);
            };
            timer.Start();
        }

        public static bool SameImage(Image a, Image b)
        {
            Bitmap x = new Bitmap(a), y = new Bitmap(b);
            if (x.Size != y.Size) return false;
            for (int i = 0; i < x.Width; i++)
                for (int j = 0; j < x.Height; j++)
                    if (x.GetPixel(i, j) != y.GetPixel(i, j)) return false;
            return true;
        }
    }

    [CollectionDefinition("Program")]
    public class ProgramCollection : ICollectionFixture<ProgramFixture>
    {
    }
}
