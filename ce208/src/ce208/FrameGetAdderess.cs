/*
 * Sends control code 19 with no data to an address of six 170 bytes and keeps the reply data as
 * the meter address.
 */
namespace ce208
{
	internal class FrameGetAdderess : IDataFrame
	{
		public FrameGetAdderess()
		{
			byte[] array = new byte[6];
			array[0] = 170;
			array[1] = 170;
			array[2] = 170;
			array[3] = 170;
			array[4] = 170;
			array[5] = 170;
			this.SetAddress(array, false, false);
		}

		public override byte[] GetSendData()
		{
			return new byte[0];
		}

		public override byte GetCodeOperation()
		{
			return 19;
		}

		public override void SetRecive(byte codeOperation, byte[] data)
		{
			base.SetRecive(codeOperation, data);
			// This is null until Send completes; a reply that fails parsing leaves it as an empty
			// array.
			this.ceAddress = data;
		}

		public byte[] GetCEAddress()
		{
			return this.ceAddress;
		}

		public override byte[] GetReadData()
		{
			return this.ceAddress;
		}

		private static byte CC = 19;

		private byte[] ceAddress;
	}
}
