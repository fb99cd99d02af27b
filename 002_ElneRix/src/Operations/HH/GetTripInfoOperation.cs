/*
 * Downloads a TMU trip record over the serial port and turns it into a TripIntermidiateInfo. The
 * nested TripReader requests device memory in 32-byte chunks and writes each chunk into a
 * MemoryStream at the offset equal to its device address, so stream positions match device
 * addresses. A BinaryReader then parses the record field by field, and each field read first tops
 * the buffer up. ReadTripRecord_Internal walks the fixed layout: a header, 16 thresholds, the trip
 * strings, 16 zone names and then sensor blocks until one of type 0. DoAction keeps both the
 * parsed record and the converted info.
 */
using System;
using ElneRix.Packets;
using System.Collections.Generic;
using System.Linq;
using log4net;
using CustomerClasses.Domain;
using System.Collections;
using System.IO;
using System.Text;

namespace ElneRix.Operations.HH
{
	/// <summary>
	/// Operation for read temperatures from Express recorder
	/// </summary>
	public class GetTripInfoOperation : Operation, ITripIntermidiateInfoContainer
	{
		/// <summary>
		/// Set by DoAction from the parsed record; it is null until then.
		/// </summary>
		public CustomerClasses.TripIntermidiateInfo tripIntermidiateInfo { get; set; }

        private CustomerClasses.Domain.ExprTripRecord _exprTripRecord;

		public GetTripInfoOperation(PrintStatusDelegate printStatus): base(printStatus)
		{
		}

	    public CustomerClasses.Domain.ExprTripRecord ExprTripRecord
	    {
	        get { return _exprTripRecord; }
	    }

		/// <summary>
		/// ReadTripRecord_Internal returns a new record or throws, so DoAction returns true
		/// whenever no exception escapes. Failures are logged inside ReadTripRecord and rethrown
		/// here unchanged.
		/// </summary>
		public override bool DoAction(QCSerial sPort, Executor executor)
		{
            try
            {
                _exprTripRecord = TripReader.ReadTripRecord(sPort, this);
                tripIntermidiateInfo = GetTripIntermidiateInfo(_exprTripRecord);
            }
            catch (Exception)
            {
                throw;
            }
            return _exprTripRecord!=null;
		}

	    private static CustomerClasses.TripIntermidiateInfo GetTripIntermidiateInfo(CustomerClasses.Domain.ExprTripRecord tripRecord)
        {
	        // AnalizeData runs before the temperature statistics and AvgTemperatures are read from
	        // the record.
	        tripRecord.AnalizeData();
	        var tripIntermidiateInfo = new CustomerClasses.TripIntermidiateInfo();
	        var recordInfo = new CustomerClasses.SimpleRInfoPacket();
	        recordInfo.AverageTemperature = tripRecord.AverageTemperature;
	        recordInfo.DateEnded = tripRecord.trip.endStamp;
	        recordInfo.DateStarted = tripRecord.trip.startStamp;
	        recordInfo.MaxTemperature = tripRecord.MaxTemperature;
	        recordInfo.MinTemperature = tripRecord.MinTemperature;
	        // Range, ignition and trip-day fields and all alarm values below are set to zero, with
	        // no alarm flagged. The data taken from the trip are the temperatures, dates, serial,
	        // sample count, sample interval, raw bytes and shipment strings.
	        recordInfo.RngHigh = 0;
	        recordInfo.RngLow = 0;
	        recordInfo.SamplesCount = tripRecord.SamplesCount;
	        recordInfo.SerialNumber = tripRecord.trip.serial.ToString();
	        recordInfo.Tign = 0;
	        recordInfo.TripDays = 0;
	        recordInfo.TripMinutes = (byte) tripRecord.GetSamplesInterval();
	        recordInfo.Type = RecorderType.RecorderType.Terminal_Trip;

	        tripIntermidiateInfo.packet = recordInfo;
	        tripIntermidiateInfo.alarm = false;
	        tripIntermidiateInfo.alarmDateTime = DateTime.Now;
	        tripIntermidiateInfo.alarmParameters_conf = 0;
	        tripIntermidiateInfo.alarmParameters_hrelax = 0;
	        tripIntermidiateInfo.alarmParameters_hval = 0;
	        tripIntermidiateInfo.alarmParameters_lrelax = 0;
	        tripIntermidiateInfo.alarmParameters_lval = 0;
	        tripIntermidiateInfo.alarmParameters_mval = 0;
	        tripIntermidiateInfo.hardByte = 0;
	        tripIntermidiateInfo.highTemp1 = 0;
	        tripIntermidiateInfo.highTemp2 = 0;
	        tripIntermidiateInfo.highTemp3 = 0;
	        tripIntermidiateInfo.isAlarmParametersAvailable = false;
	        tripIntermidiateInfo.lowTemp1 = 0;
	        tripIntermidiateInfo.lowTemp2 = 0;
	        tripIntermidiateInfo.lowTemp3 = 0;
	        tripIntermidiateInfo.SamplesAfterStopCount = 0;
	        tripIntermidiateInfo.temperatures = new ArrayList(tripRecord.AvgTemperatures);
	        tripIntermidiateInfo.typeofprocessor = 0;
	        tripIntermidiateInfo.typeofrecorder = 10;
	        //extend ref data
	        tripIntermidiateInfo.ShipingLocID = tripRecord.trip.ShipingLocID;
	        tripIntermidiateInfo.POname = tripRecord.trip.POname;
	        tripIntermidiateInfo.Commodity = tripRecord.trip.Commodity;
	        tripIntermidiateInfo.Customer = tripRecord.trip.Customer;
	        tripIntermidiateInfo.destDC = tripRecord.trip.destDC;
	        tripIntermidiateInfo.Vendor = tripRecord.trip.Vendor;
            tripIntermidiateInfo.Carrier = tripRecord.trip.Carrier;
	        tripIntermidiateInfo.RawData = tripRecord.RawData;
            return tripIntermidiateInfo;
	    }
	

