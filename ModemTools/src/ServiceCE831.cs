/*
 * Keeps a DataTable of network nodes with one row per module, keyed by ModuleId, and refreshes the
 * ucNetTable view from it after most changes. Rows come from device packets (SetNewNodeData, then
 * ProcessNetNode), database edits, PnP results and manual entry (AddNewNetNodes). The status
 * columns InDeviceFl, InDataBaseFl and InFileFl hold "+" when set and an empty value when clear,
 * and most delete methods remove a row only when these flags leave nothing to keep it.
 * OnActivateInitNet must run first, because every other member reads DataTableNet, and ExecutePnp
 * must run before SetNetNodeMeterData. The Number column holds 1-based positions and is renumbered
 * after some deletions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO.Ports;

namespace ModemTools
{
    public class ServiceCE831
    {                
        //строковые константы-----
        public const string CstrIsRetranslatorStringTrue = "+";
        /// <summary>
        /// CstrIsRetranslatorStringTrue ("+") is the set value of the status columns;
        /// ResetNodeStatus and SetNodeStatus use the literal "+" directly, so the two must stay
        /// equal.
        /// </summary>
        public const string CstrIsRetranslatorStringFalse = "";       
        /// <summary>
        /// CstrTestEmpty is also used by GetMeterList to skip rows whose ModuleId is empty, not
        /// only for the CommunicationTest column.
        /// </summary>
        public const string CstrTestEmpty = "";
        public const string CstrTestTrue = "OK";
        public const string CstrTestFalse = "-";
        public const string CstrNetNodeTransferByUsbStickTrue = "OK";
        public const string CstrNetNodeTransferByUsbStickFalse = "-";       
        //------------------------

        //таблица узлов сети
        public System.Data.DataTable DataTableNet;
        /// <summary>
        /// Set by ExecutePnp and cleared by OnActivateInitNet; GetMeterList returns PnpModulesIds
        /// when it is non-null, and SetNetNodeMeterData reads PnpParams without a null check.
        /// </summary>
        public PnpExecuteParams PnpParams;
        public List<string> PnpModulesIds;
        public IntPar CheckedModemId;
                
        //при выборе закладки "Сеть" ---------------
        public void OnActivateInitNet()
        {
            // A new table is created on each activation, so earlier rows are discarded; the
            // columns come from Cstr.DataTableNetSetColumns, and every column name used below
            // depends on it.
            DataTableNet = new System.Data.DataTable();

            Cstr.DataTableNetSetColumns(ref DataTableNet);

            DataTableNet.Clear();

            // With these cleared, GetMeterList falls back to all table rows until the next
            // ExecutePnp.
            PnpParams = null;
            PnpModulesIds = null;

            CheckedModemId = new IntPar();
            CheckedModemId.Setfl = false;
        }        
        //--------------------------------------------

        //параметры пришедшего пакета
        public void        SetNewNodeData(char[] buf, 
                                          string modemFreq, string modemNetId)
        {
            // buf layout: char 0 is the routing level and chars 2 to 13 are the 12-character
            // module id, so buf needs at least 14 chars, or the string constructor throws
            // ArgumentOutOfRangeException.
            NetNodeData node = new NetNodeData();

            ComFunc.CorrectString(ref modemFreq);
            ComFunc.CorrectString(ref modemNetId);

            node.RoutingLevel = new string(buf, 0, 1); //уровень ретранслятора            
            //идентификатор модуля
            node.ModuleId = new string(buf, 2, 12);

            // For an existing row, ProcessParsFromDevice copies only RoutingLevel; Frequency and
            // Net reach an existing row only through ProcessParsFromDb, which needs InDataBaseFl,
            // so here they matter mainly for a new row.
            node.InDeviceFl = true;
            node.Frequency = modemFreq;
            node.Net = modemNetId;

            ProcessNetNode(node);
        }

        //обработка структуры из пакетов (INFO)
        public void ProcessNetNode(NetNodeData node)
        {            
            bool changedfl = false; 

            // A false result means the module matched an existing row and no cell changed, so the
            // renumbering and the view refresh are skipped.
            if (!ProcessNetNode_(node, ref changedfl))
            {
                return;
            }

            //получаем номера узлов
            if (changedfl)
            {
                RefreshNetNodesNumbers();
            }                        

            ucNetTable.SetNet(DataTableNet);
        }
        /// <summary>
        /// Finds the first row with the same ModuleId; if there is one, it applies the database
        /// fields when node.InDataBaseFl is set and the device fields when node.InDeviceFl is set,
        /// and returns true only if some cell changed; if there is none, it appends a new row and
        /// returns true.
        /// </summary>
        public bool ProcessNetNode_(NetNodeData node, ref bool refreshNodeNumbers)
        {
            int i;
            bool dataSet = false;
       
            refreshNodeNumbers = false;
            
            //по MAC адресу
            for (i = 0; i < DataTableNet.Rows.Count; i++)
            {
                if (DataTableNet.Rows[i]["ModuleId"].ToString() != node.ModuleId)
                {
                    continue;
                }

                // The two checks are separate, so a node flagged for both sources gets both sets
                // of fields applied, and the change result accumulates in dataSet.
                if (node.InDataBaseFl && ProcessParsFromDb(i, node))
                {dataSet = true;}

                if (node.InDeviceFl && ProcessParsFromDevice(i, node))
                {dataSet = true;}        
                               
                // The method returns after the first match, so any later row with the same
                // ModuleId is left untouched.
                return dataSet;
            }
                       
            AddNodeToTable(node);

            return true;            
        }

        /// <summary>
        /// Only RoutingLevel is taken from the device.
        /// </summary>
        protected bool ProcessParsFromDevice(int rowIndex, NetNodeData node)
        {
            bool changePars_fl = false;

            if (ProcessRowData(rowIndex, "RoutingLevel", node.RoutingLevel))
            {changePars_fl = true;}

            return changePars_fl;
        }

        //принятой из БД
        protected bool ProcessParsFromDb(int rowIndex, NetNodeData node)
        {
            bool changePars_fl = false;
                                  
            // Each field is compared separately, and any changed cell makes the result true; e.g.
            // stored MeterType "A" with incoming "A" writes nothing, while "B" overwrites the cell
            // and returns true.
            if (ProcessRowData(rowIndex, "MeterFucNum", node.MeterFucNum))
            {changePars_fl = true;}
            if (ProcessRowData(rowIndex, "MeterAddress", node.MeterAddress))
            {changePars_fl = true;}
            if (ProcessRowData(rowIndex, "MeterType", node.MeterType))
            {changePars_fl = true;}
            if (ProcessRowData(rowIndex, "Net", node.Net))
            {changePars_fl = true;}
            if (ProcessRowData(rowIndex, "Frequency", node.Frequency))
            {changePars_fl = true;}

            return changePars_fl;
        }

        /// <summary>
        /// The comparison uses the cell's ToString; an unset DBNull cell gives "", so an empty
        /// incoming value against an unset cell counts as no change.
        /// </summary>
        protected bool ProcessRowData(int rowIndex, string filedName, string filedVal)
        {
            if (DataTableNet.Rows[rowIndex][filedName].ToString() == filedVal)
            {return false;}

            DataTableNet.Rows[rowIndex][filedName] = filedVal;

            return true;
        }
        /// <summary>
        /// The comparison is textual, e.g. a cell holding "5" and filedVal 5 count as equal; on a
        /// change the int itself is stored.
        /// </summary>
        protected bool ProcessRowData(int rowIndex, string filedName, int filedVal)
        {
            if (DataTableNet.Rows[rowIndex][filedName].ToString() == filedVal.ToString())
            {return false;}

            DataTableNet.Rows[rowIndex][filedName] = filedVal;

            return true;
        }

        //добавление узла из пакета MOD_INFO в таблицу
        public void                AddNodeToTable(NetNodeData node)
        {
            // Number is Count + 1, so the new row continues the 1-based numbering used by
            // RefreshNetNodesNumbers.
            System.Data.DataRow r = DataTableNet.NewRow();

            r["Number"] = DataTableNet.Rows.Count + 1;
            r["ModuleId"] = node.ModuleId;            
            r["RoutingLevel"] = node.RoutingLevel;
            //------
            r["MeterFucNum"] = node.MeterFucNum;
            r["MeterAddress"] = node.MeterAddress;
            r["MeterType"] = node.MeterType;
            r["Net"] = node.Net;
            r["Frequency"] = node.Frequency;
            //------
            r["CommunicationTest"] = CstrTestEmpty;

            DataTableNet.Rows.Add(r);
        }

        //выполнение pnp
        protected void ExecutePnp(PnpExecuteParams pars, ModemOperations modemOps, List<string> modulesIds)
        {
            // For listed modules, the meter cells are blanked before the run so old values do not
            // stay visible; fac number and address are blanked only when PnP will read them again.
            // Ids with no row are skipped.
            if (modulesIds != null)
            {
                for (int i = 0; i < modulesIds.Count; i++)
                {
                    int k = GetNodeTableIndex(modulesIds[i]);
                    if (k >= 0)
                    {
                        DataTableNet.Rows[k]["MeterType"] = "";
                    
                        if (pars.ReadMeterFacNum) 
                        {
                            DataTableNet.Rows[k]["MeterFucNum"] = "";
                        }

                        if (pars.ReadMeterAddress)
                        {
                            DataTableNet.Rows[k]["MeterAddress"] = "";
                        }

                        DataTableNet.Rows[k]["CommunicationTest"] = "";
                    }
                }

                ucNetTable.SetNet(DataTableNet);
            }
                    
            //Pnp
            modemOps.Operations[(int)PARS.Pnp].OperType = OPER_TYPE.EXECUTE;
            // ModemOperations is passed by value, but Operations is an array of ModemPar objects,
            // so these writes reach the caller's objects.
            modemOps.Operations[(int)PARS.Pnp].PnpPars = pars;
            modemOps.Operations[(int)PARS.Pnp].ExecuteFl = true;

            // Saved for the later calls GetMeterList and SetNetNodeMeterData; a null modulesIds
            // means every row with a ModuleId.
            PnpParams = pars;
            PnpModulesIds = modulesIds;

            // The Pnp operation flags above must be set before this call starts the modem command.
            Device.ExecuteModemCmd(-1);
        }

        //обработка cmd=CmdConfigWrite CmdByteConfigWrite_ClearRoteBuf 
        public void ClearNodeRoteData(List<string> modulesIds)
        {            
            // Ids with no matching row are skipped; the view is refreshed once after the loop.
            for (int i = 0; i < modulesIds.Count; i++)
            {
                int nodeIndex = GetNodeTableIndex(modulesIds[i]);
                if (nodeIndex >= 0)
                {DataTableNet.Rows[nodeIndex]["MeterRote"] = "";}
            }

            ucNetTable.SetNet(DataTableNet);
        }
                                
        //получение строк каждого счетчика, с которыми будут проводиться опреации
        public List<string> GetMeterList()
        {            
            //обработка отдельных счетчиков
            if (PnpModulesIds != null)
            {
                // The list instance saved by ExecutePnp is returned, not a copy, so changes by the
                // caller also change PnpModulesIds.
                return PnpModulesIds;
            }            
            
            //обработка всех счетчиков

            List<string> meterList = new List<string>();

            // Without a PnP selection, every non-empty ModuleId is collected in table order.
            for (int i = 0; i < DataTableNet.Rows.Count; i++)
            {
                if(DataTableNet.Rows[i]["ModuleId"].ToString() == CstrTestEmpty)
                {continue;}

                meterList.Add(DataTableNet.Rows[i]["ModuleId"].ToString());
            }

            return meterList;            
        }

        //добавление данных счетчика в таблицу        
        public void SetNetNodeMeterData(MeterData meterData, string moduleId)
        {
            // Unknown modules are ignored without refreshing the view.
            int rowIndex = GetNodeTableIndex(moduleId);
            if (rowIndex < 0) {return;}

            // Only the TELTAVAN and MAK protocols write MeterType; for any other protocol the cell
            // stays unchanged.
            switch (meterData.meterProt)
            {
                case PNP_METERS_PROTOCOLS.TELTAVAN:
                    DataTableNet.Rows[rowIndex]["MeterType"] = meterData.TypeDesc;                
                    break;
                case PNP_METERS_PROTOCOLS.MAK:
                    DataTableNet.Rows[rowIndex]["MeterType"] = meterData.TypeDesc;
                    break;
            }            

            // PnpParams must already be set by ExecutePnp; if it is null, this throws
            // NullReferenceException.
            if (PnpParams.ReadMeterFacNum)
            {
                DataTableNet.Rows[rowIndex]["MeterFucNum"] = meterData.FacNumber;
            }
            if (PnpParams.ReadMeterAddress)
            {
                DataTableNet.Rows[rowIndex]["MeterAddress"] = meterData.Addr;
            }

            ucNetTable.SetNet(DataTableNet);
        }
               
        //OPER_MODEM_ID.NET_NODE_ROTE - CmdRote - CmdByteRote_GetRote - NET_NODE_ROTE_PARS.NodeVia
        public void SetNetNodeRote(string rote, string moduleId)
        {
            int rowIndex = GetNodeTableIndex(moduleId);
            if (rowIndex < 0) {return;}

            // The route text overwrites the MeterRote cell; ClearNodeRoteData blanks the same
            // column.
            DataTableNet.Rows[rowIndex]["MeterRote"] = rote;

            ucNetTable.SetNet(DataTableNet);
        }

        //результат проверки связи
        public void SetCommunicationTestResult(string moduleId, string resultDesc)
        {            
            int rowIndex = GetNodeTableIndex(moduleId);
            if (rowIndex < 0) {return;}

            DataTableNet.Rows[rowIndex]["CommunicationTest"] = resultDesc;           

            ucNetTable.SetNet(DataTableNet);
        }

        /// <summary>
        /// TestAll takes precedence over TestNode; the StrList of the chosen operation lists the
        /// module ids whose CommunicationTest cells are blanked.
        /// </summary>
        public void CheckNodesTest(ModemOperations ops)
        {
            List<string> strList = null;

            if (ops.Operations[(int)PARS.CommunicationTest_TestAll].ExecuteFl)
            {strList = ops.Operations[(int)PARS.CommunicationTest_TestAll].StrList;}
            else if (ops.Operations[(int)PARS.CommunicationTest_TestNode].ExecuteFl)
            {strList = ops.Operations[(int)PARS.CommunicationTest_TestNode].StrList;}
            else
            {return;}

            // An empty list returns without refreshing the view.
            if (strList.Count == 0) {return;}

            for (int i = 0; i < strList.Count; i++)
            {
                int nodeIndex = GetNodeTableIndex(strList[i]);
                if (nodeIndex >= 0)
                {DataTableNet.Rows[nodeIndex]["CommunicationTest"] = "";}
            }

            ucNetTable.SetNet(DataTableNet);
        }

        /// <summary>
        /// Clears InDeviceFl on every row, then removes each row that has neither the database flag
        /// nor the file flag; i advances only when a row is kept, because RemoveAt shifts the next
        /// row into index i. Example: rows A (db "+"), B (no flags), C (file "+"): A is kept and i
        /// becomes 1, B is removed, C moves to index 1 and is kept.
        /// </summary>
        public void CheckDelAllModemNodes(ModemOperations ops)
        {
            bool delFl = false;

            int i = 0;

            while(i < DataTableNet.Rows.Count)
            {
                DataTableNet.Rows[i]["InDeviceFl"] = "";//удаляем из таблицы
                
                if (DataTableNet.Rows[i]["InDataBaseFl"].ToString() != CstrIsRetranslatorStringTrue &&
                    DataTableNet.Rows[i]["InFileFl"].ToString() != CstrIsRetranslatorStringTrue)
                {
                    DataTableNet.Rows.RemoveAt(i);
                    delFl = true;
                }

                else
                {i++;}
            }

            if (delFl)
            {
                RefreshNetNodesNumbers();
            }

            ucNetTable.SetNet(DataTableNet);
        }

        //получение индекса таблицы DataTableNet
        //ТОЛЬКО ДЛЯ СЧЕТЧИКОВ А НЕ НАТРОЕК МОДЕМА и т.п.
        public int GetNodeTableIndex(string moduleId)
        {
            // Returns the index of the first row whose ModuleId matches, or -1.
            for(int i = 0; i < DataTableNet.Rows.Count; i++)
            {
                if (DataTableNet.Rows[i]["ModuleId"].ToString() != moduleId)
                    continue;

                return i;
            }

            return -1;
        }

        //определение индекса по ModemId счетчика
        public int GetNodeTableIndexByMeterModemId(int meterModemId)
        {
            // The comparison is textual; an unset MeterModemId gives "", which never equals an
            // integer's text, so such rows never match.
            for (int i = 0; i < DataTableNet.Rows.Count; i++)
            {
                if (DataTableNet.Rows[i]["MeterModemId"].ToString()!= meterModemId.ToString())
                    continue;

                return i;
            }

            return -1;
        }

        //внесение данных после успешного сохранения в БД
        protected void NetNodeViewChange(EditNodesInDbPars editParams)
        {
            // Copies the same six RowData values into every listed row, ModuleId included, and
            // then clears the InDeviceFl and InDataBaseFl flags of each updated row.
            for (int i = 0; i < editParams.modulesIds.Count(); i++)
            {
                int k = GetNodeTableIndex(editParams.modulesIds[i]);
                if (k < 0)
                {                    
                    continue;
                }

                System.Data.DataRow dr = DataTableNet.Rows[k]; 
                
                dr["ModuleId"] = editParams.RowData["ModuleId"];
                dr["MeterFucNum"] = editParams.RowData["MeterFucNum"];
                dr["MeterAddress"] = editParams.RowData["MeterAddress"];
                dr["MeterType"] = editParams.RowData["MeterType"];
                dr["Net"] = editParams.RowData["Net"];
                dr["Frequency"] = editParams.RowData["Frequency"];

                ResetNodeStatus(k, "InDeviceFl");
                ResetNodeStatus(k, "InDataBaseFl");
            }
        }

        //если параметры не заполнены
        protected bool CheckField(System.Data.DataRow row, string field)
        {
            // An unset DBNull cell also gives "", so it counts as not filled.
            if (row[field] == null ||
                row[field].ToString() == "")
            {
                return false;
            }

            return true;
        }


        //установка отмеченного модема в таблице modems        
        protected void SetCheckedModemId(IntPar checkedModemId)
        {
            CheckedModemId = checkedModemId;
        }


        ///////////////////////////////////////////////
        ////новые функции

        /// <summary>
        /// сброс статуса строки, указывающего на присутствие счетчика в прибре
        /// </summary>
        /// <param name="tableIndex">индекс таблицы</param>
        public void ResetNodeStatus(int tableIndex, string statusFiled)
        {
            // Only an exact "+" is cleared; any other value is left as it is.
            if (DataTableNet.Rows[tableIndex][statusFiled].ToString() == "+")
            {DataTableNet.Rows[tableIndex][statusFiled] = "";}
        }

        /// <summary>
        /// установка статуса строки, указывающего на присутствие счетчика в прибре
        /// </summary>
        /// <param name="tableIndex">индекс таблицы</param>
        public void SetNodeStatus(int tableIndex, string statusFiled)
        {
            DataTableNet.Rows[tableIndex][statusFiled] = "+";
        }

        /// <summary>
        /// удаление строк, которые не встречаются в прибре
        /// </summary>
        public void DeleteNodeFormDataTableNet(int meterModemId, bool resetDbFl)
        {
            // If no row has this id, i is -1 and nothing is done.
            int i = GetNodeTableIndexByMeterModemId(meterModemId);
            if (i < 0) {return;}

            //пустые
            if (RowIsEmpty(i, "InDeviceFl") && RowIsEmpty(i, "InFileFl"))
            {
                // A row with neither device nor file flag is removed whatever its database flag;
                // Number is not renumbered here, unlike in DeleteNotSelectedNodes.
                DataTableNet.Rows.RemoveAt(i);
                return;
            }

            //не пустые
            if (resetDbFl)
            {ResetNodeStatus(i, "InDataBaseFl");}
        }

        /// <summary>
        /// перенумерация узлов сети
        /// </summary>
        public void RefreshNetNodesNumbers()
        {
            // Number becomes the 1-based position, e.g. after removing the 2nd of 3 rows, the
            // former 3rd row becomes 2.
            for (int i = 0; i < DataTableNet.Rows.Count; i++)
            {
                DataTableNet.Rows[i]["Number"] = i + 1;
            }
        }

        /// <summary>
        /// удаление невыбранных счетчиков в таблице 
        /// </summary>
        /// <param name="selectedMeters"> отмеченные индексы из базы SQL</param>
        /// <returns>отдать, если была произведена какая-то операция удаления</returns>
        public bool DeleteNotSelectedNodes(List<int> selectedMeters)
        {           
            // A row is removed only when it has no device or file flag, has both MeterId and
            // MeterType, and its MeterId is not in selectedMeters. Example with selectedMeters
            // {5}: an unflagged row with MeterId 7 and a MeterType is removed, and one with
            // MeterId 5 is kept. A null list changes nothing, while an empty list removes every
            // row that meets the other conditions.
            bool findFl = false;

            if (selectedMeters == null) { return findFl; }

            int i = 0;

            while(i < DataTableNet.Rows.Count)
            {
                if (!RowIsEmpty(i, "InDeviceFl") || !RowIsEmpty(i, "InFileFl"))
                {
                    i++;
                    continue;
                }

                if (RowIsEmpty(i, "MeterId"))
                {
                    i++;
                    continue;
                }

                if (RowIsEmpty(i, "MeterType"))
                {
                    i++;
                    continue;
                }

                // Convert.ToInt32 throws FormatException if MeterId holds non-numeric text.
                if (selectedMeters.Contains(Convert.ToInt32(DataTableNet.Rows[i]["MeterId"])))
                {
                    i++;
                    continue;
                }

                DataTableNet.Rows.RemoveAt(i);
                findFl = true;
            }

            if (findFl)
            {
                RefreshNetNodesNumbers();
            }

            return findFl;
        }

        protected bool RowIsEmpty(int rowIndex, string columnName)
        {
            // A DBNull cell gives "" from ToString, so unset cells count as empty.
            return DataTableNet.Rows[rowIndex][columnName] == null ||
                   DataTableNet.Rows[rowIndex][columnName].ToString() == "";
        }
        protected bool RowIsEmpty(System.Data.DataRow row, string columnName)
        {
            return row[columnName] == null ||
                   row[columnName].ToString() == "";
        }

        //проверка списка на множественную заметку
        public bool CheckManyRecordsInList(List<IntPar> list)
        {
            // Returns true as soon as a second item with Setfl is found; zero or one flagged item
            // gives false, e.g. flags (false, true, true) return true at the third item.
            int manyFl = 0;
            for (int i = 0; i < list.Count; i++)
            {
                if (!list[i].Setfl) {continue;}
                if (manyFl > 0) {return true;}

                manyFl++;
            }

            return false;
        }

        //попытка установить модем при выбранном модеме
        //нельзя, так как ошибка в порте
        public void ErrToAddMeter(string meterModemId)
        {
            for (int i = 0; i < DataTableNet.Rows.Count; i++)
            {
                if (meterModemId != DataTableNet.Rows[i]["MeterModemId"].ToString())
                {continue;}

                return;
            }
        }

        /// <summary>
        /// обработка строки при добавлении счетчика с заданными 
        /// [MeterFucNum] - строка == DataTableNet === num из БД
        /// [ModuleId] - исключение указанной строки  
        /// [InDataBaseFl] - по этому признаку указанную строку удалять(если входит в сеть и устройство) илии писать сведения о db
        /// [InDeviceFl], [InFileFl]
        /// потом таблица перехогит в состояние безоговорочного перезаписавния данных при этом модуля, т.к. UNIQUEIDENTIFIER становиться неактуальным
        /// данные об счетчик однако остаються и запись перезаписываеться
        /// </summary>
        /// <param name="moduleId"></param>
        /// <param name="fucNum"></param>
        public bool MakeNodeUnicalByMeterFucNum(string moduleId, string fucNum)
        {
            // Among rows with InDataBaseFl "+" and the same MeterFucNum, but a non-empty ModuleId
            // different from moduleId, a row with a device or file flag only loses its database
            // flag, and any other such row is removed. After ResetNodeStatus, i is not advanced,
            // but the next pass fails the InDataBaseFl check and moves on. Example: fucNum "123",
            // row X (db "+", device "+") keeps its row with the db flag cleared, while row Y (db
            // "+" only) is deleted.
            bool delFl = false;            

            // An empty fac number never identifies a meter, so nothing is checked.
            if (fucNum == "") { return delFl; }

            int i = 0;

            while (i < DataTableNet.Rows.Count)
            {
                if (!CheckRowVal(i, "InDataBaseFl", CstrIsRetranslatorStringTrue))
                {
                    i++;
                    continue;
                }

                if (!CheckRowVal(i, "MeterFucNum", fucNum))
                {
                    i++;
                    continue;
                }

                if (RowIsEmpty(i, "ModuleId") ||
                    DataTableNet.Rows[i]["ModuleId"].ToString() == moduleId)
                {
                    i++;
                    continue;
                }

                if (CheckRowVal(i, "InDeviceFl", CstrIsRetranslatorStringTrue) ||
                    CheckRowVal(i, "InFileFl", CstrIsRetranslatorStringTrue))
                {
                    ResetNodeStatus(i, "InDataBaseFl");
                }
                else
                {
                    DataTableNet.Rows.RemoveAt(i);
                    delFl = true;                    
                }
            }

            // Removed rows are not renumbered here.
            return delFl;
        }

        /// <summary>
        /// проверка поля по строковому значению
        /// </summary>
        /// <param name="fieldName">название поля</param>
        /// <param name="val">значение</param>
        /// <returns>true нашли, false не нашли или поле пустое</returns>
        public bool CheckRowVal(int rowIndex, string fieldName, string val)
        {
            // An empty cell never matches, even if val is empty.
            if (!RowIsEmpty(rowIndex, fieldName) &&
                DataTableNet.Rows[rowIndex][fieldName].ToString() == val)
            {return true;}            

            return false;
        }

        /// <summary>
        /// Static form of the same non-empty test as CheckField, for callers without an instance.
        /// </summary>
        public static bool CheckNodeData(System.Data.DataRow row, string field)
        {
            if (row[field] == null ||
                row[field].ToString() == "")
            {
                return false;
            }

            return true;
        }

        //очистка таблицы данных NetNodes
        private void NetNodesTableClear()
        {
            // Empties the table and shows the empty table in the view.
            DataTableNet.Clear();
            ucNetTable.SetNet(DataTableNet);
        }

        ////добавление новой строки в сеть после добавления вручную или загрузки из файла для отправки на сервер NetList
        public void AddNewNetNodes(AddNewNetNodesParams pars)
        {
            // Empty ids are skipped; each id is passed to AddPrefixNull with length 12, the width
            // SetNewNodeData reads module ids from packets, before the duplicate check.
            for (int i = 0; i < pars.ModulesIds.Count; i++)
            {
                if (pars.ModulesIds[i] == "") { continue; }

                string uniqueIdFull = pars.ModulesIds[i];
                ComFunc.AddPrefixNull(ref uniqueIdFull, 12);

                // CheckUniqueModuleId returns the Number of an existing row with that ModuleId, or
                // "" when there is none, so a non-empty result means the id is already in the
                // table and is skipped.
                if (CheckUniqueModuleId(uniqueIdFull) != "")
                {
                    string lStr = pars.ModulesIds[i];

                    if (lStr != uniqueIdFull)
                    {
                        lStr = lStr + " (" + uniqueIdFull + ")";
                    }

                    continue;
                }

                // Each new row is added before the next id is checked, so repeated ids within pars
                // are also added only once; only Number and ModuleId are set.
                System.Data.DataRow dr = DataTableNet.NewRow();

                dr["Number"] = DataTableNet.Rows.Count + 1;
                dr["ModuleId"] = uniqueIdFull;
                
                DataTableNet.Rows.Add(dr);
            }

            ucNetTable.SetNet(DataTableNet);
        }

        private string CheckUniqueModuleId(string moduleId)
        {
            for (int i = 0; i < DataTableNet.Rows.Count; i++)
            {
                if (DataTableNet.Rows[i]["ModuleId"].ToString() == moduleId)
                {
                    return DataTableNet.Rows[i]["Number"].ToString();
                }
            }

            return "";
        }

                

        /// <summary>
        /// Acts only when the DataTableClear operation is flagged and targets NetTable; unlike
        /// NetNodesTableClear, it does not call ucNetTable.SetNet.
        /// </summary>
        public void DataTableClear(ModemOperations ops)
        {
            ModemPar par = ops.Operations[(int)PARS.DataTableClear];

            if (par.ExecuteFl == false)
            {
                return;
            }

            if (par.SetVisual != SetDataVisual.NetTable)
            {
                return;
            }

            DataTableNet.Rows.Clear(); 
        }

    }

}
