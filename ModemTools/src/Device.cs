/*
 * Drives a radio modem over a serial channel with text commands ending in CR LF, turns its replies
 * into DeviceAns codes and writes the results into operation records, node lists and network
 * tables. ExecuteModemCmd starts a worker thread that opens the channel through EktpoObj and runs
 * ExecuteCmds, which walks the enabled entries of a ModemOperations set in a fixed order. Every
 * exchange goes through SendCommandWithouTimeOut, which picks a reply parser by the command text
 * and builds on CommonCmdParcer, and through wrappers that turn timeouts and ERR replies into
 * errors raised via Main.ThrowErr. Static state ties the calls together: the stop flag, the
 * inter-command delay flag, the current operation set, the node lists and the last node id read.
 * Module settings are read on a separate thread through PortModem instead of EktpoObj.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
using DraraRia;

namespace ModemTools
{
    public class Device
    {
        #region Потоки
        /// <summary>
        /// The members from OK to BC_END line up by index with the Answers strings, and
        /// CommonCmdParcer returns the index it matched; MODEM_ANS_N is the count of those members.
        /// The members after it are outcomes decided by code, not matched text: NOT_FIND when no CR
        /// LF has arrived yet, DONE_ALL and DONE_PART for finished multi-line replies, and DEFAULT
        /// when the wait ran out.
        /// </summary>
        public enum DeviceAns
        {
           OK,
           OK_PAR,
           ERR,
           MODULE_PARA,
           TOTAL_NODES,
           NO_ANS,
           ANS,
           BC_END,
           MODEM_ANS_N, //количество возможных возвратов
           UNKNOWN,
           NOT_FIND,
           DONE_ALL,
           DONE_PART, //Первая часть успешополучена
           DEFAULT
        }
        /// <summary>
        /// Codes the modem puts after "ERR "; ErrAnalizing reads a single symbol, converts it to a
        /// byte and maps 1, 2 and 3 to messages, with any other value reported as an unknown
        /// description.
        /// </summary>
        private enum ModemErr
        {
            UNKNOWN_CMD = 1,
            NETWORK_BUSY = 2,
            ID_NOT_EXIST = 3
        }
        /// <summary>
        /// Order matters: entry i matches DeviceAns i, and the search takes the first entry found
        /// anywhere in the buffer. "OK\r\n" is tried before "OK ", so a bare acknowledgement gives
        /// OK, while "OK 434000\r\n" contains no "OK\r\n" and gives OK_PAR.
        /// </summary>
        public static string[] Answers = { "OK\r\n", "OK ", "ERR ", "PARA ", "TOTAL ", "NO ANS", "ANS ","BC END\r\n" };
        /// <summary>
        /// Sent as the third field of every CMD command built by SendMeterData.
        /// </summary>
        public const byte PackLenMax = 180;
        public const byte PackLenSymbolsMax = 3;
        public const byte AddrMaxSymbols = 12;
        public const byte RoutingLevelMaxSymbols = 1;
        public const byte DelayByteSize = 2;
        /// <summary>
        /// Largest number of module ids packed into one REGNODE command; ExecuteRegnode,
        /// ExecuteSmartRegnode and GetOpsToExecute all split id lists into batches of this size.
        /// </summary>
        public const byte RegnodePackModulesMax = 8;
        /// <summary>
        /// ReadNetNodes raises a smaller requested batch size to this value, which keeps the
        /// divisor MaxNodesRequest - 1 in its progress count at 1 or more.
        /// </summary>
        public const byte NodesRequestMinVal = 2;
        public const byte NodesRequestMaxVal = 10;
        /// <summary>
        /// Number of quiet polls after which CheckDataReadAll treats a PATH or VER reply as
        /// complete.
        /// </summary>
        public const byte DataReadAllFlCounterMax = 10;
        /// <summary>
        /// 12 + 1 + 1 = 14 symbols: one routing-level digit, a separator and a 12-symbol address.
        /// The RDNODE parser and SetNewNodeData cut each node line at these offsets, and
        /// ReadNodesEnd has the same 14-symbol shape.
        /// </summary>
        public const byte ReadNodesElementSize = AddrMaxSymbols + RoutingLevelMaxSymbols + 1;

        public const string CmdReadSettings = "RD";
        public const string CmdWriteSettings = "WR";
        public const string CmdDelnet = "DELNET";
        public const string CmdMtnet = "MTNET";
        public const string CmdStopmt = "STOPMT";
        public const string CmdRdFreq = "RDFREQ";
        public const string CmdWrFreq = "WRFREQ";
        public const string CmdRdStatus = "STATUS";
        public const string CmdWrDataRate = "MRATE";
        public const string CmdWrSerialRate = "RATE";
        public const string CmdWrIOdelay = "IODELAY";
        public const string CmdRdNetId = "RDNETID";
        public const string CmdWrNetId = "WRNETID";
        public const string CmdRdNode = "RDNODE";
        public const string CmdTest = "TST";
        public const string CmdData = "CMD";
        public const string CmdSetLowPower = "rfpow";
        public const string CmdRegnode = "REGNODE";
        public const string CmdPath = "PATH";
        public const string CmdVer = "VER";
        /// <summary>
        /// The line that closes an RDNODE batch; finding it in a line makes the parser decide
        /// between DONE_ALL and DONE_PART.
        /// </summary>
        public const string ReadNodesEnd = "F FFFFFFFFFFFF";
        public const string CmdEnd = "\r\n";
        public const ushort ModuleParsN = 3;//количество параметров в ответе девайса на команду "GET_PARA"
        /// <summary>
        /// Size of every answer buffer; SendCommandWithouTimeOut raises an error when the
        /// accumulated reply grows past it.
        /// </summary>
        public const ushort MaxAnsLen = 4095;
        //------------------------------------------------------
        public static ExecuteModulePars ModulePars = new ExecuteModulePars();
        /// <summary>
        /// Timeouts in milliseconds, compared against Environment.TickCount. AtCmdTimeout is the
        /// default for any command; TstAnsTimeout replaces the current value once the first OK line
        /// of a TST, CMD or REGNODE reply is parsed; RegnodeTimeout is passed for each REGNODE
        /// batch.
        /// </summary>
        private const uint AtCmdTimeout = 30000;
        private const uint TstAnsTimeout = 20000;
        private const uint RegnodeTimeout = 60000;
        public const  int DelayBetweenCmd = 50;
        private const char CstrParsSeparator = ' ';
        /// <summary>
        /// Cleared at the start of each ExecuteCmds run and set after every command by
        /// SendCommandCheckTimeOut, so the first command of a run goes out at once and each later
        /// one waits DelayBetweenCmd milliseconds first.
        /// </summary>
        private static bool DelayFl = false;
        /// <summary>
        /// The worker started by ExecuteModemCmd; ExecuteCmds_Proc sets it back to null in its
        /// finally block, and CheckThreads aborts it while it is non-null.
        /// </summary>
        private static System.Threading.Thread ThreadModemCmd = null;
        /// <summary>
        /// Set to -1 at the start of ReadNetNodes and left at -1 when the TOTAL count cannot be
        /// parsed.
        /// </summary>
        public static int TotalNodesN = -1;
        /// <summary>
        /// Максимальное количество модулей, которое AtMega2560 может отправить, 
        /// не дожидаясь подтверждения о получении предыдущей порции от узла
        /// </summary>
        public static uint MaxNodesRequest = 10;//обрабатывается AtMega2560
        /// <summary>
        /// Address of the last node line of the previous RDNODE batch. ReadNetNodes sends it as the
        /// starting point of the next request, and the parser skips a line carrying this address so
        /// the boundary node is not recorded twice.
        /// </summary>
        private static string LastReadNodeId;
        public static Ektpo EktpoObj = new Ektpo();
        /// <summary>
        /// While true, each finished command advances the progress bar; ExecutePnp clears it so the
        /// bar moves once per meter instead, and the worker's finally block sets it back.
        /// </summary>
        protected static bool ProgressUpdateFl = true;  
        /// <summary>
        /// Volatile because SetStopFl runs on another thread than the receive loop that polls it on
        /// each pass.
        /// </summary>
        public static volatile bool StopFl = false;
        public static void SetStopFl()
        {
            StopFl = true;
        }
        /// <summary>
        /// Test-and-clear: when a stop was requested it returns true and resets the flag, so later
        /// checks see false until SetStopFl runs again.
        /// </summary>
        public static bool Stop()
        {
            if (!StopFl)
            {
                return false;
            }
            StopFl = false;
            return true;
        }
        #endregion
        #region Команды модема
        /// <summary>
        /// NOMIC and STOP index ModemNetStatusAns; N is their count and the value FindModemAns
        /// returns when neither text is found.
        /// </summary>
        public enum ModemNetStatus { NOMIC,STOP,N }
        public static string[] ModemNetStatusAns = { "NOMIC","STOP" }; 
        /// <summary>
        /// Set at the start of ExecuteCmds so the RDNODE parser, which runs deep inside the send
        /// loop, can read the NODES visual mode and the FREQ and NET_ID strings.
        /// </summary>
        private static ModemOperations CurModemOperations;
        public const byte DataRatesN = 7;
        public const byte SerialRatesN = 5;
        public const byte IOdelaysN = 8;
        public const byte PowerValsN = 4;
        /// <summary>
        /// An operation's Val indexes this array (asserted below DataRatesN) and the chosen text is
        /// sent as the MRATE parameter; SerialRates and IOdelays are used the same way for RATE and
        /// IODELAY.
        /// </summary>
        public static string[] DataRates = new string[] { "1200", "2400","4800","9600",
                                                          "19200","38400","57600" };
        public static string[] SerialRates = new string[] { "9600", "19200",
                                                            "38400","57600","115200" };

        public static string[] IOdelays = new string[] { "05", "10","15","20",
                                                         "25", "30","35",  "40"};

        /// <summary>
        /// Display text only; ExecuteSetLowPower sends the numeric Val of the operation, not these
        /// strings.
        /// </summary>
        public static string[] PowerVals = new string[] { "0  (высокая)", "1  (средняя)", 
                                                          "2  (низкая)", "3  (самая низкая)"};

        public static string[] FreqVals = new string[] { "", "433200", "433400", "433600", "433800",
                                                           "434000", "434200", "434400", "434600" };
        public static string FreqDefVal = "434000";

       #endregion
        #region Прочие ф-ии
        /// <summary>
        /// Drops the first moveIndex symbols of the first len: the rest moves to the front and the
        /// freed tail is filled with '\0'. Example: "OK\r\nAB" with len 6 and moveIndex 4 leaves
        /// "AB" followed by four '\0'. It returns at once when moveIndex or len is 0 or less.
        /// </summary>
        public static void MemmoveBackward(ref char[] data, int moveIndex, int len)
        {
            if ((moveIndex <= 0) || (len <= 0))
            {
                return;
            }
            for (uint i = 0; i < len - moveIndex; i++)
            {
                data[i] = data[i + moveIndex];
            }
            for (int i = len - moveIndex; i < len; i++)
            {
                data[i] = '\0';
            }
        }
        /// <summary>
        /// Same shift, then reduces the caller's length by moveIndex so it still covers only the
        /// data that remains (len 6, moveIndex 4 gives len 2).
        /// </summary>
        public static void MemmoveBackward(ref char[] data, int moveIndex, ref int len)
        {
            Device.MemmoveBackward(ref data, moveIndex, len);
            len -= moveIndex;
        }
        /// <summary>
        /// Ends replies that have no closing line (PATH, VER). Once dataReadAllFl is set, each
        /// empty read or timeout counts one quiet poll and sleeps 100 ms. The counter is compared
        /// before it is incremented, so calls with counter 0 to 9 return false and the call that
        /// finds 10 returns true, meaning about ten sleeps without new data.
        /// </summary>
        private static bool CheckDataReadAll(bool dataReadAllFl, ref int dataReadAllFlCounter)
        {
            if (!dataReadAllFl)
            {
                return false;
            }
            if (dataReadAllFlCounter++ >= DataReadAllFlCounterMax)
            {
                return true;
            }
            System.Threading.Thread.Sleep(100);
            return false;
        }

        /// <summary>
        /// Sends cmd with CR LF, then appends reads to ansData until a parser branch, chosen by the
        /// command text, returns a result, or until the deadline passes and DEFAULT is returned.
        /// The deadline is exchangeTimeOut + timeOut + WaitAnswerAddTimeOut; multi-line branches
        /// reset exchangeTimeOut each time they consume part of the reply, so a long transfer keeps
        /// the wait open while data flows. On return, ansLen covers the payload left after the
        /// matched prefix.
        /// </summary>
        private static DeviceAns SendCommandWithouTimeOut(string cmd, ref char[] ansData, 
                                                          ref int ansLen, long timeOut = AtCmdTimeout)
        {
            int startIndex  = 0;
            int endIndex    = 0;
            // opsIndex (the stage reached in a multi-line reply) and numIndex (node lines read in
            // this RDNODE batch) keep their values across reads, so parsing resumes where the last
            // chunk ended.
            int opsIndex    = 0;
            int numIndex    = 0;
            string nodeId   = "";
            bool readAllFl  = false;//данные прочитаны все
            int dataReadAllFlCounter =0;

            // FindModemAns searches the whole array, not just ansLen, so text left from an earlier
            // reply has to be cleared first.
            NullArrayData(ref ansData, MaxAnsLen);
            //=============================================
            //формирование команды
            cmd += CmdEnd;
            if (DelayFl)
            {
                System.Threading.Thread.Sleep(DelayBetweenCmd);
            }
            EktpoObj.ExecuteCommSendString(cmd);
            //=============================================
            ansLen = 0;
            int getLen = 0;
            bool dataCollectFl;
            long exchangeTimeOut = System.Environment.TickCount;
            do
            {
                if (Device.Stop())
                {
                    Main.ThrowStop();
                }
                try
                {
                    
                    // Each read is appended at ansLen, with the room capped at MaxAnsLen - ansLen.
                    // It may throw TimeoutException or return 0; neither ends the exchange.
                    getLen = EktpoObj.ExecuteCommGetString(ansData, ansLen, MaxAnsLen-ansLen);
                }
                catch (TimeoutException) //данные не пришли за предустановленное время
                {
                    // A read timeout only ends the exchange for PATH and VER after enough quiet
                    // polls; otherwise the loop keeps waiting until the outer deadline.
                    if (CheckDataReadAll(readAllFl, ref dataReadAllFlCounter))
                    {
                        return DeviceAns.OK;
                    }
                    continue;
                }
                if (getLen == 0) //что-то пошло не так. Либо ошибка связи, либо прерывание потока
                {
                    if (CheckDataReadAll(readAllFl, ref dataReadAllFlCounter))
                    {
                        return DeviceAns.OK;
                    }
                    continue;
                }
                //=====================================
                ansLen += getLen;
                // Raises the incorrect-answer error once the accumulated reply is longer than
                // MaxAnsLen.
                if (ansLen > MaxAnsLen) 
                {
                    Main.ThrowErr("Некорректный ответ устройства");
                }
                dataCollectFl = false;
                // Every branch below either returns, sets dataCollectFl, or reaches the break
                // after the chain, so this body runs once per read. opsIndex and numIndex carry
                // the progress over to the next read.
                while ((ansLen > 0) && (!dataCollectFl))
                {
                    // TST and CMD replies come in two lines: an OK line with a parameter once the
                    // modem has sent the request, then an ANS line with the remote node's data.
                    // This branch is tested first, so any command text containing "TST" or "CMD"
                    // is parsed here.
                    if ((cmd.IndexOf(CmdTest) != -1) || (cmd.IndexOf(CmdData) != -1))
                    {
                        while (opsIndex <= 3)
                        {
                            switch(opsIndex)
                            {
                                case 0:
                                    {
                                        // CommonCmdParcer cuts its length argument down to the
                                        // first line. Parsing on a copy keeps ansLen covering data
                                        // already received after that line, which the
                                        // MemmoveBackward below exposes by dropping endIndex + 2
                                        // symbols. Example: "OK 12\r\nANS 01" has endIndex 5, so
                                        // seven symbols are dropped and "ANS 01" remains.
                                        int parcedLen = ansLen;
                                        DeviceAns ans = CommonCmdParcer(ref startIndex, ref endIndex,
                                                                        ref ansData, ref parcedLen);
                                        if (ans == DeviceAns.NOT_FIND)
                                        {
                                            dataCollectFl = true;
                                            break;
                                        }
                                        else if (ans != DeviceAns.OK_PAR)
                                        {
                                            ansLen = parcedLen;
                                            return ans;
                                        }

                                        MemmoveBackward(ref ansData, 
                                                        endIndex + CmdEnd.Length, ref ansLen);
                                        // After the acknowledgement the wait switches to
                                        // TstAnsTimeout for the remote node's answer.
                                        timeOut = TstAnsTimeout;
                                        opsIndex++;
                                        if (ansLen == 0)
                                        {
                                            dataCollectFl = true;
                                            break;
                                        }
                                        // If the second line arrived in the same read, it is
                                        // parsed at once instead of waiting for another read.
                                        goto case 1;
                                    }
                                case 1:
                                    {
                                // On a match ansLen becomes the text after "ANS " up to CR LF,
                                // which the caller decodes with ModemDataParcer after DONE_ALL is
                                // returned.
                                DeviceAns ans = CommonCmdParcer(ref startIndex, ref endIndex,
                                                                        ref ansData, ref ansLen);
                                        if (ans == DeviceAns.NOT_FIND)
                                        {
                                            dataCollectFl = true;
                                            break;
                                        }
                                        // Other prefixes such as NO_ANS or ERR are returned as
                                        // they are, and the caller raises the matching error.
                                        if (ans != DeviceAns.ANS)
                                        {
                                            return ans;
                                        }
                                        return DeviceAns.DONE_ALL;
                                    }
                            }
                            if (dataCollectFl)
                            {
                                break;
                            }
                        }
                        // Part of the reply was consumed, so the deadline starts over from now.
                        if (dataCollectFl)
                        {
                            exchangeTimeOut = System.Environment.TickCount;
                        }
                    }
                    else if(cmd.IndexOf(CmdRdNode + " ") != -1)
                    {
                        // RDNODE with arguments: an OK line, then one 14-symbol line per node,
                        // closed by ReadNodesEnd. A bare RDNODE has no trailing space and so skips
                        // this branch; its single TOTAL line is handled by the generic branch at
                        // the end of the chain.
                        while (opsIndex <= 1)
                        {
                            switch(opsIndex)
                            {
                                case 0:
                                    {
                                        DeviceAns ans = CommonCmdParcer(ref startIndex, ref endIndex,
                                                                        ref ansData, ref ansLen);
                                        if (ans == DeviceAns.NOT_FIND)
                                        {
                                            dataCollectFl = true;
                                            break;
                                        }
                                        else if (ans != DeviceAns.OK)
                                        {
                                            return ans;
                                        }
                                        // Drops the OK line and its CR LF; if nothing follows yet,
                                        // node lines are parsed after the next read.
                                        MemmoveBackward(ref ansData, endIndex + CmdEnd.Length, ref ansLen);
                                        if (ansLen == 0)
                                        {
                                            dataCollectFl = true;
                                        }
                                        opsIndex++;
                                        break;
                                    }
                                case 1:
                                    // Processes every complete line now in the buffer; a trailing
                                    // partial line stays in place until more data arrives.
                                    int n = ComFunc.Substring(ansData, ansLen, CmdEnd);
                                    while (n != -1)
                                    {
                                        // n is the index of this line's CR LF, so a line shorter
                                        // than 14 symbols cannot hold a node entry.
                                        if (n < ReadNodesElementSize)
                                        {
                                            Main.ThrowErr("Некорректный ответ устройства");
                                        }
                                        // The search is limited to the first n symbols, so only
                                        // the current line is checked for the terminator.
                                        if (ComFunc.Substring(ansData, n, ReadNodesEnd) != -1)//final
                                        {
                                            // Fewer than MaxNodesRequest lines means the modem had
                                            // nothing more, and a single line that repeats the
                                            // previous boundary node means the same, so both end
                                            // the read. Otherwise the last node is remembered for
                                            // the next request. Example with MaxNodesRequest 10:
                                            // ten node lines then the terminator give DONE_PART,
                                            // and the next batch starts at that tenth node, which
                                            // is skipped, so each later batch adds up to nine new
                                            // nodes.
                                            if ((numIndex < MaxNodesRequest) ||
                                                ((numIndex == 1) && (LastReadNodeId == nodeId)))

                                            {
                                                return DeviceAns.DONE_ALL;
                                            }
                                            LastReadNodeId = nodeId;
                                            return DeviceAns.DONE_PART;
                                        }

                                        // A node line after MaxNodesRequest lines, without the
                                        // terminator, is treated as a malformed reply.
                                        if (numIndex == MaxNodesRequest)
                                        {
                                            Main.ThrowErr("Некорректный ответ устройства");
                                        }
                                        // The address starts after the routing digit and one
                                        // separator (offset 2) and is 12 symbols long, the same
                                        // offsets SetNewNodeData uses.
                                        nodeId = new string(ansData, 
                                            RoutingLevelMaxSymbols + CstrParsSeparator.ToString().Length,
                                            AddrMaxSymbols);
                                        if (nodeId != LastReadNodeId)//прочитать данные узла
                                        {
                                            // Every new node goes into NodesList, whatever the
                                            // visual mode; the switch then decides whether the
                                            // modem view or the network table also gets the line.
                                            SetNewNodeData(ansData);
                                            switch (CurModemOperations.Operations[(byte)ModemOpsIndex.NODES].SetVisual)
                                            {
                                                case SetDataVisual.NoSet:
                                                    {
                                                        break;
                                                    }
                                                case SetDataVisual.Net:
                                                    {
                                                        ucModemNet.SetNewNodeData(ansData);
                                                        break;
                                                    }
                                                case SetDataVisual.NetTable:
                                                    {
                                                        ucNetTable.ServiceCE831obj.SetNewNodeData(ansData,
                                                            CurModemOperations.Operations[
                                                                (byte)ModemOpsIndex.FREQ].StrVal,
                                                            CurModemOperations.Operations[
                                                                (byte)ModemOpsIndex.NET_ID].StrVal);
                                                        break;
                                                    }
                                                default:
                                                    {
                                                        break;
                                                    }
                                            }
                                        }
                                        //=====================================
                                        //выравнивание строки
                                        MemmoveBackward(ref ansData, ReadNodesElementSize + CmdEnd.Length, ref ansLen);
                                        numIndex++;
                                        n = ComFunc.Substring(ansData, ansLen, CmdEnd);
                                    }
                                    if (numIndex>MaxNodesRequest)
                                    {
                                        Main.ThrowErr("Некорректный ответ устройства");
                                    }
                                    dataCollectFl = true;
                                    break;
                            }
                            if(dataCollectFl)
                            {
                                break;
                            }
                        }
                        if (dataCollectFl)
                        {
                            exchangeTimeOut = System.Environment.TickCount;
                        }
                    }
                    else if (cmd.IndexOf(CmdRegnode + " ") != -1)
                    {
                        // REGNODE replies: an OK line with a parameter, then a BC END line once
                        // the broadcast is done. The staging and the length-copy technique are the
                        // same as in the TST/CMD branch.
                        while (opsIndex <= 3)
                        {
                            switch(opsIndex)
                            {
                                case 0:
                                    {
                                        int parcedLen = ansLen;
                                        DeviceAns ans = CommonCmdParcer(ref startIndex,
                                                                        ref endIndex,
                                                                        ref ansData, ref parcedLen);
                                        if(ans == DeviceAns.NOT_FIND)
                                        {
                                            dataCollectFl = true;
                                            break;
                                        }
                                        else if (ans != DeviceAns.OK_PAR)
                                        {
                                            ansLen = parcedLen;
                                            return ans;
                                        }

                                        MemmoveBackward(ref ansData, 
                                                        endIndex + CmdEnd.Length, ref ansLen);
                                        // As in the TST/CMD branch, the RegnodeTimeout passed in
                                        // is replaced by TstAnsTimeout once the first line is
                                        // parsed.
                                        timeOut = TstAnsTimeout;
                                        opsIndex++;
                                        if (ansLen == 0)
                                        {
                                            dataCollectFl = true;
                                            break;
                                        }
                                        goto case 1;
                                    }
                                case 1:
                                    {
                                        DeviceAns ans = CommonCmdParcer(ref startIndex,
                                                                        ref endIndex,
                                                                        ref ansData, ref ansLen);
                                        if (ans == DeviceAns.NOT_FIND)
                                        {
                                            dataCollectFl = true;
                                            break;
                                        }
                                        else if (ans != DeviceAns.BC_END)
                                        {
                                            return ans;
                                        }
                                        // Only BC_END completes a registration batch; any other
                                        // prefix is returned for the caller to reject.
                                        return DeviceAns.BC_END;
                                    }
                            }
                            if(dataCollectFl)
                            {
                                break;
                            }
                        }
                        if (dataCollectFl)
                        {
                            exchangeTimeOut = System.Environment.TickCount;
                        }
                    }
                    else if ((cmd.IndexOf(CmdPath + " ") != -1)
                            || (cmd.IndexOf(CmdVer) != -1))
                    {
                        // PATH and VER replies have no closing line: readAllFl arms
                        // CheckDataReadAll, and each new chunk sets its quiet-poll counter back to
                        // 0. Only ERR and NO_ANS end the exchange early; other prefixes keep the
                        // loop reading.
                        readAllFl = true;
                        dataReadAllFlCounter = 0;
                        DeviceAns ans = CommonCmdParcer(ref startIndex, ref endIndex,
                                                        ref ansData, ref ansLen);
                        if ((ans == DeviceAns.ERR) || (ans == DeviceAns.NO_ANS))
                        {
                            return ans;
                        }
                    }
                    else
                    {
                        // Any other command ends with its first complete line, and the matched
                        // prefix is the result. Example: RDFREQ answered "OK 434000\r\n" gives
                        // OK_PAR, with ansLen 6 covering "434000".
                        DeviceAns ans = CommonCmdParcer(ref startIndex, ref endIndex,
                                                        ref ansData, ref ansLen);
                        if (ans != DeviceAns.NOT_FIND)
                        {
                            return ans;
                        }
                       
                    }

                    // Leaves the inner loop to wait for another read.
                    break;
                }//while
            } while ((exchangeTimeOut + timeOut +
                (uint)fMain.Settings.WaitAnswerAddTimeOut)> System.Environment.TickCount);
            // Reached only when the deadline passed without a result; SendCommandCheckTimeOut
            // turns this into a no-answer error.
            return DeviceAns.DEFAULT;
        }
        //возвращает Device.DeviceAns.NOT_FIND,
        //если не найден маркер конца строки ("\r\n"),
        //Device.DeviceAns.UNKNOWN, если не найден стартовый ответ (OK, ERR...).
        //иначе возвращает тип найденного стартового ответа.
        //endIndex - индекс маркера конца строки ("\r\n"), если он есть в буфере.
        //startIndex - индекс начала строки, следующей за стартовым ответом.
        private static DeviceAns CommonCmdParcer(ref int startIndex, 
                                                          ref int endIndex, 
                                                 ref char[] ansData, 
                                                 ref int ansLen)
        {
            // The Answers prefixes are searched anywhere in the first ansLen symbols, in table
            // order, and the first entry found wins even if a later entry occurs earlier in the
            // buffer. If text follows the prefix, ansLen is set to endIndex and the prefix is
            // dropped; if not (for "OK\r\n", startIndex 4 is past endIndex 2), buffer and ansLen
            // are left as they were.
            endIndex = ComFunc.Substring(ansData, ansLen, CmdEnd);
            if (endIndex == -1)
            {
                return DeviceAns.NOT_FIND;
            }
            for (DeviceAns i = 0; i < DeviceAns.MODEM_ANS_N; i++)
            {
                startIndex = ComFunc.Substring(ansData, ansLen,
                                                  Answers[(byte)i]);
                if (startIndex != -1)
                {
                    startIndex += Answers[(byte)i].Length;
                    //Очищаем буфер от этой команды
                    //т. к. в случае RD буфер может
                    //содержать дополнительные команды TELNET-протокола.
                    if (endIndex > startIndex)
                    {
                        ansLen = endIndex;
                        Device.MemmoveBackward(ref ansData, startIndex, ref ansLen);
                    }
                    return i;
                }
            }
            return DeviceAns.UNKNOWN;
        }

        private static DeviceAns SendCommandCheckTimeOut(string cmd, ref char[] ansData, 
                                                         ref int ansLen, long timeOut = AtCmdTimeout)
        {
            // Marks that a command has been sent so later commands of the run are delayed, and
            // advances the progress bar unless ExecutePnp has taken over progress.
            DeviceAns ans = SendCommandWithouTimeOut(cmd, ref ansData, ref ansLen, timeOut);
            DelayFl = true;
            if(ProgressUpdateFl)
            {
                fMain.SetExecutionProgress();
            }
            // DEFAULT means the deadline passed, and it is reported as a no-answer error; every
            // other result goes back to the caller.
            switch (ans)
            {
                case DeviceAns.DEFAULT:
                    {
                        Main.ThrowErr("Устройство не отвечает. Истёк тайм-аут ожидания ответа устройства");
                        break;
                    }
                default:
                    {
                        return ans;
                    }
            }
            return DeviceAns.DEFAULT;
        }
        //АТ-команда - команда управления модемом
        private static void SendAtCommand(string cmd, DeviceAns corrAns, 
                                          ref char[] ansData, ref int ansLen, long timeOut = AtCmdTimeout)
        {
            // Any answer other than corrAns goes to ErrAnalizing, which reports ERR with the
            // modem's own description and anything else as an incorrect answer.
            DeviceAns ans = SendCommandCheckTimeOut(cmd, ref ansData, ref ansLen, timeOut);
            if(ans == corrAns)
            {
                return;
            }
            ErrAnalizing(ans, ref ansData, ref ansLen);
        }
        private static void SendCommAndCheckErr(string cmd, 
                                                ref DeviceAns ans, 
                                         ref char[] ansData, ref int ansLen, long timeOut = AtCmdTimeout)
        {
            // Unlike SendAtCommand, only ERR is treated as a failure here; every other result
            // (NO_ANS, DONE_ALL, BC_END, OK...) is handed back in ans for the caller to judge.
            ans = SendCommandCheckTimeOut(cmd, ref ansData, ref ansLen, timeOut);
            switch (ans)
            {
                case DeviceAns.ERR:
                    {
                        ErrAnalizing(ans, ref ansData, ref ansLen);
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
        }
        //протяжка описания ошибы
        private static void ErrAnalizing(DeviceAns ans, ref char[] ansData, ref int ansLen)
        {
            // Only an ERR reply carries a code; any other answer that reaches here is reported as
            // an incorrect answer.
            if(ans != DeviceAns.ERR) 
            {
                Main.ThrowErr("Некорректный ответ устройства");
            }
            // The code must be exactly one symbol: "ERR 2\r\n" leaves ansLen 1 with "2", which
            // maps to the network-busy message.
            if((ansLen < 1) || (ansLen > 1))
            {
                Main.ThrowErr("Устройство вернуло неизвестное или некорретное описание ошибки");
            }
            // A non-numeric code makes Convert.ToByte throw, and that becomes the
            // unknown-description error. Exceptions whose Source is "_APPLICATION CONTROL
            // EXCEPTION_" are rethrown unchanged so a message chosen in the switch is not replaced
            // by the generic one.
            try
            {
                switch (Convert.ToByte(new string(ansData, 0, ansLen)))
                {
                    case (byte)ModemErr.UNKNOWN_CMD:
                        {
                            Main.ThrowErr("В процессе обмена с устройством возникла ошибка.\r" +
                            "Описание ошибки, которое вренуло устройство:\r\r" +
                            "Неизвестная или некорректная команда");
                            break;
                        }
                    case (byte)ModemErr.NETWORK_BUSY:
                        {
                            Main.ThrowErr("В процессе обмена с устройством возникла ошибка.\r" +
                                "Описание ошибки, которое вренуло устройство:\r\r" +
                                "Сеть занята");
                            break;
                        }
                    case (byte)ModemErr.ID_NOT_EXIST:
                        {
                            Main.ThrowErr("В процессе обмена с устройством возникла ошибка.\r" +
                                "Описание ошибки, которое вренуло устройство:\r\r" +
                                "Модуль с указанным ID не обнаружен устройством");
                            break;
                        }
                    default:
                        {
                            Main.ThrowErr("Устройство вернуло неизвестное или некорретное описание ошибки");
                            break;
                        }
                }
            }
            catch (Exception e)
            {
                if (e.Source == "_APPLICATION CONTROL EXCEPTION_")
                {
                    throw e;
                }
                Main.ThrowErr("Устройство вернуло неизвестное или некорретное описание ошибки");
            }
        }
        //АТ-команда безадресной посылки
        private static void SendAtParCommand(string cmd, DeviceAns corrAns, string cmdPar,
                                          ref char[] ansData, ref int ansLen)
        {
            cmd += CstrParsSeparator;
            cmd += cmdPar;
            SendAtCommand(cmd, corrAns, ref ansData, ref ansLen);
        }

        public static void ExecuteModemCmd(int progressStepsN = -1)
        {
            // Runs on the caller's thread: disables the controls and sizes the progress bar, where
            // -1 means one step per enabled operation, then starts the worker and returns at once.
            fMain.rfMain.DisableVisual();
            if (progressStepsN == -1)
            {
                progressStepsN = GetOpsToExecute(fMain.ModemOps);
            }
            fMain.rfMain.PrBar_MakeInterval(progressStepsN);

            ThreadModemCmd = new System.Threading.Thread(ExecuteCmds_Proc);
            ThreadModemCmd.Start();
            return;
        }
        public static void ExecuteCmds_Proc(object ops)
        {
            try
            {
                // The worker opens the channel and reports success through Main.ApplCallBack. A
                // ThreadAbortException, raised when CheckThreads aborts it, ends the worker
                // without a report; other exceptions go to Main.ApplExceptionProc. The finally
                // block clears the thread reference and turns progress updates back on.
                EktpoObj.OpenCommChan();
                fMain.rfMain.SetStatusText("Идёт выполнение операции");
                ExecuteCmds(ref fMain.ModemOps);
                Main.ApplCallBack();
                return;
            }
            catch (System.Threading.ThreadAbortException)
            {
                return;
            }
            catch (Exception e)
            {
                Main.ApplExceptionProc(e);
                return;
            }
            finally
            {
                ThreadModemCmd = null;
                ProgressUpdateFl = true;
            }
        }
        //ничего не делает, если опция не должна выполняться
        private static void ExecuteCmds(ref ModemOperations ops)
        {
          
            // Runs the enabled operations in a fixed order: network admin commands, status, rate
            // settings, frequency and net id, node list, test, power, registration, path, version
            // and Plug and Play, then WitlinkDevice's own operations on the same set. The simple
            // commands share one buffer; the longer operations allocate their own.
            char[] ansData = new char[MaxAnsLen];
            int ansLen = 0;
            // The first command of the run is sent without the inter-command delay.
            DelayFl = false;
            CurModemOperations = ops;
            // ADD_NODE sends DELNET, ADD_NODE_ON sends MTNET and ADD_NODE_OFF sends STOPMT, each
            // expecting a bare OK.
            if (ops.Operations[(byte)ModemOpsIndex.ADD_NODE].ExecuteFl)
            {
                SendAtCommand(CmdDelnet, DeviceAns.OK, ref ansData, ref ansLen);
            }
            if (ops.Operations[(byte)ModemOpsIndex.ADD_NODE_ON].ExecuteFl)
            {
                SendAtCommand(CmdMtnet, DeviceAns.OK, ref ansData, ref ansLen);
            }
            if (ops.Operations[(byte)ModemOpsIndex.ADD_NODE_OFF].ExecuteFl)
            {
                SendAtCommand(CmdStopmt, DeviceAns.OK, ref ansData, ref ansLen);
            }
            if (ops.Operations[(byte)ModemOpsIndex.STATUS].ExecuteFl)
            {
                SendAtCommand(CmdRdStatus, DeviceAns.OK_PAR, ref ansData, ref ansLen);
                // The STATUS reply text is searched for NOMIC, then STOP; the index found is
                // stored in Val, and finding neither is reported as an error.
                byte index = FindModemAns(ansData, ModemNetStatusAns, (byte)ModemNetStatus.N);
                if(index == (byte)ModemNetStatus.N) 
                {
                    Main.ThrowErr("Некорректный ответ устройства");
                }
                ops.Operations[(byte)ModemOpsIndex.STATUS].Val = index;
            }
            if (ops.Operations[(byte)ModemOpsIndex.DATA_RATE].ExecuteFl)
            {
                // Val indexes DataRates, so it must be below DataRatesN; the two blocks below
                // apply the same check to their own arrays.
                VisLib.Assert(ops.Operations[(byte)ModemOpsIndex.DATA_RATE].Val < DataRatesN);
                SendAtParCommand(CmdWrDataRate, DeviceAns.OK,
                  DataRates[ops.Operations[(byte)ModemOpsIndex.DATA_RATE].Val], ref ansData, ref ansLen);
            }
            if (ops.Operations[(byte)ModemOpsIndex.SERIAL_RATE].ExecuteFl)
            {
                VisLib.Assert(ops.Operations[(byte)ModemOpsIndex.SERIAL_RATE].Val < SerialRatesN);
                SendAtParCommand(CmdWrSerialRate, DeviceAns.OK,
                  SerialRates[ops.Operations[(byte)ModemOpsIndex.SERIAL_RATE].Val], ref ansData, ref ansLen);
            }
            if (ops.Operations[(byte)ModemOpsIndex.IO_DELAY].ExecuteFl)
            {
                VisLib.Assert(ops.Operations[(byte)ModemOpsIndex.IO_DELAY].Val < IOdelaysN);
                SendAtParCommand(CmdWrIOdelay, DeviceAns.OK,
                  IOdelays[ops.Operations[(byte)ModemOpsIndex.IO_DELAY].Val], ref ansData, ref ansLen);
            }
            // FREQ and NET_ID share one routine, which reads or writes depending on each
            // operation's OperType.
            ExecuteReadWriteOp(ref ops, ModemOpsIndex.FREQ, CmdRdFreq, CmdWrFreq, ref ansData, ref ansLen);
            ExecuteReadWriteOp(ref ops, ModemOpsIndex.NET_ID, CmdRdNetId, CmdWrNetId, ref ansData, ref ansLen);
            if (ops.Operations[(byte)ModemOpsIndex.NODES].ExecuteFl)
            {
                // The table is cleared before the read so it holds only the nodes returned by this
                // read.
                ucNetTable.ServiceCE831obj.DataTableClear(ops);
                ReadNetNodes(ops.Operations[(byte)ModemOpsIndex.NODES].Val);

            }
            if (ops.Operations[(byte)ModemOpsIndex.TEST].ExecuteFl)
            {
                // Net mode tests the single node in StrVal and lets errors propagate; NetTable
                // mode tests each address in StrList and records a result per node; other modes do
                // nothing.
                switch(ops.Operations[(byte)ModemOpsIndex.TEST].SetVisual)
                {
                    case SetDataVisual.Net:
                        {
                            ExecuteTest(ref ops,
                             ops.Operations[(byte)ModemOpsIndex.TEST].StrVal);
                            break;
                        }
                    case SetDataVisual.NetTable:
                        {
                            ExecuteTest(ref ops);
                            break;
                        }
                    default:
                        {
                            break;
                        }
                }
                
            }
            if (ops.Operations[(byte)ModemOpsIndex.SET_LOW_POWER].ExecuteFl)
            {
                ExecuteSetLowPower(ref ops);
            }
            if (ops.Operations[(byte)ModemOpsIndex.REGNODE].ExecuteFl)
            {
                ExecuteSmartRegnode(ref ops);
            }
            if (ops.Operations[(byte)ModemOpsIndex.PATH].ExecuteFl)
            {
                switch(ops.Operations[(byte)ModemOpsIndex.PATH].SetVisual)
                {
                    case SetDataVisual.Net:
                        {
                            // In Net mode the path text is stored with its line breaks doubled by
                            // CorrectPathString.
                            string s = ExecutePath(ref ops,
                                ops.Operations[(byte)ModemOpsIndex.PATH].StrVal);
                            ops.Operations[(byte)ModemOpsIndex.PATH].StrVal = CorrectPathString(s);
                            break;
                        }
                    case SetDataVisual.NetTable:
                        {
                            ExecutePath(ref ops);
                            break;
                        }
                    default:
                        {
                            break;
                        }
                }
            }
            if (ops.Operations[(byte)ModemOpsIndex.VER].ExecuteFl)
            {
                ReadVer(ref ops);
            }
            if(ops.Operations[(byte)ModemOpsIndex.PNP].ExecuteFl)
            {
                ExecutePnp(ops.Operations[(byte)ModemOpsIndex.PNP].PnpPars);
            }
             // WitlinkDevice's operations run last, on the same operation set.
             WitlinkDevice.ExecuteCmds(ref ops);
        }
        private static void ExecutePnp(PnpExecuteParams pnpPars)
        {
            // For each meter id in the table, tries the configured protocols in order until one
            // finishes its exchange. A recognized failure records its message and moves on to the
            // next protocol, while other failures are rethrown by MeterExchangeExceptionProc. Each
            // meter ends with "OK" plus its data, the last recognized error message, or "-".
            System.Collections.Generic.List<string> ids = ucNetTable.ServiceCE831obj.GetMeterList();
            if (ids.Count == 0)
            {
                Main.ThrowErr("Невозможно выполнить Plug And Play, т. к. отсутствуют узлы сети.");
            }
            // From here the progress bar moves once per meter instead of once per command.
            ProgressUpdateFl = false;
            fMain.rfMain.PrBar_MakeInterval(ids.Count);
            string errMessage = "";
            for (int i = 0; i < ids.Count; i++)
            {
                int j;
                bool meterFinded = false;
                for (j = 0; j < pnpPars.Protocols.Count; j++)
                {
                    // data receives only fields from exchanges that succeeded; dataBuffer collects
                    // the decoded reply of each command of the current protocol.
                    MeterData data = new MeterData();
                    MeterData dataBuffer = new MeterData();
                    errMessage = "";
                    // MAK: opening the session yields the meter type and setting the rate yields
                    // its address.
                    if ((pnpPars.Protocols[j] == PNP_METERS_PROTOCOLS.MAK))
                    {
                        try
                        {
                            SendMeterData(pnpPars.Protocols[j],
                                   COMMAND.OPEN_SESSION,
                                   ids[i], ref dataBuffer);
                            data.TypeDesc = dataBuffer.TypeDesc;
                            SendMeterData(pnpPars.Protocols[j],
                                   COMMAND.SET_RATE,
                                   ids[i], ref dataBuffer);
                            data.Addr = dataBuffer.Addr;
                        }
                        catch (Exception e)
                        {
                            MeterExchangeExceptionProc(e, ref errMessage);
                            continue;
                        }
                    }
                    if ((pnpPars.Protocols[j] == PNP_METERS_PROTOCOLS.TELTAVAN))
                    {
                        try
                        {
                            // TELTAVAN: the address is read only when the parameters ask for it.
                            if (pnpPars.ReadMeterAddress)
                            {
                                SendMeterData(pnpPars.Protocols[j], COMMAND.READ_METER_ADDRESS,
                                       ids[i], ref dataBuffer);
                                data.Addr = dataBuffer.Addr;
                            }
                            try
                            {
                                SendMeterData(pnpPars.Protocols[j], COMMAND.READ_METER_TYPE,
                                                ids[i], ref dataBuffer);
                                data.TypeDesc = dataBuffer.TypeDesc;
                            }
                            catch (Exception e)
                            {
                                // For TELTAVAN a meter that answers the type request incorrectly is
                                // still accepted, with its type shown as undefined. Any other
                                // failure moves on to the next protocol.
                                if (e.Message == "Некорректный ответ от счётчика")
                                {
                                    dataBuffer.TypeDesc = Cstr.MeterTypeNames[(int)METER_TYPE.UNDEFINED].RusName;
                                    data.TypeDesc = dataBuffer.TypeDesc;
                                }
                                else
                                {
                                    throw e;
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            MeterExchangeExceptionProc(e, ref errMessage);
                            continue;
                        }
                    }
                    try
                    {
                        // The factory number is read for every protocol and confirms the meter
                        // answered; it is kept only when ReadMeterFacNum is set.
                        SendMeterData(pnpPars.Protocols[j], COMMAND.READ_FACTORY_NUM,
                        ids[i], ref dataBuffer);
                        if (pnpPars.ReadMeterFacNum)
                        {
                            data.FacNumber = dataBuffer.FacNumber;
                        }
                    }
                    catch (Exception e)
                    {
                        MeterExchangeExceptionProc(e, ref errMessage);
                        continue;
                    }
                    if (j >= pnpPars.Protocols.Count)
                    {
                        break;
                    }
                    // The protocol that got through all its commands is stored with the meter
                    // data, and the remaining protocols are not tried.
                    data.meterProt = pnpPars.Protocols[j];
                    ucNetTable.ServiceCE831obj.SetNetNodeMeterData(data, ids[i]);
                    ucNetTable.ServiceCE831obj.SetCommunicationTestResult(ids[i], "OK");
                    meterFinded = true;
                    break;
                }
                // errMessage holds the message of the last recognized failure; "-" is shown when
                // none was recorded.
                if (!meterFinded)
                {
                    if (errMessage != "")
                    {
                        ucNetTable.ServiceCE831obj.SetCommunicationTestResult(ids[i], errMessage);
                    }
                    else
                    {
                        ucNetTable.ServiceCE831obj.SetCommunicationTestResult(ids[i], "-");
                    }
                }
                fMain.SetExecutionProgress();
            }
        }
        private static void SendMeterData(PNP_METERS_PROTOCOLS meterProtocol,
                                          COMMAND meterCommand,
                                          string meterAddr,
                                          ref MeterData meterData)
        {
            // Builds a meter frame with CE208 or Mak, sends it as hex text in "CMD <address> 180
            // <hex bytes>", expects DONE_ALL, decodes the hex reply to bytes and hands them to the
            // same protocol object, which fills meterData.
            char[] ansData = new char[MaxAnsLen];
            int ansLen = 0;
            DeviceAns ans = DeviceAns.UNKNOWN;
            byte[] meterCmdData = new byte[255];
            CE208 ce208 = null;
            Mak mak = null;
            switch (meterProtocol)
            {
                case PNP_METERS_PROTOCOLS.TELTAVAN:
                    {
                        ce208 = new CE208(meterAddr);
                        // GetPack writes the frame length into ansLen, which is used as the byte
                        // count for FormMeterDataPack before the send overwrites it with the reply
                        // length.
                        ce208.GetPack(meterCommand, ref meterCmdData, ref ansLen);
                        break;
                    }
                case PNP_METERS_PROTOCOLS.MAK:
                    {
                        mak = new Mak(meterAddr);
                        mak.GetPack(meterCommand, ref meterCmdData, ref ansLen);
                        break;
                    }
            }
            string strCmd = FormMeterDataPack(meterCmdData, ansLen);
            SendCommAndCheckErr(CmdData + CstrParsSeparator +
                                   meterAddr + CstrParsSeparator +
                                   PackLenMax + CstrParsSeparator + strCmd, ref ans, 
                                   ref ansData, ref ansLen);
            // The modem's NO ANS reply is reported as no answer from the end device; anything
            // other than DONE_ALL is an incorrect answer.
            if(ans == DeviceAns.NO_ANS)
            {
                Main.ThrowErr("Нет ответа от конечного устройства");
            }
            if(ans != DeviceAns.DONE_ALL)
            {
                Main.ThrowErr("Некорректный ответ устройства");
            }
            byte[] ouput = new byte[MaxAnsLen];
            int oLen = 0;
            // The reply must be space-separated two-symbol hex bytes; anything else is reported as
            // bad data from the remote device.
            if (!ModemDataParcer(ansData, ansLen, ref ouput, ref oLen))
            {
                Main.ThrowErr("Поступили некорректные данные при обмене с удалённым устройством.");
            }
            switch (meterProtocol)
            {
                case PNP_METERS_PROTOCOLS.TELTAVAN:
                    {
                        ce208.InPacketPrc(ouput, oLen, ref meterData);
                        break;
                    }
                case PNP_METERS_PROTOCOLS.MAK:
                    {
                        mak.InPacketPrc(ouput, oLen, ref meterData);
                        break;
                    }
            }
        }

        private static string FormMeterDataPack(byte[] meterCmd, int ansLen)
        {
            // Each byte becomes two uppercase hex digits, with spaces only between bytes: {0x0A,
            // 0xFF} gives "0A FF" (Convert.ToString(10, 16) is "a", which is padded to "0A").
            string str = "";
            string s = "";
            for (int i = 0; i < ansLen; i++)
            {
                s = Convert.ToString(meterCmd[i], 16);
                if (s.Length == 1)
                {
                    str += "0";
                }
                CheckRegister(ref s);
                str += s;
                if (i + 1 < ansLen)
                {
                    str += " ";
                }
            }

            return str;
        }

        private static bool MeterExchangeExceptionProc(Exception ex, ref string errMessage)
        {
            // Recognition is by exact message text, so wording changed in the code that raises
            // these messages changes which meter failures PnP absorbs. A recognized message is
            // copied to errMessage and true is returned; any other exception is rethrown, so false
            // is never returned.
            switch (ex.Message)
            {
                case "Нет ответа от конечного устройства":
                case "Некорректный ответ устройства":
                case "В процессе обмена с устройством возникла ошибка.\rОписание ошибки, " +
                                        "которое вренуло устройство:\r\rМодуль с указанным ID не обнаружен устройством":
                case "Некорректный ответ от счётчика":
                case "МЭК-счётчик вернул NACK.":
                case "Неизвестный(неподдерживаемый) тип МЭК-счётчика.":
                case "В ответе счётчика обнаружена ошибка при проверке бита чётности.":
                case "Не удалось определить тип/версию MЭК-счётчика. Некорректный ответ счётчика.":
                case "Некорректный ответ МЭК-счётчика при чтении заводского номера.":
                case "Некорректный ответ МЭК-счётчика при установке скорости обмена.":
                    {
                        errMessage = ex.Message;
                        return true;
                    }
            }
            // Also accepts longer messages that contain the unsupported-type text.
            if(ex.Message.IndexOf("Неизвестный(неподдерживаемый) тип МЭК-счётчика.") >=0)
            {
                errMessage = ex.Message;
                return true;
            }
            throw (ex);
        }

        private static void CheckRegister(ref string symbol)
        {
            symbol = symbol.ToUpper();
        }
        
        private static void ReadNetNodes(uint maxNodesRequest, int addProgressStepsN = 0)
        {
            // A bare RDNODE first returns the node total after "TOTAL ", which must be digits
            // only. Then "RDNODE <lastId> <max>" is repeated until DONE_ALL, while the parser
            // inside SendCommandWithouTimeOut fills NodesList and the views. addProgressStepsN
            // reserves progress steps for work that follows, such as registration.
            char[] ansData = new char[MaxAnsLen];
            int ansLen = 0;
            DeviceAns ans = DeviceAns.UNKNOWN;
            TotalNodesN = -1;
            SendAtCommand(CmdRdNode, DeviceAns.TOTAL_NODES, ref ansData, ref ansLen);
            if (!ArrayChekOnlyNum(ansData, ansLen))
            {
                Main.ThrowErr("Некорректный ответ устройства");
            }
            // An empty count (the digit check passes for zero length) or one too large for int
            // ends the read here with TotalNodesN at -1.
            if (!Int32.TryParse(new string(ansData, 0, ansLen), out TotalNodesN))
            {
                return;
            }
            if (TotalNodesN == 0)
            {
                return;
            }
            // The first request starts from "0"; afterwards the parser keeps this value updated to
            // the last node of each batch.
            LastReadNodeId = "0";
            MaxNodesRequest = maxNodesRequest;
            // Reached only when the total is positive; an early return above leaves NodesList as
            // it was.
            NodesList.Clear();
            if((MaxNodesRequest) < NodesRequestMinVal)
            {
                MaxNodesRequest = NodesRequestMinVal;
            }
            // After the first batch each request yields MaxNodesRequest - 1 new nodes, so the step
            // count is the total divided by that, rounded up and at least 1. Example: 25 nodes
            // with a batch of 10 gives 25 / 9 = 2, remainder 7, so 3 steps.
            int prgN =(int)(TotalNodesN / (MaxNodesRequest - 1));
            if((prgN ==0 ) || ((TotalNodesN % (MaxNodesRequest-1)) > 0))
            {
                prgN++;
            }
            fMain.rfMain.PrBar_MakeInterval(prgN + addProgressStepsN);
            while (true)
            {
                SendCommAndCheckErr(CmdRdNode + " " + 
                            LastReadNodeId + " " + MaxNodesRequest, 
                                    ref ans, ref ansData, ref ansLen);
                // DONE_PART loops to request the next batch from LastReadNodeId; any answer other
                // than DONE_ALL or DONE_PART is an incorrect answer.
                switch (ans)
                {
                    case DeviceAns.DONE_ALL: //все пакеты приняты
                        {
                            return;
                        }
                    case DeviceAns.DONE_PART:
                        {
                            break;
                        }
                    default:
                        {
                            Main.ThrowErr("Некорректный ответ устройства");
                            break;
                        }
                }
            }
        }
        /// <summary>
        /// Тестирует сеть. Записывает полученный ответ в таблицу.
        /// </summary>
        private static void ExecuteTest(ref ModemOperations ops)
        {
            int i;
            System.Collections.Generic.List<string> addrs =
                ops.Operations[(byte)ModemOpsIndex.TEST].StrList;
            // Recognized failures are written as the node's result and the loop moves on;
            // SetNodeOperationResult rethrows any other failure, which ends the whole test run
            // after marking that node "-".
            for (i = 0; i < addrs.Count; i++)
            {
                try
                {
                    ExecuteTest(ref ops, addrs[i]);
                }
                catch (Exception e)
                {
                    if (SetNodeOperationResult(e, addrs[i]))
                    {
                        continue;
                    }
                }
                ucNetTable.ServiceCE831obj.SetCommunicationTestResult(addrs[i], "OK");
            }
        }
        /// <summary>
        /// Тестирует сеть.
        /// </summary>
        private static void ExecuteTest(ref ModemOperations ops, string moduleId)
        {
            // Sends "TST <id> <n>", where StrVal1 is the requested byte count. The decoded reply
            // must be exactly n bytes equal to their own indexes, so "3" expects "00 01 02".
            if (!ops.Operations[(byte)ModemOpsIndex.TEST].ExecuteFl)
            {
                return;
            }
            char[] ansData = new char[MaxAnsLen];
            int ansLen = 0;
            DeviceAns ans = DeviceAns.UNKNOWN;
            SendCommAndCheckErr(CmdTest + CstrParsSeparator + moduleId +
                                    CstrParsSeparator + ops.Operations[(byte)ModemOpsIndex.TEST].StrVal1,
                                            ref ans, ref ansData, ref ansLen);
            if(ans == DeviceAns.NO_ANS)
            {
                Main.ThrowErr("Нет ответа от конечного устройства");
            }
            if (ans != DeviceAns.DONE_ALL)
            {
                Main.ThrowErr("Некорректный ответ устройства");
            }
            byte[] ouput = new byte[MaxAnsLen];
            int oLen = 0;
            if (!ModemDataParcer(ansData, ansLen, ref ouput, ref oLen))
            {
                Main.ThrowErr("Поступили некорректные данные при тестировании связи с узлом");
            }
            if (!TestDataCheck(ouput, oLen,
                    Convert.ToByte(ops.Operations[(byte)ModemOpsIndex.TEST].StrVal1)))
            {

                Main.ThrowErr("Поступили некорректные данные при тестировании связи с узлом");
            }
        }
        private static void ExecuteSetLowPower(ref ModemOperations ops)
        {
            if (!ops.Operations[(byte)ModemOpsIndex.SET_LOW_POWER].ExecuteFl)
            {
                return;
            }

            char[] ansData = new char[MaxAnsLen];
            int ansLen = 0;
            DeviceAns ans = DeviceAns.UNKNOWN;
            // Sends "rfpow <Val>" with the numeric power index and expects a bare OK.
            SendCommAndCheckErr(CmdSetLowPower + CstrParsSeparator +
                                    ops.Operations[(byte)ModemOpsIndex.SET_LOW_POWER].
                                    Val.ToString(),
                                        ref ans, ref ansData, ref ansLen);
            if(ans == DeviceAns.NO_ANS)
            {
                Main.ThrowErr("Нет ответа от конечного устройства");
            }
            if (ans != DeviceAns.OK)
            {
                Main.ThrowErr("Некорректный ответ устройства");
            }
        }
        /// <summary>
        /// Регистрирует узел в базе модема.
        /// </summary>
        private static void ExecuteRegnode(string[] strs)
        {
            // Sends the ids in REGNODE commands of up to eight, space separated, pausing 200 ms
            // between batches, for at most 100 batches. After each BC END, the ids of that batch
            // are marked OK in the table. Example: 10 ids give "REGNODE" with ids 0–7, then one
            // with ids 8 and 9.
            int i = 0;
            int j = 0;
            for (int nn = 0; (nn < 100) &&
                (i < strs.Length); nn++)
            {
                if (i > 0)
                {
                    System.Threading.Thread.Sleep(200);
                }
                string adds = CmdRegnode;
                adds += CstrParsSeparator;
                // i continues from where the previous batch stopped, up to the next multiple of
                // RegnodePackModulesMax.
                for(; (i<strs.Length)&&(i<RegnodePackModulesMax*(nn+1));i++)
                {
                    adds += strs[i];
                    // A separator is added only when another id follows in the same batch, so the
                    // command never ends with a space.
                    if((i+1 < strs.Length) && 
                        (i+1 < RegnodePackModulesMax * (nn + 1)))
                    {
                        adds += CstrParsSeparator;
                    }
                }
                char[] ansData = new char[MaxAnsLen];
                int ansLen = 0;
                DeviceAns ans = DeviceAns.UNKNOWN;
                SendCommAndCheckErr(adds, ref ans,
                    ref ansData, ref ansLen, RegnodeTimeout);
                if(ans == DeviceAns.NO_ANS)
                {
                    Main.ThrowErr("Нет ответа от конечного устройства");
                }
                else if(ans != DeviceAns.BC_END)
                {
                    Main.ThrowErr("Некорректный ответ устройства");
                }
                // j trails i over the same range, so only the ids just confirmed by BC END are
                // marked.
                for(;(j<strs.Length) && (j<RegnodePackModulesMax * (nn + 1));j++)
                {
                    ucNetTable.ServiceCE831obj.SetCommunicationTestResult(strs[j], "OK");
                }
            }
        }
        private static void ExecuteSmartRegnode(ref ModemOperations ops)
        {
            // One progress step per batch of eight, rounded up and at least 1: 17 ids give 17 / 8
            // = 2, remainder 1, so 3 steps, and 0 ids give 1.
            int progressStepsN = ops.Operations[(byte)ModemOpsIndex.REGNODE].Strs.Length / RegnodePackModulesMax;
            if (progressStepsN == 0 ||
                (ops.Operations[(byte)ModemOpsIndex.REGNODE].Strs.Length % RegnodePackModulesMax) > 0)
            {
                progressStepsN++;
            }
            switch(ops.Operations[(byte)ModemOpsIndex.REGNODE].SetVisual)
            {
                case SetDataVisual.Net:
                    {
                        // In Net mode the node list is read first, with view updates off and the
                        // largest batch size, so NodesList holds current routing levels; other
                        // modes rely on whatever NodesList already holds.
                        ops.Operations[(byte)ModemOpsIndex.NODES].SetVisual = SetDataVisual.NoSet;
                        ReadNetNodes(NodesRequestMaxVal, progressStepsN);
                        break;
                    }
                default:
                    {
                        fMain.rfMain.PrBar_MakeInterval(progressStepsN);
                        break;
                    }
            }
            SetNodesToRegNode(ops.Operations[(byte)ModemOpsIndex.REGNODE].Strs);
            // SetNodesToRegNode adds one entry per given id, so the count is zero only when Strs
            // is empty.
            if (NodesListRegNode.Count <= 0)
            {
                Main.ThrowErr("Невозможно изменить частоту и(или) подсеть указанных модулей по причине отсутствия их видимости модемом в составе сети.");
            }
            // Nodes with the highest routing level are registered first.
            NodeDataSortByRoutingLevel();
            ExecuteRegnode(GetNodeIds());
        }
        /// <summary>
        /// Записывает полученные ответы в таблицу.
        /// </summary>
        private static void ExecutePath(ref ModemOperations ops)
        {
            System.Collections.Generic.List<string> strs =
                    ops.Operations[(byte)ModemOpsIndex.PATH].StrList;
            // Route data of the listed nodes is cleared first. Each node is then queried in turn,
            // and an error on one node ends the loop.
            ucNetTable.ServiceCE831obj.ClearNodeRoteData(strs);
            for (int i = 0; i < strs.Count; i++)
            {
                string str = ExecutePath(ref ops, strs[i]);
                ucNetTable.ServiceCE831obj.SetNetNodeRote(str, strs[i]);
            }
        }

        private static string ExecutePath(ref ModemOperations ops, string node)
        {
            char[] ansData = new char[MaxAnsLen];
            int ansLen = 0;
            DeviceAns ans = DeviceAns.UNKNOWN;
            // Sends "PATH <node>", collects the reply until the line goes quiet and expects the OK
            // prefix; the remaining ansLen symbols are returned as the path text.
            SendCommAndCheckErr(CmdPath + " " + node,
                                    ref ans, ref ansData, ref ansLen);
            if(ans == DeviceAns.NO_ANS)
            {
                Main.ThrowErr("Нет ответа от конечного устройства");
            }
            if(ans != DeviceAns.OK)
            {
                Main.ThrowErr("Некорректный ответ устройства");
            }
            return new string(ansData, 0, ansLen);
        }
        private static void ReadVer(ref ModemOperations ops)
        {
            char[] ansData = new char[MaxAnsLen];
            int ansLen = 0;
            DeviceAns ans = DeviceAns.UNKNOWN;
            // Input still pending on the channel is discarded so it is not read as part of the
            // version text, which is collected until the line goes quiet.
            EktpoObj.PurgeCommChannel();
            SendCommAndCheckErr(CmdVer, ref ans, ref ansData, ref ansLen);
            if (ans == DeviceAns.NO_ANS)
            {
                Main.ThrowErr("Нет ответа от конечного устройства");
            }
            if (ans != DeviceAns.OK)
            {
                Main.ThrowErr("Некорректный ответ устройства");
            }
            ops.Operations[(byte)ModemOpsIndex.VER].StrVal = new string(ansData, 0, ansLen);
        }
        private static void ExecuteReadWriteOp(ref ModemOperations ops, ModemOpsIndex opsIndex,
                                                string readCommand, string writeCommand,
                                                ref char[] ansData, ref int ansLen)
        {
            // ansLen is reset even when the operation is skipped. READ expects "OK <digits>" and
            // stores the digits in StrVal; WRITE sends "<command> <StrVal>" and expects a bare OK;
            // other OperType values do nothing.
            ansLen = 0;
            if (!ops.Operations[(byte)opsIndex].ExecuteFl)
            {
                return;
            }
            switch (ops.Operations[(byte)opsIndex].OperType)
            {
                case OPER_TYPE.READ:
                    {
                        SendAtCommand(readCommand, DeviceAns.OK_PAR, 
                            ref ansData, ref ansLen);

                        bool check = ArrayChekOnlyNum(ansData, ansLen);
                        if (!check)
                        {
                            Main.ThrowErr("Некорректный ответ устройства");
                        }
                
                        ops.Operations[(byte)opsIndex].StrVal
                            =  new string(ansData, 0, ansLen);
                        break;
                    }
                case OPER_TYPE.WRITE:
                    {
                        SendAtParCommand(writeCommand, 
                            DeviceAns.OK, ops.Operations[(byte)opsIndex].StrVal, ref ansData, ref ansLen);
                        break;
                    }
            }
        }



        #endregion
        #region Команды модуля
        public static void ExecuteModuleCmd(OPER_TYPE op)
        {
            // Disables the controls and starts a worker with op as its argument; the worker uses
            // PortModem rather than EktpoObj.
            fMain.rfMain.DisableVisual();
            Thread thrd = new Thread(ExecuteModuleCmd_Proc);
            thrd.Start(op);
        }
        public static void ExecuteModuleCmd_Proc(object op)
        {
            try
            {
                PortModem.OpenPort();   
                // Only READ is handled; the port is closed after success, and ClosePortTry is
                // called on failure before the exception is reported.
                OPER_TYPE _op = (OPER_TYPE)op;
                //===================
                switch (_op)
                {
                    case OPER_TYPE.READ:
                        {
                            ReadModulePars(ref ModulePars);
                            break;
                        }
                    default:
                        {
                            Main.ThrowErr("Неизвестная операция для модуля");
                            break;
                        }
                }
                //==================== 
                PortModem.ClosePort();
                Main.ApplCallBack();
            }
            catch (Exception e)
            {
                PortModem.ClosePortTry();
                Main.ApplExceptionProc(e);
                return;
            }
        }

        /// <summary>
        /// Читает настроечные параметры из модуля.
        /// </summary>
        private static void ReadModulePars(ref ExecuteModulePars pars)
        {
            // Sends RD and expects the "PARA " prefix. The fields are space separated, in the
            // order frequency, net id, address, and each is stored in ModulePars when its trailing
            // separator is seen, so the third needs a space after it. Fewer than three separators
            // is an incorrect answer.
            char[] ansData = new char[MaxAnsLen];
            int ansLen = 0;
            SendAtCommand(CmdReadSettings, DeviceAns.MODULE_PARA, ref ansData, ref ansLen);
            if (ansLen == 0)
            {
                Main.ThrowErr("Некорректный ответ устройства");
            }
            byte begin = 0;
            byte end = 0;
            byte index = 0; //индекс параметра
            for (byte i = 0; i < ansLen; i++)
            {
                if (ansData[i] == CstrParsSeparator)
                {
                    switch (index)
                    {
                        case 0:
                            ModulePars.Freq = new string(ansData, begin, i - begin);
                            break;
                        case 1:
                            ModulePars.NetId = new string(ansData, begin, i - begin);  
                            break;
                        case 2:
                            ModulePars.Addr = new string(ansData, begin, i - begin);
                            break;
                    }
                    begin = (byte)(i + 1);
                    index++;
                }
            }
            //проверка на корректность
            if (index < ModuleParsN)
            {
                Main.ThrowErr("Некорректный ответ устройства");
            }
            ucModule.FillModuleData();
        }
        #endregion
        #region Функции преобразования
        /// <summary>
        /// Производит поиск подстроки ansList[N1] в строке ansData. 
        /// Индекс ansList[N1] является искомым результатом.
        /// </summary>
        private static byte FindModemAns(char[] ansData, string[] ansList, 
                                     byte ansN)
        {
            // The whole array becomes the search text, not just the reply length. The index of the
            // first list entry found anywhere is returned, or ansN when none is found.
            string source = new string(ansData);
            for (byte i = 0; i < ansN; i++)
            {
                if (source.IndexOf(ansList[i]) != -1)
                {
                    return i;
                }
            }
            return ansN;
        }
        /// <summary>
        /// Затирает массив нулями.
        /// </summary>
        public static void NullArrayData(ref char[] data, int dataLen)
        {
            for (int i = 0; i < dataLen; i++)
            {
                data[i] = '\0';
            }
        }
        
        public static int GetOpsToExecute(ModemOperations ops)
        {
            int count = 0;
            // One progress step per enabled operation, except REGNODE, which counts its batches of
            // eight rounded up: 20 ids give 2 + 1 = 3 steps, and eight or fewer give 1.
            for (byte i = 0; i < ((byte)ModemOpsIndex.N); i++)
            {
                if (ops.Operations[i].ExecuteFl)
                {
                    if (i == (byte)ModemOpsIndex.REGNODE)
                    {
                        int strsLen = ops.Operations[((byte)ModemOpsIndex.REGNODE)].Strs.Length;
                        if(strsLen <= RegnodePackModulesMax)
                        {
                            count++;
                        }
                        else
                        {
                            count += strsLen / RegnodePackModulesMax;
                            if ((strsLen % RegnodePackModulesMax) > 0)
                            {
                                count++;
                            }
                        }
                    }
                    else
                    {
                        count++;
                    }
                }
            }
            return count;
        }
        #endregion
        public static bool ArrayChekOnlyNum(char[] data, int dataLen)
        {
            // Returns true for zero length, since no symbol fails the check.
            for (int i = 0; i < dataLen; i++)
            {
                if ((data[i] >= '0') && (data[i] <= '9'))
                {
                    continue;
                }
                return false;
            }
            return true;
        }

        private static bool ModemDataParcer(char[] data, int dataLen,  ref byte[] outputData, 
                                            ref int outputDataLen)
        {

            // Turns space-separated hex tokens into bytes: "0A FF" gives {10, 255} with length 2.
            // A token longer than two symbols, or shorter before a separator, returns false. A
            // token at the end of the data is converted when its last symbol is reached, without
            // waiting for a separator.
            if (dataLen == 0)
            {
                return false;
            }
            string str = "";
            byte state = 0; //стадия разбора данных (0 - получение символов до разделителя
                            //                       1 - остаток строки после разделителя)
            outputDataLen = 0;
            for (int i = 0; i < dataLen; i++)
            {
                switch (state)
                {
                    case 0:
                        if (data[i] == CstrParsSeparator)
                        {
                            if (str.Length < 2)
                            {
                                return false;
                            }
                            state = 1;
                        }
                        else
                        {
                            str += data[i];
                            if (str.Length > 2)
                            {
                                return false;
                            }
                            if (i != dataLen - 1)
                            {
                                continue;
                            }
                        }
                        goto case 1;
                    case 1:
                        // A write past the end of outputData lands in this catch and returns
                        // false.
                        try
                        {
                            outputData[outputDataLen++] = (byte)HexToDec(str.ToCharArray());
                        }
                        catch
                        {
                            return false;
                        }
                        str = "";
                        state = 0;
                        break;
                }
            }
            return true;
        }

        private static bool TestDataCheck(byte[] outputData, int outputDataLen, int requestLen)
        {
            // The reply must have exactly the requested length, and byte i must equal i.
            if (outputDataLen != requestLen)
            {
                return false;
            }

            for (int i = 0; i < outputDataLen; i++)
            {
                if (outputData[i] != i)
                {
                    return false;
                }
            }
            return true;
        }
        private static uint HexToDec(char[] source)
        {
            byte sourceSystem = 16;
            uint decimalNum = 0;
            uint decimalRetU = 1;
            // Works from the last symbol to the first, multiplying the place value by 16 at each
            // step: "1F" gives 15 * 1 + 1 * 16 = 31. Symbols from ':' to '@' and any other
            // unlisted symbol count as 0.
            byte se = (byte)(source.Length - 1);
            int[] dataBuffer = new int[source.Length];
            for (int i = se; i >= 0; --i)
            {
                switch (source[i])
                {
                    case '0':
                        dataBuffer[i] = 0;
                        break;
                    case '1':
                        dataBuffer[i] = 1;
                        break;
                    case '2':
                        dataBuffer[i] = 2;
                        break;
                    case '3':
                        dataBuffer[i] = 3;
                        break;
                    case '4':
                        dataBuffer[i] = 4;
                        break;
                    case '5':
                        dataBuffer[i] = 5;
                        break;
                    case '6':
                        dataBuffer[i] = 6;
                        break;
                    case '7':
                        dataBuffer[i] = 7;
                        break;
                    case '8':
                        dataBuffer[i] = 8;
                        break;
                    case '9':
                        dataBuffer[i] = 9;
                        break;
                    case 'A':
                        goto case 'a';
                    case 'a':
                        dataBuffer[i] = 10;
                        break;
                    case 'B':
                        goto case 'b';
                    case 'b':
                        dataBuffer[i] = 11;
                        break;
                    case 'C':
                        goto case 'c';
                    case 'c':
                        dataBuffer[i] = 12;
                        break;
                    case 'D':
                        goto case 'd';
                    case 'd':
                        dataBuffer[i] = 13;
                        break;
                    case 'E':
                        goto case 'e';
                    case 'e':
                        dataBuffer[i] = 14;
                        break;
                    case 'F':
                        goto case 'f';
                    case 'f':
                        dataBuffer[i] = 15;
                        break;
                    case ':':
                        break;
                    case ';':
                        break;
                    case '<':
                        break;
                    case '=':
                        break;
                    case '>':
                        break;
                    case '?':
                        break;
                    case '@':
                        break;
                }
                if (i < se)
                {
                    decimalRetU *= sourceSystem;
                }
                decimalNum += (uint)(dataBuffer[i] * decimalRetU);
            }

            return decimalNum;
        }
        /// <summary>
        /// Прерывает поток ThreadModemCmd,
        /// если он запущен.
        /// </summary>
        public static void CheckThreads()
        {
            // Aborts the worker while it runs; ExecuteCmds_Proc treats the ThreadAbortException as
            // a silent exit.
            if (ThreadModemCmd == null)
            {
                return;
            }
            ThreadModemCmd.Abort();
        }
        private static bool SetNodeOperationResult(Exception ex, string moduleId)
        {
            // Turns an exception message into the node's table result. The recognized messages
            // return true so the caller moves to the next node; any other message marks the node
            // "-" and is rethrown. Matching is by exact text.
            switch (ex.Message)
            {
                case "Нет ответа от конечного устройства":
                case "Некорректный ответ устройства":
                case "Поступили некорректные данные при обмене с удалённым устройством.":
                case "Поступили некорректные данные при тестировании связи с узлом":
                    {
                        ucNetTable.ServiceCE831obj.SetCommunicationTestResult(moduleId, ex.Message);
                        return true;
                    }
                case "В процессе обмена с устройством возникла ошибка.\rОписание ошибки, " +
                                        "которое вренуло устройство:\r\rСеть занята":
                    {
                        ucNetTable.ServiceCE831obj.SetCommunicationTestResult(moduleId, "Сеть занята.");
                        return true;
                    }
                case "В процессе обмена с устройством возникла ошибка.\rОписание ошибки, " +
                                        "которое вренуло устройство:\r\rМодуль с указанным ID не обнаружен устройством":
                    {
                        ucNetTable.ServiceCE831obj.SetCommunicationTestResult(moduleId, "Модуль с указанным ID не обнаружен устройством.");
                        return true;
                    }
                default:
                    {

                        ucNetTable.ServiceCE831obj.SetCommunicationTestResult(moduleId, "-");
                        throw ex;
                    }
            }
        }
        #region Обработка пути
        public static string CorrectPathString(string path)
        {
            // Copies the text and adds another CR LF after each CR LF, doubling every line break:
            // "A\r\nB" gives "A\r\n\r\nB". Extra '\r' symbols keep the state, so "\r\r\n" is
            // doubled as well.
            string str = "";
            byte state =0;
            for(int i = 0; i < path.Length; i++)
            {
                str += path[i];
                switch (state)
                {
                    case 0:
                        {
                            if (path[i] == '\r')
                            {
                                state = 1;
                            }
                            break;
                        }
                    case 1:
                        {
                            if (path[i] == '\n')
                            {
                                str += CmdEnd;
                                state = 0;
                            }
                            else if (path[i] != '\r')
                            {
                                state = 0;
                            }
                            break;
                        }
                }
            }
            return str;
        }
        #endregion
        #region Обработка списка модулей
        /// <summary>
        /// A routing level and module id, kept in the untyped ArrayLists below.
        /// </summary>
        public class NodeData
        {
                public string Id;
                public int RoutingLevel;
        }
        /// <summary>
        /// NodesList is filled by the RDNODE parser through SetNewNodeData; NodesListRegNode is
        /// rebuilt from the requested ids before each registration.
        /// </summary>
        public static ArrayList NodesList = new ArrayList();
        public static ArrayList NodesListRegNode = new ArrayList();

        public static void SetNewNodeData(char[] buf)
        {
            
            Device.NodeData node = new Device.NodeData();
            // The routing level is the first symbol of the line; the 12-symbol id starts at index
            // 2, after the separator.
            if (!Int32.TryParse(new string(buf, 0, 1), out node.RoutingLevel))
            {
                Main.ThrowErr("Модем вернул некорректный кровень маршрутизации узла.");
               }
            node.Id = new string(buf, 2, 12);
           
            NodesList.Add(node);
        }
        private class NodeDataComparer : IComparer
        {
            public int Compare(object x, object y)
            {
                // Returns y minus x, so the sort puts higher routing levels first: levels 1, 3, 2
                // become 3, 2, 1.
                int r = ((NodeData)x).RoutingLevel - ((NodeData)y).RoutingLevel;
                return (0 - r);
            }
        }
        public static void NodeDataSortByRoutingLevel()
        {
            NodesListRegNode.Sort(new NodeDataComparer());
        }
        public static void SetNodesToRegNode(string[] nodesIds)
        {
            // Each id starts with routing level 1 and takes the level of the first NodesList entry
            // whose id contains it; ids not found there keep 1.
            NodesListRegNode.Clear();

            for (int i = 0; i < nodesIds.Length; i++)
            {
                NodeData node = new NodeData();
                node.Id = nodesIds[i];
                node.RoutingLevel = 1;
                NodesListRegNode.Add(node);
            }

            for (int i = 0; i < NodesListRegNode.Count; i++)
            {
                for (int j = 0; j < NodesList.Count; j++)
                {
                    if (((NodeData)NodesList[j]).Id.IndexOf(((NodeData)NodesListRegNode[i]).Id) >= 0)
                    {
                        ((NodeData)NodesListRegNode[i]).RoutingLevel = ((NodeData)NodesList[j]).RoutingLevel;
                        break;
                    }
                }
            }
        }
        
        public static string[] GetNodeIds()
        {
            // Ids in the current order of NodesListRegNode, which is sorted by routing level
            // before this is called in ExecuteSmartRegnode.
            string[] nodes = new string[NodesListRegNode.Count];
            for (int i = 0; i < nodes.Length; i++)
            {
                nodes[i] = ((NodeData)NodesListRegNode[i]).Id;
            }
            return nodes;
        }
        #endregion
    }
}
