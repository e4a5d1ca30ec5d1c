/*
 * Builds a configuration item holding one group of event parameters, using the same ids, names and
 * skipped indices as CEventItem but wired to the EVMzz_Parametr_Cuba handlers. The constructor
 * stores the group selector, runs Init and then InitPred, and disposes the item if either throws.
 * InitPred registers a single check-list editor and adds one group with one caption value. It
 * fills that group with 24 numbered parameters and a trailing reset parameter, each linked only to
 * that editor.
 */
namespace v1
{
    using System;
    using Zaltetra.Config;

    internal unsafe class CEventItemCuba : ConfigItem
    {
        /// <summary>
        /// Selector set by the constructor: zero gives access 2 and ratio -1, and any other value
        /// gives access 0 and ratio 1.
        /// </summary>
        int group;

        public CEventItemCuba(int captionID, int ID, int group)
        {
            // Set to true only once Init and InitPred have both returned. Otherwise the finally
            // block disposes the item and the exception continues to the caller.
            bool needDispose = false;
            try
            {
                this.group = group;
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
        /// Returns a group of parameters 2809, 2810 and 2811, each using the CEV_Pred handlers and
        /// the editor index given as EditorTime.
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
            // Eight items, caption offsets 0 to 8 from EVENTS_NEXT_OLD except 4, each with value
            // 1.
            for (int i = 0; i < 9; i++)
            {
                if (i != 4)
                {
                    datesCommandMVALUE.AddItem((int)EnumDatesCommand.EVENTS_NEXT_OLD + i, 1);
                }
            }
            // Its index is the only editor any parameter in this item is linked to.
            int editorDates = AddEditor(datesCommandMVALUE);

            ConfigGroup conf = new ConfigGroup((int)EnumCaptions.GROUP_INDICATED_CEC_D);
            AddGroup(conf);


            // Only one caption value is added here, where CEventItem adds three.
            conf.AddValue((int)EnumCaptions.STRING_DATES_OF_COMMAND);

            byte access = (byte)((group == 0) ? 2 : 0);
            int ratio = (group == 0) ? -1 : 1;
            
            // The loop skips 24 to 27 and, below, 8, so 24 parameters are built for i = 0 to 7, 9
            // to 23 and 28.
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
                        // For example, i = 6 gives 5607, which is moved to 5633; i = 10 gives
                        // 5611, which becomes 5637; and i = 12 stays 5613.
                        if (param >= 5607 && param <= 5611) param = i + 5601 + 26;
                        // The one-based index names the parameter EVM01 to EVM29 and is copied
                        // into paramIndex3.
                        int paramV = i + 1;

                        ConfigParametr parametr = new ConfigParametr(param, 
                            access, -1, String.Format("EVM{0:D2}", paramV), ratio);

                        parametr.OnRead += new ConfigParametr.ExecuteValueHandler(EVMzz_Parametr_Cuba.ReadValue);
                        parametr.OnWrite += new ConfigParametr.ExecuteValueHandler(EVMzz_Parametr_Cuba.WriteValue);
                        parametr.OnGetToRead += new ConfigParametr.GetToReadValueHandler(EVMzz_Parametr_Cuba.GetToReadParam);
                        parametr.OnSetReadData += new ConfigParametr.ExecuteValueHandler(EVMzz_Parametr_Cuba.SetReadValue);
                        parametr.paramIndex3 = paramV;

                        parametr.AddEditor(editorDates);

                        conf.AddParametr(parametr);

                        break;
                }
            }

            // Added last with index and name 32. It uses access 0 for every group, while its ratio
            // still follows the group.
            ConfigParametr reseteParametr = new ConfigParametr((int)EnumParam.RESETE_MINUTES, 0, -1, String.Format("EVM{0:D2}", 32), ratio);
            reseteParametr.OnRead += new ConfigParametr.ExecuteValueHandler(EVMzz_Parametr_Cuba.ReadValue);
            reseteParametr.OnWrite += new ConfigParametr.ExecuteValueHandler(EVMzz_Parametr_Cuba.WriteValue);
            reseteParametr.OnGetToRead += new ConfigParametr.GetToReadValueHandler(EVMzz_Parametr_Cuba.GetToReadParam);
            reseteParametr.OnSetReadData += new ConfigParametr.ExecuteValueHandler(EVMzz_Parametr_Cuba.SetReadValue);
            reseteParametr.paramIndex3 = 32;

            
            reseteParametr.AddEditor(editorDates);
            conf.AddParametr(reseteParametr);
        }
    }

}
