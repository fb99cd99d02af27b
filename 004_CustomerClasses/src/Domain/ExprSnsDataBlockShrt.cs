/*
 * Data holder implementing IExprSnsDataContainer: a start stamp, an interval and jagged sample
 * rows.
 */
using System;

namespace CustomerClasses.Domain
{
    public class ExprSnsDataBlockShrt : IExprSnsDataContainer
    {
        public DateTime startStamp { get; set; }
        public ushort interval { get; set; }
        public ExprSample[][] snsData { get; set; }
    }
}
