/*
 * Queries the recorder's type, processor type, firmware date and reusable flag. It uses the
 * device's stored reply to request 0xE0 when one exists, and otherwise the serial port. The parsed
 * values stay in public fields for callers such as the battery reader. Two helpers turn the
 * recorder code into the RecorderType enum and test it against the LCM models.
 */
using log4net;
using System;
using System.Threading;
using ElneRix.Packets;


namespace ElneRix.Operations
{
    public class GetTypeOfRecorderOperation : Operation
    {
        private static readonly ILog _logger = LogManager.GetLogger(typeof(GetTypeOfRecorderOperation));

        /// <summary>
        /// Both codes stay 0 when the reply cannot be read.
        /// </summary>
        public int recorderType = 0;
        public int processorType = 0;
        public DateTime FirmwareDate;
        public bool IsReusable = false;

        public GetTypeOfRecorderOperation()
        {
        }

        public override bool DoAction(QCSerial sPort, Executor executor)
        {
            return DoAction(sPort, executor, false);
        }

        public bool DoAction(QCSerial sPort, Executor executor, bool withoutSleepTimouts)
        {
            _logger.Debug("GetTypeOfRecorderOperation operation start");
            // A stored reply counts as a successful read, so nothing is written to the port.
            Packet answer = executor.device.GetDataOperationResult(0xE0);
            bool result = false;
            if (answer == null)
            {
                answer = new Packet();
                GetDataPacket packet = new GetDataPacket(0xE0, 0);
                
                sPort.WritePacket(packet);
                if (!withoutSleepTimouts)
                {
                    Thread.Sleep(50);
                }
                try
                {
                    // Only the read is guarded; an exception from WritePacket reaches the caller.
                    result = sPort.ReadPacket(ref answer);
                }
                catch (Exception e)
                {
                    if (_logger.IsErrorEnabled)
                    {
                        _logger.Error("Error DoAction", e);
                    }
                    _logger.Debug("GetTypeOfRecorderOperation operation end 1");
                    return false;
                }
            }
            else
            {
                result = true;
            }
            if (result == true)
            {
                // Byte 7 is the recorder code and byte 2 the processor code.
                recorderType = (byte)answer.data[7];
                processorType = (byte)answer.data[2];
                // The date bytes are BCD. Each one is printed as hex and then parsed as decimal,
                // so 0x11 becomes 11, and year 0x09 becomes 2009. Bytes that do not form valid BCD
                // make this throw.
                FirmwareDate = new DateTime(Int32.Parse("20" + ((byte)answer.data[6]).ToString("X2")), Int32.Parse(((byte)answer.data[4]).ToString("X")), Int32.Parse(((byte)answer.data[5]).ToString("X")));
                // Reusable flags are parsed only for firmware dated on or after
                // Device.BoomerangFirstFirmwareDate. Older firmware leaves IsReusable as it was,
                // false by default.
                if (FirmwareDate >= Device.BoomerangFirstFirmwareDate)
                {
                    // The flag byte is stored twice, at 28 and 30, each followed by its CRC-8 at
                    // 29 and 31. A copy whose CRC matches and which carries the reusable flag
                    // makes IsReusable true, and the second copy is checked only when the first
                    // fails.
                    var isReusable1 = byte.Parse(answer.data[28].ToString());
                    var isReusableCrc1 = byte.Parse(answer.data[29].ToString());
                    IsReusable = ElneRix.Packets.CalcCrc8.GetCrc(isReusable1)==isReusableCrc1 && 
                        GetBehaviorFlagsOperation.ContainsReusableFlag(isReusable1);

                    var isReusable2 = byte.Parse(answer.data[30].ToString());
                    var isReusableCrc2 = byte.Parse(answer.data[31].ToString());
                    if (!IsReusable) IsReusable =  
                        ElneRix.Packets.CalcCrc8.GetCrc(isReusable2) == isReusableCrc2 &&
                        GetBehaviorFlagsOperation.ContainsReusableFlag(isReusable2);
                }
            }
            _logger.Debug("GetTypeOfRecorderOperation operation end 2");
            return result;
        }

        /// <summary>
        /// Casts the stored code to the enum without checking that it is a defined member.
        /// </summary>
        public RecorderType.RecorderType RecorderTypeExt
        {
            get
            {
                return (RecorderType.RecorderType)((byte)recorderType);
            }
        }

        /// <summary>
        /// True for exactly five recorder types; any other value, including undefined codes, gives
        /// false.
        /// </summary>
        public static bool IsLcmRecorder(RecorderType.RecorderType recorderType)
        {
            return recorderType == RecorderType.RecorderType.BoomerangNoOptionsDispLCM
                || recorderType == RecorderType.RecorderType.BoomerangLowDispLCM
                || recorderType == RecorderType.RecorderType.BoomerangUsb
                || recorderType == RecorderType.RecorderType.FennenorBoomerangLCDUSB
                || recorderType == RecorderType.RecorderType.XX;
        }
    }
}
