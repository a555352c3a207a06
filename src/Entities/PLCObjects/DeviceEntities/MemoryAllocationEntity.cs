namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities
{
    /// <summary>Automatic: the compiler sizes the objects from their use; Manual (MANUAL) and Forced: TotalObjectNumber / ForcedCount.</summary>
    public enum AllocationModeEnum
    {
        Automatic,
        Manual,
        Forced,
        MANUAL = Manual
    }

    /// <summary>
    /// How many objects of one kind (timers, counters ...) the controller reserves.
    /// </summary>
    public class MemoryAllocationEntity
    {
        private AllocationModeEnum _allocation;
        private int _forcedCount;
        private int _totalObjectNumber;

        public AllocationModeEnum Allocation
        {
            get { return _allocation; }
            set { _allocation = value; IsDirty = true; }
        }

        public int ForcedCount
        {
            get { return _forcedCount; }
            set { _forcedCount = value; IsDirty = true; }
        }

        public int TotalObjectNumber
        {
            get { return _totalObjectNumber; }
            set { _totalObjectNumber = value; IsDirty = true; }
        }

        /// <summary>True when a value changed since the last <see cref="SetDeepClean"/> (the project needs saving).</summary>
        public bool IsDirty { get; private set; }

        /// <summary>Marks the allocation as saved: a change the code generator makes is not a user modification.</summary>
        public void SetDeepClean()
        {
            IsDirty = false;
        }
    }
}
