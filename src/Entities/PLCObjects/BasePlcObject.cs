namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects
{
    /// <summary>
    /// An object of the controller that the program addresses ("%TM0", "%M3", "%I0.2", "%DRV1" ...).
    /// </summary>
    public abstract class BasePlcObject
    {
        public int Index { get; set; }

        public string Address { get; set; }
    }

    /// <summary>Marks an object whose value is a T (bool: a bit, int: a double word, float: a real).</summary>
    public interface IWritableValue<T>
    {
    }

    /// <summary>Marks a word object whose bits can be extracted ("%MW2:X3").</summary>
    public interface IWordBitExtraction
    {
    }

    public static class PlcObjectNameConstants
    {
        /// <summary>Address prefix of the motion task tables ("%MKF1").</summary>
        public const string MotionTaskTableNameConstant = "%MKF";
    }
}
