/*
 * Builds the accounting configuration page of a DLMS meter. The constructor registers editors,
 * which are value ranges or lists of captioned choices, each returned as an id. It then adds
 * groups of parameters, binding each parameter to an OBIS code, to the editor ids that shape its
 * input and to a pair of read and write handlers. The handlers run against a SESSION: some convert
 * seconds held in the meter to minutes, some read or write one bit of a class 1 data object, and
 * others pass straight to IC3Parametr for class 3 registers. An editor must be registered before a
 * parameter can take its id, so each Add method either receives ids or creates its editors first.
 */
using Zaltetra;
using System.Runtime.InteropServices;
using Zaltetra.Config;


namespace dlms_vers_v3
{    
    /// <summary>
    /// Класс группы СПДС.
    /// </summary>
     unsafe partial class СAccountingItem1_9 : Zaltetra.Config.ConfigItem
    {
        /// <summary>
        /// Конструктор класса группы СПДС, 9.
        /// </summary>
        /// <param name="idItem">ID группы СПДС.</param>
        /// <param name="captID">ID заголовка.</param>
        /// <param name="visible">Видимость группы на экране конфигуратора.</param>
         /// <param name="egypt">Признак, что ПУ под Египет</param>
         public СAccountingItem1_9(int idItem, int captID, [MarshalAs(UnmanagedType.U1)] bool visible, [MarshalAs(UnmanagedType.U1)] bool egypt)
        {
            // error works as a success flag: it becomes true only at the end of the try. If Init
            // or any Add call throws, finally sees false and calls Dispose(true) before the
            // exception leaves the constructor.
            bool error = false;
            try
            {
                // Init with the item's id, caption and visibility comes before any editor or group
                // is registered on this item.
                Init(idItem, captID, visible);             
                AddGroupСonnection();
                CreateBillingDayEditor();
                // The averaging-time editor (1 to 60 minutes) is kept for the maximum-power group
                // below, whose handlers turn those minutes into seconds.
                int TAVERedID = CreateTaverEditor();
                // This integer editor, 1 to 10000, is shared by both ratio parameters of
                // AddGroupFC; it has the same range CreateFCEditor builds.
                Zaltetra.Config.IntegerEditor gZone = new Zaltetra.Config.IntegerEditor(1, 10000);
                int FC_ID = AddEditor(gZone);
                AddGroupFC(FC_ID);
                // The zone list (values 1 and 0) and the averaging editor are both handed to
                // AddGroupMaxPower, whose parameter takes eTAVER_ID.
                int eZone_ID = CreateZoneEditor();
                AddGroupMaxPower(eZone_ID, TAVERedID);
                // Range 0 to 255 for the single parameter of the group built below.
                Zaltetra.Config.IntegerEditor числоDirection = new Zaltetra.Config.IntegerEditor(0, 255);
                int number_ID = AddEditor(числоDirection);
                // Group 23118 holds one parameter on a class 3 register; LimIMinReadValue and
                // LimIMinWriteValue pass to IC3Parametr, so the register is read and written with
                // its scaler.
                Zaltetra.Config.ConfigGroup Suff = new ConfigGroup(23118);                
                Suff.AddValue(6002);
                AddGroup(Suff);
                Zaltetra.Config.ConfigParametr p_25918 = new ConfigParametr(20411, ParameterAccessType.Write, 1, "1.0.141.35.0.255");
                p_25918.OnRead += LimIMinReadValue;
                p_25918.OnWrite += LimIMinWriteValue;
                p_25918.AddEditor(number_ID);
                Suff.AddParametr(p_25918);
                // Reached only when every step above succeeded, which keeps finally from disposing
                // the item.
                error = true;
            }
            finally
            {
                if (!error)
                    Dispose(true);
            }
        }
        /// <summary>
        /// Метод, устанавливающий редактор для числа направлений для группы СПДС.
        /// </summary>
        /// <returns>Возвращает код редактора.</returns>
         public int CreateDirectionEditor()
         {
             // Two captioned choices with values 0 and 1, matching the single bit that
             // ReadValueDirection and WriteValueDirection move. Each call registers a new editor
             // and returns its own id, so AddGroupBalans208 and AddGroupСonnection each get a
             // separate one.
             Zaltetra.Config.ListEditor Direction = new ListEditor();
             Direction.AddItem(28001, 0);
             Direction.AddItem(28002, 1);
             return AddEditor(Direction);
         }

