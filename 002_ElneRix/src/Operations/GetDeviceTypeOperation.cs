/*
 * Identifies the kind of connected device from the length and content of its reply to a
 * LastSamplePacket. It writes the packet, waits 200 ms, reads the reply and sets deviceType. For
 * hand-held and Express devices it also sets RecordersCount. An empty reply returns false.
 */
using System;
using log4net;
using ElneRix.Packets;

namespace ElneRix.Operations
{
    public class GetDeviceTypeOperation : Operation
    {
        private static readonly ILog _logger = LogManager.GetLogger(typeof(GetDeviceTypeOperation));

        //At least it's ElneRix in such case. There are also HH and Express
        public DeviceType deviceType = DeviceType.ElneRix;

        /// <summary>
        /// Stays 0 for ElneRix devices, or keeps a value from an earlier call on the same instance.
        /// </summary>
        private int _recordersCount;

        public int RecordersCount
        {
            get { return _recordersCount; }
        }

        public override bool DoAction(QCSerial sPort, Executor executor)
        {
            _logger.Debug("GetDeviceTypeOperation operation start");
            SetStatus(ElneRix.Tools.Language.Language.READING_DATA);
            LastSamplePacket packet = new LastSamplePacket();

            sPort.WritePacket(packet);
            System.Threading.Thread.Sleep(200);
            Packet answer = new Packet();
            // The result of ReadPacket is ignored; the reply is classified from whatever data it
            // holds.
            sPort.ReadPacket(ref answer);
            try
            {
                // The checks run in this order: exactly 2 bytes means hand-held; 17 bytes with
                // byte 1 equal to 0x01 means Express; any other non-empty reply means ElneRix,
                // including 17 bytes with a different byte 1. In the first two cases byte 0 is the
                // recorder count, so a reply of 0x03, 0x00 reports a hand-held with 3 recorders.
                if (answer.data.Count == 2)
                {
                    deviceType = DeviceType.HandHeld;
                    _recordersCount = (byte)answer.data[0];
                }
                else if (answer.data.Count == 17 && (byte)answer.data[1] == 0x01)
                {
                    deviceType = DeviceType.Express;
                    _recordersCount = (byte)answer.data[0];
                }
                else if (answer.data.Count > 0)
                {
                    deviceType =  DeviceType.ElneRix;
                }
                else
                {
                     _logger.Debug("GetDeviceTypeOperation operation end 1");
                     return false; //for unknown issue
                }
            }
            catch (Exception e)
            {
                if (_logger.IsErrorEnabled)
                {
                    _logger.Error("Error DoAction", e);
                }
                _logger.Debug("GetDeviceTypeOperation operation end 2");
                return false;
            }
            _logger.Debug("GetDeviceTypeOperation operation end 3");
            return true;
        }
    }
}
