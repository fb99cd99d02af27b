namespace ElneRix.Packets
{
    /// <summary>
    /// Sets the ranges options for the wireless printer. It is initialized with 4 ranges in form RngL1 RngH1 RngL2 RngH2
    /// </summary>
    public class SetPrinterRangesPacket:PacketWithAdditionalZeroByte
    {
        public SetPrinterRangesPacket(byte RngL1, byte RngH1, byte RngL2, byte RngH2)
        {

            // The four range bytes follow the opcode in the order L1, H1, L2, H2.
            operation = 0x83; //Sets Printer Ranges Op
            AddByte(RngL1);
            AddByte(RngH1);
            AddByte(RngL2);
            AddByte(RngH2);
        }
    }
}