		/// <summary>
		/// Sequential reader over device memory. The stream keeps every fetched chunk at its device
		/// offset. Position marks how far parsing has reached, and Length marks the end of the data
		/// fetched so far.
		/// </summary>
		public class TripReader
		{
			private static ILog _logger = LogManager.GetLogger(typeof(TripReader));

			private BinaryReader _binaryReader;

			private Operation _operation;
			private QCSerial _sPort;
		    /// <summary>
		    /// Index of the next 32-byte chunk to request; chunk n covers device addresses n*32
		    /// through n*32+31.
		    /// </summary>
		    private int _count;
		    
			private const int countBytesToRead = 32;

            /// <summary>
            /// Every field read in ReadTripRecord_Internal goes through here, GetString or GetDate,
            /// so the buffer is topped up before the BinaryReader reads. Reading past the fetched
            /// data makes fixed-size reads such as ReadInt32 throw EndOfStreamException.
            /// </summary>
            public BinaryReader PrepareReader()
            {
                ReadIfNecessary();
                return _binaryReader;
            }

			public TripReader(QCSerial sPort)
                : this(sPort, null)
			{
			}

		    /// <summary>
		    /// This initial stream is replaced in the two-argument constructor, which every
		    /// TripReader construction runs through.
		    /// </summary>
		    private MemoryStream _memoryStream = new MemoryStream();

			public TripReader(QCSerial sPort, Operation op)
			{
                _sPort = sPort;
                // The 65536-byte capacity equals the range of the 16-bit read address built in
                // Read, so chunks within that range fit without regrowing.
                _memoryStream = new MemoryStream(65536);
                _binaryReader = new BinaryReader(_memoryStream);
				_operation = op;
			}

            /// <summary>
            /// Checks twice per call and fetches up to two chunks while fewer than 100 fetched
            /// bytes are left unread. Right after construction the stream is empty, so the first
            /// call fetches chunks 0 and 1 and leaves 64 bytes. After an 8-byte read 56 remain, so
            /// the next call fetches two more and leaves 120.
            /// </summary>
            private void ReadIfNecessary()
            {
                int count = 1;
                while (count < 3)
                {
                    
                    if ((_memoryStream.Length - _memoryStream.Position) < 100)
                    {
                        Read();
                    }
                    count++;
                }
            }

