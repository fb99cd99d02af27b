/*
 * Holds four named byte constants, each a public compile-time value.
 */
namespace ElneRix
{
	public class BBULK_TYPES
	{
		public const byte C200 = 20;

		public const byte C270 = 27;

		public const byte C550 = 55;

		public const byte C1000 = 100;
	}
}
