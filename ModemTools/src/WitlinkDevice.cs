/*
 * Sends commands to a Witlink radio module and turns its replies into strings on ModemOperations
 * entries. ExecuteCmds checks the ExecuteFl flag of entries 16 to 29 in a fixed order and runs the
 * matching request, reading results straight out of the reply buffer. Every request goes down
 * through ExecuteCommand, SendCommandCheckTimeOut and SendCommandWithouTimeOut, which frames the
 * payload, sends it and polls for a matching reply. The static OutBuf/OutDataLen hold the next
 * payload and AnsBuf/AnsLen the last reply, so a caller fills the payload just before sending and
 * reads the reply before issuing another command. Bad or missing replies are passed to
 * Main.ThrowErr.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;

namespace ModemTools
{
    public class WitlinkDevice
    {
        public const ushort CommChannelReadBufLen = 512;
        /// <summary>
        /// Sizes both AnsBuf and OutBuf, and is the length cleared in AnsBuf before each send.
        /// </summary>
        public const ushort MaxAnsLen = 4095;

        /// <summary>
        /// When true, every send calls fMain.SetExecutionProgress once, whatever the outcome.
        /// </summary>
        protected static bool ProgressUpdateFl = true;


        public enum DeviceAns { OK, ERR, NO_ANS, UNKNOWN, DEFAULT };

        /// <summary>
        /// Default wait per command; SendCommandWithouTimeOut adds
        /// fMain.Settings.WaitAnswerAddTimeOut, so with an extra 2000 ms the deadline is 32000 ms
        /// after sending.
        /// </summary>
        private const uint CmdTimeout = 30000; // милисекунды
        /// <summary>
        /// Page size for ReadNetwork requests in ReadNet, capped at 10 there and rewritten after
        /// each page; being static, the last page's value is where the next ReadNet call starts.
        /// </summary>
        private static byte MaxNodesRequest = 1;

        /// <summary>
        /// Reply payload as left by Witlink.InStrmPrc and Witlink.InPacketProc; AnsLen is its valid
        /// length.
        /// </summary>
        private static byte[] AnsBuf = new byte[MaxAnsLen];
        private static int   AnsLen  = 0; 

        /// <summary>
        /// Payload for the next command; SendCommandWithouTimeOut frames it in place and resets
        /// OutDataLen to 0 afterwards, so the next command starts with an empty payload.
        /// </summary>
        private static byte[] OutBuf = new byte[MaxAnsLen];
        private static int   OutDataLen = 0;


        /// <summary>
        /// One node entry decoded from a ReadNetwork reply: the address from 6 bytes and the
        /// routing level from the following byte.
        /// </summary>
        public class NodeData
        {
            public string Address;
            public Int32 RoutingLevel;


        };


        /// <summary>
        /// Orders NodeData by RoutingLevel, highest first; any other object type fails the cast.
        /// </summary>
        private class NodeDataComparer : IComparer
        {
            public int Compare(object x, object y)
            {
                // Example: x level 2, y level 5 gives -3, negated to 3, so x sorts after y.
                int result = ((NodeData)x).RoutingLevel - ((NodeData)y).RoutingLevel;
                return 0 - result;
            }
        }


        // выполнить команды
        public static void ExecuteCmds(ref ModemOperations ops)
        {
            if (ops.Operations[16].ExecuteFl) // считать версию ПО
                WitlinkDevice.ReadVer(ref ops);
            if (ops.Operations[17].ExecuteFl) // считать сетевые параметры
                WitlinkDevice.ReadNetParams(ref ops);
            // Write entries act only when OperType is WRITE; channel and transmit power go out as
            // one byte, the network id as two.
            if (ops.Operations[18].ExecuteFl && ops.Operations[18].OperType== OPER_TYPE.WRITE) // дать команду на запись канала связи
                WitlinkDevice.WritePar(Witlink.WriteChannelNumber, ops.Operations[18].StrVal, 1);
            if (ops.Operations[19].ExecuteFl && ops.Operations[19].OperType == OPER_TYPE.WRITE) // записать идентификатор сети
                WitlinkDevice.WritePar(Witlink.WriteNetworkId, ops.Operations[19].StrVal, 2); 
            if (ops.Operations[20].ExecuteFl && ops.Operations[20].OperType == OPER_TYPE.WRITE) // записать мощность передатчика
                WitlinkDevice.WritePar(Witlink.WriteNetworkTransmitPower, ops.Operations[20].StrVal, 1);
            if (ops.Operations[21].ExecuteFl)  // считать параметры ЦС
                WitlinkDevice.ReadNet( ref ops);
            if (ops.Operations[22].ExecuteFl) // Выполнить команду сброса ЦС
                WitlinkDevice.ExecuteCommand(Witlink.DeleteAllNodes);
            if (ops.Operations[23].ExecuteFl) // выполнить команду остановки ЦС
            {
                // Stopping the network must yield a reply starting 00 00; starting it (below) must
                // yield 00 01.
                WitlinkDevice.SendCommandCheckAnsLen(Witlink.StopNet, 2);
                if (AnsBuf[0] != 0x00 || AnsBuf[1] != 0x00 )
                    Main.ThrowErr("Некорректный ответ устройства");
            }
            if (ops.Operations[24].ExecuteFl) // выполнить команду запуска ЦС
            {
                SendCommandCheckAnsLen(Witlink.StartNet, 2);
                if (AnsBuf[0] != 0x00 || AnsBuf[1] != 0x01)
                    Main.ThrowErr("Некорректный ответ устройства");
            }
            if (ops.Operations[25].ExecuteFl) // считать определённое число абонентов в сети, ждущих соединения по радиоинтерфейсу
            {
                WitlinkDevice.SendCommandCheckAnsLen(Witlink.NodesOnlineN, 2);
                // The count is the first two reply bytes; the rest of the reply is ignored.
                ops.Operations[25].StrVal = ComFunc.GetUint16FromArray(AnsBuf, 0, 2, false).ToString();
            }
            if (ops.Operations[26].ExecuteFl) // считать определённое число абонентов в сети, не ждущих соединения по радиоинтерфейсу
            {
                WitlinkDevice.SendCommandCheckAnsLen(Witlink.NodesNotOnlineN, 2);
                ops.Operations[26].StrVal = ComFunc.GetUint16FromArray(AnsBuf, 0, 2, false).ToString();
            }
            if (ops.Operations[27].ExecuteFl) // считать список номеров каналов связи ЦС
            {
                WitlinkDevice.ExecuteCommand(Witlink.ReadChannelList);
                // The list is packed as 3-byte channel numbers, so the length must be a non-zero
                // multiple of 3; a 6-byte reply gives two entries.
                if (AnsLen== 0 || AnsLen % 3 != 0)
                    Main.ThrowErr("Некорректный ответ устройства");
                ModemPar par = ops.Operations[27];
                par.StrList = new List<string>();
                for (int i = 0; i < AnsLen; i += 3)
                    par.StrList.Add(ComFunc.GetUint32FromArray(AnsBuf,i,3,true).ToString());
            }
            if (ops.Operations[28].ExecuteFl) // включить в НСС данного ЦС новый канал связи
            {
                // Also refills Operations[17].StrList; the first 3 reply bytes, the field
                // ReadNetParams reports first, become the payload of ResetCnModule.
                WitlinkDevice.ReadNetParams(ref ops);
                ComFunc.Memcpy(ref OutBuf, AnsBuf,  3);
                OutDataLen = 3;
                WitlinkDevice.ExecuteCommand(Witlink.ResetCnModule);
            }
            if (ops.Operations[29].ExecuteFl) // считать(записать) параметры связного модуля
            {
                ModemPar par = ops.Operations[29];
                switch (par.OperType)
                {
                    case OPER_TYPE.READ:
                        // Six bytes expected: a 3-byte BCD field then a 2-byte BCD field, each
                        // unpacked and trimmed by RemoveNullPrefix into StrList.
                        SendCommandCheckAnsLen(Witlink.ReadCnAddress, 6);
                        int a = 0;
                        par.StrList =new List<string>();

                        string str = Witlink.UnpackBcdNumber(AnsBuf, a, 3, true, true);
                        par.StrList.Add(ComFunc.RemoveNullPrefix(str));
                        a += 3;

                        str = Witlink.UnpackBcdNumber(AnsBuf, a, 2, true, true);
                        par.StrList.Add(ComFunc.RemoveNullPrefix(str));
                        a += 2;
                        break ;
                    case OPER_TYPE.WRITE: 
                        // Builds the same 6-byte layout the read returns: 3-byte BCD of
                        // StrList[0], 2-byte BCD of StrList[1], then a 0x00 byte; StrList needs at
                        // least two entries.
                        OutDataLen = 0;
                        byte[] TmpBuf = Witlink.GetBcdNumFromString(par.StrList[0], 3);
                        ComFunc.Memcpy(ref OutBuf, TmpBuf);
                        OutDataLen += 3;
                        TmpBuf = Witlink.GetBcdNumFromString(par.StrList[1], 2);
                        ComFunc.Memcpy(ref OutBuf, (uint)OutDataLen, TmpBuf, 0, 2);
                        OutDataLen += 2;
                        OutBuf[OutDataLen++] = 0x00;
                        WitlinkDevice.ExecuteCommand(Witlink.WriteCnAddress);
                        break;
                }
            }          
        }


        // записать значение параметра устройства
        private static void WritePar(Witlink.CmdData cmd, string val,byte hexParamSize)
        {
            // byte.TryParse writes 0 on failure, so an unparsable value is sent as 0.
            if (hexParamSize == 1)
            {
                byte.TryParse(val, out OutBuf[0]);
                OutDataLen = 1;
            } else if (hexParamSize == 2)
            {
                ushort par;
                ushort.TryParse(val, out par);
                byte[] buf= BitConverter.GetBytes(par);
                // Reversing the BitConverter bytes puts the high byte first on a little-endian
                // host: 258 becomes 0x01 0x02.
                Array.Reverse(buf);
                ComFunc.Memcpy(ref OutBuf,buf,2);
                OutDataLen = 2;
            }
            // Any hexParamSize other than 1 or 2 leaves the payload as it was, normally empty.
            if (WitlinkDevice.SendCommandCheckTimeOut(cmd) != DeviceAns.OK) 
                Main.ThrowErr("Некорректный ответ устройства");
        }


        /// <summary>
        /// Reply layout: 4 bytes of text, a 3-byte BCD field and a 2-byte BCD field, joined with
        /// '-' into StrVal.
        /// </summary>
        private static void ReadVer(ref ModemOperations ops) // считать версию ПО
        {
            SendCommandCheckAnsLen(Witlink.ReadModuleSoftVer, 9);
            byte [] buf = AnsBuf;
            int  ver = 0;
            string strVer = Encoding.UTF8.GetString(buf,0,4);
            ver += 4;
            strVer += "-";
            strVer += Witlink.UnpackBcdNumber(buf, ver,3,false,false);
            ver += 3;
            strVer += "-";
            strVer += (Witlink.UnpackBcdNumber(buf, ver,2,false,false));
            ops.Operations[16].StrVal = strVer;
        }


        /// <summary>
        /// Splits the 7-byte reply (3 + 1 + 2 + 1 bytes) into four numbers in
        /// Operations[17].StrList, in reply order.
        /// </summary>
        private static void ReadNetParams(ref ModemOperations ops) // счтитать сетевые параметры
        {
            SendCommandCheckAnsLen(Witlink.ReadNetParams, 7);
            ModemPar par = ops.Operations[17];
            int  a = 0;
            par.StrList = new List<string>();
            par.StrList.Add(ComFunc.GetUint32FromArray(AnsBuf,a,3,true).ToString());
            a += 3;
            par.StrList.Add(AnsBuf[a++].ToString());
            par.StrList.Add(ComFunc.GetUint32FromArray(AnsBuf,a,2,true).ToString());
            a += 2;
            par.StrList.Add(AnsBuf[a++].ToString());
        }


        /// <summary>
        /// Reads the total and online node counts, shows them via ucWNet, then pages ReadNetwork
        /// requests and hands each decoded node to ucWNet; addProgressStepsN extends the progress
        /// bar for callers with extra steps.
        /// </summary>
        private static void ReadNet(ref ModemOperations ops,int addProgressStepsN = 0) // считать сетевые параметры
        {
            SendCommandCheckAnsLen(Witlink.ReadNodeNumberInformation, 4);
            ModemPar par = ops.Operations[21];
            int a = 0;
            par.StrList =new List<string>();
            ushort nodesN = ComFunc.GetUint16FromArray(AnsBuf, a, 2, false);
            par.StrList.Add(nodesN.ToString());
            a += 2;
            ushort onlineNodesN = ComFunc.GetUint16FromArray(AnsBuf, a, 2, false);
            par.StrList.Add(onlineNodesN.ToString());
            ucWNet.ThisObj.SetReadNodesData(par.StrList);
            if (nodesN == 0)
                return;
            // Progress steps use MaxNodesRequest-1 nodes per step: with 10 and 25 nodes, 25/9 is
            // 2, remainder 7, so 3 steps; with 1, a single step.
            MaxNodesRequest = (byte) ComFunc.Min(MaxNodesRequest, 10);
            int stepsN = 1;
            if (MaxNodesRequest > 1)
            {
                stepsN = nodesN / (MaxNodesRequest-1);
                if (stepsN == 0 || nodesN % (MaxNodesRequest-1) > 0) 
                    stepsN++;
            }
            fMain.rfMain.PrBar_MakeInterval(stepsN + addProgressStepsN);
            UInt16 totalN=0;
            byte currN = 0;
            UInt16 fromN = 1; // в pdf неверно указано 0. Если начать с 0, то команда не проходит CRC проверку !!
            do
            {
                // Request payload is 3 bytes: 2-byte start number and 1-byte page size.
                OutDataLen = 0;
                ComFunc.SetU16ToBuf(OutBuf, OutDataLen, fromN, false);
                OutDataLen += 2;
                OutBuf[OutDataLen++] = (byte)MaxNodesRequest;
                WitlinkDevice.DeviceAns ans = SendCommandCheckTimeOut(Witlink.ReadNetwork);
                if (ans != DeviceAns.OK)
                    Main.ThrowErr("Некорректный ответ устройства");
                // Reply starts with the 2-byte total and a 1-byte count of entries in this page;
                // each entry takes 8 bytes, checked before decoding.
                if (AnsLen < 3 )
                    Main.ThrowErr("Некорректный ответ устройства");
                a = 0;
                totalN = ComFunc.GetUint16FromArray(AnsBuf, a, 2, false);
                a += 2;
                currN = AnsBuf[a++];
                if ((AnsLen - a) < currN * 8)
                    Main.ThrowErr("Некорректный ответ устройства");
                for (int i = 0; i < currN; i++)
                {    
                    NodeData node = new NodeData();
                    node.Address =  Witlink.GetAddress(AnsBuf, a);
                    a += 6;
                    node.RoutingLevel = AnsBuf[a++];
                    // Skips the eighth byte of the entry, which is not used.
                    a++;
                    ucWNet.ThisObj.SetNewNodeData(node);
                }
                // Paging stops once the next start number passes the total the device reports.
                // The following page asks for at most 10 nodes, or fewer if fewer remain.
                fromN += currN;
                if (fromN > totalN)
                    break;
                // Example with totalN 25 and first page size 1: fromN goes 1, 2, 12, 22, then 26
                // after a page of 4, which ends the loop.
                MaxNodesRequest = (byte)ComFunc.Min(totalN - fromN + 1, 10);
            } while (true);
        }


        /// <summary>
        /// Any answer other than OK goes to Main.ThrowErr; the answer is returned either way.
        /// </summary>
        private static DeviceAns ExecuteCommand(Witlink.CmdData cmd)
        {
            DeviceAns ans = SendCommandCheckTimeOut(cmd);
            if (ans != DeviceAns.OK)
                Main.ThrowErr("Некорректный ответ устройства");
            return ans;
        }


        /// <summary>
        /// Accepts replies at least expectedLen bytes long; longer ones pass.
        /// </summary>
        private static DeviceAns SendCommandCheckAnsLen(Witlink.CmdData cmd, byte expectedLen, long timeOut = CmdTimeout)
        {
            DeviceAns ans = ExecuteCommand(cmd);
            if (AnsLen < expectedLen)
                Main.ThrowErr("Некорректный ответ устройства");
            return ans;
        }


        private static DeviceAns SendCommandCheckTimeOut(Witlink.CmdData cmd, long timeOut = CmdTimeout)
        {
            DeviceAns ans = WitlinkDevice.SendCommandWithouTimeOut(cmd, timeOut);
            if (ProgressUpdateFl)
            {
                fMain.SetExecutionProgress();
            }
            // DEFAULT means no complete matching packet arrived before the deadline; ERR is passed
            // back to the caller.
            if ( ans == DeviceAns.DEFAULT)
                Main.ThrowErr("Устройство не отвечает. Истёк тайм-аут ожидания ответа устройства");
            return ans;
        }


        private static DeviceAns SendCommandWithouTimeOut(Witlink.CmdData cmd, long timeOut=CmdTimeout)
        {
            bool tmOutFl = false;
            // FormWitlinkPack frames the payload inside OutBuf and returns the framed length that
            // is sent.
            int outBufLen = Witlink.FormWitlinkPack(cmd, OutBuf, OutDataLen);
            OutDataLen = 0;

            System.Threading.Thread.Sleep(50);

            Device.EktpoObj.ExecuteCommSendString(OutBuf, outBufLen);

            AnsLen = 0;
            // Clearing the reply area keeps bytes from an earlier reply out of the new packet.
            Array.Clear(AnsBuf, 0, MaxAnsLen);
            int recNum = 0;
            long tmBeg = Environment.TickCount;
            do
            {
                // Checked on every poll, so a stop request interrupts the wait before the
                // deadline.
                if (Device.Stop())
                {
                     Main.ThrowStop();
                }
                try
                {
                    recNum = Device.EktpoObj.ExecuteCommGetString();
                }
                catch (TimeoutException)
                {
                    if ( tmOutFl)
                        return DeviceAns.OK;
                    // A read timeout just starts another poll, still bounded by the deadline.
                    continue;
                }
                if (recNum == 0)
                {
                    if( tmOutFl)
                        return DeviceAns.OK;
                }
                else
                {
                    // InStrmPrc adds received bytes to AnsBuf and returns true once a whole packet
                    // is collected; InPacketProc then checks it against cmd.
                    if (Witlink.InStrmPrc(Device.EktpoObj.ReadByteBuf, recNum, AnsBuf, ref AnsLen))
                    {
                        Witlink.InPacketProcRes res =  Witlink.InPacketProc(AnsBuf, ref AnsLen, cmd);
                        switch (res)
                        {
                            case Witlink.InPacketProcRes.ERR_TYPE:
                            case Witlink.InPacketProcRes.CRC_ERROR:
                                return DeviceAns.ERR;
                            // A reply to some other request is dropped and waiting goes on until
                            // the deadline.
                            case Witlink.InPacketProcRes.ANS_NOT_ON_LAST_SENDPACK:
                                continue ;
                        }                          
                        return DeviceAns.OK;
                    }
                }
            } while (tmBeg + timeOut + fMain.Settings.WaitAnswerAddTimeOut > Environment.TickCount);
            return DeviceAns.DEFAULT;
        }

    }
}
