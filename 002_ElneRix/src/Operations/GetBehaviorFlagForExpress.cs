/*
 * Requests the behavior-flag block with a 0xFA data request and copies the reply into a setConf_t.
 */
using System.Linq;
using System.Runtime.InteropServices;
using ElneRix.Packets;

namespace ElneRix.Operations
{    
    /// <summary>
    /// Get behavior flag for boomarang recorders
    /// </summary>
    public class GetBehaviorFlagForExpress:Operation
    {
        public BehaviourFlagInfo.setConf_t setConf;

        public override bool DoAction(QCSerial sPort, Executor executor)
        {
            var packet = new GetDataPacket(0xFA);
            sPort.WritePacket(packet);

            var answer = new Packet();
            if (sPort.ReadPacket(ref answer))
            {
                // The first two reply data bytes are skipped; the next four fill setConf, chk,
                // setConf1 and chk1 in that order.
                setConf = ByteArrayToStructure<BehaviourFlagInfo.setConf_t>(answer.data.Cast<byte>().Skip(2).ToArray());
                return true;
            }
            return false;
        }
        
        private T ByteArrayToStructure<T>(byte[] bytes) where T : struct
        {
            // Pinning stops the garbage collector from moving the array while PtrToStructure
            // copies from its address; the handle is freed right after the copy.
            var handle = GCHandle.Alloc(bytes, GCHandleType.Pinned);
            T stuff = (T)Marshal.PtrToStructure(handle.AddrOfPinnedObject(), typeof(T));
            handle.Free();
            return stuff;

       }
    }
}
