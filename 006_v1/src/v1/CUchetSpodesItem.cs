/*
 * Builds the metering configuration item, initialised with caption ID 950, from three groups:
 * accounting (source and connection type), the BILNG day, and the current transformation ratios
 * FSC01 and FSC02. Source and connection are handled by this class's own static handlers, which
 * treat each parameter as one field of a shared CDUSE value. CDUSEField turns the parameter's
 * caption into a field index, and SetReadValueCDUSE and WriteValue pass that index to ParamValue.
 * GetToReadParam asks for the "CDUSE()" command unless the stored value is 1. BILNG and FSC
 * parameters use CBILNGParametr and СFSCParametr handlers, and FSC writes pass through
 * WriteValueFSC.
 */
using System;
using System.Collections.Generic;
using Zaltetra;
using Zaltetra.Config;
namespace v1
{
    unsafe partial class CUchetSpodesItem : ConfigItem
    {
        public CUchetSpodesItem(int idItem)
        {
            // If Init or any group creator throws, success stays false and the finally block calls
            // Dispose(true) before the exception propagates.
            bool success = false;
            try
            {
                Init(idItem, 950, true);

                // Each creator calls AddGroup itself, so the groups appear in this call order:
                // accounting, BILNG, transformation ratios.
                CreateGroupAccounting();
                CreateGroupBILNG();
                CreateTransfGroup();
                success = true;
            }
            finally
            {
                if (!success)
                {
                    Dispose(true);
                }
            }
        }

        /// <summary>
        /// Редактор Источника
        /// </summary>
        /// <returns></returns>
        private int CreateEditorDirection()
        {
            ComboBoxEditor cbe = new ComboBoxEditor();
            // Two passes add caption 952 with value 0 and caption 953 with value 1.
            for (int z = 0; z < 2; z++)
            {
                cbe.AddItem(952 + z, z);
            }
            // Every call builds and registers a new editor and returns its index, so calling it
            // twice registers two editors.
            return AddEditor(cbe);
        }

        private int CreateConnectionEditor()
        {
            ComboBoxEditor connectionEditor = new ComboBoxEditor();
            // Caption 9528 stores 0 and caption 9529 stores 1. The returned editor index is
            // attached to the connection-type parameter.
            connectionEditor.AddItem(9528, 0);

            connectionEditor.AddItem(9529, 1);
            return AddEditor(connectionEditor);
        }

        private int CreateBalansCtrl()
        {
           ComboBoxEditor balansCtrlEditor = new ComboBoxEditor();

            balansCtrlEditor.AddItem(9532, 0);
            balansCtrlEditor.AddItem(9531, 1);
            return AddEditor(balansCtrlEditor);
        }

        /// <summary>
        /// Создание группы учета
        /// </summary>
        private void CreateGroupAccounting()
        {
            /// Cоставная группа учета
            ConfigGroup accountingGroup = new ConfigGroup(960);
            // Unlike the relay item, this group is added to the item first and filled afterwards.
            AddGroup(accountingGroup);
            accountingGroup.AddValue(6002);
  
            /// Источник 
            ConfigParametr direction = new ConfigParametr(951, (byte)2, -1);
            // Captions 951 and 9527 are the first two entries of the CDUSEField table, so source
            // maps to field 0 and connection type to field 1.
            direction.OnRead += new ConfigParametr.ExecuteValueHandler(ReadValue);
            direction.OnWrite += new ConfigParametr.ExecuteValueHandler(WriteValue);
            direction.OnGetToRead += new ConfigParametr.GetToReadValueHandler(GetToReadParam);
            // Read data goes through SetReadValueCDUSE, which writes it into the CDUSE field
            // chosen by the caption.
            direction.OnSetReadData += new ConfigParametr.ExecuteValueHandler(SetReadValueCDUSE);
            direction.AddEditor(CreateEditorDirection());
            accountingGroup.AddParametr(direction);

            /// тип подключения
            ConfigParametr connection = new ConfigParametr(9527, (byte)2, -1);
            connection.OnRead += new ConfigParametr.ExecuteValueHandler(ReadValue);
            connection.OnWrite += new ConfigParametr.ExecuteValueHandler(WriteValue);
            connection.OnGetToRead += new ConfigParametr.GetToReadValueHandler(GetToReadParam);
            connection.OnSetReadData += new ConfigParametr.ExecuteValueHandler(SetReadValueCDUSE);
            connection.AddEditor(CreateConnectionEditor());
            accountingGroup.AddParametr(connection);
        }

