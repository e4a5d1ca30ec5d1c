/*
 * Builds command packets for a meter and reads the meter's replies. GetPack saves the requested
 * command in State and returns that command's ASCII bytes, with bit 7 of each byte set as a parity
 * bit. InPacketPrc then checks and strips the parity bits of a reply, rejects a lone NACK and
 * parses the text according to the State left by the last GetPack. Each reply must therefore be
 * handled after the GetPack call for the command it answers. Errors are reported through
 * Main.ThrowErr.
 */
using System;
using System.Text;

namespace ModemTools
{
    class Mak
    {
        public string MeterAddr;
        public string FactoryNumber;

        public const byte NACK = 0x15;
        /// <summary>
        /// Each model name appears twice, once spelled with Latin letters and once with Cyrillic
        /// letters, so a reply using either spelling matches.
        /// </summary>
        private static string[] MeterTypesDesc = { "CE303", "CE301", "CE201", "CE308", "СЕ303", "СЕ301", "СЕ201", "СЕ308" };

        // Команды, отправляемые счетчику
        //----------------------------------------------------------------------------------------
        public static CE_Cmd CmdAutorization = new Mak.CE_Cmd("/?!\r\n", 5);
        /// <summary>
        /// In every command here, the length argument equals the number of characters in the
        /// string. SetParityBit uses it as the count of bytes to encode.
        /// </summary>
        public static CE_Cmd CmdSetRate = new Mak.CE_Cmd("\u0006051\r\n", 6);
        public static CE_Cmd CmdPass = new Mak.CE_Cmd("\u0001P1\u0002(777777)\u0003!", 14);
        public static CE_Cmd CmdFuctoryNum = new Mak.CE_Cmd("\u0001R1\u0002SNUMB()\u0003^", 13);
        public static CE_Cmd CmdClose = new Mak.CE_Cmd("\u0001B0\u0003u", 5);
        public static CE_Cmd Cmd_INT_ACT_R = new Mak.CE_Cmd("\u0001R1\u0002ACTIV()\u0003P", 13);
        public static CE_Cmd Cmd_CONDI_R = new Mak.CE_Cmd("\u0001R1\u0002CONDI()\u0003F", 13);

        // Ответы, получаемые от счетчика
        //----------------------------------------------------------------------------------------
        public static CE_Cmd ANS_PASS_OK = new CE_Cmd("\u0006", 1);
        /// <summary>
        /// For these reply prefixes, only the Cmd text is used, through GetParamVal. Their lengths
        /// are not read anywhere in this class.
        /// </summary>
        public static CE_Cmd ANS_SNUMB_OK = new CE_Cmd("\u0002SNUMB(", 7);
        public static CE_Cmd ANS_SET_RATE_OK = new CE_Cmd("\u0001P0\u0002(", 5);
        public static CE_Cmd ANS_INT_ACT_OK = new CE_Cmd("\u0002ACTIV(", 7);
        public static CE_Cmd ANS_CONDI_OK = new CE_Cmd("\u0002CONDI(", 7);

        /// <summary>
        /// Selects how InPacketPrc interprets the next reply. It is overwritten by every GetPack
        /// call.
        /// </summary>
        private COMMAND State;

        public Mak(string meterAddr)  // конструктор - приводим все в исходное состояние
        {
            MeterAddr = meterAddr;
            FactoryNumber = "";
            // Until GetPack is called, InPacketPrc reaches the default case, so only the parity
            // and NACK checks apply.
            State = COMMAND.N;
        }

        // Функция получения пакета для отправки в счетчик (с установленным битом четности!) + показателя его длины
        //----------------------------------------------------------------------------------------
        public void GetPack(COMMAND cmd, ref byte[] buf, ref int ansLen)
        {
            // State changes even for commands with no case below; for those, buf and ansLen keep
            // the caller's values.
            State = cmd;
            switch (State)
            {
                case COMMAND.OPEN_SESSION:
                    buf = GetCommandByteArray(CmdAutorization, out ansLen);
                    break;

                case COMMAND.SET_RATE:
                    buf = GetCommandByteArray(CmdSetRate, out ansLen);
                    break;

                case COMMAND.READ_FACTORY_NUM:
                    buf = GetCommandByteArray(CmdFuctoryNum, out ansLen);
                    break;
                default:
                    break;
            }
        }


        private byte[] GetCommandByteArray(Mak.CE_Cmd cmdObj, out int ansLen)
        {
            byte[] commandByteArray = Encoding.ASCII.GetBytes(cmdObj.Cmd);
            // These strings hold only 7-bit characters, so ASCII encoding gives one byte per
            // character and the array length equals Len. The parity bits are set in place.
            SetParityBit(ref commandByteArray, cmdObj.Len);
            // ansLen is given the command's own Len, not a length taken from any reply.
            ansLen = cmdObj.Len;
            return commandByteArray;
        }

