/*
 * Builds a configuration item holding one group of event parameters. The constructor stores the
 * group selector, then calls Init and InitPred, and disposes the item if either of them throws.
 * InitPred first registers three editors on the item and keeps the indices that AddEditor returns.
 * It then creates 24 numbered parameters and one trailing reset parameter, each wired to the
 * EVMzz_Parametr read, write, get-to-read and set-read handlers and linked to all three editors.
 * The group value decides the access byte and ratio given to every numbered parameter.
 */
namespace v1
{
    using System;
    using Zaltetra.Config;

    internal unsafe class CEventItem : ConfigItem
    {
        /// <summary>
        /// Selector set by the constructor: zero gives access 2 and ratio -1 in InitPred, and any
        /// other value gives access 0 and ratio 1.
        /// </summary>
        int group;

        public CEventItem(int captionID, int ID, int group)
        {
            // The flag becomes true only after Init and InitPred both return, so an exception from
            // either leaves it false. The finally block then disposes the partly built item, and
            // the exception still propagates.
            bool needDispose = false;
            try
            {
                this.group = group;
                // Init runs before InitPred, which adds editors and a group to this item.
                Init(ID, captionID, true);
                InitPred();
                needDispose = true;
            }
            finally
            {
                if (!needDispose) Dispose(true);
            }
        }

        /// <summary>
        /// Builds a group with one caption value and three parameters, 2809, 2810 and 2811. Each is
        /// wired to the CEV_Pred handlers and linked to the single editor index passed in.
        /// </summary>
        private ConfigGroup CreateReactGroup(int CaptionID, int EditorTime)
        {
            ConfigGroup conf = new ConfigGroup(CaptionID);
            conf.AddValue((int)EnumCaptions.ONLY_FOR_PHASE2);

            ConfigParametr ras = new ConfigParametr(2809, 2, -1, "", 0);
            ras.OnRead += new ConfigParametr.ExecuteValueHandler(CEV_Pred.ReadValue);
            ras.OnWrite += new ConfigParametr.ExecuteValueHandler(CEV_Pred.WriteValue);
            ras.OnGetToRead += new ConfigParametr.GetToReadValueHandler(CEV_Pred.GetToReadParam);
            ras.OnSetReadData += new ConfigParametr.ExecuteValueHandler(CEV_Pred.SetReadValue);
            ras.AddEditor(EditorTime);
            conf.AddParametr(ras);


            ConfigParametr rrs = new ConfigParametr(2810, 2, -1, "", 0);
            rrs.OnRead += new ConfigParametr.ExecuteValueHandler(CEV_Pred.ReadValue);
            rrs.OnWrite += new ConfigParametr.ExecuteValueHandler(CEV_Pred.WriteValue);
            rrs.OnGetToRead += new ConfigParametr.GetToReadValueHandler(CEV_Pred.GetToReadParam);
            rrs.OnSetReadData += new ConfigParametr.ExecuteValueHandler(CEV_Pred.SetReadValue);
            rrs.AddEditor(EditorTime);
            conf.AddParametr(rrs);

            ConfigParametr rps = new ConfigParametr(2811, 2, -1, "", 0);
            rps.OnRead += new ConfigParametr.ExecuteValueHandler(CEV_Pred.ReadValue);
            rps.OnWrite += new ConfigParametr.ExecuteValueHandler(CEV_Pred.WriteValue);
            rps.OnGetToRead += new ConfigParametr.GetToReadValueHandler(CEV_Pred.GetToReadParam);
            rps.OnSetReadData += new ConfigParametr.ExecuteValueHandler(CEV_Pred.SetReadValue);
            rps.AddEditor(EditorTime);
            conf.AddParametr(rps);

            return conf;
        }