        /// Код параметра коэффициента трансформации по току 4505,  программируемый параметр FSC01
        /// Код параметра коэффициента трансформации по току 4506,  программируемый параметр FSC02
        private void CreateTransfGroup()
        {
            ConfigParametr transInPhase_US1;
            ConfigParametr transInPhase_US2;
            ConfigGroup transation;
            /// Редактор дробного значения
            NumericEditor NumericEdit = new NumericEditor(1, 10000, "F3");
            // Accepts values from 1 to 10000 shown with format "F3". The one editor index is
            // shared by FSC01 and FSC02.
            int Editor_3 = AddEditor(NumericEdit);

            /// Cоставная группа -  Коэффициенты трансформации по току 
            transation = new ConfigGroup(4504);
            AddGroup(transation);
            transation.AddValue(6002);
            // isOneBefore is set here and on no other group of this item.
            transation.isOneBefore = true;

            /// 1-я фаза, номер уставки - US1, ПП FSC01
            transInPhase_US1 = new ConfigParametr(4505, (byte)2, -1, "FSC01", -1);
            // Reading, read-list building and storing read data come from СFSCParametr. Writing
            // goes through WriteValueFSC, which passes the same arguments on to
            // СFSCParametr.WriteValue.
            transInPhase_US1.OnRead += new ConfigParametr.ExecuteValueHandler(СFSCParametr.ReadValue);
            transInPhase_US1.OnWrite += new ConfigParametr.ExecuteValueHandler(WriteValueFSC);
            transInPhase_US1.OnGetToRead += new ConfigParametr.GetToReadValueHandler(СFSCParametr.GetToReadParam);
            transInPhase_US1.OnSetReadData += new ConfigParametr.ExecuteValueHandler(СFSCParametr.SetReadValue);
            transInPhase_US1.AddEditor(Editor_3);
            transation.AddParametr(transInPhase_US1);

            // 2-я фаза, номер уставки - US2, ПП FSC02
            transInPhase_US2 = new ConfigParametr(4506, (byte)2, -1, "FSC02", -1);
            // FSC02 is built like FSC01, with ID 4506 and name "FSC02", and shares Editor_3.
            transInPhase_US2.OnRead += new ConfigParametr.ExecuteValueHandler(СFSCParametr.ReadValue);
            transInPhase_US2.OnWrite += new ConfigParametr.ExecuteValueHandler(WriteValueFSC);
            transInPhase_US2.OnGetToRead += new ConfigParametr.GetToReadValueHandler(СFSCParametr.GetToReadParam);
            transInPhase_US2.OnSetReadData += new ConfigParametr.ExecuteValueHandler(СFSCParametr.SetReadValue);
            transInPhase_US2.AddEditor(Editor_3);
            transation.AddParametr(transInPhase_US2);
        }