        // полученные ответы 
        //----------------------------------------------------------------------------------------
        public void InPacketPrc(byte[] inBuf, int packetSize, ref MeterData meterData)
        {
            //проверка бита четности
            if (!CheckParityBit(ref inBuf, packetSize))
            {
                Main.ThrowErr("В ответе счётчика обнаружена ошибка при проверке бита чётности.");
            }

            //Счетчик вернул NACK
            if ((packetSize == 1) && inBuf[0] == (byte)NACK)
            {
                // This applies only when the reply is exactly one byte that equals 0x15 after its
                // parity bit is stripped.
                Main.ThrowErr("МЭК-счётчик вернул NACK.");
            }


            // The bytes are already 7-bit here, because CheckParityBit cleared bit 7 of each one.
            string ans = Encoding.ASCII.GetString(inBuf, 0, packetSize);

            int descInd;
            int descInd2;

            switch (State)
            {
                case COMMAND.OPEN_SESSION:
                    
                    // The first entry in array order that occurs anywhere in the reply is taken.
                    for (int i = 0; i < MeterTypesDesc.Length; ++i)
                    {
                        descInd = ans.IndexOf(MeterTypesDesc[i]);
                        if (descInd >= 0)
                        {
                            // This finds the first '\r' in the whole reply, not the first one
                            // after the match. Example: for "/ABCE301x\r\n", the match is at 3 and
                            // '\r' is at 9, so TypeDesc becomes "CE301x".
                            descInd2 = ans.IndexOf('\r');
                            if ((descInd2 < 0) || (descInd2 <= descInd))
                            {
                                Main.ThrowErr("Не удалось определить тип/версию MЭК-счётчика. " +
                                    "Некорректный ответ счётчика.");
                            }
                            ans = ans.Substring(descInd, descInd2 - descInd);
                            meterData.TypeDesc = ans;
                            return;
                        }
                    }

                    Main.ThrowErr("Неизвестный(неподдерживаемый) тип МЭК-счётчика.\r\n" + ans);
                    break;

                case COMMAND.SET_RATE:
                    meterData.Addr = GetParamVal(ans, ANS_SET_RATE_OK,
                        "Некорректный ответ МЭК-счётчика при установке скорости обмена.", packetSize, 9);
                    break;

                case COMMAND.READ_FACTORY_NUM:
                    meterData.FacNumber = GetParamVal(ans, ANS_SNUMB_OK,
                        "Некорректный ответ МЭК-счётчика при чтении заводского номера.", packetSize, 12);
                    break;

                default:
                    break;
            }
            
        }


        void SetParityBit(ref byte[] b, int Len)
        {
            byte CRC;
            for (int i = 0; i < Len; i++)
            {
                // делаем чтоб бит четности учитывался только при передаче байта
                CRC = 0;
                for (byte j = 0; j < 7; j++)
                    CRC ^= (byte)(b[i] >> j);

                // The XOR over bits 0–6 leaves their parity in the low bit of CRC. Shifting left
                // by 7 and casting to byte keeps only that bit, as bit 7. Example: '/' is 0x2F and
                // has five 1-bits, so it is sent as 0xAF.
                b[i] = (byte)((b[i] & 0x7F) | (CRC << 7));
            }
        }

        bool CheckParityBit(ref byte[] b, int Len)
        {
            byte CRC;
            for (int i = 0; i < Len; i++)
            {
                CRC = 0;
                //отделяем бит четности
                for (byte j = 0; j < 7; j++)
                    CRC ^= (byte)(b[i] >> j);

                //проверяем бит четности
                if ((byte)((CRC << 7) ^ (b[i] & 0x80)) > 0)
                {
                    // Bytes before the failing one have already been stripped; the failing byte
                    // and any later bytes keep bit 7.
                    return false;
                }
                //Стираем бит четности
                b[i] &= 0x7F;
            }
            // This is reached only when all Len bytes have passed the check and been reduced to 7
            // bits.
            return true;
        }

        /// <summary>
        /// Выделение значения параметра из ответа счётчика.
        /// </summary>
        /// <param name="ans">Ответ счётчика.</param>
        /// <param name="cmdObj">Команда, в ответ на которую был получен данный ответ счётчика.</param>
        /// <param name="errText">Текст ошибки, если не удастся получить значение параметра из ответа счётчика.</param>
        /// <param name="packetSize">Длина ответа счётчика.</param>
        /// <param name="minMeterAnsSize">Минимальная размерность ответа счётчика.</param>
        /// <returns>значение параметра из ответа счетчика.</returns>
        string GetParamVal(string ans, Mak.CE_Cmd cmdObj, string errText, int packetSize, int minMeterAnsSize)
        {
            if (packetSize < minMeterAnsSize)
            {
                Main.ThrowErr(errText);
            }
            int snInd = ans.IndexOf(cmdObj.Cmd);
            if (snInd < 0)
            {
                Main.ThrowErr(errText);
            }
            snInd += cmdObj.Cmd.Length;
            int snInd2 = ans.IndexOf(")");
            // The end is the first ')' anywhere in the reply. The check also rejects a value of
            // zero length, which occurs when ')' immediately follows the prefix.
            if ((snInd2 < 0) || (snInd2 <= snInd))
            {
                Main.ThrowErr(errText);
            }
            return ans.Substring(snInd, snInd2 - snInd);           
        }

        /// <summary>
        /// Pairs command text, or an expected reply prefix, with a byte length.
        /// </summary>
        public class CE_Cmd
        {
            public string Cmd;
            public byte Len;

            /// <summary>
            /// Команда, отправляемая МЭК-счётчику (последовательность символов).
            /// </summary>
            /// <param name="cmd">Строковое представление команды.</param>
            /// <param name="len">Длина команды.</param>
            public CE_Cmd(string cmd, byte len)
            {
                Cmd = cmd;
                Len = len;
            }
        }
    }
}
