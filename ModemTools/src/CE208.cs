/*
 * Builds request frames for a meter and decodes the data fields of its replies. GetPack chooses a
 * four-byte request for a COMMAND, records the command in State, encodes it with CE208_DataToPack
 * and passes it to FormPack; a meter-address query goes through SendHello instead, as a broadcast
 * with no data. Received frames reach InPacketPrc_ through a pinned pointer. PackToData,
 * UnpackNumber and the *Proc helpers undo the byte encoding and turn BCD bytes into the strings
 * kept in MeterAddr and FactoryNumber.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace ModemTools
{
    public partial class CE208
    {
        public const string ErMeterIncAns = "Некорректный ответ от счётчика";
        public const String ErException = "_CE208 CONTROL EXCEPTION_";

        /// <summary>
        /// Four-byte request identifiers. The private GetPack writes the chosen one into buf in
        /// reverse order, with 0x33 added to each byte.
        /// </summary>
        public static byte[] CmdDate = new byte[] {
           (byte) 0x04, (byte) 0x00,(byte) 0x01, (byte) 0x01
        };

        public static byte[] CmdTime = new byte[] {
           (byte) 0x04, (byte) 0x00,(byte) 0x01, (byte) 0x02
        };

        public static byte[] CmdReadMeterNumber = new byte[] {
           (byte) 0x04, (byte) 0x00,(byte) 0x04, (byte) 0x02
        };

        public static byte[] GetSkopData = new byte[] {
           (byte) 0x04, (byte) 0x80,(byte) 0x01, (byte) 0x04
        };

        const int AnsBufLen = 0x1FF;

        private byte CE208_PREFIX_LEN;  //from CE208_PACK_PREFIX
        private byte CE208_POSTFIX_LEN; //from CE208_PACK_POSTFIX
        private byte CE208_SERV_LEN; //CE208_PREFIX_LEN + CE208_POSTFIX_LEN

        private byte[] CE208_BroadcastAddr = new byte[6] { 0x99, 0x99, 0x99, 0x99, 0x99, 0x99 };
        private byte[] BroadcastAddr_ReadAddr = new byte[6] { 0xAA, 0xAA, 0xAA, 0xAA, 0xAA, 0xAA };
        private byte[] ReqData = new byte[4];
        private byte[] ReqAddr = new byte[6];
        /// <summary>
        /// Two decimal digits fit in each packed BCD byte, so 6 bytes give the 12 address digits
        /// and 8 bytes give the 16 meter-number digits.
        /// </summary>
        protected const byte CE208_ADDR_SYMBOLS_MAX_N = 12;
        protected const byte CE208_ADDR_SYMBOLS_PACKED_N = 6;
        protected const byte CE208_METER_NUMBER_SYMBOLS_N = 16;
        protected const byte CE208_METER_NUMBER_SYMBOLS_PACKED_N = 8;
        protected enum ADDRTYPE
        {
            ADDR = 0,
            BROADCAST,
            BROADCAST_READ_ADDR,
            N
        }

        protected const byte CE208_REQUEST_DATA_LEN = 4;
        protected const byte CE208_OPERATOR_CODE_LEN = 4;

        /// <summary>
        /// Added to each application data byte on send and subtracted on receive, wrapping modulo
        /// 256.
        /// </summary>
        protected const byte CE208_APPLDATA_BYTE_OFFSET = 0x33;
        
        protected const byte CE208_CODE_READ_WITHOUT_FOLLOW_FRAME = 0x11;
        protected const byte CE208_CODE_READ_WITH_FOLLOW_FRAME = 0x12;
        protected const byte CE208_CODE_READ_ADDR = 0x13;
        protected const byte CE208_CODE_WRITE = 0x14;
        protected const byte CE208_CODE_TIME_CALIBRATION = 0x08;
        protected const byte CE208_CODE_RELAY_CHANGE = 0x1C;
        protected const byte CE208_CODE_CHANGE_PASS = 0x18;

        /// <summary>
        /// Most answer codes are the request code plus 0x80 (0x11 to 0x91, 0x14 to 0x94), but 0x12
        /// is answered by 0xB1. Each error code is the request code plus 0xC0, e.g. 0x11 to 0xD1.
        /// </summary>
        protected const byte CE208_CODE_OK_READ_WITHOUT_FOLLOW_FRAME = 0x91;
        protected const byte CE208_CODE_OK_READ_WITH_FOLLOW_FRAME = 0xB1;
        protected const byte CE208_CODE_OK_READ_ADDR = 0x93;
        protected const byte CE208_CODE_OK_WRITE = 0x94;
        protected const byte CE208_CODE_OK_RELAY_CHANGE = 0x9C;
        protected const byte CE208_CODE_OK_CHANGE_PASS = 0x98;

        protected const byte CE208_CODE_ERR_READ_WITHOUT_FOLLOW_FRAME = 0xD1;
        protected const byte CE208_CODE_ERR_READ_WITH_FOLLOW_FRAME = 0xD2;
        protected const byte CE208_CODE_ERR_WRITE = 0xD4;

        /// <summary>
        /// An encoded byte is its raw value plus 0x33, so the range 0x33..0xCC matches raw values
        /// 0x00..0x99, the range of a two-digit BCD byte.
        /// </summary>
        protected const byte CE208_BYTE_DATA_VAL_MIN = 0x33;
        protected const byte CE208_BYTE_DATA_VAL_MAX = 0xCC;


        const byte CE208_PACK_START_CHAR = 0x68;
        const byte CE208_PACK_TERMINATOR = 0x16;

        /// <summary>
        /// With Pack = 1 there is no padding, so sizeof gives 1 + 6 + 1 + 1 + 1 = 10 bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        unsafe struct CE208_PACK_PREFIX
        {
            public byte StartChar;
            public fixed byte MeterAddr[6];
            public byte StartChar1;
            public byte ControlCode;
            public byte DataLen;
        };

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        struct CE208_PACK_POSTFIX
        {
            public byte CheckCode;
            public byte Terminator;
        };

        private byte OperCode;

        public string MeterAddr;
        public string FactoryNumber;

        /// <summary>
        /// Last command a request was built for. It stays COMMAND.N until GetPack or SendHello sets
        /// it.
        /// </summary>
        private COMMAND State;

        /// <summary>
        /// The frame overhead is measured once here; sizeof on these structs needs the unsafe
        /// context, and the results are 10, 2 and 12.
        /// </summary>
        public unsafe CE208(string meterAddr)
        {
            CE208_PREFIX_LEN = (byte)sizeof(CE208.CE208_PACK_PREFIX);
            CE208_POSTFIX_LEN = (byte)sizeof(CE208.CE208_PACK_POSTFIX);
            CE208_SERV_LEN = (byte)(CE208_PREFIX_LEN + CE208_POSTFIX_LEN);
            this.MeterAddr = meterAddr;
            this.State = COMMAND.N;
        }

        public void SetMeterAddr(string meterAddr)
        {
            this.MeterAddr = meterAddr;
        }

        /// <summary>
        /// Writes the frame for cmd into buf and its length into ansLen. Each recognised read
        /// command sets State before the frame is built. READ_METER_ADDRESS leaves through
        /// SendHello, which sets State itself. Any other command leaves State unchanged and sends
        /// CmdDate, the initial value of cpData.
        /// </summary>
        public void GetPack(COMMAND cmd, ref byte[] buf, ref int ansLen)
        {
            byte[] cpData = CE208.CmdDate;
            switch (cmd)
            {
                case COMMAND.READ_DATE:
                    State = COMMAND.READ_DATE;
                    cpData = CE208.CmdDate;
                    break;
                case COMMAND.READ_TIME:
                    State = COMMAND.READ_TIME;
                    cpData = CE208.CmdTime;
                    break;
                case COMMAND.READ_METER_ADDRESS:
                    SendHello(ref buf, ref ansLen);
                    return;
                case COMMAND.READ_FACTORY_NUM:
                    State = COMMAND.READ_FACTORY_NUM;
                    cpData = CE208.CmdReadMeterNumber;
                    break;
                case COMMAND.READ_METER_TYPE:
                    State = cmd;
                    cpData = GetSkopData;
                    break;
                default:
                    break;
            }
            GetPack(cpData, ref buf, ref ansLen);
        }

        /// <summary>
        /// Pins inBuf so the pointer passed to InPacketPrc_ stays valid for the whole call; it must
        /// not be kept after the fixed block ends.
        /// </summary>
        public unsafe void InPacketPrc(byte[] inBuf, int packetSize, ref MeterData meterData)
        {
            fixed (byte* pInBuf = inBuf)
            {
                this.InPacketPrc_(pInBuf, packetSize, ref meterData);
            }
        }

        /// <summary>
        /// Returns the SKOP name when the decoded reply is ASCII text that
        /// TELTAVAN_GetMeterSkopVerDesc accepts, and the NINS name otherwise, including for an
        /// empty reply.
        /// </summary>
        private string TELTAVAN_GetMeterTypeProc(byte[] cpData, int dataLen)
        {
            if (dataLen == 0)
                return Cstr.MeterTypeNames[(int)ComCse.MeterType.NINS].RusName;

            byte[] ans = new byte[AnsBufLen];
            this.PackToData(ans, cpData, dataLen);
            // ans holds AnsBufLen (511) bytes, so this terminator needs dataLen below 511.
            ans[dataLen] = 0;

            char[] chans = System.Text.Encoding.ASCII.GetChars(ans, 0, dataLen);

            if (TELTAVAN_GetMeterSkopVerDesc(chans, dataLen))
                return Cstr.MeterTypeNames[(int)ComCse.MeterType.SKOP].RusName;
            else return Cstr.MeterTypeNames[(int)ComCse.MeterType.NINS].RusName;
        }

        const char TELTAVAN_METER_VER_DATA_SEPARATOR = ',';

        /// <summary>
        /// Accepts text made only of digits and separators up to a second separator, which must be
        /// present. Anything after that separator is ignored, and the part before it must parse as
        /// a double.
        /// </summary>
        private bool TELTAVAN_GetMeterSkopVerDesc(char[] pData, int dataLen)
        {
            byte i = 0;
            byte sepCount = 0;
            double dTest = 0;
            string sbuf = "";

            // sbuf grows in the loop's iterator part, so it takes in the first separator (the
            // continue still runs it) but not the second (break skips it). For example, "12,34,x"
            // leaves sbuf = "12,34".
            for (i = 0; i < dataLen; sbuf += pData[i].ToString(), i++)
            {
                if (pData[i] == TELTAVAN_METER_VER_DATA_SEPARATOR)
                {
                    sepCount++;
                    if (sepCount == 1) continue;
                    if (sepCount == 2)
                    {
                        pData[i] = '\0';
                        break;
                    }
                }
                else
                {
                    byte x = 0;
                    // Any character other than a digit or the separator rejects the text at once.
                    if (byte.TryParse(pData[i].ToString(), out x) == false)
                        return false;
                }
            }

            if (sepCount != 2)
                return false;

            if (double.TryParse(sbuf, out dTest) == true)
                return true;

            return false;
        }

        /// <summary>
        /// Sum of the first len bytes, kept modulo 256; e.g. 0x68 + 0xA0 = 0x108 gives 0x08.
        /// </summary>
        private byte CE208_CountCheckSum(ref byte[] pBuf, int len)
        {
            byte i;
            uint sum = 0;
            for (i = 0; i < len; i++)
                sum += pBuf[i];

            sum %= 0x0100;
            return (byte)sum;
        }

        private unsafe byte CountCheckSum(byte * pBuf, int len)
        {
            byte i;
            uint sum = 0;
            for (i = 0; i < len; i++)
                sum += pBuf[i];

            sum %= 0x0100;
            return (byte)sum;
        }

        /// <summary>
        /// Packs an address string two characters per byte, most significant first, and returns the
        /// number of bytes written. For example, "12345" has odd length, so it gives {0x01, 0x23,
        /// 0x45} and returns 3. The first 6 bytes are cleared beforehand, so pMeterAddr needs at
        /// least that length.
        /// </summary>
        private byte CE208_FormAddr(ref byte[] pMeterAddr, string pDeviceId)
        {
            byte i = 0, j = 0;
            bool evenFl = true;
            string bufer = "";
            ComFunc.Memset(ref pMeterAddr, (byte)0, 6);
            byte[] addrToPackTmp = new byte[3];
            addrToPackTmp[2] = 0;

            if (pDeviceId.Length % 2 > 0)
                evenFl = false;

            for (i = 0; i < (byte)pDeviceId.Length; j++)
            {
                if (evenFl)
                {
                    bufer = pDeviceId[i].ToString();
                    bufer += pDeviceId[i + 1].ToString();
                    // The pair is parsed as hex, so "12" becomes 0x12 and decimal digits end up as
                    // BCD.
                    pMeterAddr[j] = System.Convert.ToByte(bufer, 16);
                    i += 2;
                }
                else
                {
                    bufer = "0";
                    bufer += pDeviceId[0].ToString();
                    pMeterAddr[j] = System.Convert.ToByte(bufer, 16);
                    i++;
                    evenFl = true;
                }
            }
            return j;
        }

        /// <summary>
        /// Copies dataLen bytes into pBuf in reverse order, adding 0x33 to each when ApplDataFl is
        /// set. For example, {0x01, 0x02} becomes {0x35, 0x34}, or {0x02, 0x01} without the flag.
        /// </summary>
        private void CE208_DataToPack(ref byte[] pBuf, byte[] pData, byte dataLen, bool ApplDataFl)
        {
            byte i = 0, j = (byte)(dataLen - 1);
            for (i = 0; i < dataLen; i++)
            {
                if (ApplDataFl)
                {
                    pBuf[i] = (byte)(pData[j] + CE208_APPLDATA_BYTE_OFFSET);
                }
                else
                {
                    pBuf[i] = pData[j];
                }
                j--;
            }
        }

        /// <summary>
        /// Builds the 6-byte address field: digits packed by CE208_FormAddr, then reversed with no
        /// offset, with zeros left after a short address. For example, "12345" gives {0x45, 0x23,
        /// 0x01, 0, 0, 0}.
        /// </summary>
        private void AddrToPack(ref byte[] pMeterAddr, string addr)
        {
            byte j;
            byte[] addrToPackTmp = new byte[6];

            ComFunc.Memset(ref pMeterAddr, (byte)0, 6);

            j = CE208_FormAddr(ref addrToPackTmp, addr);
            CE208_DataToPack(ref pMeterAddr, addrToPackTmp, j, false);
        }

        private void CE208_IncorrPacket()
        {
            Main.ThrowErr(ErMeterIncAns);
        }

        /// <summary>
        /// True when all len bytes lie in 0x33..0xCC; len 0 returns true.
        /// </summary>
        private unsafe bool CheckDataBytes(byte* pBuf, int len)
        {
            for (int i = 0; i < len; i++)
            {
                if (pBuf[i] < CE208_BYTE_DATA_VAL_MIN || pBuf[i] > CE208_BYTE_DATA_VAL_MAX)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Inverse of the offset form of CE208_DataToPack: reverses dataLen bytes and subtracts
        /// 0x33, so received {0x35, 0x34} yields {0x01, 0x02}.
        /// </summary>
        private void PackToData(byte[] pData, byte[] pBuf, int dataLen)
        {
            byte i = 0;
            int j = dataLen - 1;
            for (i = 0; i < dataLen; i++)
            {
                pData[i] = (byte)(pBuf[j] - CE208_APPLDATA_BYTE_OFFSET);
                j--;
            }
        }

        private void GetPack(byte[] cmd, ref byte[] buf, ref int ansLen)
        {
            // The request is encoded into buf before FormPack is called with data length 4, read
            // code 0x11 and the ADDR type.
            CE208_DataToPack(ref buf, cmd, CE208_REQUEST_DATA_LEN, true);

            FormPack(ref buf, ref ansLen, CE208_CODE_READ_WITHOUT_FOLLOW_FRAME,
                CE208_REQUEST_DATA_LEN, ADDRTYPE.ADDR);
            
        }

        /// <summary>
        /// Address query with no data field, using code 0x13 and BROADCAST_READ_ADDR. State is set
        /// here because GetPack returns for this command without setting it.
        /// </summary>
        private void SendHello(ref byte[] buf, ref int ansLen)
        {
            State = COMMAND.READ_METER_ADDRESS;
            FormPack(ref buf, ref ansLen, CE208_CODE_READ_ADDR, 0, ADDRTYPE.BROADCAST_READ_ADDR);
        }

        /// <summary>
        /// Decodes the reply and reads its first 6 bytes as BCD into 12 digits, then stores them in
        /// MeterAddr without leading zeros. For example, decoded {0x00, 0x00, 0x01, 0x23, 0x45,
        /// 0x67} gives "1234567". It returns true in every case.
        /// </summary>
        private bool SendHelloProc(byte[] cpData, int dataLen)
        {
            byte[] ans = new byte[AnsBufLen];
            string bufer = "";

            this.PackToData(ans, cpData, dataLen);

            UnpackNumber(ref ans, ref bufer, CE208_ADDR_SYMBOLS_PACKED_N);
            MeterAddr = RemoveNullPrefix(ref bufer, CE208_ADDR_SYMBOLS_MAX_N);
            return true;
        }

        /// <summary>
        /// For NINS, the first 8 decoded bytes are read as BCD into 16 digits. For SKOP, the
        /// decoded bytes are read as UTF-8 and cut at the first NUL. Any other description leaves
        /// FactoryNumber unchanged.
        /// </summary>
        private void CE208_ReadMeterNumberProc(byte[] cpData, int dataLen, string meterTypeDesc)
        {
            byte[] ans = new byte[AnsBufLen];
            this.PackToData(ans, cpData, dataLen);
            if (meterTypeDesc == Cstr.MeterTypeNames[(int)ComCse.MeterType.NINS].RusName)
            {
                this.UnpackNumber(ref ans, ref FactoryNumber, CE208_METER_NUMBER_SYMBOLS_PACKED_N);
                return;
            }
            if (meterTypeDesc == Cstr.MeterTypeNames[(int)ComCse.MeterType.SKOP].RusName)
            {
                byte[] bufBytes = new byte[dataLen];
                ComFunc.Memcpy(ref bufBytes, 0, ans, 0, dataLen);
                this.FactoryNumber = System.Text.Encoding.UTF8.GetString(bufBytes);

                int ind = this.FactoryNumber.IndexOf('\0');
                if (ind >= 0)
                {
                    this.FactoryNumber = this.FactoryNumber.Substring(0, ind);
                }
                return;
            }
        }

        /// <summary>
        /// Drops leading '0' characters. Unlike ComFunc.RemoveNullPrefix, an all-zero string such
        /// as "000" comes back empty.
        /// </summary>
        public static string RemoveNullPrefix(ref string str, int len)
        {
            string sOut = "";
            bool trueFl = false;
            for (int  i= 0; i < str.Length; i++)
            {
                if (str[i] == '0' && trueFl == false)
                {
                    continue;                    
                }
                else
                {
                    sOut += str[i].ToString();
                    trueFl = true;
                }
            }
            return sOut;
        }

        /// <summary>
        /// Converts each of the first numberSymbolsN bytes of pBuf from BCD in place and appends
        /// two digits, so 0x07 adds "07" and 0x45 adds "45". pNumber is rebuilt from an empty
        /// string.
        /// </summary>
        private void UnpackNumber(ref byte[] pBuf, ref string pNumber, byte numberSymbolsN)
        {
            pNumber = "";

            for (byte i = 0; i < numberSymbolsN; i++)
            {
                pBuf[i] = this.BCD_TO_BIN(pBuf[i]);
                if (pBuf[i] < 10)
                    pNumber = pNumber + "0";
                pNumber = pNumber + pBuf[i].ToString();
            }
        }

        /// <summary>
        /// Packed BCD to binary: 0x59 gives 5 * 10 + 9 = 59. BIN_TO_BCD maps 59 back to 0x59 for
        /// values 0..99.
        /// </summary>
        private byte BCD_TO_BIN(byte x)
        {
            return (byte)(((x) & 0x0F) + ((x) >> 4) * 10);
        }

        private byte BIN_TO_BCD(byte x)
        {
            return (byte)(((x / 10) << 4) + x % 10);
        }

        public static void ThrowErr(string erDesc)
        {
            var e = new System.Exception(erDesc);
            e.Source = ErException;
            throw e;
        }
    }
}