         /// <summary>
         /// Метод, устанавливающий редактор для выбора дня учета энергии.
         /// </summary>
         /// <returns>Возвращает код редактора.</returns>
         public int CreateBillingDayEditor()
         {
             // The first choice carries value 254, set apart from the day numbers that follow.
             Zaltetra.Config.ListEditor день = new ListEditor();           
             день.AddItem(2082, 254);             
             // Adds captions 40002 to 40028, each with value caption minus 40000. For i = 40002
             // the value is 2 and for the last i = 40028 it is 28, so the loop adds 27 entries;
             // 40029 ends it.
             for (uint i = 40002; i < 40029; i++)               
                 день.AddItem((int)i, (int)i - 40000);
             return AddEditor(день);
         }
         /// <summary>
         /// Метод, устанавливающий редактор для числа зон тарификатора в группе.
         /// </summary>
         /// <returns>Возвращает код редактора.</returns>
         public  int CreateFCEditor()
         {
             // Same range, 1 to 10000, as the editor the constructor builds inline for AddGroupFC.
             Zaltetra.Config.IntegerEditor gZone = new Zaltetra.Config.IntegerEditor(1, 10000);
             return AddEditor(gZone);
         }
         /// <summary>
         /// Метод, устанавливающий редактор для числового представления зон в тарификаторе.
         /// </summary>
         /// <returns>Возвращает код редактора.</returns>
         public int CreateZoneEditor()
         {
             // Value 1 is listed before value 0.
             Zaltetra.Config.ListEditor eZone=new ListEditor();
             eZone.AddItem(4398,1);
             eZone.AddItem(4399,0);
             return AddEditor(eZone);
         }
         /// <summary>
         /// Метод, устанавливающий редактор для линейного сопротивления в группе СПДС.
         /// </summary>
         /// <returns>Возвращает код редактора.</returns>
         public int CreateLineResEditor()
         {
             // Numbers from 0 to 10000, shown with three decimals ("F3").
             Zaltetra.Config.NumericEditor e_Res = new Zaltetra.Config.NumericEditor(0, 10000, "F3");             
             return AddEditor(e_Res);
         }
         /// <summary>
         /// Метод, добавляющий подгруппу для установки дня отчета.
         /// </summary>
         /// <param name="dayEditorr_ID">ID редактора.</param>
         public unsafe void AddGroupBilingDate(int dayEditorr_ID)
         {
             Zaltetra.Config.ConfigGroup group_Day = new ConfigGroup(10716);
             group_Day.AddValue(10717);
             // Reads and writes of this date parameter go to IC22DateParametr rather than to
             // handlers of this class; the caller supplies the editor id.
             Zaltetra.Config.ConfigParametr p_Day = new ConfigParametr(10694, ParameterAccessType.Write,-1, "0.0.15.0.0.255");             
             p_Day.OnRead += IC22DateParametr.ReadValue;
             p_Day.OnWrite += IC22DateParametr.WriteValue;
             p_Day.AddEditor(dayEditorr_ID);
             group_Day.AddParametr(p_Day);
             AddGroup(group_Day);
         }
         /// <summary>
         /// Метод, добавляющий подгруппу для установки множителя ТРАНСФОРМАТОРА ТОКА и ТРАНСФОРМАТОРА НАПРЯЖЕНИЯ.
         /// </summary>
         /// <param name="eTAVER_ID">ID редактора.</param>
         public unsafe void AddGroupTaver(int eTAVER_ID)
         {
             Zaltetra.Config.ConfigGroup groupTr = new ConfigGroup(4520);
             groupTr.AddValue(6002);
             AddGroup(groupTr);
             // ReadTaverValue and WriteTaverValue turn the seconds held in attribute 2 into
             // minutes and back, so the caller's editor should range in minutes, as
             // CreateTaverEditor does.
             Zaltetra.Config.ConfigParametr p_Tr = new ConfigParametr(4520, ParameterAccessType.Write, -1, "1.0.0.8.4.255");            
             p_Tr.OnRead += ReadTaverValue;
             p_Tr.OnWrite += WriteTaverValue;
             p_Tr.AddEditor(eTAVER_ID);
             groupTr.AddParametr(p_Tr);
         }
         /// <summary>
         /// Метод, добавляющий подгруппу для установки значений числителя и знаменателя отношения учета тарификатора.
         /// </summary>
         /// <param name="eFC_ID">ID редактора.</param>
         public unsafe void AddGroupFC(int eFC_ID)
         {
             Zaltetra.Config.ConfigGroup groupFC=new ConfigGroup(4504);
             groupFC.AddValue(6002);
             // Two passes build the numerator and denominator parameters, ids 9006 and 9007 (i +
             // 9006), each on its own OBIS code. IC1Unsigned16Parametr reads and writes both as
             // 16-bit unsigned values, and both share the caller's editor.
             for (int i = 0; i < 2; i++)
             {
                 string s;
                 
                 if (i == 0)                 
                     s = "1.0.0.4.2.255";                     
                 else                 
                     s = "1.0.0.4.3.255";                 
                 Zaltetra.Config.ConfigParametr p_FC = new ConfigParametr(i+9006, ParameterAccessType.Write, -1, s);
                 p_FC.OnRead += IC1Unsigned16Parametr.ReadValue;
                 p_FC.OnWrite += IC1Unsigned16Parametr.WriteValue;
                 p_FC.AddEditor(eFC_ID);
                 groupFC.AddParametr(p_FC);
             }
              // A 0/1 list for bit 1 of the connection word at 0.0.135.220.0.255, the same object
              // whose bit 0 the direction parameter uses; ReadValueTransf and WriteValueTransf
              // address only bit 1.
              Zaltetra.Config.ListEditor aa = new ListEditor();
             aa.AddItem(10615, 0);
             aa.AddItem(10616, 1);
             int zoneedit = this.AddEditor(aa);
             Zaltetra.Config.ConfigParametr Zone4366 = new ConfigParametr(22596, ParameterAccessType.Write, -1, "0.0.135.220.0.255");
             Zone4366.OnRead += ReadValueTransf;
             Zone4366.OnWrite += WriteValueTransf;
             Zone4366.AddEditor(zoneedit);
             groupFC.AddParametr(Zone4366);

             // The group is added only after both ratio parameters and the transformer bit are in
             // it.
             AddGroup(groupFC);
         }
         /// <summary>
         /// Метод, добавляющий подгруппу для установки числа зон максимума мощности.
         /// </summary>
         /// <param name="eZone_ID">ID первого редактора.</param>
         /// <param name="eTAVER_ID">ID второго редактора.</param>
         public unsafe void AddGroupMaxPower(int eZone_ID , int eTAVER_ID)
         {
             Zaltetra.Config.ConfigGroup group_Max = new ConfigGroup(4396);
             group_Max.AddValue(6002);
             AddGroup(group_Max);
             // Attribute 8 of the class 5 demand register holds seconds. ReadMidValue divides by
             // 60 and WriteMidValue multiplies by 60, so the editor's 1 to 60 minutes become 60 to
             // 3600 seconds.
             Zaltetra.Config.ConfigParametr p_Max = new ConfigParametr(10688, ParameterAccessType.Write, -1, "1.0.1.4.0.255");
             p_Max.OnRead += ReadMidValue;
             p_Max.OnWrite += WriteMidValue;
             p_Max.AddEditor(eTAVER_ID);
             group_Max.AddParametr(p_Max);
         }
         /// <summary>
         /// Метод, добавляющий группу для параметризации балансового учета (208 группа).
         /// </summary>
         public unsafe void AddGroupBalans208()
         {
             // The three list editors are created first, so their ids exist before the parameters
             // take them.
             int BalansCtrlId = this.CreateBalansCtrlEditor();
             int zonediretionId = this.CreateBalansDirectionEditor();
             int bсsett = this.CreateBalansSettEditor();
             Zaltetra.Config.ConfigGroup group = new ConfigGroup(5910);
             group.AddValue(6002);
             AddGroup(group);
             string descr;             
             descr = "0.0.164.180.2.255";             
             // Both balance parameters share one OBIS code. ReadBalansValue and WriteBalansValue
             // take the bit index from configRequest.ParameterID, so the bit each parameter
             // reaches depends on the id its request carries.
             Zaltetra.Config.ConfigParametr P4178 = new ConfigParametr(5913, ParameterAccessType.Write, 0, descr);
             P4178.OnRead += ReadBalansValue;
             P4178.OnWrite += WriteBalansValue;
             P4178.AddEditor(BalansCtrlId);
             group.AddParametr(P4178);
             
             Zaltetra.Config.ConfigParametr P3412 = new ConfigParametr(3409, ParameterAccessType.Write, 0, descr);
             P3412.OnRead += ReadBalansValue;
             P3412.OnWrite += WriteBalansValue;
             P3412.AddEditor(zonediretionId);
             group.AddParametr(P3412);

             // The same direction bit as in AddGroupСonnection, with its own newly registered 0/1
             // editor.
             Zaltetra.Config.ConfigParametr number_direct = new ConfigParametr(951, ParameterAccessType.Write, -1, "0.0.135.220.0.255");
             number_direct.OnRead += ReadValueDirection;
             number_direct.OnWrite += WriteValueDirection;
             number_direct.AddEditor(CreateDirectionEditor());
             group.AddParametr(number_direct);
         }
         /// <summary>
         /// Метод, добавляющий подгруппу для установки линейного сопротивления проводов ЛС.
         /// </summary>
         /// <param name="eLineRes_ID">ID редактора.</param>
         public unsafe void AddGroupLineRes(int eLineRes_ID)
         {
             Zaltetra.Config.ConfigGroup groupFC = new ConfigGroup(20413);
             groupFC.AddValue(6002);             
             // Line resistance is a class 3 register handled through IC3Parametr; an editor from
             // CreateLineResEditor (0 to 10000, three decimals) fits it.
             Zaltetra.Config.ConfigParametr p_FC = new ConfigParametr(20413, ParameterAccessType.Write, -1, "1.0.0.10.2.255");
             p_FC.OnRead += ReadLineResValue;
             p_FC.OnWrite += WriteLineResValue;
             p_FC.AddEditor(eLineRes_ID);
             groupFC.AddParametr(p_FC);
             AddGroup(groupFC);
         }
         /// <summary>
         /// Метод, добавляющий группу для установки настроек подключения.
         /// </summary>   
         public unsafe void AddGroupСonnection()
         {
             Zaltetra.Config.ConfigGroup група = new ConfigGroup(960);
             група.AddValue(6002);
             AddGroup(група);

             // The whole attribute 2 of this connection object is read and written as one number,
             // 0 or 1 from CreateСonnectionEditor, unlike the bit-wise parameter below.
             Zaltetra.Config.ConfigParametr p_25918 = new ConfigParametr(5918, ParameterAccessType.Write, -1, "0.0.164.180.3.255");
             p_25918.OnRead += ReadConnectionValue;
             p_25918.OnWrite += WriteConnectionValue;
             p_25918.AddEditor(CreateСonnectionEditor());
             
             група.AddParametr(p_25918);

             // Bit 0 of 0.0.135.220.0.255 holds the number of directions; AddGroupFC's transformer
             // parameter holds bit 1 of the same word.
             Zaltetra.Config.ConfigParametr number_direct = new ConfigParametr(951, ParameterAccessType.Write, -1, "0.0.135.220.0.255");
             number_direct.OnRead += ReadValueDirection;
             number_direct.OnWrite += WriteValueDirection;
             number_direct.AddEditor(CreateDirectionEditor());
             група.AddParametr(number_direct);
         }
         /// <summary>
         /// Метод, добавляющий подгруппу для установки контроля мощности.
         /// </summary>       
         public unsafe void AddGroupPowepCtrl() 
         {
             Zaltetra.Config.ConfigGroup groupFC = new ConfigGroup(22801);
             groupFC.AddValue(6002);
             AddGroup(groupFC);
             // One editor, 0 to 500 with three decimals, serves both parameters of this group.
             Zaltetra.Config.NumericEditor Res = new Zaltetra.Config.NumericEditor(0, 500, "F3");
             int idEdit =  AddEditor(Res);             
             // An empty ObisCode splits into a single part, so FictReadValue shows 0 and
             // FictWriteValue writes nothing.
             Zaltetra.Config.ConfigParametr p_FC_1 = new ConfigParametr(22802, ParameterAccessType.Write, -1, "");
             p_FC_1.OnRead += FictReadValue;
             p_FC_1.OnWrite += FictWriteValue;
             p_FC_1.AddEditor(idEdit);
             groupFC.AddParametr(p_FC_1);
             // The ObisCode "1" also splits into one part, so FictReadValue shows 0 for this
             // parameter too.
             Zaltetra.Config.ConfigParametr p_FC_2 = new ConfigParametr(22803, ParameterAccessType.Write, -1, "1");
             p_FC_2.OnRead += FictReadValue;
             p_FC_2.OnWrite += LimIMinWriteValue;
             p_FC_2.AddEditor(idEdit);
             groupFC.AddParametr(p_FC_2);
         }
         /// <summary>
         /// Метод, устанавливающий редактор для значений числового представления подключения групп.
         /// </summary>
         /// <returns>Возвращает код редактора.</returns>
         public int CreateСonnectionEditor()
         {
             Zaltetra.Config.ListEditor Connection = new ListEditor();
             Connection.AddItem(5919, 0);
             Connection.AddItem(5920, 1);
             return AddEditor(Connection);
         }
         /// <summary>
         /// Метод, устанавливающий редактор для значений числового представления вычисленного диф. контроль.
         /// </summary>
         /// <returns>Возвращает код редактора.</returns>
         public int CreateBalansCtrlEditor()
         {
             Zaltetra.Config.ListEditor BalansCtrl = new ListEditor();
             BalansCtrl.AddItem(5912, 0);
             // The values 0 and 1 match the single bit that WriteBalansValue stores.
             BalansCtrl.AddItem(5911, 1);
             return AddEditor(BalansCtrl);
         }
         /// <summary>
         /// Метод, устанавливающий редактор для значений числового представления Направление.
         /// </summary>
         /// <returns>Возвращает код редактора.</returns>
         public int CreateBalansDirectionEditor()
         {
             Zaltetra.Config.ListEditor BalansCtrl = new ListEditor();
             BalansCtrl.AddItem(3444, 0);
             BalansCtrl.AddItem(3445, 1);
             return AddEditor(BalansCtrl);
         }
         /// <summary>
         /// Метод, устанавливающий редактор для значений числового представления Параметризация «на подстанции».
         /// </summary>
         /// <returns>Возвращает код редактора.</returns>
         public int CreateBalansSettEditor()
         {
             Zaltetra.Config.ListEditor BalansCtrl = new ListEditor();
             BalansCtrl.AddItem(5915, 0);
             BalansCtrl.AddItem(5916, 1);
             return AddEditor(BalansCtrl);
         }

