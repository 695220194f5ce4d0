/*
 * Checks the acquisition buffers with a small test data type: a ring of three that overwrites its
 * oldest entry, a data buffer of two blocks read in write order, and a router that holds back a
 * partly received element until its remaining bytes arrive.
 */
using RaltaLia.Acq;
using RaltaLia.Collections;
using Xunit;

namespace RaltaLia.Tests
{
	internal class TestAcqData : LVAcqData
	{
		public TestAcqData() : base(LVAcqDataType.Info, 8) { }
		/// <summary>
		/// A copy, so a test reading the bytes cannot change the block's own data.
		/// </summary>
		public byte[] Bytes { get { return (byte[])mData.Clone(); } }
		public override object Clone() { return MemberwiseClone(); }
	}

	public class AcqBufferTests
	{
		[Fact]
		public void RingBufferReadsInOrderAndDropsTheOldestWhenFull()
		{
			LVRingBuffer ring = new LVRingBuffer(typeof(object), 3);
			for (int i = 1; i <= 4; i++)
				ring.Write(i);
			Assert.True(ring.IsFull());
			// Four writes into three slots: 1 is gone and the rest come out oldest first.
			Assert.Equal(new object[] { 2, 3, 4 }, new[] { ring.Read(), ring.Read(), ring.Read() });
			Assert.True(ring.IsEmpty());
		}

		[Fact]
		public void AcqDataBufferHandsWrittenBlocksToTheReaderInOrder()
		{
			LVAcqDataBuffer buffer = new LVAcqDataBuffer(typeof(TestAcqData), 2, true);
			buffer.Write(new byte[] { 1 }, 0, 1);
			buffer.Write(new byte[] { 2 }, 0, 1);
			buffer.Write(new byte[] { 3 }, 0, 1);
			// With room for two, the third write pushed out the block holding 1.
			Assert.Equal(2, ((TestAcqData)buffer.Read(100)).Bytes[0]);
			Assert.Equal(3, ((TestAcqData)buffer.Read(100)).Bytes[0]);
			Assert.Null(buffer.Read(50));
		}

		[Fact]
		public void RouterReassemblesAnElementSplitAcrossTwoCalls()
		{
			LVAcqDataBuffer buffer = new LVAcqDataBuffer(typeof(TestAcqData), 4, true);
			LVAcqDataVirtualBuffer buffers = new LVAcqDataVirtualBuffer();
			buffers.AddBuffer(buffer);
			LVAcqDataRouter router = new LVAcqDataRouter(buffers);
			// Transmission header (id 0, 10 bytes), element header (data id, key Info = 0, 6 bytes),
			// then six payload bytes, split after the second one.
			byte[] frame = { 0, 0, 0, 10, 7, 0, 0, 6, 11, 12, 13, 14, 15, 16 };
			router.ProcessData(frame, 10);
			// The first ten bytes hold both headers but only two of the six payload bytes, so no
			// element is stored yet.
			Assert.Equal(0, buffer.Size);
			byte[] rest = new byte[4];
			System.Array.Copy(frame, 10, rest, 0, 4);
			router.ProcessData(rest, 4);
			TestAcqData data = (TestAcqData)buffer.Read(100);
			Assert.Equal(new byte[] { 11, 12, 13, 14, 15, 16 }, new System.ArraySegment<byte>(data.Bytes, 0, 6));
		}
	}
}
