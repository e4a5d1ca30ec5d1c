/*
 * Base for request types. Subclasses supply the control code and data, and Send wraps them with
 * the stored address in a Frame, sends it and passes the reply code and data to SetRecive.
 * SendAnswer sends a one-off frame without keeping its reply.
 */
using System.Runtime.InteropServices;

namespace ce208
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

		public virtual void SetRecive(byte codeOperation, byte[] data)
		{
			// Only the code is kept here; subclasses call this and keep the data themselves.
			this.reciveCode = codeOperation;
		}

		public void Send()
		{
			Frame frame = new Frame(this.address, this.GetCodeOperation(), this.GetSendData(), this.isValidate);
			frame.Send();
			this.SetRecive(frame.GetResiveCode(), frame.GetResiveData());
			if (frame != null)
			{
				frame.Dispose();
			}
		}

		public virtual byte[] GetReadData()
		{
			return new byte[0];
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool IsRequest()
		{
			return true;
		}

		public static void SendAnswer(byte[] bcdAddress, byte controlCode, byte[] data)
		{
			Frame frame = new Frame(bcdAddress, controlCode, data, false);
			frame.Send();
			if (frame != null)
			{
				frame.Dispose();
			}
		}

		private static int WaitAfterBroadCast = 2500;

		public bool isBroadCast;

		private byte[] address;

		private bool isValidate;
	}
}
