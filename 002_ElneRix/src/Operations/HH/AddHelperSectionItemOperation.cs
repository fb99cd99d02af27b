/*
 * Sends one text item for a helper section to the device. The text is cut to the section's length
 * limit and converted to ASCII, then the device's signed result code is read.
 */
using System;
using ElneRix.Packets;

namespace ElneRix.Operations.HH
{
    public class AddHelperSectionItemOperation : Operation
    {
        private string _itemText;
        private readonly ClearHelperSectionOperation.HelperSections _helperSection;

        public AddHelperSectionItemOperation(string itemText, ClearHelperSectionOperation.HelperSections helperSection)
        {
            _itemText = itemText;
            _helperSection = helperSection;
        }

        public override bool DoAction(CustomComponents.QCSerial sPort, Executor executor)
        {
            PacketWithAdditionalZeroByte packet = new PacketWithAdditionalZeroByte((byte)PacketType.AddTextToHelperSection);
            // The section byte comes right after the operation, before the text.
            packet.AddByte((byte) _helperSection);

            var text = _itemText;
            // Door and Inspector items keep at most 20 characters.
            if (_helperSection == ClearHelperSectionOperation.HelperSections.Door ||
                            _helperSection == ClearHelperSectionOperation.HelperSections.Inspector)
            {
                if (_itemText.Length > 20)
                    text = _itemText.Substring(0, 20);
            }
            else
            {
                // Request text longer than 40 is cut to 40. Any text that reaches the else-if and
                // is longer than 31 is cut to 31.
                if (_helperSection == ClearHelperSectionOperation.HelperSections.Request && _itemText.Length > 40)
                    text = _itemText.Substring(0, 40);
                else if (_itemText.Length > 31)
                    text = _itemText.Substring(0, 31);
            }

            byte[] unicodeArray = System.Text.Encoding.UTF8.GetBytes(text);
            // Characters outside ASCII become '?' through the ASCII encoder's default replacement.
            var asciiBytes = System.Text.Encoding.Convert(System.Text.Encoding.UTF8, System.Text.Encoding.ASCII, unicodeArray);

            for (int i = 0; i < asciiBytes.Length; i++)
                packet.AddByte(asciiBytes[i]);

            sPort.WritePacket(packet);

            Packet response = new Packet();
            if (sPort.ReadPacket(ref response))
            {
                // The first two data bytes are read as a signed 16-bit code in machine byte order;
                // 0 means success.
                short opResult = BitConverter.ToInt16(response.GetData(), 0);
                if (opResult != 0)
                {
                    // Codes -2, -3 and any other nonzero value all return false, as does a missing
                    // reply.
                    if (opResult == -2)
                    {
                        return false;
                    }
                    else if (opResult == -3)
                    {
                        return false;
                    }

                    return false;
                }
            }
            else
            {
                return false;
            }

            return true;
        }
    }
}
