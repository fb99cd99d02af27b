/*
 * Writes the reusable behavior flag and succeeds only when the device answers with
 * SetAdvancedFunctionsOkFlag.
 */
using ElneRix.Packets;

namespace ElneRix.Operations
{
    public class SetBehaviorFlags : Operation
    {
        readonly bool _isReusable;

        public SetBehaviorFlags(bool isReusable)
        {
            _isReusable = isReusable;
        }

        public override bool DoAction(CustomComponents.QCSerial sPort, Executor executor)
        {
            SetStatus(string.Format("Set reusable option ({0})...", _isReusable));
            sPort.WritePacket(GetBehaviorPacket());

            Packet p = new Packet();
            // No reply, or a reply with any other operation, gives false.
            if (sPort.ReadPacket(ref p) && p.operation == (byte)PacketType.SetAdvancedFunctionsOkFlag)
            {
                return true;
            }
            return false;
        }

        private PacketWithAdditionalZeroByte GetBehaviorPacket()
        {
            return GetBehaviorPacket(_isReusable);
        }

        static private PacketWithAdditionalZeroByte GetBehaviorPacket(bool isReusable)
        {
            PacketWithAdditionalZeroByte expressReusableValuePacket = new PacketWithAdditionalZeroByte();
            expressReusableValuePacket.operation = (byte)PacketType.SetAdvancedFunctions;
            // One flag byte: 1 for reusable, 0 otherwise.
            expressReusableValuePacket.AddByte(GetBehaviorFlags(isReusable));

            return expressReusableValuePacket;
        }
        public static byte GetBehaviorFlags(bool isReusable)
        {
            // Same values as GetBehaviorFlagsOperation.GetBehaviorFlagsByte, so a flag written as
            // 1 reads back as reusable through ContainsReusableFlag.
            return (isReusable)
                       ? (byte)1 // 0b0000 0001
                       : (byte)0;
        }
    }
}
