/*
 * Contract for sampled data: a start time, ushort interval and jagged sample arrays.
 */
using System;

namespace CustomerClasses.Domain
{
	public interface IExprSnsDataContainer
	{
		DateTime startStamp { get; set; }
		ushort interval { get; set; }
		ExprSample[][] snsData { get; set; }
	}
}
