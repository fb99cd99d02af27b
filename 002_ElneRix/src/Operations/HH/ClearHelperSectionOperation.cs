/*
 * Asks a hand-held device to clear one helper section by sending command 0xD8 followed by the
 * section's enum value. It then reads a 16-bit result code, where zero means success.
 */
using System;
using ElneRix.Packets;

namespace ElneRix.Operations.HH
{
    /// <summary>
    /// This class clears the specified helper section in a HH
    /// </summary>
    public class ClearHelperSectionOperation:Operation
    {
        /// <summary>
        /// The value sent is the enum position, PO being 0 and Request 6, so reordering these
        /// members changes what is sent.
        /// </summary>
        public enum HelperSections { PO, Door, Inspector, Commodity, Vendor, Carrier, Request};

        private HelperSections _helperSectionsToClear;

        public int Result { get; private set; }

        public ClearHelperSectionOperation(HelperSections helperSectionsToClear)
        {
            _helperSectionsToClear = helperSectionsToClear;
        }

        public override bool DoAction(QCSerial sPort, Executor executor)
        {
            var packet = new PacketWithAdditionalZeroByte(0xD8);
            packet.AddByte((byte) _helperSectionsToClear);
            sPort.WritePacket(packet);
            var replyPacket = new Packet();
            if (sPort.ReadPacket(ref replyPacket))
            {
                // Reads the first two reply bytes in the machine's byte order; Result keeps the
                // code even when it is nonzero.
                short res = BitConverter.ToInt16(replyPacket.GetData(), 0);
                Result = res;
                if (res == 0)
                    return true;
            }
            return false;
        }

        public static HelperSections ConvertSectionNameToSectionType(string sectionName)
        {
            // Matching is exact and case-sensitive; any other name, such as "PO", "request" or
            // null, falls through to Carrier.
            if (sectionName == "po")
                return HelperSections.PO;
            if (sectionName == "door")
                return HelperSections.Door;
            if (sectionName == "inspector")
                return HelperSections.Inspector;
            if (sectionName == "commodity")
                return HelperSections.Commodity;
            if (sectionName == "vendor")
                return HelperSections.Vendor;
            return HelperSections.Carrier;
        }

        
    }
}