			public void Read()
			{
				Packet packet = new Packet();
				// The address is the chunk index times 32, so chunk 3 gives 96; the ushort cast
				// wraps from chunk 2048 on. On a little-endian machine GetBytes puts the low byte
				// first, so index 1 is the high byte, which ReadBytes takes first.
				ushort readPosition = (ushort)(_count*countBytesToRead);
				byte[] readPositionBytes = BitConverter.GetBytes(readPosition);
				var readBytesPacket = new ReadBytes(readPositionBytes[1], readPositionBytes[0]);
				_sPort.WritePacket(readBytesPacket);


					// When ReadPacket returns false, nothing is written and _count stays, so the
					// same chunk is requested on the next top-up.
					if (_sPort.ReadPacket(ref packet))
					{
						byte[] rawdata = new byte[packet.data.Count];
						packet.data.CopyTo(rawdata);
                        var currentMemoryPosition = _memoryStream.Position;
                        _memoryStream.Position = readPosition;
						// Data bytes 0 and 1 are skipped and the next 32 go to the chunk's device
						// offset; a response with fewer than 34 data bytes makes Write throw
						// ArgumentException. Position is then put back so parsing resumes where it
						// stopped.
						_memoryStream.Write(rawdata, 2, countBytesToRead);
                        _memoryStream.Position = currentMemoryPosition;

						if (_operation != null)
						{
							// Progress is passed to the operation as 32 bytes per stored chunk.
							_operation.AddValue(countBytesToRead);
						}
						_count++;
					}

			}

			/// <summary>
			/// Always consumes maxStringLenght bytes, because the fields are fixed width, but keeps
			/// only the bytes before the first zero. Bytes A, B, 0, x in an 8-byte field yield
			/// "AB", and the reader still moves 8 bytes.
			/// </summary>
			public string GetString(int maxStringLenght)
			{
				ReadIfNecessary();
				byte[] bytes = _binaryReader.ReadBytes(maxStringLenght);
				var charBytes = new List<byte>();
				foreach(var b in bytes)
				{
					if(b == 0)
					{
						break;
					}
					charBytes.Add(b);
				}

				return Encoding.ASCII.GetString(charBytes.ToArray());
			}

			/// <summary>
			/// Dates are four-byte little-endian unsigned seconds counted from the Unix epoch;
			/// 86400 gives one day after it. The DateTime has Unspecified kind.
			/// </summary>
			public DateTime GetDate()
			{
                ReadIfNecessary(); 
				uint seconds = _binaryReader.ReadUInt32();
                return new DateTime(1970, 1, 1).AddSeconds(seconds);
			}

			/// <summary>
			/// Reads from address 0 with a new reader and compares the first 8 bytes, cut at the
			/// first zero, with the marker; that reader is then discarded.
			/// </summary>
			public static bool IsTMUTripRecord(QCSerial sPort)
			{
				var reader = new TripReader(sPort);
				string marker = reader.GetString(8);
				return marker == "TMUtrip";
			}

            public static CustomerClasses.Domain.ExprTripRecord ReadTripRecord(QCSerial sPort, Operation op)
            {
                return ReadTripRecord(sPort, op, false);
            }

            public static CustomerClasses.Domain.ExprTripRecord ReadTripRecord(QCSerial sPort, bool withoutSamples)
            {
                return ReadTripRecord(sPort, null, withoutSamples);
            }
            
            /// <summary>
            /// The chunk index becomes the chunk holding the given offset, that chunk is fetched,
            /// and then Position is set. SetPosition(268) fetches chunk 8 (offsets 256 to 287) and
            /// leaves 20 unread bytes, so the next top-up fetches chunks 9 and 10.
            /// </summary>
            public void SetPosition(int readPosition)
            {
                _count = readPosition/countBytesToRead;
                Read();
                _memoryStream.Position = readPosition;
            }

