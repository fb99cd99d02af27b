/*
 * Byte codes for three speed settings; each code halves as the named speed doubles.
 */
namespace ElneRix.Packets
{
    public enum DeviceSpeed : byte
    {
        S4800 = 4,
        S9600 = 2,
        S19200 = 1
    }



}
