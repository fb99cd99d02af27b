/*
 * Reply to SetHHCurRecorder: its first data byte is the record the device selected, and an empty
 * reply throws.
 */
using System;

namespace ElneRix.Packets
{
    public class RHHCurrentRecorder : Packet
    {
        public byte currentRecorder
        {
            get
            {
                if (data.Count != 0)
                {
                    return (byte)this.data[0];
                }
                else
                    throw new Exception("Cannot get recorder type, because received 0 byte");
            }
        }
    }
}
