/*
 * Holds one public byte constant, 0x80, named as the device default.
 */
namespace ElneRix
{
	public class DefaultValue
	{
		public const byte DeviceDefaultValue = 0x80;
		
		public DefaultValue()
		{
		}
	}
}
