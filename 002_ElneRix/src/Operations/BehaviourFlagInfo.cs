/*
 * Describes a four-byte configuration block in which each configuration byte is followed by its
 * CRC-8 check byte. The block counts as reusable only when both check bytes match and the
 * SETCONF_REUSED bit is set in the first configuration byte.
 */
using System.Runtime.InteropServices;
using ElneRix.Packets;

namespace ElneRix.Operations
{
    public class BehaviourFlagInfo
    {
        const byte SETCONF_REUSED = 1;
        const byte SETCONF_F02 = 2;
        const byte SETCONF_F04 = 4;
        const byte SETCONF_F08 = 8;
        const byte SETCONF_F10 = 16;
        const byte SETCONF_F20 = 32;
        const byte SETCONF_F40 = 64;
        const byte SETCONF_F80 = 128;

        /// <summary>
        /// Sequential layout with Pack = 1 keeps the four fields as four consecutive bytes, so the
        /// struct can be marshalled directly from received bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]        
        public struct setConf_t
        {
            byte setConf;
            byte chk;
            byte setConf1;
            byte chk1;            

            private bool IsValid()
            {
                // Both halves must pass, so a mismatch in setConf1 alone makes the whole block
                // invalid.
                return chk == CalcCrc8.GetCrc(setConf) &&
                    chk1 == CalcCrc8.GetCrc(setConf1);
            }

            /// <summary>
            /// The SETCONF_REUSED bit must be set; other bits set alongside it do not matter.
            /// </summary>
            public bool IsReusable()
            {
                return IsValid() && 
                    chk == CalcCrc8.GetCrc(setConf) && 
                    (setConf & SETCONF_REUSED) != 0; 
            }
        }
        
    }
}
