/*
 * Builds a domain TripInfo from the trip data held by an ITripIntermidiateInfoContainer. GetObject
 * copies values one by one, turns raw float temperatures into Temperature objects and wraps minute
 * counts in TimeSpans. It falls back to the current time when a start or end date cannot be read.
 * The container is given once to the constructor and read on every GetObject call, so each call
 * reflects its current state.
 */
using System;
using System.Collections;
using CustomerClasses.Domain;
using CustomerClasses.Domain.Ranges;
using ElneRix.Packets;

namespace ElneRix.Operations
{
    public class OperationToDomainConverter
    {
        private ITripIntermidiateInfoContainer _infoOperation;

        /// <summary>
        /// A null list gives an empty list. Every element must be a boxed float, and casting NaN or
        /// infinity to decimal throws OverflowException.
        /// </summary>
        private ArrayList ConvertSamples(ArrayList decSamples)
        {
            if(decSamples == null)
            {
                return new ArrayList();
            }

            var samples = new ArrayList();
            foreach(float s in decSamples)
            {
                samples.Add(new CustomerClasses.Domain.Temperatures.Temperature((decimal)s));
            }
            return samples;
        }

        /// <summary>
        /// Converting operation to Domain object
        /// </summary>
        /// <returns></returns>
        public TripInfo GetObject()
        {
            TripInfo tripInfo = new TripInfo();

            tripInfo.serialNumber = _infoOperation.tripIntermidiateInfo.SerialNumber;
            // Overwritten further down by the converted Temperature list.
            tripInfo.samples = _infoOperation.tripIntermidiateInfo.temperatures;
            // The beeper counts as enabled when the BEEPER bit of hardByte is set.
            tripInfo.isBeeperEnabled = !((_infoOperation.tripIntermidiateInfo.hardByte & HARD_STATES.BEEPER) == 0);

            DateTime dsDateTime = new DateTime();
            try
            {
                // If reading the start date throws, the current time stands in and
                // isStartDateAvailable is false.
                dsDateTime = _infoOperation.tripIntermidiateInfo.DateStarted;
                tripInfo.isStartDateAvailable = _infoOperation.tripIntermidiateInfo.IsDateStartAvailable;
            }
            catch
            {
                dsDateTime = DateTime.Now;
                tripInfo.isStartDateAvailable = false;
            }

            DateTime deDateTime = new DateTime();
            try
            {
                // If reading or casting the end date throws, the current time stands in so the
                // DateTimeRange can still be built.
                deDateTime = (DateTime)_infoOperation.tripIntermidiateInfo.DateEnded;
                tripInfo.isEndDateAvailable = true;
            }
            catch
            {
                deDateTime = DateTime.Now;
                tripInfo.isEndDateAvailable = false;
            }

            tripInfo.avgTemperature = new CustomerClasses.Domain.Temperatures.Temperature((decimal)_infoOperation.tripIntermidiateInfo.AverageTemperature);
            // Tign and TripM are minute counts, with TripM truncated to an int first; for example,
            // TripM 15 gives a 15-minute interval.
            tripInfo.cooldown = new TimeSpan(0, _infoOperation.tripIntermidiateInfo.Tign, 0);
            tripInfo.interval = new TimeSpan(0, (int)_infoOperation.tripIntermidiateInfo.TripM, 0);
            tripInfo.dateRange = new DateTimeRange(dsDateTime, deDateTime);
            tripInfo.samples = ConvertSamples(_infoOperation.tripIntermidiateInfo.temperatures);
            tripInfo.temperatureRange = new TemperaturesRange(
                new CustomerClasses.Domain.Temperatures.Temperature((decimal)_infoOperation.tripIntermidiateInfo.RngL), 
                new CustomerClasses.Domain.Temperatures.Temperature((decimal)_infoOperation.tripIntermidiateInfo.RngH));
            tripInfo.maxTemperature = new CustomerClasses.Domain.Temperatures.Temperature((decimal)_infoOperation.tripIntermidiateInfo.MaxTemperature);
            tripInfo.minTemperature = new CustomerClasses.Domain.Temperatures.Temperature((decimal)_infoOperation.tripIntermidiateInfo.MinTemperature);
            tripInfo.countOfSamples = _infoOperation.tripIntermidiateInfo.SamplesCount;
            tripInfo.countOfSpecialSamples = _infoOperation.tripIntermidiateInfo.SamplesAfterStopCount;
            // Taken from a static field of Packet, not from this trip's packet, so it holds
            // whatever value was last stored there.
            tripInfo.chsumXORnumber = Packet.chsumXORnumber;
            tripInfo.typeOfRecorder = _infoOperation.tripIntermidiateInfo.typeofrecorder;
            tripInfo.typeOfProcessor = _infoOperation.tripIntermidiateInfo.typeofprocessor;
            tripInfo.dlCommentStr1 = _infoOperation.tripIntermidiateInfo.DlCommentStr1;
            tripInfo.dlCommentStr2 = _infoOperation.tripIntermidiateInfo.DlCommentStr2;
            tripInfo.alarm = _infoOperation.tripIntermidiateInfo.alarm;
            // alarmDateTime is copied only when the alarm flag is set.
            if (tripInfo.alarm)
            {
                tripInfo.alarmDateTime = _infoOperation.tripIntermidiateInfo.alarmDateTime;
            }
            tripInfo.isAlarmParametersAvailable = _infoOperation.tripIntermidiateInfo.isAlarmParametersAvailable;
            // With parameters available, all six are copied; otherwise only a conf value of
            // exactly 0x18 is carried over, and the rest keep TripInfo's defaults.
            if (_infoOperation.tripIntermidiateInfo.isAlarmParametersAvailable)
            {
                tripInfo.alarmParameters_conf = _infoOperation.tripIntermidiateInfo.alarmParameters_conf;
                tripInfo.alarmParameters_hrelax = _infoOperation.tripIntermidiateInfo.alarmParameters_hrelax;
                tripInfo.alarmParameters_lrelax = _infoOperation.tripIntermidiateInfo.alarmParameters_lrelax;
                tripInfo.alarmParameters_hval = _infoOperation.tripIntermidiateInfo.alarmParameters_hval;
                tripInfo.alarmParameters_mval = _infoOperation.tripIntermidiateInfo.alarmParameters_mval;
                tripInfo.alarmParameters_lval = _infoOperation.tripIntermidiateInfo.alarmParameters_lval;
            }
            else if (_infoOperation.tripIntermidiateInfo.alarmParameters_conf == 0x18)
            {
                tripInfo.alarmParameters_conf = _infoOperation.tripIntermidiateInfo.alarmParameters_conf;
            }
            tripInfo.RawData = _infoOperation.tripIntermidiateInfo.RawData;
            tripInfo.IsReusable = _infoOperation.tripIntermidiateInfo.packet.IsReusable;
            var shortTypeName = tripInfo.recorderShortTypeName;
            
            return tripInfo;
        }

        /// <summary>
        /// GetObject reads infoOperation without checking it, so it must not be null.
        /// </summary>
        public OperationToDomainConverter(ITripIntermidiateInfoContainer infoOperation)
        {
            this._infoOperation = infoOperation;
        }   
    }
}
