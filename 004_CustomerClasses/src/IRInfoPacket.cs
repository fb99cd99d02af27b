/*
 * Contract for a recorder's summary: serial number, temperature maximum, average and minimum, and
 * start and end dates. It also covers type, reuse flag, trip length, range limits, sample count,
 * firmware date and two comments.
 */
using System;

namespace CustomerClasses
{
	public interface IRInfoPacket
	{
		string SerialNumber { get; set; }
		int MaxTemperature { get; set; }
		int AverageTemperature { get; set; }
		int MinTemperature { get; set; }
		DateTime DateStarted { get; set; }
		/// <summary>
		/// Nullable, so a summary can have no end date.
		/// </summary>
		DateTime? DateEnded { get; set; }
		ElneRix.RecorderType.RecorderType Type { get; set; }
		bool IsReusable { get; set; }
		byte TripDays { get; set; }
		byte TripMinutes { get; set; }
		int RngHigh { get; set; }
		int RngLow { get; set; }
		int Tign { get; set; }
		int SamplesCount { get; set; }
		DateTime FirmareDate { get; set; }
		string Comment1 { get; set; }
		string Comment2 { get; set; }
	}
}
