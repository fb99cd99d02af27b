/*
 * Checks how ElneRix packets build their frames and how they read replies, working on byte arrays
 * with no device attached. The checksum XOR lives in the static Packet.chsumXORnumber, and tests
 * set it directly, so ResetXor puts it back to 0 after every test.
 */
using System.Collections;
using System.Linq;
using NUnit.Framework;
using ElneRix.Operations;
using ElneRix.Packets;

namespace Tests
{
	[TestFixture]
	public class PacketTests
	{
		[TearDown]
		public void ResetXor() { Packet.chsumXORnumber = 0; }

		/// <summary>
		/// GetBytes returns an ArrayList of boxed bytes, so the items are unboxed into an array
		/// before comparing.
		/// </summary>
		static byte[] Bytes(ArrayList list) { return list.Cast<byte>().ToArray(); }

		[Test]
		public void FramesCarryLengthXoredSumAndLeadingZero()
		{
			// Hello 00 FE 01 00 05 A1 / 04; reply OK FE 02 00 05 A0 / 05; read 0x0080 (sum 0x18C wraps).
			foreach (byte xor in new byte[] { 0xA5, 0x00 })
			{
				Packet.chsumXORnumber = xor;
				var hello = new PacketWithAdditionalZeroByte(1);
				// The hello bytes FE+01+00+05 sum to 0x104, whose low byte is 04, and that is
				// XORed with the current number. GetBytes adds the leading 00, while GetBytesArr
				// leaves it out.
				Assert.That(Bytes(hello.GetBytes()), Is.EqualTo(new byte[] { 0x00, 0xFE, 0x01, 0x00, 0x05, (byte)(0x04 ^ xor) }));
				Assert.That(hello.GetBytesArr(), Is.EqualTo(new byte[] { 0xFE, 0x01, 0x00, 0x05, (byte)(0x04 ^ xor) }));
				Assert.That(Bytes(new Packet(2).GetBytes()), Is.EqualTo(new byte[] { 0xFE, 0x02, 0x00, 0x05, (byte)(0x05 ^ xor) }));
				Assert.That(new GetDataPacket((short)0x80).GetBytesArr(), Is.EqualTo(new byte[] { 0xFE, 0x07, 0x00, 0x07, 0x00, 0x80, (byte)(0x8C ^ xor) }));
			}
		}

		[Test]
		public void BehaviourFlagsTrustOnlyBytesWithMatchingCrc8()
		{
			Assert.That(new[] { CalcCrc8.GetCrc(0), CalcCrc8.GetCrc(1), CalcCrc8.GetCrc(0x80) }, Is.EqualTo(new byte[] { 0x00, 0x07, 0x89 }));
			// Reply to a read of 0xFA: address echo, then flag A, CRC8(A), flag B, CRC8(B).
			var type = typeof(Packet).Assembly.GetType("ElneRix.Packets.BehaviourPacket");
			System.Func<byte[], bool> reusable = d => {
				var p = (Packet)System.Activator.CreateInstance(type);
				p.data = new ArrayList(new byte[] { 0x00, 0xFA }.Concat(d).ToArray());
				return (bool)type.GetMethod("IsReusable").Invoke(p, null);
			};
			// Flag A is 1 and its CRC is 7, which equals GetCrc(1), so flag A is trusted.
			Assert.That(reusable(new byte[] { 1, 7, 0, 0 }), Is.True);
			Assert.That(reusable(new byte[] { 1, 6, 1, 7 }), Is.True, "falls back to flag B");
			// When neither flag carries a matching CRC, the packet is not reusable, even though
			// both flags are 1.
			Assert.That(reusable(new byte[] { 1, 6, 1, 6 }), Is.False);
		}

		[Test]
		public void BlankSerialLeavesNoConfigurationToSend()
		{
			var setData = new DefaultSetDataOperation();
			setData.SetData(7, 0, 20, " ", 30, 40, 31, 41, 32, 42, 0x47, 45);
			// A serial made only of a space leaves nothing to send, so DoAction returns false.
			Assert.That(setData.DoAction(null, null), Is.False);
		}

		[Test]
		public void AfterStopCountIsBigEndianAtData30AndZeroWhenShort()
		{
			var reply = new Packet(2);
			// Data bytes 30 and 31 are 01 and 02, and every other byte is FF, so a big-endian read
			// gives 0x0102, which is 258.
			for (int i = 0; i < 34; i++) reply.AddByte(i == 30 ? (byte)0x01 : i == 31 ? (byte)0x02 : (byte)0xFF);
			Assert.That(reply.ToRSamplesAfterStopPacket().AfterStopCount, Is.EqualTo(0x0102));
			// An empty packet is too short to reach byte 30, so the count is 0.
			Assert.That(new RSamplesAfterStopPacket().AfterStopCount, Is.Zero);
		}
	}
}
