/*
 * Contract exposing Serial4EndNumber, DataStartAddress and ErrorCode as read-write properties.
 */
namespace CustomerClasses
{
	public interface ILcmRecordersData
	{
		string Serial4EndNumber { get; set; }
		short DataStartAddress { get; set; }
		short ErrorCode { get; set; }
	}
}
