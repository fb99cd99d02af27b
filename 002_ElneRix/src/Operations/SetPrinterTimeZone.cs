using System;
using ElneRix.Packets;

namespace ElneRix.Operations

{
    public class SetPrinterTimeZone:PrinterOperation
    {
        public SetPrinterTimeZone(byte zone)
        {
            // The year is sent as an offset from 2000 in one byte. DateTime.Now is read once, so
            // all fields come from the same instant.
            DateTime now = DateTime.Now;
            packet = new SetTimeZone((byte)(now.Year - 2000), (byte)now.Month, (byte)now.Day, (byte)now.Hour, (byte)now.Minute, (byte)now.Second,zone);
        }
        
    }
}
