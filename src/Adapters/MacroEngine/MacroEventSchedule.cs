using System.Threading;
using Spectrum.Adapters.DMX;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;

namespace Spectrum.Adapters.MacroEngine
{
    /// <summary>
    /// Schedule of MacroEvents run on its own thread by a MacroWorker. The adapter set here is
    /// handed to every event that implements IDMX_Adaptable.
    /// </summary>
    public class MacroEventSchedule : IDMX_Adaptable
    {
        private List<MacroEvent> _eventSchedule = new List<MacroEvent>();
        //this is the schedule

        private FlowType _flowMode = FlowType.Once;
        //this is the flow mode

        private MacroWorker _worker;
        private Thread _thread;
        private bool _active;
        private DMX_Adapter _adapter;
        
        //This is the schedule
        [Editor(typeof(MacroCollectionEditor), typeof(UITypeEditor))]
        public List<MacroEvent> EventSchedule
        {
            get { return _eventSchedule; }
            set { _eventSchedule = value; }
        }

        //This is the flow mode
        public FlowType FlowMode
        {
            get { return _flowMode; }
            set { _flowMode = value; }
        }

        //Activate the schedule
        public bool Active
        {
            get { return _active; }
            set
            {
                _active = value;
                // ActivityChanged fires before the thread is started or stopped.
                OnActivityChanged();
                // The worker must exist before UpdateAdapter runs, because UpdateAdapter returns
                // at once while _worker is null.
                if (value)
                {
                    //Start
                    _worker = new MacroWorker(this);

                    //Copy adapter to events
                    UpdateAdapter();

                    _thread = new Thread(new ThreadStart(_worker.Start));

                    _thread.Start();
                    // Yields the calling thread for 1 ms right after starting the worker thread.
                    Thread.Sleep(1);
                }
                // A schedule that is not running has no thread to stop.
                else if (_thread != null)
                {
                    //Stop
                    _worker.Stop();
                    // A Once run is stopped by its own thread, which cannot abort or join itself:
                    // it ends after this returns.
                    if (_thread != Thread.CurrentThread)
                    {
                        _thread.Abort();
                        _thread.Join();
                        while (_thread.IsAlive) Thread.Sleep(100);
                    }
                    _thread = null;
                    _worker = null;
                }
            }
        }

        //Copy adapter to events
        public void UpdateAdapter()
        {
            //Update events if necessary
            if (_worker == null) return;
            // Events that do not implement IDMX_Adaptable are skipped.
            foreach (MacroEvent me in _eventSchedule)
                if (me is IDMX_Adaptable)
                    ((IDMX_Adaptable)me).Adapter = _adapter;
        }

        //Event: ActivityChanged
        public event System.EventHandler ActivityChanged;

        //Raise Event: OnActivityChanged
        public void OnActivityChanged()
        {
            if (ActivityChanged != null) ActivityChanged(this, new System.EventArgs());
        }

        //DMX Adapter
        public DMX_Adapter Adapter
        {
            get { return _adapter; }
            set
            {
                _adapter = value;
                // Reaches the events only while a run is active. Otherwise they receive it when
                // Active is set true.
                UpdateAdapter();
            }
        }

        public void DMX_DataChanged(object o, System.EventArgs e)
        {

        }
    }
}