			/// <summary>
			/// Any failure is logged with the port name, the flag, the parse position and a hex
			/// dump of the bytes parsed so far, then rethrown. Because trip is an out parameter, it
			/// is filled as soon as the inner method creates the reader, so the dump exists even
			/// when parsing fails later.
			/// </summary>
			private static CustomerClasses.Domain.ExprTripRecord ReadTripRecord(QCSerial sPort, Operation op, bool withoutSamples)
			{
			    TripReader trip = null;
			    try
			    {
			        return ReadTripRecord_Internal(sPort, op, withoutSamples, out trip);
			    }
			    catch (Exception e)
			    {
			        var rawData = trip != null
			                          ? BitConverter.ToString(trip.GetRawData())
			                          : "no data";

			        var message = String.Format(
			            "Error during read trip record, port:{0}, withoutsamples:{1}, read position:{2},bytes:{3}",
			            sPort.PortName, withoutSamples, trip != null ? trip._memoryStream.Position.ToString() : "isn't defined", rawData);
			        _logger.Error(message, e);
			        throw;
			    }
			}

            /// <summary>
            /// Fields are parsed in device order. The header runs from offset 0 to 75, the 16
            /// eight-byte thresholds from 76 to 203, and further trip fields to 267. The 156-byte
            /// string block runs from 268 to 423, the 16 eleven-byte zone entries from 424 to 599,
            /// and sensor blocks start at 600.
            /// </summary>
            private static CustomerClasses.Domain.ExprTripRecord ReadTripRecord_Internal(QCSerial sPort, Operation op, bool withoutSamples, out TripReader reader)
            {
                if (op != null)
                {
                   op.SetStatus("Start download TMU Trip...");
                }
                _logger.Info("Start download TMU Trip");
			    reader = new TripReader(sPort, op);

			    var exprRecord = new ExprTripRecord();
			    exprRecord.ext = reader.GetString(8);
			    exprRecord.trlID = new ExprTrailerId();
			    exprRecord.trlID.Serial = reader.PrepareReader().ReadInt32();
			    exprRecord.trlID.Name = reader.GetString(24);
			    exprRecord.trip = new ExprTripInfo();
			    exprRecord.trip.serial = reader.PrepareReader().ReadUInt32();
			    exprRecord.trip.startStamp = reader.GetDate();
			    exprRecord.trip.slatitude = reader.PrepareReader().ReadInt32();
			    exprRecord.trip.slongitude = reader.PrepareReader().ReadInt32();
			    exprRecord.trip.sradius = reader.PrepareReader().ReadUInt16();
			    exprRecord.trip.state = reader.PrepareReader().ReadByte();
			    exprRecord.trip.pad1 = reader.PrepareReader().ReadByte();
			    exprRecord.trip.endStamp = reader.GetDate();
			    exprRecord.trip.elatitude = reader.PrepareReader().ReadInt32();
			    exprRecord.trip.elongitude = reader.PrepareReader().ReadInt32();
			    exprRecord.trip.eradius = reader.PrepareReader().ReadUInt16();
			    exprRecord.trip.tsmpl_after = reader.PrepareReader().ReadUInt16();
			    exprRecord.trip.tsmpl_sns = reader.PrepareReader().ReadUInt16();
			    exprRecord.trip.tsmpl_gps = reader.PrepareReader().ReadUInt16();
			    var thresholds = new List<ExprTripThreshold>();
			    bool isNumbersCorrect = true;
                _logger.Info("Read threshold");
                // All 16 entries are always read to keep the stream aligned, but the list stops at
                // the first zone of 0 or 0xFF. Zones 1, 2, 0, 3 keep only the first two.
                for (int i = 1; i <= 16; i++)
			    {
			        var threshold = new ExprTripThreshold();
			        threshold.zone = reader.PrepareReader().ReadByte();
			        threshold.lhum = reader.PrepareReader().ReadByte();
			        threshold.hhum = reader.PrepareReader().ReadByte();
			        threshold.pad = reader.PrepareReader().ReadByte();
			        threshold.ltemp = reader.PrepareReader().ReadInt16();
			        threshold.htemp = reader.PrepareReader().ReadInt16();
			        if (isNumbersCorrect && threshold.zone != 0xFF && threshold.zone != 0)
			        {
			            thresholds.Add(threshold);
			        }
			        else
			        {
			            isNumbersCorrect = false;
			        }
			    }
			    exprRecord.trip.threshold = thresholds.ToArray();
			    exprRecord.trip.dStamp = reader.PrepareReader().ReadUInt32();
			    exprRecord.trip.appTime = reader.PrepareReader().ReadUInt32();
			    exprRecord.trip.HHserial = reader.PrepareReader().ReadUInt32();
			    exprRecord.trip.HHname = reader.GetString(24);
			    exprRecord.trip.evAFD = reader.PrepareReader().ReadUInt32();
			    exprRecord.trip.evAFA = reader.PrepareReader().ReadUInt32();
			    exprRecord.trip.evARR = reader.PrepareReader().ReadUInt32();
			    exprRecord.trip.evSTPT = reader.PrepareReader().ReadUInt32();
			    exprRecord.trip.evDEL = reader.PrepareReader().ReadUInt32();
			    exprRecord.trip.serSrcStat = reader.PrepareReader().ReadUInt16();
			    exprRecord.trip.tmpSer = reader.PrepareReader().ReadUInt16();
			    exprRecord.trip.startBlock = reader.PrepareReader().ReadUInt16();
			    exprRecord.trip.lastBlock = reader.PrepareReader().ReadUInt16();
			    _logger.Info("Fill trip string info");
                // Position is 268 here, so FillTripStringInfo reads in place without seeking.
                FillTripStringInfo(reader, exprRecord.trip);
			    var zones = new List<ExprZoneName>();
			    isNumbersCorrect = true;
                _logger.Info("Read zones");
                // Uses the same cut-off rule as the thresholds; each entry is one id byte and a
                // 10-byte name.
                for (int i = 1; i <= 16; i++)
			    {
			        var zone = new ExprZoneName();
			        zone.zoneId = reader.PrepareReader().ReadByte();
			        zone.zoneName = reader.GetString(10);
			        if (isNumbersCorrect && zone.zoneId != 0xFF && zone.zoneId != 0)
			        {
			            zones.Add(zone);
			        }
			        else
			        {
			            isNumbersCorrect = false;
			        }
			    }
			    exprRecord.zoneName = zones.ToArray();
			    var sensorBlocks = new List<ExprSnsBlock>();
			    int sensorsCount = 0;
                _logger.Info("Read sensors");
                // Each block starts with four header bytes, and type 0 ends the list without being
                // stored. A type 1 block carries sensor definitions and sets sensorsCount for the
                // type 2 blocks that follow it, so a type 2 block seen before any type 1 yields
                // rows with no samples. Other types consume only the header.
                while (true)
			    {
			        ExprSnsBlock block = new ExprSnsBlock();
			        block.type = reader.PrepareReader().ReadByte();
			        block.nSamples = reader.PrepareReader().ReadByte();
                    if (op != null)
                    {
                        op.SetStatus(String.Format("Downloading samples ({0})...", block.nSamples));
                    }
                    _logger.Info(String.Format("Downloading samples ({0}), sensor block type: {1}", block.nSamples, block.type));
			        block.pad = reader.PrepareReader().ReadUInt16();
			        List<ExprSnsDataBlockHdr> ssBlocksHd = new List<ExprSnsDataBlockHdr>();
			        List<ExprSnsDataBlockShrt> ssBlocksShrt = new List<ExprSnsDataBlockShrt>();
			        if (block.type == 0) break;
			        if (block.type == 1)
			        {
			            ExprSnsDataBlockHdr bblock = ReadExprSnsDataBlockHdr(reader, block.nSamples);
			            sensorsCount = bblock.serial.Length;
			            ssBlocksHd.Add(bblock);
			        }
			        else if (block.type == 2)
			        {
			            var shrtBlock = new ExprSnsDataBlockShrt();
			            shrtBlock.startStamp = reader.GetDate();
			            shrtBlock.interval = reader.PrepareReader().ReadUInt16();
			            shrtBlock.snsData = ReadSamples(reader, block.nSamples, sensorsCount);
			            ssBlocksShrt.Add(shrtBlock);
			        }
			        // Each stored block carries at most one element in BF or BS, and the other
			        // array is empty.
			        block.BF = ssBlocksHd.ToArray();
			        block.BS = ssBlocksShrt.ToArray();
			        sensorBlocks.Add(block);
			    }
			    exprRecord.db = sensorBlocks.ToArray();
			    // RawData holds every byte from offset 0 up to where parsing stopped, without the
			    // chunks fetched ahead.
			    exprRecord.RawData = reader.GetRawData();
			    if (op != null)
			    {
			        op.SetStatus("TMU Trip successfully downloaded");
			    }
                _logger.Info("TMU Trip successfully downloaded");
                return exprRecord;
            }

