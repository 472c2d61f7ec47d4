// Stand-in for Intel's overclocking SDK, which drives a processor through its driver and can't be
// had here. It holds only what GameCenter_OC calls, and stands for one Skylake processor whose core
// is tunable and whose controls are the processor core ratio and the ratios for one to four active
// cores; Tune changes the active value of the control it names.
using System.Collections.Generic;
using Intel.Overclocking.SDK.Tuning;

namespace Intel.Overclocking.SDK
{
    public class IntelOverclockingLibrary
    {
        public ITuningLibrary TuningLib { get; private set; }
        public SystemInfoLibrary SystemInfoLib { get; private set; }
        public MonitoringLibrary MonitoringLib { get; private set; }

        public void Initialize()
        {
            TuningLib = new TuningLibrary();
            SystemInfoLib = new SystemInfoLibrary();
            MonitoringLib = new MonitoringLibrary();
        }
    }

    public class SystemInfoLibrary
    {
        public ProcessorInfo Processor { get; } = new ProcessorInfo();
    }

    public class ProcessorInfo
    {
        public string ProcessorFamily()
        {
            return "Skylake";
        }
    }

    public class MonitoringLibrary
    {
    }
}

namespace Intel.Overclocking.SDK.Tuning
{
    public interface ITuningLibrary
    {
        List<ClientTuningControl> GetAvailableControls();
        void Tune(uint id, decimal value, out bool useValueProvided);
        bool IsProcessorCoreTunable();
    }

    public class ClientTuningControl
    {
        public string Name { get; set; }
        public uint Id { get; set; }
        public decimal ActiveValue { get; set; }
        public decimal DefaultValue { get; set; }
    }

    internal class TuningLibrary : ITuningLibrary
    {
        private List<ClientTuningControl> controls = new List<ClientTuningControl>
        {
            new ClientTuningControl { Name = "Processor Core Ratio", Id = 30, ActiveValue = 36, DefaultValue = 36 },
            new ClientTuningControl { Name = "1 Active Core", Id = 31, ActiveValue = 36, DefaultValue = 36 },
            new ClientTuningControl { Name = "2 Active Cores", Id = 32, ActiveValue = 34, DefaultValue = 34 },
            new ClientTuningControl { Name = "3 Active Cores", Id = 33, ActiveValue = 34, DefaultValue = 34 },
            new ClientTuningControl { Name = "4 Active Cores", Id = 34, ActiveValue = 32, DefaultValue = 32 },
        };

        public List<ClientTuningControl> GetAvailableControls()
        {
            return controls;
        }

        /// <summary>
        /// useValueProvided is false for an id that names no control.
        /// </summary>
        public void Tune(uint id, decimal value, out bool useValueProvided)
        {
            ClientTuningControl control = controls.Find(c => c.Id == id);
            useValueProvided = control != null;
            if (control != null)
            {
                control.ActiveValue = value;
            }
        }

        public bool IsProcessorCoreTunable()
        {
            return true;
        }
    }
}
