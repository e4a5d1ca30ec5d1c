using System.Runtime.InteropServices;

namespace ce305
{
	internal abstract partial class IDataFrame
	{
		/// <summary>
		/// Sets the six BCD address bytes the frame goes to, whether the reply's address is
		/// checked, and whether the frame is a broadcast.
		/// </summary>
		public void SetAddress(byte[] address, [MarshalAs(UnmanagedType.U1)] bool isValidate, [MarshalAs(UnmanagedType.U1)] bool isBroadCast)
		{
			this.address = address;
			this.isValidate = isValidate;
			this.isBroadCast = isBroadCast;
		}

		public void Send()
		{
			Frame frame = new Frame(this.address, this.GetCodeOperation(), this.GetSendData(), this.isValidate);
			frame.Send();
			this.SetRecive(frame.GetResiveCode(), frame.GetResiveData());
			frame.Dispose();
		}

		/// <summary>
		/// The control code of the last reply; 0 when none came.
		/// </summary>
		public byte GetReciveCode()
		{
			return this.reciveCode;
		}

		private byte reciveCode;
	}
}