        private void InitPred()
        {
            CheckListEditor datesCommandMVALUE = new CheckListEditor();
            // Adds eight items: caption offsets 0 to 8 from EVENTS_NEXT_OLD with offset 4 skipped,
            // each with value 1.
            for (int i = 0; i < 9; i++)
            {
                if (i != 4)
                {
                    datesCommandMVALUE.AddItem((int)EnumDatesCommand.EVENTS_NEXT_OLD + i, 1);
                }
            }
            // AddEditor returns an index, and parameters refer to editors by that index rather
            // than by the object.
            int editorDates = AddEditor(datesCommandMVALUE);

            IntegerEditor eventParamMVALUE = new IntegerEditor();
            for (int i = 0; i < 9; i++)
            {
                // Nine choices, mapping caption EVM_ALL_MASK_0 + i to value i for i = 0 to 8.
                eventParamMVALUE.AddItem((int)EnumStringsCEC_EVM.EVM_ALL_MASK_0 + i, i);
            }
            int editorEventParam = AddEditor(eventParamMVALUE);

            IntegerEditor eventParamMVALUE1 = new IntegerEditor();
            for (int i = 0; i < 8; i++)
            {
                // Eight choices with values 0 to 7.
                eventParamMVALUE1.AddItem((int)EnumStringsCEC_EVM.EVM_CONTR_QUESTION_0 + i, i);
            }
            int editorEventParam1 = AddEditor(eventParamMVALUE1);

            ConfigGroup conf = new ConfigGroup((int)EnumCaptions.GROUP_INDICATED_CEC_D);
            AddGroup(conf);

            conf.AddValue((int)EnumCaptions.STRING_DATES_OF_COMMAND);
            conf.AddValue((int)EnumCaptions.STRING_EVENT_TIME);
            conf.AddValue((int)EnumCaptions.EVENT_PARAM);

            // Both values are computed once and shared by every parameter built in the loop.
            byte access= (byte)((group == 0) ? 2 : 0);
            int ratio = (group == 0) ? -1 : 1;

            // Skipping 24 to 27 here and 8 below leaves 24 parameters, for i = 0 to 7, 9 to 23 and
            // 28.
            for (int i = 0; i < 29; i++)
            {
                switch (i)
                {
                    case 24:
                    case 25:
                    case 26:
                    case 27:
                        continue;

                    default:
                        int param = i + 5601;
                        if (i == 8) continue;
                        // Ids 5607 to 5611 are shifted up by 26, and i = 8 has already been
                        // skipped. So i = 6, 7, 9 and 10 become 5633, 5634, 5636 and 5637, i = 5
                        // stays 5606, and i = 28 gives 5629.
                        if (param >= 5607 && param <= 5611) param = i + 5601 + 26;
                        // The one-based index names the parameter, from EVM01 to EVM29 with EVM09
                        // and EVM25 to EVM28 absent, and is also stored in paramIndex3.
                        int paramV = i + 1;

                        ConfigParametr parametr = new ConfigParametr(param,
                            access, -1, String.Format("EVM{0:D2}", paramV), ratio);
                        parametr.OnRead += new ConfigParametr.ExecuteValueHandler(EVMzz_Parametr.ReadValue);
                        parametr.OnWrite += new ConfigParametr.ExecuteValueHandler(EVMzz_Parametr.WriteValue);
                        parametr.OnGetToRead += new ConfigParametr.GetToReadValueHandler(EVMzz_Parametr.GetToReadParam);
                        parametr.OnSetReadData += new ConfigParametr.ExecuteValueHandler(EVMzz_Parametr.SetReadValue);
                        parametr.paramIndex3 = paramV;

                        parametr.AddEditor(editorDates);
                        parametr.AddEditor(editorEventParam);
                        parametr.AddEditor(editorEventParam1);

                        conf.AddParametr(parametr);

                        break;
                }
            }

            // Appended after the loop with index and name 32 (EVM32). It takes access 0 whatever
            // the group is, but uses the same ratio as the loop.
            ConfigParametr reseteParametr = new ConfigParametr((int)EnumParam.RESETE_MINUTES, 0, -1, String.Format("EVM{0:D2}", 32), ratio);
            reseteParametr.OnRead += new ConfigParametr.ExecuteValueHandler(EVMzz_Parametr.ReadValue);
            reseteParametr.OnWrite += new ConfigParametr.ExecuteValueHandler(EVMzz_Parametr.WriteValue);
            reseteParametr.OnGetToRead += new ConfigParametr.GetToReadValueHandler(EVMzz_Parametr.GetToReadParam);
            reseteParametr.OnSetReadData += new ConfigParametr.ExecuteValueHandler(EVMzz_Parametr.SetReadValue);
            reseteParametr.paramIndex3 = 32;

            // Linked to the same three editor indices as the numbered parameters.
            reseteParametr.AddEditor(editorDates);
            reseteParametr.AddEditor(editorEventParam);
            reseteParametr.AddEditor(editorEventParam1);

            conf.AddParametr(reseteParametr);
        }
    }

}
