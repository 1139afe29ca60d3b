/*
 * Runs a MacroEventSchedule on the calling thread. Start executes its events one at a time,
 * choosing the next index by stepping forward or by picking at random according to FlowMode. It
 * continues until Stop clears the flag or the application-wide Running flag goes false. A Once
 * schedule is marked inactive after its last event.
 */
using System;
using System.Threading;

namespace Spectrum.Adapters.MacroEngine
{
    public class MacroWorker
    {
        private bool _Running = false;
        public bool Running { get { return _Running; } }
        private MacroEventSchedule _eventSchedule;

        private Random RandomNumGenerator = new Random();

        public MacroWorker(MacroEventSchedule EventSchedule)
        {
            _eventSchedule = EventSchedule;
        }

        // Invoke this method as a ThreadStart delegate to process the stored data...
        public void Start()
        {
            int index = 0;
            //Look for actions availible - if not, exit
            if (_eventSchedule.EventSchedule == null) return;
            if (_eventSchedule.EventSchedule.Count == 0) return;
            _Running = true;
            while (Data.StaticItems.Running && _Running)
            {
                if (_eventSchedule != null)
                    _eventSchedule.EventSchedule[index].Execute();
                else
                {
                    _Running = false;
                    return;
                }
                // In Random mode the index stays within 0 to Count−1, so the end-of-list check
                // below does not fire for it.
                if (_eventSchedule.FlowMode == FlowType.Random)
                    index = RandomNumGenerator.Next(0, _eventSchedule.EventSchedule.Count);
                else                    
                    index++;

                

                // With 3 events, running index 2 steps the index to 3, which is past the end;
                // Repeat then resets it to 0.
                if (index > _eventSchedule.EventSchedule.Count - 1)
                {
                    switch (_eventSchedule.FlowMode)
                    {
                        case FlowType.Once:
                            _eventSchedule.Active = false;
                            break;
                        case FlowType.Repeat:
                            index = 0;
                            break;
                    }
                }
                // Sleeping 1 ms between events yields the CPU even when the events themselves take
                // no time.
                Thread.Sleep(1);
            }
        }

        public void Stop()
        {
            _Running = false;
        }
    }
}
