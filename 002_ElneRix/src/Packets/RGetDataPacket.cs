using System;
using System.Collections;
using log4net;

namespace ElneRix.Packets
{
    public class RGetDataPacket : Packet
    {
        private static readonly ILog _logger = LogManager.GetLogger(typeof(RGetDataPacket));

        /// <summary>
        /// A missing byte is logged and reported as 0, so a 0 here can also mean a short packet.
        /// </summary>
        public byte HByte
        {
            get
            {
                try
                {
                    return (byte)data[0];
                }
                catch (Exception ex)
                {
                    if(_logger.IsErrorEnabled) _logger.Error("Error get HByte", ex);
                }
                return 0;
            }
        }

        public byte LByte
        {
            get
            {
                try
                {
                    return (byte)data[1];
                }
                catch (Exception ex)
                {
                    if (_logger.IsErrorEnabled) _logger.Error("Error get LByte", ex);
                }

                return 0;
            }
        }

        /// <summary>
        /// Changes data in place: every call strips two more leading bytes and one more trailing
        /// byte. Read it once only. The trailing byte is dropped whatever the payload length.
        /// </summary>
        public ArrayList BytesData
        {
            get
            {
                try
                {
                    data.RemoveRange(0, 2); //remove addr data

                    //remove CRC16
                    data.RemoveAt(data.Count - 1);

                    return data;
                }
                catch (Exception ex)
                {
                    if (_logger.IsErrorEnabled) _logger.Error("Error get BytesData", ex);
                }

                return data;
            }
        }
    }
}
