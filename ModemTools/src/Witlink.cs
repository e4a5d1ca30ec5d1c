/*
 * Builds outgoing command frames and parses incoming ones for a byte-oriented modem protocol. Its
 * frames start with 0x68 and carry a length byte, a control word, a six-byte info field, a
 * three-byte AFN-FN code, data and a byte-sum checksum, ending with 0x16. InStrmPrc collects a
 * frame body across calls and keeps its state in static fields. InPacketProc then checks that body
 * against the expected CmdData and moves the data to the buffer start. FormWitlinkPack prepends a
 * command's code to outgoing data, and the remaining helpers convert BCD bytes and packed bit
 * fields to and from strings and unpacked structs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace ModemTools
{
    public partial class Witlink
    {
        /// <summary>
        /// Matches the six bytes of InfoFieldDataPacked and InfoFieldUpstreamDataPacked under Pack
        /// = 1; InPacketProc skips this many bytes after the control word.
        /// </summary>
        public const byte InfoFieldLen = 6;
        public const byte AfnLen = 1;
        public const byte FnLen = 2;
        /// <summary>
        /// Every CmdData.AfnFn must hold at least these three bytes, because CheckAfnFn and
        /// FormWitlinkPack read exactly three.
        /// </summary>
        public const byte AfnFnLen = AfnLen + FnLen;
        public const byte ControlWordLen = 1;
        public const byte ErrDescLen = 1;
        public const byte AddressLen = 6;
        public const byte IdBytesN = 3;
        /// <summary>
        /// Digit counts are twice the byte counts because each BCD byte carries two decimal digits,
        /// just as GetBcdNumFromString pads its string to bytesN * 2 characters.
        /// </summary>
        public const byte IdNumbersN = IdBytesN * 2;
        public const byte AreaCodeBytesN = 2;
        public const byte AreaCodeNumbersN = AreaCodeBytesN * 2;
        public const byte CheckSumCountOffset = 3;
        public const byte MaxNodesRequestN = 10;
        public const byte StartStopNetAnsLen = 2;
        public const byte NodesOnlineAnsLen = 2;
        public const byte FreqBytesN = 3;
        public const byte DefByte = 0;

        /// <summary>
        /// Indexes CommMethods; N is the entry count, four here, so the enum and the array must
        /// keep the same order and length.
        /// </summary>
        enum CommMethodsInds : byte 
        {
            Centralized,
            Distributed,
            MicroPower,
            Ethernet,
            N
        }

        /// <summary>
        /// Each value must stay below 64 to fit the six-bit method field that CommMethodDataSet
        /// writes into bits 5 to 0 of the control word.
        /// </summary>
        static byte[] CommMethods = new byte[] 
        {
            1,
            2,
            10,
            20
        };

        public enum CmdTypes
        {
            Read,
            Write,
            Execute
        }

        /// <summary>
        /// A command is matched only by its three AfnFn bytes. CmdType decides in InPacketProc
        /// whether a bare confirmation frame counts as its answer, which it does for Write and
        /// Execute but not for Read.
        /// </summary>
        public class CmdData
        {
            public byte[] AfnFn;
            public CmdTypes CmdType;

            public CmdData(byte[] afnFn, CmdTypes cmdType = CmdTypes.Read)
            {
                AfnFn = afnFn;
                CmdType = cmdType;
            }
        }

        /// <summary>
        /// InStrmPrc starts a frame at FrameHeaderVal and closes it at EndByteVal; an end-byte
        /// value met before the declared length is reached is stored as data instead.
        /// </summary>
        private const byte FrameHeaderVal = 0x68;

        private const byte EndByteVal = 0x16;


        /// <summary>
        /// Enum order is the index order of ErrDesc: the byte after a denying frame's AFN-FN
        /// selects the entry, so both lists must stay aligned.
        /// </summary>
        enum DenyingFrames
        {
            COMMUNICATE_TIMEOUT,		// 通讯超时
            INVALID_DATA_UNIT,		// 不合法数据单元,
            DATA_LENGTH_ERROR,		// 数据长度错行
            VERIFY_ERROR,		// 验证错(较验规则为按字节累加和,不包括前导符和延时)
            NO_INFO_FIELD,		// 缺少数据域
            FORMAT_ERROR,		// 格式错误(如某类型读应答中有此类型,某类型写应答中无此类型等均属格式错误)
            METER_NUMBER_REPEAT,		// 表号重复(在组网新增时,如出现表号重复则给出该应答)
            NO_METER_NUMBER,		// 无此表号(该表号表离线或在串口负载表中存在此表)
            METER_NO_RESPONSE,		// 电表无应答(在组网中,由于路由原因导致该表无应答)
            MASTER_BUSY,		// 主控单元正忙(主控单元正在执行其它命令时给出该应答)
            PARAMETER_NO_SUPPORT,		// 参数不支持
            SLAVE_NO_RESPONSE, // 从设备无响应
            SLAVE_NOT_ROUTED, // 从设备未入网
            METER_AMOUNT_OVERFLOW, // 表数量超出允许范围
            MESH_STOP_BY_THIS_FRAME, // 网络暂停执行
            INST_ROUTE_DISC_FAIL, // 瞬时路由发现超时
            NVM_RW_ERROR,		// 铁电读写错误
            FRAM_RW_ERROR,		// 铁电读写错误
            N
        }

        /// <summary>
        /// Eighteen messages, one per DenyingFrames member before N; InPacketProc returns ERR
        /// without a message for an index at or past this length.
        /// </summary>
        private static string[] ErrDesc = new string[]
        {
            "Тайм-аут обмена",		// 通讯超时
            "Некорректная единица данных",		// 不合法数据单元,
            "Некорректная длина данных",		// 数据长度错行
            "Ошибка верификации",		// 验证错(较验规则为按字节累加和,不包括前导符和延时)
            "Отсутствует поле данных",		// 缺少数据域
            "Некорретный формат",		// 格式错误(如某类型读应答中有此类型,某类型写应答中无此类型等均属格式错误)
            "Дублируется адрес устройтсва",		// 表号重复(在组网新增时,如出现表号重复则给出该应答)
            "Указанное устройство в радиомодуле отсутствует",		// 无此表号(该表号表离线或在串口负载表中存在此表)
            "Устройство не отвечает",		// 电表无应答(在组网中,由于路由原因导致该表无应答)
            "Радиомодуль концентратора занят",		// 主控单元正忙(主控单元正在执行其它命令时给出该应答)
            "Параметр не поддерживается",		// 参数不支持
            "Радиомодуль не отвечает",      // 从设备无响应
            "Удалённый модуль ни разу не выходил на связь", // 从设备未入网
            "Общий избыток оборудования",	// 表数量超出允许范围
            "Остановлено построение сети", // 网络暂停执行
            "Мгновенное обнаружение ошибки маршрута", // 瞬时路由发现超时
            "Ошибка чтения и записи энергонезависимой памяти",		// 铁电读写错误
            "Сегнетоэлектрические ошибки чтения и записи"		// 铁电读写错误
        };

        /// <summary>
        /// InPacketProc tests ConfirmationFrame and DenyingFrame before the expected command, so
        /// their codes take precedence over any command with the same bytes.
        /// </summary>
        public static CmdData ConfirmationFrame = new CmdData(new byte[] 
        {
            0x00, 0x01, 0x00
        }, CmdTypes.Read);

        public static CmdData DenyingFrame = new CmdData(new byte[] 
        {
            0x00, 0x02, 0x00
        }, CmdTypes.Read);

        public static CmdData ReadModuleSoftVer = new CmdData(new byte[] 
        {
            0x03, 0x01, 0x00
        }, CmdTypes.Read);

        public static CmdData ReadNetParams = new CmdData(new byte[] 
        {
            0x03, 0x02, 0x00
        }, CmdTypes.Read);

        public static CmdData WriteChannelNumber = new CmdData(new byte[]
        {
            0x05, 0x02, 0x00
        }, CmdTypes.Write);

        public static CmdData WriteNetworkId = new CmdData(new byte[]
        {
            0x05, 0x04, 0x00
        }, CmdTypes.Write);

        public static CmdData WriteNetworkTransmitPower = new CmdData(new byte[]
        {
            0x05, 0x40, 0x00
        }, CmdTypes.Write);

        public static CmdData ReadNodeNumberInformation = new CmdData(new byte[]
        {
            0x10, 0x01, 0x00
        }, CmdTypes.Read);

        public static CmdData ReadNetwork = new CmdData(new byte[]
        {
            0x10, 0x02, 0x00
        }, CmdTypes.Read);

        public static CmdData DeleteAllNodes = new CmdData(new byte[] 
        {
            0x09, 0x10, 0x00
        }, CmdTypes.Execute);

        public static CmdData StopNet = new CmdData(new byte[] 
        {
            0x01, 0x02, 0x00
        }, CmdTypes.Execute);

        public static CmdData StartNet = new CmdData(new byte[] 
        {
            0x01, 0x04, 0x00
        }, CmdTypes.Execute);

        public static CmdData NodesOnlineN = new CmdData(new byte[] 
        {
            0x07, 0x08, 0x00
        }, CmdTypes.Read);

        public static CmdData NodesNotOnlineN = new CmdData(new byte[]
        {
            0x07, 0x04, 0x00
        }, CmdTypes.Read);

        /// <summary>
        /// ReadChannelList and ReadCnAddress differ only in the third byte, which is why CheckAfnFn
        /// compares all three bytes.
        /// </summary>
        public static CmdData ReadChannelList = new CmdData(new byte[]
        {
            0x03, 0x08, 0x01
        }, CmdTypes.Read);

        public static CmdData ResetCnModule = new CmdData(new byte[]
        {
            0x05, 0x01, 0x00
        }, CmdTypes.Execute);

        public static CmdData ReadCnAddress = new CmdData(new byte[]
        {
            0x03, 0x08, 0x00
        }, CmdTypes.Read);

        public static CmdData WriteCnAddress = new CmdData(new byte[]
        {
            0x05, 0x01, 0x00
        }, CmdTypes.Write);

        /// <summary>
        /// The sum is kept in a byte, so it wraps modulo 256: 0xF0 + 0x20 gives 0x10. len is an end
        /// index, not a count, so with a nonzero offset the bytes summed run from offset to len -
        /// 1, and the cap of 256 limits that end index.
        /// </summary>
        private static byte GetCheckSum(byte[] buf, int len, int offset = 0)
        {
            byte crc = 0;

            if (len > 256)
            {
                len = 256;
            }
            for (int i = offset; i < len; i++)
            {
                crc += buf[i];
            }
            return crc;
        }

        /// <summary>
        /// The first dataLen payload bytes move up by AfnFnLen and the code goes in front, so
        /// outbuf must hold at least dataLen + 3 bytes. With dataLen 2 it becomes the three code
        /// bytes, d0, d1, and the overload receives length 5.
        /// </summary>
        public static int FormWitlinkPack(CmdData cmdData, byte[] outbuf, int dataLen = 0)
        {
            ComFunc.Memmove(ref outbuf, AfnFnLen, 0, dataLen);    // Сдвигаем буфер, чтобы освободить место для заголовка
            ComFunc.Memcpy(ref outbuf, cmdData.AfnFn, AfnFnLen);
            return FormWitlinkPack(outbuf, AfnFnLen + dataLen);

        }

        /*  Процедура потокового разбора пакетов  
         *  return: 
         *          true                - пакет завершен, можно передавать пакет на дальнейшую обработку; 
         *          false               - пакет еще не завершен, или переход к новому байту пакета
        */
        static byte InPackPrcInPackLen = 0;
        /// <summary>
        /// These statics are shared by every caller, so a frame split across several reads is
        /// assembled over successive calls, but only one byte stream can be parsed at a time.
        /// </summary>
        static InPackPrcState InPackPrcStateVal = InPackPrcState.Reset;

        /// <summary>
        /// Returns true only on the call that receives the end byte of a frame with a matching
        /// checksum. outBuf then holds the body from the control word to the last data byte, and
        /// outBufDataLen excludes the checksum. Input bytes after that end byte are not examined by
        /// this call.
        /// </summary>
        public static bool InStrmPrc(byte[] inbuf, int inbufDataLen, byte[] outBuf, ref int outBufDataLen)
        {
            // Bytes are appended to outBuf at outBufDataLen, so the caller must keep that count
            // between calls; it starts again at zero with each frame header.
            for (int i = 0; i < inbufDataLen; i++)
            {
                switch (InPackPrcStateVal)
                {
                    case InPackPrcState.Reset:
                        // Bytes before a header are discarded.
                        if (inbuf[i] == FrameHeaderVal)
                        {
                            outBufDataLen = 0;
                            InPackPrcStateVal = InPackPrcState.SaveInPackLen;
                        }
                        break;

                    case InPackPrcState.SaveInPackLen:
                        // The length byte counts the whole frame: header, this byte, the skipped
                        // byte after it, the body, the checksum and the end byte.
                        InPackPrcInPackLen = inbuf[i];
                        InPackPrcStateVal = InPackPrcState.NullByte;
                        break;

                    case InPackPrcState.NullByte:
                        // The byte after the length is skipped without any check; PackPrefix names
                        // it LenNull.
                        InPackPrcStateVal = InPackPrcState.SearchEndByte;
                        break;

                    case InPackPrcState.SearchEndByte:
                        // With a declared length of 16, a body of 11 bytes plus its checksum gives
                        // outBufDataLen 12, and an end byte then passes since 3 + 12 + 1 = 16. An
                        // end-byte value seen while that sum is still below 16 is kept as data.
                        if (inbuf[i] != EndByteVal || (3 + outBufDataLen + 1) < InPackPrcInPackLen)
                        {
                            // When the collected data would exceed the declared length, the parser
                            // drops back to header search.
                            if ((3 + outBufDataLen) > InPackPrcInPackLen)
                            {
                                InPackPrcStateVal = InPackPrcState.Reset;
                            }
                            else
                            {
                                outBuf[outBufDataLen++] = inbuf[i];
                            }
                        }
                        else if ((3 + outBufDataLen + 1) >= InPackPrcInPackLen)
                        {
                            // State returns to Reset before the checksum test, so a failed frame
                            // still leaves the parser waiting for the next header.
                            InPackPrcStateVal = InPackPrcState.Reset;
                            outBufDataLen--;  // Удалем байт контрольной суммы
                            // The sum covers outBuf[0] up to the byte before the checksum: the
                            // control word through the data, without the three prefix bytes.
                            if (GetCheckSum(outBuf, outBufDataLen) != outBuf[outBufDataLen])
                            {
                                return false;   // Ошибка контрольной суммы
                            }
                            return true;      // Пакет завершен
                        }
                        break;
                }
            }
            return false;
        }
        /*
         * Процедура обработки пакета
         * Обработчик вновь проверяет целостность пакета, проверяет что целевая команда, проверяет АФН-ФН
         * после прохождения всех проверок, нет ошибки, приведения буфера к началу данных
        */
        public static InPacketProcRes InPacketProc(byte[] buf, ref int bufLen, CmdData cmd)
        {
            // Ten bytes is the smallest body: one control word, InfoFieldLen info bytes and
            // AfnFnLen code bytes.
            if (bufLen < 10)
            {
                return InPacketProcRes.ERR;
            }
            int packOffset = 0;
            // Only one control-word value is accepted; the post-increment leaves packOffset on the
            // first info-field byte.
            if (buf[packOffset++] != 0x8B)
            {
                return InPacketProcRes.INC_CONTROL_WORD;
            }
            packOffset += InfoFieldLen;     // Пропускаем данные из инфополя
            // A denying frame always yields ERR, whatever command was expected, after reporting
            // the modem's message through Main.ThrowErr. It needs one byte after the code, so the
            // length test rises to 11.
            if (CheckAfnFn(buf, packOffset, Witlink.DenyingFrame))
            {
                packOffset += AfnFnLen;
                if (bufLen < 10 + ErrDescLen)
                {
                    return InPacketProcRes.ERR;
                }
                byte ErrDescIndVal = buf[packOffset];
                if (ErrDescIndVal >= ErrDesc.Length)
                {
                    return InPacketProcRes.ERR;
                }
                Main.ThrowErr("Произошла ошибка работы с модемом. Опиcание ошибки, которое вернул модем:\r\n\r\n" + ErrDesc[ErrDescIndVal]);
                return InPacketProcRes.ERR;
            }
            else if (CheckAfnFn(buf, packOffset, Witlink.ConfirmationFrame))
            {
                // A Read command is answered with ANS_NOT_ON_LAST_SENDPACK here. For Write and
                // Execute, an accepted confirmation falls through to the shift below like any
                // matching reply.
                if((cmd.CmdType != CmdTypes.Write) && (cmd.CmdType != CmdTypes.Execute))
                {
                    return InPacketProcRes.ANS_NOT_ON_LAST_SENDPACK;
                }
            }
            else if (!CheckAfnFn(buf, packOffset, cmd))
            {
                // Any other code must equal the expected command's three bytes.
                return InPacketProcRes.ANS_NOT_ON_LAST_SENDPACK;
            }
            packOffset += AfnFnLen;
            bufLen -= ControlWordLen + InfoFieldLen + AfnFnLen;    // Мы приводим в начало буфера, необходимо коорректно пересчитать его длину от контрольного поля
            // Example: a bufLen of 14 leaves 4 data bytes, moved from offset 10 to the start. A
            // bare 10-byte confirmation leaves bufLen 0, moves nothing and still returns OK.
            if(bufLen > 0)
            {
                ComFunc.Memmove(ref buf, 0, packOffset, bufLen);
            }
            return InPacketProcRes.OK;
        }

        /*  Проверка кода АФН-ФН  */ 
        private static bool CheckAfnFn(byte[] buf, int packOffset, CmdData cmd)
        {
            // Compares the three bytes at packOffset with AfnFn[0] to AfnFn[2] and stops at the
            // first mismatch. The caller must ensure those bytes exist, which InPacketProc's
            // minimum of 10 covers.
            byte offset = 0;
            if (buf[packOffset++] == cmd.AfnFn[offset++])
            {
                if (buf[packOffset++] == cmd.AfnFn[offset++])
                {
                    if (buf[packOffset++] == cmd.AfnFn[offset++])
                    {
                        return true;
                    }
                }
            }
            return false; 
        }

        /*  Распаковываем число
         *  Получаем BCD 
         *  На выходе Строка, LSuint8 - слева (напрямую сконвертить в число нельзя)
         *  addZeroesFl - добавлять 0 при переводе в строку, если число меньше десяти; 
         */
        public static string UnpackBcdNumber(byte[] pBuf, int index, int count, bool addZeroesFl = false, bool reverseFl = false)
        {
            string val = "";
            List<byte> valBuf = new List<byte>();
            // Each of count bytes from index goes through BCD_TO_BIN and its decimal text is
            // appended. For converted values 12 and 5 the result is "125", or "1205" with
            // addZeroesFl, or "0512" with both flags.
            for (int i = index; i < (count + index); i++)
            {
                byte curentVal = ComFunc.BCD_TO_BIN(pBuf[i]);
                valBuf.Add(curentVal);
                if (addZeroesFl)
                {
                    if (curentVal < 10)
                    {
                        val += "0";
                    }
                }
                val += curentVal.ToString();
            }

            if (reverseFl)  // При переводе, старший или младший байт идет впереди, отражаются
            {
                // The converted values are reversed, not the characters, so each number's digits
                // stay together: values 12 and 5 give "512" without padding.
                byte[] valArr = valBuf.ToArray();
                Array.Reverse(valArr);    // Переворачиваем буфер
                val = "";
                for (int i = 0; i < valArr.Length; i++)
                {
                    if (addZeroesFl)
                    {
                        if (valArr[i] < 10)
                        {
                            val += "0";
                        }
                    }
                    val += valArr[i].ToString();
                }
            }

            return val;
        }

        /* Получить адрес из буфера */
        public static string GetAddress(byte[] buf, int index)
        {
            // This matches UnpackBcdNumber over AddressLen bytes with neither flag, so no zero
            // padding is added. Converted values 1 and 23 join as "123", and the string length
            // varies with the values.
            string modemAddress = "";
            for (int i = index; i < (index + AddressLen); i++)
            {
                modemAddress += (ComFunc.BCD_TO_BIN(buf[i]).ToString());
            }
            return modemAddress;
        }

       
        /// <summary>
        /// Unpacked view of the info field, one member per bit group; InfoFieldDataGet and
        /// InfoFieldDataSet convert between it and InfoFieldDataPacked.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct InfoFieldData
        {
            public byte RepeatLevel;
            public byte ConflictDetection;
            public byte CommunicationModuleIdentification;
            public byte AffiliatedNodeIdentification;
            public byte RoutingId;
            public byte ErrorCorrectionCodingIdentification;
            public byte ChannelIdentification;
            public byte ExpextedNumberOfResponseBytes;
            public byte RateUnitIdentification;
            public ushort CommunicationRate;
            public byte Reserved;
        };

        /// <summary>
        /// Pack = 1 keeps the layout free of padding so its size matches the six wire bytes.
        /// Default packing would align the ushort to offset 4 and make the struct 8 bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct InfoFieldDataPacked   // 6 байт
        {
            public byte Byte1;
            public byte Byte2;
            public byte ExpextedNumberOfResponseBytes;
            public ushort Ui16Buf1;
            public byte Reserved;
        };

        /// <summary>
        /// Unpacked view of InfoFieldUpstreamDataPacked; the Zero members correspond to bits that
        /// the Set method writes as 0 and the Get method does not read.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct InfoFieldUpstreamData
        {
            public byte RepeatLevel;
            public byte Zero1;
            public byte CommunicationModuleIdentification;
            public byte Zero2;
            public byte RoutingId;
            public byte Zero3;
            public byte ChannelIdentification;
            public byte MeterChannelCharacteristics;
            public byte MeasuredPhaseLineIdentification;
            public byte FinalResponseSignalQuality;
            public byte FinalCommandSignalQuality;
        };

        /// <summary>
        /// Four bit-packed bytes plus a two-byte reserved member, six bytes in all, the same as
        /// InfoFieldLen.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct InfoFieldUpstreamDataPacked
        {
            public byte Byte1;
            public byte Byte2;
            public byte Byte3;
            public byte Byte4;
            public ushort Reserved;
        };

        /// <summary>
        /// Fixed part before the body: header, length byte, skipped byte, control word and info
        /// field, 10 bytes under Pack = 1. The fixed buffer requires an unsafe context.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public unsafe struct PackPrefix
        {
            public byte FrameHeader;
            public byte FrameLen;
            public byte LenNull;
            public byte ControlWord;
            public fixed byte InfoField[InfoFieldLen];
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public unsafe struct PackEnd
        {
            public byte ControlSum;
            public byte End;
        }

        /// <summary>
        /// InStrmPrc moves through these states in this order for every frame, then returns to
        /// Reset.
        /// </summary>
        public enum InPackPrcState
        {
            Reset,
            SaveInPackLen,
            NullByte,
            SearchEndByte
        }

        /// <summary>
        /// InPacketProc returns OK, INC_CONTROL_WORD, ERR or ANS_NOT_ON_LAST_SENDPACK; ERR_TYPE is
        /// another name for ERR, so the two compare equal.
        /// </summary>
        public enum InPacketProcRes
        {
            OK,
            INC_CONTROL_WORD,
            ERR,
            ANS_NOT_ON_LAST_SENDPACK,
            CRC_ERROR,
            ERR_TYPE = ERR
        }

        // Данные, которые можно копировать из своего кадра в ответный
        // Вставляем перди направлением
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct ControlWordData
        {
            public byte Dir; // Направление
            public byte Prm; // Признак основного станции
            public byte CommMethod; // Метод АДН
        }

        /// <summary>
        /// Zero marks the lengths as not yet computed; Init fills them once with sizeof(PackPrefix)
        /// = 10 and sizeof(PackEnd) = 2.
        /// </summary>
        private static byte PACK_PREFIX_LEN = 0;
        private static byte PACK_POSTFIX_LEN = 0;
        private static unsafe void Init()
        {
            if (PACK_PREFIX_LEN == 0)
            {
                PACK_PREFIX_LEN = (byte)sizeof(PackPrefix);
                PACK_POSTFIX_LEN = (byte)sizeof(PackEnd);
            }
        }

        //7 Бит в контрольном слове, направление сообщения
        //6 Бит, признак головного модуля.

        public void CommMethodDataGet(ref ControlWordData data, byte controlWord)
        {
            // Bit 7 is Dir, bit 6 is Prm and bits 5 to 0 are CommMethod, so a method value above
            // 63 does not fit.
            data.Dir = BitOp.BitGet(controlWord, 7);
            data.Prm = BitOp.BitGet(controlWord, 6);
            data.CommMethod = BitOp.GetBitField(controlWord, (byte)5, (byte)0);
        }

        public void CommMethodDataSet(ref byte controlWord, ControlWordData data)
        {
            // The word is cleared first, so none of its previous bits survive alongside the new
            // fields.
            controlWord = 0;
            BitOp.BitSetVal(ref controlWord, data.Dir, 7);
            BitOp.BitSetVal(ref controlWord, data.Prm, 6);
            BitOp.SetBitField(ref controlWord, data.CommMethod, (byte)5, (byte)0);
        }

        // Логика манипуляции с данными инфополя (запись и чтение)
        public void InfoFieldDataGet(ref InfoFieldData data, InfoFieldDataPacked dataPacked)
        {
            // Byte1 holds the repeat level in its high nibble and four one-bit flags below it, and
            // Byte2 splits into two nibbles. Ui16Buf1 gives one flag in bit 15 and a 15-bit rate
            // from 0 to 32767.
            data.RepeatLevel = BitOp.GetBitField(dataPacked.Byte1, 7, 4);
            data.ConflictDetection = BitOp.BitGet(dataPacked.Byte1, 3);
            data.CommunicationModuleIdentification = BitOp.BitGet(dataPacked.Byte1, 2);
            data.AffiliatedNodeIdentification = BitOp.BitGet(dataPacked.Byte1, 1);
            data.RoutingId = BitOp.BitGet(dataPacked.Byte1, 0);
            data.ErrorCorrectionCodingIdentification = BitOp.GetBitField(dataPacked.Byte2, 7, 4);
            data.ChannelIdentification = BitOp.GetBitField(dataPacked.Byte2, 3, 0);
            data.ExpextedNumberOfResponseBytes = dataPacked.ExpextedNumberOfResponseBytes;
            data.RateUnitIdentification = BitOp.BitGet(dataPacked.Ui16Buf1, 15);
            data.CommunicationRate = BitOp.GetBitField(dataPacked.Ui16Buf1, 14, 0);
        }

        public void InfoFieldDataSet(ref InfoFieldDataPacked dataPacked, InfoFieldData data)
        {
            // These calls together cover every bit of Byte1, Byte2 and Ui16Buf1, unlike
            // CommMethodDataSet, which clears its word first.
            BitOp.SetBitField(ref dataPacked.Byte1, data.RepeatLevel, 7, 4);
            BitOp.BitSetVal(ref dataPacked.Byte1, data.ConflictDetection, 3);
            BitOp.BitSetVal(ref dataPacked.Byte1, data.CommunicationModuleIdentification, 2);
            BitOp.BitSetVal(ref dataPacked.Byte1, data.AffiliatedNodeIdentification, 1);
            BitOp.BitSetVal(ref dataPacked.Byte1, data.RoutingId, 0);
            BitOp.SetBitField(ref dataPacked.Byte2, data.ErrorCorrectionCodingIdentification, 7, 4);
            BitOp.SetBitField(ref dataPacked.Byte2, data.ChannelIdentification, 3, 0);
            dataPacked.ExpextedNumberOfResponseBytes = data.ExpextedNumberOfResponseBytes;
            BitOp.BitSetVal(ref dataPacked.Ui16Buf1, data.RateUnitIdentification, 15);
            BitOp.SetBitField(ref dataPacked.Ui16Buf1, data.CommunicationRate, 14, 0);
            dataPacked.Reserved = 0;
        }

        public void InfoFieldUpstreamDataGet(ref InfoFieldUpstreamData data, InfoFieldUpstreamDataPacked dataPacked)
        {
            // Bits 3 and 1 of Byte1 and the high nibble of Byte2 are not read; the Zero members
            // are set to 0 instead.
            data.RepeatLevel = BitOp.GetBitField(dataPacked.Byte1, 7, 4);
            data.Zero1 = 0;
            data.CommunicationModuleIdentification = BitOp.BitGet(dataPacked.Byte1, 2);
            data.Zero2 = 0;
            data.RoutingId = BitOp.BitGet(dataPacked.Byte1, 0);
            data.Zero3 = 0;
            data.ChannelIdentification = BitOp.GetBitField(dataPacked.Byte2, 3, 0);
            data.MeterChannelCharacteristics = BitOp.GetBitField(dataPacked.Byte3, 7, 4);
            data.MeasuredPhaseLineIdentification = BitOp.GetBitField(dataPacked.Byte3, 3, 0);
            data.FinalResponseSignalQuality = BitOp.GetBitField(dataPacked.Byte4, 7, 4);
            data.FinalCommandSignalQuality = BitOp.GetBitField(dataPacked.Byte4, 3, 0);
        }

        public void InfoFieldUpstreamDataSet(ref InfoFieldUpstreamDataPacked dataPacked, InfoFieldUpstreamData data)
        {
            BitOp.SetBitField(ref dataPacked.Byte1, data.RepeatLevel, 7, 4);
            // The bits that InfoFieldUpstreamDataGet skips are written as 0 here, so only the
            // fields Get fills survive a Get followed by a Set.
            BitOp.BitSetVal(ref dataPacked.Byte1, 0, 3); ;
            BitOp.BitSetVal(ref dataPacked.Byte1, data.CommunicationModuleIdentification, 2);
            BitOp.BitSetVal(ref dataPacked.Byte1, 0, 1); ;
            BitOp.BitSetVal(ref dataPacked.Byte1, data.RoutingId, 0);
            BitOp.SetBitField(ref dataPacked.Byte2, 0, 7, 4);
            BitOp.SetBitField(ref dataPacked.Byte2, data.ChannelIdentification, 3, 0);
            BitOp.SetBitField(ref dataPacked.Byte3, data.MeterChannelCharacteristics, 7, 4);
            BitOp.SetBitField(ref dataPacked.Byte3, data.MeasuredPhaseLineIdentification, 3, 0);
            BitOp.SetBitField(ref dataPacked.Byte4, data.FinalResponseSignalQuality, 7, 4);
            BitOp.SetBitField(ref dataPacked.Byte4, data.FinalCommandSignalQuality, 3, 0);
            dataPacked.Reserved = 0;
        }

        public static byte[] GetBcdNumFromString(string val, int bytesN)
        {
            // val is left-padded with '0' to bytesN * 2 digits, each digit pair goes through
            // BIN_TO_BCD, and the bytes are then reversed. For example "1234" with bytesN 3
            // becomes "001234", giving pairs 0, 12, 34 stored as 34, 12, 0.
            int bytesNNumbers = bytesN * 2;
            if (val.Length < bytesNNumbers)
            {
                for (int i = 0, len = bytesNNumbers - val.Length; i < len; i++)
                {
                    val = "0" + val;
                }
            }
            byte [] arr = new byte[bytesN];
            byte res;
            for (int i = 0, j = 0; i < bytesN;i++)
            {
                // A pair that fails to parse leaves res at 0, and characters beyond the first
                // bytesN * 2 of a longer string are ignored.
                byte.TryParse(val[j++].ToString() + val[j++].ToString(), out res);
                arr[i] = ComFunc.BIN_TO_BCD(res);
            }
            Array.Reverse(arr);
            return arr;
        }
    }
}