        /// <summary>
        /// Создание группы BILNG
        /// </summary>
        private void CreateGroupBILNG()
        {
         
            /// Редактор - ЕССОТ 2082: День начала мониторинга +  ЕССОТ 32503-32529: Числа от 1 до 27
            ComboBoxEditor dayBILNGEditor = new ComboBoxEditor();
            // Caption 2082 stores value 0 and comes first in the list.
            dayBILNGEditor.AddItem(2082, 0);
            // z and k advance together. k counts 27 passes, so z runs from caption 32503 to 32529.
            for (int z = 32503, k = 1; k <= 27; z++, k++)  ///  ЕССОТ 32503-32529: Числа от 1 до 27
            {
                // The stored value is z - 32501, so caption 32503 stores 2 and caption 32529
                // stores 28.
                dayBILNGEditor.AddItem(z, z - 32501);
            }
            int dayBILNG = AddEditor(dayBILNGEditor);

            /// Cоставная группа -  BILNG
            ConfigGroup groupBILNG = new ConfigGroup(4301);
            // In this group AddValue runs before AddGroup, the reverse of the accounting group.
            groupBILNG.AddValue(6002);
            AddGroup(groupBILNG);

            ///  День начала мониторинга (BILNG)
            ConfigParametr bilgn_day = new ConfigParametr(4301, (byte)2, -1, "BILNG", -1);
            // All four BILNG handlers come from CBILNGParametr, and the parameter carries the name
            // "BILNG".
            bilgn_day.OnRead += new ConfigParametr.ExecuteValueHandler(CBILNGParametr.ReadValue);
            bilgn_day.OnWrite += new ConfigParametr.ExecuteValueHandler(CBILNGParametr.WriteValue);
            bilgn_day.OnGetToRead += new ConfigParametr.GetToReadValueHandler(CBILNGParametr.GetToReadParam);
            bilgn_day.OnSetReadData += new ConfigParametr.ExecuteValueHandler(CBILNGParametr.SetReadValue);
            bilgn_day.AddEditor(dayBILNG);
            groupBILNG.AddParametr(bilgn_day);
        }

        /// <summary>
        /// Создание группы управления балансом 97.2
        /// </summary>
        private void CreateGroupBalans()
        {
            /// Составная группа - Управление балансом по току (97.2)
            ConfigGroup groupUP = new ConfigGroup(9530);
            AddGroup(groupUP);
            groupUP.AddValue(6002);

            int BalansCtrl = CreateBalansCtrl();
            ConfigParametr balansCtrl = new ConfigParametr(9533, (byte)2, 1);
            balansCtrl.OnRead += new ConfigParametr.ExecuteValueHandler(ReadValue);
            balansCtrl.OnWrite += new ConfigParametr.ExecuteValueHandler(WriteValue);
            balansCtrl.OnGetToRead += new ConfigParametr.GetToReadValueHandler(GetToReadParam);
            balansCtrl.OnSetReadData += new ConfigParametr.ExecuteValueHandler(SetReadValueCDUSE);
            balansCtrl.AddEditor(BalansCtrl);
            groupUP.AddParametr(balansCtrl);
           
            /// Редактор -  ЕССОТ 955, 956 Уставка 53 и Уставка 54 ПСС: Алгоритм контроля баланса по току в фазах L1, L2
             ComboBoxEditor US_L1_L2 = new ComboBoxEditor();
            for (int z = 0; z < 2; z++)
            {
                US_L1_L2.AddItem(z + 955, z);
            }
            int US_L1_L2Editor = AddEditor(US_L1_L2);

            /// Редактор -  ЕССОТ 958, 959 Уставка 55 и Уставка 56 ПСС: Алгоритм контроля баланса по току в фазах L2, L3
            ComboBoxEditor US_L2_L3 = new ComboBoxEditor();
            for (int z = 0; z < 2; z++)
            {
                US_L2_L3.AddItem(z + 958, z);
            }
            int US_L2_L3Editor = AddEditor(US_L2_L3);
            
            /// 1-я фаза
            /// ПП:  US_L1_L2  алгоритм контроля баланса по току в фазах L1, L2
            ConfigParametr cntrlBalansU_I1_L2 = new ConfigParametr(954, (byte)2, 1);
            cntrlBalansU_I1_L2.OnRead += new ConfigParametr.ExecuteValueHandler(ReadValue);
            cntrlBalansU_I1_L2.OnWrite += new ConfigParametr.ExecuteValueHandler(WriteValue);
            cntrlBalansU_I1_L2.OnGetToRead += new ConfigParametr.GetToReadValueHandler(GetToReadParam);
            cntrlBalansU_I1_L2.OnSetReadData += new ConfigParametr.ExecuteValueHandler(SetReadValueCDUSE);
            cntrlBalansU_I1_L2.AddEditor(US_L1_L2Editor);
            groupUP.AddParametr(cntrlBalansU_I1_L2);

            /// 2-я фаза
            ///  ПП:  US_L2_L3  алгоритм контроля баланса по току в фазах L2, L3
            ConfigParametr cntrlBalansU_I2_L3 = new ConfigParametr(957, (byte)2, 1);
            cntrlBalansU_I2_L3.OnRead += new ConfigParametr.ExecuteValueHandler(ReadValue);
            cntrlBalansU_I2_L3.OnWrite += new ConfigParametr.ExecuteValueHandler(WriteValue);
            cntrlBalansU_I2_L3.OnGetToRead += new ConfigParametr.GetToReadValueHandler(GetToReadParam);
            cntrlBalansU_I2_L3.OnSetReadData += new ConfigParametr.ExecuteValueHandler(SetReadValueCDUSE);
            cntrlBalansU_I2_L3.AddEditor(US_L2_L3Editor);
            groupUP.AddParametr(cntrlBalansU_I2_L3);
        }