         /// <summary>
         /// The averaging time, in minutes (the meter holds seconds).
         /// </summary>
         public int CreateTaverEditor()
         {
             // Minutes from 1 to 60; the handlers store 60 times the value, from 60 to 3600
             // seconds.
             return AddEditor(new Zaltetra.Config.IntegerEditor(1, 60));
         }

         /// <summary>
         /// The load profile's recording period (a data object, seconds) in minutes.
         /// </summary>
         internal static unsafe void ReadTaverValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
         {
             // Integer division drops the remainder: 1799 seconds reads as 29 minutes and 1800 as
             // 30.
             CfgValue.SetLong(configRequest.GetValue(0), CfgValue.Read(Session, sender.ObisCode, 1, 2).IntValue / 60);
         }

         internal static unsafe void WriteTaverValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
         {
             // Writes minutes times 60 through WriteSameType; for example, 15 becomes 900 seconds.
             CfgValue.WriteSameType(Session, sender.ObisCode, 1, 2, CfgValue.GetLong(configRequest.GetValue(0)) * 60);
         }

         /// <summary>
         /// The demand register's period (class 5, attribute 8, seconds) in minutes.
         /// </summary>
         internal static unsafe void ReadMidValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
         {
             // Same conversion on class 5, attribute 8: 900 seconds shows as 15 minutes, and any
             // remainder under a minute is dropped.
             CfgValue.SetLong(configRequest.GetValue(0), CfgValue.Read(Session, sender.ObisCode, 5, 8).IntValue / 60);
         }