		    /// <summary>
		    /// Copies up to Position, not Length, so prefetched bytes past the parse point are left
		    /// out.
		    /// </summary>
		    public byte[] GetRawData()
		    {
		        var result = new byte[_memoryStream.Position];
		        Array.Copy(_memoryStream.GetBuffer(), result, _memoryStream.Position);
		        return result;
		    }

		    /// <summary>
		    /// Uses a fresh reader, whose Position of 0 makes FillTripStringInfo seek to offset 268
		    /// first.
		    /// </summary>
		    public static ExprTripInfo GetTripStringInfo(QCSerial sPort)
			{
				var reader = new TripReader(sPort);
				var result = new ExprTripInfo();
                FillTripStringInfo(reader, result);
				return result;
			}

            /// <summary>
            /// Reads seven fixed-width ASCII fields: one of 12 bytes, then six of 24 bytes, 156
            /// bytes in all.
            /// </summary>
            private static void FillTripStringInfo(TripReader tr, ExprTripInfo trip)
            {
                // Position 0 means nothing has been parsed yet, so the reader jumps to the string
                // block. Otherwise the caller must already stand at offset 268.
                if (tr._memoryStream.Position == 0)
                {
                    tr.SetPosition(268);
                }
                trip.ShipingLocID = tr.GetString(12);
                trip.POname = tr.GetString(24);
                trip.Commodity = tr.GetString(24);
                trip.Customer = tr.GetString(24);
                trip.destDC = tr.GetString(24);
                trip.Vendor = tr.GetString(24);
                trip.Carrier = tr.GetString(24);
            }

