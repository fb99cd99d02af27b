using System;
using ElneRix.Packets;

namespace ElneRix.Operations

{
    public class SetPrinterTimeZone:PrinterOperation
    {
        public SetPrinterTimeZone(byte zone)
        {
            // The year is sent as an offset from 2000 in one byte. DateTime.Now is read separately
            // for each field, so a value can roll over between reads.
            packet = new SetTimeZone((byte)(DateTime.Now.Year - 2000), (byte)DateTime.Now.Month, (byte)DateTime.Now.Day, (byte)DateTime.Now.Hour, (byte)DateTime.Now.Minute, (byte)DateTime.Now.Second,zone);
        }
        
    }
}
