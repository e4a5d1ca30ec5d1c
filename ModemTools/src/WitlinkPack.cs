namespace ModemTools
{
	public partial class Witlink
	{
		/// <summary>
		/// Frames the len bytes at the start of buf (AFN, FN and data): header 0x68, frame length,
		/// null byte, control word (downlink, from the initiating station, micro-power radio),
		/// 6-byte information field, the bytes, checksum from the control word on, 0x16. Returns
		/// the frame length, len + 12.
		/// </summary>
		public static int FormWitlinkPack(byte[] buf, int len)
		{
			Init();
			ComFunc.Memmove(ref buf, PACK_PREFIX_LEN, 0, len);
			ControlWordData cw = new ControlWordData();
			cw.Dir = 0;
			cw.Prm = 1;
			cw.CommMethod = CommMethods[(byte)CommMethodsInds.MicroPower];
			byte controlWord = 0;
			new Witlink().CommMethodDataSet(ref controlWord, cw);

			int i = 0;
			buf[i++] = FrameHeaderVal;
			buf[i++] = (byte)(PACK_PREFIX_LEN + len + PACK_POSTFIX_LEN);
			buf[i++] = DefByte;
			buf[i++] = controlWord;
			for (int j = 0; j < InfoFieldLen; j++)
			{
				buf[i++] = DefByte;
			}
			i = PACK_PREFIX_LEN + len;
			buf[i] = GetCheckSum(buf, i, CheckSumCountOffset);
			i++;
			buf[i++] = EndByteVal;
			return i;
		}
	}
}
