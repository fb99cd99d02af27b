/*
 * Company kinds numbered 1 to 3; Dictionary stores them as int CompanyType.
 */
namespace CustomerClasses.Domain.Dictionaries
{
	public enum EnumCompanyTypes
	{
		Customer = 1,
		Shipper,
		Carrier
	};
}
