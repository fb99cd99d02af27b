/*
 * Device kind values counting up from None = 0, and the string status callback delegate.
 */
namespace ElneRix
{
        public enum DeviceType
        {
            None = 0, 
            HandHeld,
            ElneRix,
            Express,
            LcmRecorders,
            Recorder,
            Sapphire
        }

        public delegate void PrintStatusDelegate(string str);
}