         internal static unsafe void WriteMidValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
         {
             // Writes the editor's minutes times 60 into attribute 8.
             CfgValue.WriteSameType(Session, sender.ObisCode, 5, 8, CfgValue.GetLong(configRequest.GetValue(0)) * 60);
         }

         /// <summary>
         /// The connection word: bit 0 the number of directions, bit 1 the transformer connection.
         /// </summary>
         internal static unsafe void ReadValueDirection(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
         {
             // Only bit 0 of attribute 2 of the class 1 object is read, as 0 or 1.
             CfgValue.SetLong(configRequest.GetValue(0), CfgValue.ReadBit(Session, sender.ObisCode, 1, 2, 0));
         }

         internal static unsafe void WriteValueDirection(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
         {
             // Bit index 0 keeps this parameter apart from the transformer parameter, which uses
             // index 1 of the same attribute.
             CfgValue.WriteBit(Session, sender.ObisCode, 1, 2, 0, CfgValue.GetLong(configRequest.GetValue(0)));
         }

         internal static unsafe void ReadValueTransf(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
         {
             // Bit 1 of the same attribute that ReadValueDirection reads at bit 0.
             CfgValue.SetLong(configRequest.GetValue(0), CfgValue.ReadBit(Session, sender.ObisCode, 1, 2, 1));
         }

         internal static unsafe void WriteValueTransf(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
         {
             // Writes only at bit index 1.
             CfgValue.WriteBit(Session, sender.ObisCode, 1, 2, 1, CfgValue.GetLong(configRequest.GetValue(0)));
         }

         /// <summary>
         /// The balance settings: the parameter's index is its bit.
         /// </summary>
         internal static unsafe void ReadBalansValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
         {
             // The bit index is the request's ParameterID; for example, ParameterID 1 reads bit 1.
             CfgValue.SetLong(configRequest.GetValue(0), CfgValue.ReadBit(Session, sender.ObisCode, 1, 2, configRequest.ParameterID));
         }

         internal static unsafe void WriteBalansValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
         {
             CfgValue.WriteBit(Session, sender.ObisCode, 1, 2, configRequest.ParameterID, CfgValue.GetLong(configRequest.GetValue(0)));
         }

         internal static unsafe void ReadConnectionValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
         {
             // The whole attribute 2 value as an integer, with no bit selection.
             CfgValue.SetLong(configRequest.GetValue(0), CfgValue.Read(Session, sender.ObisCode, 1, 2).IntValue);
         }

         internal static unsafe void WriteConnectionValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
         {
             // Writes the editor's value over the whole attribute 2.
             CfgValue.WriteSameType(Session, sender.ObisCode, 1, 2, CfgValue.GetLong(configRequest.GetValue(0)));
         }

         /// <summary>
         /// The line resistance and the least current: registers with their scaler.
         /// </summary>
         internal static unsafe void ReadLineResValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
         {
             // Delegates to IC3Parametr, which reads the class 3 register named by
             // sender.ObisCode.
             IC3Parametr.ReadValue(sender, Session, configRequest, pProcessCallBack);
         }

         internal static unsafe void WriteLineResValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
         {
             IC3Parametr.WriteValue(sender, Session, configRequest, pProcessCallBack);
         }

         /// <summary>
         /// Same delegation to IC3Parametr, used by the parameter of group 23118.
         /// </summary>
         internal static unsafe void LimIMinReadValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
         {
             IC3Parametr.ReadValue(sender, Session, configRequest, pProcessCallBack);
         }

         internal static unsafe void LimIMinWriteValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
         {
             IC3Parametr.WriteValue(sender, Session, configRequest, pProcessCallBack);
         }

         /// <summary>
         /// A parameter with no object in the meter (its ObisCode names none) shows 0 and writes
         /// nothing; one that names a register reads and writes it.
         /// </summary>
         internal static unsafe void FictReadValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
         {
             // A full OBIS code has six dot-separated parts: "1.0.0.10.2.255" splits into 6, while
             // "" or "1" splits into 1 and falls to the else branch, which shows 0.
             if (sender.ObisCode.Split('.').Length == 6)
                 IC3Parametr.ReadValue(sender, Session, configRequest, pProcessCallBack);
             else
                 CfgValue.SetLong(configRequest.GetValue(0), 0);
         }

         internal static unsafe void FictWriteValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
         {
             // Without six parts nothing is written and no error is raised.
             if (sender.ObisCode.Split('.').Length == 6)
                 IC3Parametr.WriteValue(sender, Session, configRequest, pProcessCallBack);
         }
    }
}//namespace
