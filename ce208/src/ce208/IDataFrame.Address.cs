using System.Runtime.InteropServices;

namespace ce208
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
