/*
 * Two small enums: Single is 0, Range 1; eof, full, short_ are 0 to 2.
 */
using System;

namespace CustomerClasses.Domain
{
	public enum CommodityStates
	{
		Single = 0,
		Range
	}

	public enum EnumExprBlockType { eof, full, short_ };
}
