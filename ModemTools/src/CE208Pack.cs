namespace ModemTools
{
	public partial class CE208
	{
		const byte CE208_WAKE_UP_CHAR = 0xFE;
		const byte CE208_CODE_OK_FL = 0x80;

		/// <summary>
		/// Builds the frame 0x68, address (6 bytes, low byte first), 0x68, control code, data
		/// length, data, checksum, 0x16 around the dataLen bytes that stand at the start of buf;
		/// ansLen gets the frame length. The checksum is the byte sum of the frame before it.
		/// </summary>
		private void FormPack(ref byte[] buf, ref int ansLen, byte ctrlCode, byte dataLen, ADDRTYPE addrType)
		{
			byte[] data = new byte[dataLen];
			ComFunc.Memcpy(ref data, 0, buf, 0, dataLen);
			switch (addrType)
			{
				case ADDRTYPE.BROADCAST:
					ComFunc.Memcpy(ref ReqAddr, CE208_BroadcastAddr);
					break;
				case ADDRTYPE.BROADCAST_READ_ADDR:
					ComFunc.Memcpy(ref ReqAddr, BroadcastAddr_ReadAddr);
					break;
				default:
					AddrToPack(ref ReqAddr, MeterAddr);
					break;
			}
			OperCode = ctrlCode;
			ComFunc.Memset(ref ReqData, 0, CE208_REQUEST_DATA_LEN);
			ComFunc.Memcpy(ref ReqData, 0, data, 0, System.Math.Min((int)dataLen, CE208_REQUEST_DATA_LEN));

			int i = 0;
			buf[i++] = CE208_PACK_START_CHAR;
			ComFunc.Memcpy(ref buf, (uint)i, ReqAddr, 0, CE208_ADDR_SYMBOLS_PACKED_N);
			i += CE208_ADDR_SYMBOLS_PACKED_N;
			buf[i++] = CE208_PACK_START_CHAR;
			buf[i++] = ctrlCode;
			buf[i++] = dataLen;
			ComFunc.Memcpy(ref buf, (uint)i, data, 0, dataLen);
			i += dataLen;
			buf[i] = CE208_CountCheckSum(ref buf, i);
			i++;
			buf[i++] = CE208_PACK_TERMINATOR;
			ansLen = i;
		}

		/// <summary>
		/// Checks the meter's answer frame (leading 0xFE bytes skipped): start characters, length,
		/// checksum, terminator, the success code of the request and, for a read, the echoed data
		/// identifier; then hands the data to the handler of the request state. Any fault raises
		/// ErMeterIncAns.
		/// </summary>
		private unsafe void InPacketPrc_(byte* pInBuf, int packetSize, ref MeterData meterData)
		{
			int offset = 0;
			while ((offset < packetSize) && (pInBuf[offset] == CE208_WAKE_UP_CHAR))
			{
				offset++;
			}
			byte* p = pInBuf + offset;
			int len = packetSize - offset;
			if ((len < CE208_SERV_LEN) || (p[0] != CE208_PACK_START_CHAR) ||
				(p[CE208_ADDR_SYMBOLS_PACKED_N + 1] != CE208_PACK_START_CHAR))
			{
				CE208_IncorrPacket();
			}
			byte code = p[CE208_PREFIX_LEN - 2];
			int dataLen = p[CE208_PREFIX_LEN - 1];
			if ((len < CE208_SERV_LEN + dataLen) ||
				(CountCheckSum(p, CE208_PREFIX_LEN + dataLen) != p[CE208_PREFIX_LEN + dataLen]) ||
				(p[CE208_PREFIX_LEN + dataLen + 1] != CE208_PACK_TERMINATOR) ||
				(code != (OperCode | CE208_CODE_OK_FL)))
			{
				CE208_IncorrPacket();
			}
			byte* pData = p + CE208_PREFIX_LEN;
			if (!CheckDataBytes(pData, dataLen))
			{
				CE208_IncorrPacket();
			}
			if (OperCode == CE208_CODE_READ_WITHOUT_FOLLOW_FRAME)
			{
				if ((dataLen < CE208_REQUEST_DATA_LEN) || (ComFunc.Memcmp(pData, ReqData, CE208_REQUEST_DATA_LEN) != 0))
				{
					CE208_IncorrPacket();
				}
				pData += CE208_REQUEST_DATA_LEN;
				dataLen -= CE208_REQUEST_DATA_LEN;
			}
			byte[] cpData = new byte[AnsBufLen];
			ComFunc.Memcpy(ref cpData, pData, dataLen);
			switch (State)
			{
				case COMMAND.READ_METER_ADDRESS:
					SendHelloProc(cpData, dataLen);
					meterData.Addr = MeterAddr;
					break;
				case COMMAND.READ_METER_TYPE:
					meterData.TypeDesc = TELTAVAN_GetMeterTypeProc(cpData, dataLen);
					break;
				case COMMAND.READ_FACTORY_NUM:
					CE208_ReadMeterNumberProc(cpData, dataLen, meterData.TypeDesc);
					meterData.FacNumber = FactoryNumber;
					break;
				default:
					CE208_IncorrPacket();
					break;
			}
		}
	}
}