			/// <summary>
			/// The layout is a four-byte start date, 16 sensor entries of six bytes (serial, line
			/// number, zone), a two-byte interval and then the samples. Sensors are kept up to the
			/// first one with serial 0 or an invalid zone, and the sample rows are sized by the
			/// block's SensorsCount.
			/// </summary>
			private static ExprSnsDataBlockHdr ReadExprSnsDataBlockHdr(TripReader tripReader, int countSamples)
			{
				var snsBlock = new ExprSnsDataBlockHdr();
				snsBlock.startStamp = tripReader.GetDate();
				List<ExprSnsDef> list = new List<ExprSnsDef>();
				bool isNumbersCorrect = true;
				for(int i = 1; i <= 16; i++)
				{
					var snsDef = new ExprSnsDef();
					snsDef.serial = tripReader.PrepareReader().ReadUInt32();
					snsDef.lnum = tripReader.PrepareReader().ReadByte();
					snsDef.zone = tripReader.PrepareReader().ReadByte();
					if(isNumbersCorrect && snsDef.serial != 0 &&	IsValidId(snsDef.zone))
					{
						list.Add(snsDef);
					}
					else
					{
						isNumbersCorrect = false;
					}
				}
				snsBlock.serial = list.ToArray();
				snsBlock.interval = tripReader.PrepareReader().ReadUInt16();
				snsBlock.snsData = ReadSamples(tripReader, countSamples, snsBlock.SensorsCount);
				return snsBlock;
			}

			/// <summary>
			/// Returns countSamples rows of sensorsCount samples, three bytes each, so 10 samples
			/// for 4 sensors consume 120 bytes. If the fetched data runs out, ReadBytes returns
			/// fewer than 3 bytes.
			/// </summary>
			private static ExprSample[][] ReadSamples(TripReader tripReader, int countSamples, int sensorsCount)
			{
				var result = new ExprSample[countSamples][];
				for(int i = 0; i < countSamples; i++)
				{
					result[i] = new ExprSample[sensorsCount];
					for(int j = 0; j < result[i].Length; j++)
					{
						byte[] sampleBytes = tripReader.PrepareReader().ReadBytes(3);
						var sample = new ExprSample(sampleBytes);
					    result[i][j] = sample;
					}
				}
				return result;
			}

			/// <summary>
			/// The same two values end the threshold and zone lists in ReadTripRecord_Internal.
			/// </summary>
			private static bool IsValidId(byte id)
			{
				if(id != 0xFF &&	id != 0x0)
				{
					return true;
				}
				return false;
			}

		}
	}
}