        /// <summary>
        /// Признак необходимости чтения параметра
        /// из-за условия данного параметра
        /// </summary>
        /// <param name="ConfigID"></param>
        /// <param name="cValueList"></param>
        /// <returns></returns>
        static private unsafe bool NeedRead(int ConfigID, Dictionary<string, IntPtr> cValueList)
        {
            VALUE* pValue;
            pValue = GetValueFomDict(cValueList, ConfigID, 0, 0, 0);
            if (pValue != null)
            {
                return pValue->VALInt == 1 ? false : true;
            }

            pValue = GetValueFomDict(cValueList, ConfigID, 0, 1, 0);

            if (pValue != null)
            {
                return pValue->VALInt == 1 ? false : true;
            }
            return false;
        }

        /// <summary>
        /// The field of CDUSE(source,connection,balance,L1L2,L2L3) that the parameter holds, by its
        /// caption.
        /// </summary>
        static int CDUSEField(ConfigParametr sender)
        {
            // The field index is the position of the parameter's caption, taken from
            // ParamValue.Caption, in this array. That gives 951 → 0, 9527 → 1, 9533 → 2, 954 → 3
            // and 957 → 4. Array.IndexOf returns -1 for any other caption.
            return Array.IndexOf(new int[] { 951, 9527, 9533, 954, 957 }, ParamValue.Caption(sender));
        }

        static private unsafe void ReadValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            // The request is passed unchanged to ParamValue.Read. What ends up stored is decided
            // later by SetReadValueCDUSE.
            ParamValue.Read(sender, Session, configRequest, pProcessCallBack);
        }

        static private unsafe void SetReadValueCDUSE(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            // Takes the request's first value and sets the CDUSE field whose index CDUSEField
            // derives from the sender's caption.
            ParamValue.SetField(configRequest.GetValue(0), "CDUSE", CDUSEField(sender));
        }

        static private unsafe void WriteValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            // Only the first value of the request is used. Its text, from ParamValue.GetText, is
            // written into the CDUSE field chosen by the caption.
            VALUE* value = configRequest.GetValue(0);
            ParamValue.WriteField(value, "CDUSE", CDUSEField(sender), ParamValue.GetText(value));
        }

        static private unsafe void WriteValueFSC(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            // Calls СFSCParametr.WriteValue with the same four arguments.
            СFSCParametr.WriteValue(sender, Session, configRequest, pProcessCallBack);
        }

        /// Если значение параметра не равно 1, добавляем в список чтения команду CDUSE()
        static private unsafe List<string> GetToReadParam(ConfigParametr sender, SESSION Session, int ConfigID, int GroupID,
                                                         int ParameterID, Dictionary<string, IntPtr> cValueList,
                                                         void* pProcessCallBack)
        {
            // Looks up the stored value for ConfigID, GroupID and ParameterID with last index 0. A
            // value of 1 returns an empty list, and any other value returns the single command
            // "CDUSE()". Each call builds a new list.
            List<string> res = new List<string>();
            VALUE* pValue;
            pValue = GetValueFomDict(cValueList, ConfigID, GroupID, ParameterID, 0);
            if (pValue->VALInt == 1)
              return res;

            res.Add("CDUSE()");
            return res;
        }
    }
}
