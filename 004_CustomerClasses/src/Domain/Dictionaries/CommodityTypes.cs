/*
 * Byte-backed enum starting at 1, so the default zero names no member.
 */
namespace CustomerClasses.Domain.Dictionaries
{
	public enum CommodityTypes : byte
	{
		FDA = 1,
		Customer,
		User
	}
}
