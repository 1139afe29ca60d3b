/*
 * Drives repeated output for one DMX_Adapter. StartWrite loops on its calling thread, asking the
 * adapter to write and then sleeping 30 ms, until StopWrite or the application-wide Running flag
 * ends it.
 */
using System.Threading;

namespace Spectrum.Adapters.DMX
{
    public class DMX_WriteWorker
    {
        private bool _Running = false;
        public bool Running { get { return _Running; } }
        private const int _frameDelay = 30;
        private DMX_Adapter _parentAdapter;

        public DMX_WriteWorker(DMX_Adapter ParentAdapter)
        {
            _parentAdapter = ParentAdapter;
        }

        // Invoke this method as a ThreadStart delegate to write the output...
        public void StartWrite()
        {
            _Running = true;
            // Both flags are checked once per frame, so a stop takes effect only after the current
            // write and sleep finish.
            while (Data.StaticItems.Running && _Running)
            {
                _parentAdapter.ManualWrite();
                Thread.Sleep(_frameDelay);
            }
        }

        public void StopWrite()
        {
            _Running = false;
        }
    }
}
