/*
 * Supplies the default hooks that Send calls: an empty payload, control code 0, and a SetRecive
 * that keeps only the reply's control code for GetReciveCode.
 */
namespace ce305
{
	internal abstract partial class IDataFrame
	{
		public virtual byte[] GetSendData()
		{
			return new byte[0];
		}

		public virtual byte GetCodeOperation()
		{
			return 0;
		}

		/// <summary>
		/// An override that skips this base call leaves GetReciveCode returning the previous code.
		/// </summary>
		public virtual void SetRecive(byte codeOperation, byte[] data)
		{
			this.reciveCode = codeOperation;
		}

		/// <summary>
		/// The wait after a broadcast is 2500 ms.
		/// </summary>
		private static int WaitAfterBroadCast = 2500;

		public bool isReadAddress;

		private byte[] address;

		private bool isValidate;

		private bool isBroadCast;
	}
}
