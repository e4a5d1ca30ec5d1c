/*
 * Builds the configuration item for one load relay out of four groups: work algorithm, relay mode,
 * other settings and the event matrix. Each group creator first registers its editors on the item
 * with AddEditor. It then builds parameters that refer to those editors by the returned index, and
 * wires each parameter's read, write, read-list and set-read handlers to static handler classes.
 * All four groups hook the same CRCO4SpodesParametr.CheckReleLoadАvailability handler on
 * OnBeforeExecuteGroup. The relay number reaches every parameter, either as the last constructor
 * argument (plus one for RTC and RTD) or through paramIndex3 in the event matrix.
 */
using Zaltetra.Config;
namespace v1
{
    class CReleLoadSpodesItem : ConfigItem
    {
        /// <summary>
        /// Relay number from the constructor. Every group creator reads it while building its
        /// parameters, so it has to hold the right value before any of them runs.
        /// </summary>
        int relNumb;
        public CReleLoadSpodesItem(int ID, int relNumber, int captionID)
        {
            // success becomes true only after Init and all four AddGroup calls finish. If any of
            // them throws, the finally block calls Dispose(true) on the partly built item, and the
            // exception then leaves the constructor.
            bool success = false;
            try
            {
                // Assigned before the creators below because each of them copies relNumb into its
                // parameters. Moving this line after them would leave every parameter with the
                // field's default of 0.
                relNumb = relNumber;
                Init(ID, captionID, true);
                // The groups are added in this order: algorithm, mode, other settings, event
                // matrix.
                AddGroup(CreateAlghoritmGroup());
                AddGroup(CreateReleModeGroup());
                AddGroup(CreateReleOtherSettings());
                AddGroup(CreateReleEventMatrixGroup());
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
        /// Группа - Режим реле - 3109
        /// </summary>
        /// <returns></returns>
        unsafe private ConfigGroup CreateReleModeGroup()
        {
            /// Cоставная группа - Режим реле - 3109
            ConfigGroup relModeGroup = new ConfigGroup(3109);
            relModeGroup.AddValue(6002);

            // This is the same pre-execution check that the algorithm, other-settings and
            // event-matrix groups attach.
            relModeGroup.OnBeforeExecuteGroup += new ConfigGroup.ExecuteGroupHandler(CRCO4SpodesParametr.CheckReleLoadАvailability);

            #region Параметры

            /// Редактор -  ЕССОТ 3160, 3152-3153 Режим реле
            ComboBoxEditor modeEditor = new ComboBoxEditor();
            // Item values are not consecutive: caption 3160 stores 0, 3152 stores 2 and 3153
            // stores 3. No entry carries the value 1.
            modeEditor.AddItem(3160, 0);
            modeEditor.AddItem(3152, 2);
            modeEditor.AddItem(3153, 3);
            // AddEditor registers the editor on the item and returns its index. The RSTATE
            // parameter below reaches the editor only through this number.
            int mode = AddEditor(modeEditor);

            /// Редактор -  ЕССОТ 3141-3142  Режимы реле отдельной нагрузки
            CheckListEditor onOf1Editor = new CheckListEditor();
            onOf1Editor.AddItem(3141, 1);
            onOf1Editor.AddItem(3142, 1);
            // This check-list editor gets its own index, which is attached to ONOF1 only.
            int onOf1 = AddEditor(onOf1Editor);

            /// Режим реле - ПП RSTATE
            ConfigParametr rstate = new ConfigParametr(3120, (byte)2, 1, "", relNumb);
            // RSTATE and ONOF1 use the same four CRCO4SpodesParametr handlers. Both pass 1 as the
            // third constructor argument and the relay number as the last.
            rstate.OnRead += new ConfigParametr.ExecuteValueHandler(CRCO4SpodesParametr.ReadValue);
            rstate.OnWrite += new ConfigParametr.ExecuteValueHandler(CRCO4SpodesParametr.WriteValue);
            rstate.OnGetToRead += new ConfigParametr.GetToReadValueHandler(CRCO4SpodesParametr.GetToReadParam);
            rstate.OnSetReadData += new ConfigParametr.ExecuteValueHandler(CRCO4SpodesParametr.SetReadValue);
            rstate.AddEditor(mode);

            /// Режимы реле отдельной нагрузки ПП:  ONOF1
            ConfigParametr onOf1Parametr = new ConfigParametr(3122, (byte)2, 1, "", relNumb);
            onOf1Parametr.OnRead += new ConfigParametr.ExecuteValueHandler(CRCO4SpodesParametr.ReadValue);
            onOf1Parametr.OnWrite += new ConfigParametr.ExecuteValueHandler(CRCO4SpodesParametr.WriteValue);
            onOf1Parametr.OnGetToRead += new ConfigParametr.GetToReadValueHandler(CRCO4SpodesParametr.GetToReadParam);
            onOf1Parametr.OnSetReadData += new ConfigParametr.ExecuteValueHandler(CRCO4SpodesParametr.SetReadValue);
            onOf1Parametr.AddEditor(onOf1);
            #endregion

            // RSTATE is added before ONOF1, so the group holds them in that order.
            relModeGroup.AddParametr(rstate);
            relModeGroup.AddParametr(onOf1Parametr);
            return relModeGroup;
        }

        /// <summary>
        /// Группа - Алгоритм работы реле - 10635
        /// </summary>
        /// <returns></returns>
        unsafe private ConfigGroup CreateAlghoritmGroup()
        {
            /// Cоставная группа - Алгоритм работы реле - 10635
            ConfigGroup relAlgorithmGroup = new ConfigGroup(10635);
            // Here the check is attached before AddValue, while the other groups call AddValue
            // first.
            relAlgorithmGroup.OnBeforeExecuteGroup += new ConfigGroup.ExecuteGroupHandler(CRCO4SpodesParametr.CheckReleLoadАvailability);
            relAlgorithmGroup.AddValue(6002);

            #region Параметры
            /// Редактор -  ЕССОТ 10636-10637 Алгоритм работы реле
            ComboBoxEditor algorithmEditor = new ComboBoxEditor();
            // Caption 10636 stores 0 and caption 10637 stores 1.
            algorithmEditor.AddItem(10636, 0);
            algorithmEditor.AddItem(10637, 1);
            int algorithm = AddEditor(algorithmEditor);

            /// Алгоритм работы реле ПП:  LVAR
            ConfigParametr lvar = new ConfigParametr(10635, (byte)2, -1, "", relNumb);
            // LVAR passes -1 as its third constructor argument, where RSTATE and ONOF1 pass 1. It
            // uses the same CRCO4SpodesParametr handlers.
            lvar.OnRead += new ConfigParametr.ExecuteValueHandler(CRCO4SpodesParametr.ReadValue);
            lvar.OnWrite += new ConfigParametr.ExecuteValueHandler(CRCO4SpodesParametr.WriteValue);
            lvar.OnGetToRead += new ConfigParametr.GetToReadValueHandler(CRCO4SpodesParametr.GetToReadParam);
            lvar.OnSetReadData += new ConfigParametr.ExecuteValueHandler(CRCO4SpodesParametr.SetReadValue);
            lvar.AddEditor(algorithm);
            #endregion

            // LVAR is the only parameter of this group.
            relAlgorithmGroup.AddParametr(lvar);
            return relAlgorithmGroup;
        }

        /// <summary>
        /// Группа - Матрица событий - 5519
        /// </summary>
        /// <returns></returns>
        unsafe private ConfigGroup CreateReleEventMatrixGroup()
        {
            // The variable is reused, but each pass of the loop assigns it a new ConfigParametr,
            // so each entry added to the group is a separate parameter.
            ConfigParametr paramEVM;
            /// Cоставная группа - Матрица событий - 5519
            ConfigGroup EventMatrixGroup = new ConfigGroup(5519);
            // This group calls AddValue with 5520, while the other three groups of this item use
            // 6002.
            EventMatrixGroup.AddValue(5520);

            EventMatrixGroup.OnBeforeExecuteGroup += new ConfigGroup.ExecuteGroupHandler(CRCO4SpodesParametr.CheckReleLoadАvailability);

            /// Редактор -  ЕССОТ 5507-5508 матрица событий
            ComboBoxEditor eventEditor = new ComboBoxEditor();
            eventEditor.AddItem(5508, 0);
            eventEditor.AddItem(5507, 1);
            // A single editor index is shared by all 24 event-matrix parameters.
            int eventParamEditor = AddEditor(eventEditor);

           // z runs from 0 to 28, but cases 24 to 28 skip the body with continue. Only z = 0 to 23
           // create parameters, 24 in all.
           for (int z = 0 ; z< 29; z++)
            {
                switch (z)
                {
                    case 24:
                        continue;
                    case 25:
                        continue;
                    case 26:
                        continue;
                    case 27:
                        continue;
                    case 28:
                        continue;
                    // The ID is z + 5601, and the name is "EVM" followed by (z + 1) padded to two
                    // digits. For example, z = 0 gives ID 5601 and "EVM01", and z = 23 gives ID
                    // 5624 and "EVM24".
                    default:
                        /// Матрица событий - ПП EVM01- EVM24
                        paramEVM = new ConfigParametr(z + 5601, (byte)2, -1, string.Format("EVM{0:D2}", (z + 5601) - 5600), -1);
                        // These parameters use EVMzz_RELE_ParametrSPODES handlers rather than
                        // CRCO4SpodesParametr.
                        paramEVM.OnRead += new ConfigParametr.ExecuteValueHandler(EVMzz_RELE_ParametrSPODES.ReadValue);
                        paramEVM.OnWrite += new ConfigParametr.ExecuteValueHandler(EVMzz_RELE_ParametrSPODES.WriteValue);
                        paramEVM.OnGetToRead += new ConfigParametr.GetToReadValueHandler(EVMzz_RELE_ParametrSPODES.GetToReadParam);
                        paramEVM.OnSetReadData += new ConfigParametr.ExecuteValueHandler(EVMzz_RELE_ParametrSPODES.SetReadValue);
                        // Unlike the other groups, the last constructor argument here is -1.
                        // Instead, the loop index goes to paramIndex2 and the relay number to
                        // paramIndex3.
                        paramEVM.paramIndex2 = z;
                        paramEVM.paramIndex3 = relNumb;
                        paramEVM.AddEditor(eventParamEditor);
                        EventMatrixGroup.AddParametr(paramEVM);
                        break;
                }
            }
            return EventMatrixGroup;
        }

        /// <summary>
        /// Создание группы Другие параметры - 3106
        /// Группа - Время задержки включения TON - 3202 Тип задержки - 3206 ЕССОТ  RPROT - 3221 RTC - 3222 RTD - 3223
        /// </summary>
        unsafe private ConfigGroup CreateReleOtherSettings()
        {
            /// Cоставная группа - Другие параметры - 3106
            ConfigGroup userParametrs = new ConfigGroup(3106);
            userParametrs.AddValue(6002);
            userParametrs.OnBeforeExecuteGroup += new ConfigGroup.ExecuteGroupHandler(CRCO4SpodesParametr.CheckReleLoadАvailability);

            ConfigParametr ton, rtd, rtc, rprot;
            /// Параметры группы
            ComboBoxEditor TonIitemValueEditor = new ComboBoxEditor();
            // For relay 3 the entry with value 0 (caption 3206) is left out, so the editor offers
            // only caption 3207 with value 1. Every other relay gets both entries.
            if (relNumb != 3)
                TonIitemValueEditor.AddItem(3206, 0);

            TonIitemValueEditor.AddItem(3207, 1);
            int TonItem = AddEditor(TonIitemValueEditor);
          
            /// Время задержки включения реле 
            ConfigParametr timeTON = new ConfigParametr(3202, (byte)2, 1, "", relNumb);
            // TON is read and written through CRCT_1Parametr handlers.
            timeTON.OnRead += new ConfigParametr.ExecuteValueHandler(CRCT_1Parametr.ReadValue);
            timeTON.OnWrite += new ConfigParametr.ExecuteValueHandler(CRCT_1Parametr.WriteValue);
            timeTON.OnGetToRead += new ConfigParametr.GetToReadValueHandler(CRCT_1Parametr.GetToReadParam);
            timeTON.OnSetReadData += new ConfigParametr.ExecuteValueHandler(CRCT_1Parametr.SetReadValue);
            timeTON.AddEditor(TonItem);
            // Each parameter in this group is added right after it is built, so the order is TON,
            // RPROT, RTC, RTD.
            userParametrs.AddParametr(timeTON);

          
            /// Редактор -  RPROT Вид защиты реле
            IntegerEditor protRTPEditor = new IntegerEditor(0, 15);
            // RPROT takes whole numbers from 0 to 15.
            int protRTP = AddEditor(protRTPEditor);

            /// Вид защиты реле  ПП: RPROT
            rprot = new ConfigParametr(3221, (byte)2, -1, "", relNumb);
            // RPROT uses CRTPParametrForLoadReley handlers.
            rprot.OnRead += new ConfigParametr.ExecuteValueHandler(CRTPParametrForLoadReley.ReadValue);
            rprot.OnWrite += new ConfigParametr.ExecuteValueHandler(CRTPParametrForLoadReley.WriteValue);
            rprot.OnGetToRead += new ConfigParametr.GetToReadValueHandler(CRTPParametrForLoadReley.GetToReadParam);
            rprot.OnSetReadData += new ConfigParametr.ExecuteValueHandler(CRTPParametrForLoadReley.SetReadValue);
            rprot.AddEditor(protRTP);
            userParametrs.AddParametr(rprot);

            /// Редактор - RTC Коэффициетны трансформации A-T
            IntegerEditor rtcEditor = new IntegerEditor(0, 255);
            // RTC takes whole numbers from 0 to 255. RTD registers its own editor with the same
            // range instead of sharing this index.
            int rtcIndex =AddEditor(rtcEditor);

            /// Коэффициетны трансформации A-T ПП: RTC
            rtc = new ConfigParametr(3222, (byte)2, -1, "RTC", relNumb + 1);
            // RTC and RTD pass relNumb + 1 as the last constructor argument, where every other
            // parameter passes relNumb, so relay 0 gives 1. They also carry the names "RTC" and
            // "RTD" and use CHexParametrWithIndex handlers.
            rtc.OnRead += new ConfigParametr.ExecuteValueHandler(CHexParametrWithIndex.ReadValue);
            rtc.OnWrite += new ConfigParametr.ExecuteValueHandler(CHexParametrWithIndex.WriteValue);
            rtc.OnGetToRead += new ConfigParametr.GetToReadValueHandler(CHexParametrWithIndex.GetToReadParam);
            rtc.OnSetReadData += new ConfigParametr.ExecuteValueHandler(CHexParametrWithIndex.SetReadValue);
            rtc.AddEditor(rtcIndex);
            userParametrs.AddParametr(rtc);

            /// Редактор - RTD Коэффициетны трансформации D-E
            IntegerEditor rtdEditor = new IntegerEditor(0, 255);
            int rtdIndex = AddEditor(rtdEditor);

            /// Коэффициетны трансформации D-E ПП: RTD
            rtd = new ConfigParametr(3223, (byte)2, -1, "RTD", relNumb + 1);
            rtd.OnRead += new ConfigParametr.ExecuteValueHandler(CHexParametrWithIndex.ReadValue);
            rtd.OnWrite += new ConfigParametr.ExecuteValueHandler(CHexParametrWithIndex.WriteValue);
            rtd.OnGetToRead += new ConfigParametr.GetToReadValueHandler(CHexParametrWithIndex.GetToReadParam);
            rtd.OnSetReadData += new ConfigParametr.ExecuteValueHandler(CHexParametrWithIndex.SetReadValue);
            rtd.AddEditor(rtdIndex);
            userParametrs.AddParametr(rtd);

            return userParametrs;
        }
    }
}
