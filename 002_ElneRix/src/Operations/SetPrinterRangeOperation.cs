/*
 * Only builds a SetPrinterRangesPacket from the four range bytes and stores it in the inherited
 * packet field.
 */
using ElneRix.Packets;

namespace ElneRix.Operations
{
    public class SetPrinterRangeOperation:PrinterOperation
    {
        public SetPrinterRangeOperation(byte RngL1, byte RngH1, byte RngL2, byte RngH2)
        {
            packet = new SetPrinterRangesPacket(RngL1, RngH1, RngL2, RngH2);
        }
    }
}
