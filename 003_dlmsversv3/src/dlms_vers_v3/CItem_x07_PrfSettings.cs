/*
 * Builds a configuration page for a load profile with two groups: the profile's averaging interval
 * and six profile channels, where each channel is one capture object of the profile named by
 * PrfObis. The constructor registers editors, then groups and parameters, through the ConfigItem
 * base. Each parameter's OnRead, OnWrite and OnBeforeExecute handlers talk to the meter through
 * CfgValue over the SESSION they receive. A channel is shown as an index into GetObisSimpleFor308,
 * or -1 for none, and writing one rewrites the whole capture-object array. Channel and
 * WriteChannel read attribute 3 again on every call, so no channel state is kept between requests.
 */
using Zaltetra;
using Zaltetra.Config;
using CosemConst;

namespace dlms_vers_v3
{
    partial class CItem_x07_PrfSettings : ConfigItem
    {
        /// <summary>
        /// Builds the interval group first and the simple channel group second, so the page's
        /// groups appear in that order.
        /// </summary>
        public CItem_x07_PrfSettings(int idItem, int captionID, bool visible = true)
        {
            bool flag = false;
            // flag turns true only after Init and both group builders return; if any of them
            // throws, the finally block disposes the half-built item and the exception still
            // reaches the caller.
            try
            {
                base.Init(idItem, captionID, visible);
                CreateGroupTAVER();
                CreateGroupPrfSettSimple();
                flag = true;
            }
            finally
            {
                if (!flag)
                {
                    base.Dispose(true);
                }
            }
        }

        /// <summary>
        /// Returns a new page typed as its base ConfigItem; a constructor failure reaches the
        /// caller as an exception after the item has already been disposed.
        /// </summary>
        public static ConfigItem CreateItem(int idItem, int captionID, bool visible)
        {
            CItem_x07_PrfSettings settings = new CItem_x07_PrfSettings(idItem, captionID, visible);
            return ((ConfigItem) settings);
        }

        /// <summary>
        /// Registers a list of six choices, each a caption id paired with the number stored for it.
        /// FindInArray compares these numbers with (int)PrfObject.Phase, so they must stay equal to
        /// those values; the list has no entry for 4.
        /// </summary>
        private int AddEditorPhase()
        {
            ListEditor item = new ListEditor();
            item.AddItem(0x5a32, 0L);
            item.AddItem(0x5a33, 1L);
            item.AddItem(0x5a34, 2L);
            item.AddItem(0x5a35, 3L);
            item.AddItem(0x5a36, 5L);
            item.AddItem(0x5a39, 6L);
            // The returned editor id is what a parameter passes to its own AddEditor.
            return base.AddEditor(item);
        }

        /// <summary>
        /// Seven choices numbered 0 to 6, added in a different order from their numbers;
        /// FindInArray compares the stored number with (int)PrfObject.Condition.
        /// </summary>
        private int AddEditorCond()
        {
            ListEditor item = new ListEditor();
            item.AddItem(0x5a2d, 5L);
            item.AddItem(0x5a2e, 6L);
            item.AddItem(0x5a29, 1L);
            item.AddItem(0x5a2a, 2L);
            item.AddItem(0x5a2b, 3L);
            item.AddItem(0x5a2c, 4L);
            item.AddItem(0x5a28, 0L);
            return base.AddEditor(item);
        }

        /// <summary>
        /// Fourteen choices numbered 0 to 13, compared with (int)PrfObject.Name. Caption 0x5a19
        /// appears here with number 13 and again in AddEditorPrf with -1.
        /// </summary>
        private int AddEditorPrfName()
        {
            ListEditor item = new ListEditor();
            item.AddItem(0x5a0a, 0L);
            item.AddItem(0x5a0b, 1L);
            item.AddItem(0x5a0c, 2L);
            item.AddItem(0x5a0d, 3L);
            item.AddItem(0x5a0e, 4L);
            item.AddItem(0x5a0f, 5L);
            item.AddItem(0x5a17, 11L);
            item.AddItem(0x5a18, 12L);
            item.AddItem(0x5a14, 8L);
            item.AddItem(0x5a12, 6L);
            item.AddItem(0x5a13, 7L);
            item.AddItem(0x5a16, 10L);
            item.AddItem(0x5a15, 9L);
            item.AddItem(0x5a19, 13L);
            return base.AddEditor(item);
        }

        /// <summary>
        /// Builds the choice list for a simple channel: the stored number is a position in
        /// GetObisSimpleFor308, or -1 for no object.
        /// </summary>
        private int AddEditorPrf()
        {
            ListEditor item = new ListEditor();
            // -1 is the "no object" choice. WritePrfValueSimple turns any negative number into a
            // removal of the channel, and BeforeWriteSmplPrfValue skips its duplicate check for
            // it.
            item.AddItem(0x5a19, -1L);
            PrfObjectSimple[] arrPrfSimple = GetObisSimpleFor308();
            for (int i = 0; i < arrPrfSimple.Length; i++)
            {
                // Caption ids run in step with positions. For example, position 3 gets caption
                // 0x5c97 and stored value 3, so captions and list order must change together.
                item.AddItem(i + 0x5c94, (long) i);
            }
            return base.AddEditor(item);
        }

        /// <summary>
        /// Builds one read-write parameter for the averaging interval, with values limited by the
        /// integer editor.
        /// </summary>
        private unsafe void CreateGroupTAVER()
        {
            // The editor is registered before the parameter so that its id exists when AddEditor
            // refers to it.
            int num = this.CreateTaverEditor();
            ConfigGroup group = new ConfigGroup(0x11a8);
            group.AddValue(0x1772);
            base.AddGroup(group);
            // The parameter uses the same id as its group, 0x11a8. Reads and writes go straight to
            // the meter through the two handlers.
            ConfigParametr parametr = new ConfigParametr(0x11a8, ParameterAccessType.ReadWrite, -1);
            parametr.OnRead += new ConfigParametr.ExecuteValueHandler(this.ReadTaverValue);
            parametr.OnWrite += new ConfigParametr.ExecuteValueHandler(this.WriteTaverValue);
            parametr.AddEditor(num);
            group.AddParametr(parametr);
        }

        /// <summary>
        /// Alternative channel layout in which each channel is chosen by name, phase and condition
        /// in three columns instead of by one list position.
        /// </summary>
        private unsafe void CreateGroupPrfSett()
        {
            int num2;
            int num3;
            int num = this.AddEditorPrfName();
            num2 = this.AddEditorPhase();
            num3 = this.AddEditorCond();
            ConfigGroup group = new ConfigGroup(0x110c);
            base.AddGroup(group);
            group.AddValue(0x1109);
            group.AddValue(0x110a);
            group.AddValue(0x110b);
            // Six channels, with parameter ids 0x119e to 0x11a3, the same ids and group id the
            // simple layout uses.
            for (int i = 0; i < 6; i++)
            {
                ConfigParametr parametr = new ConfigParametr(i + 0x119e, ParameterAccessType.ReadWrite, 0);
                parametr.OnWrite += new ConfigParametr.ExecuteValueHandler(this.WritePrfValue);
                parametr.OnRead += new ConfigParametr.ExecuteValueHandler(this.ReadPrfValue);
                parametr.OnBeforeExecute += new ConfigParametr.ExecuteValueHandler(this.BeforeWritePrfValue);
                // The editor order (name, phase, condition) must match GetValue(0), GetValue(1)
                // and GetValue(2) in ReadPrfValue, WritePrfValue and BeforeWritePrfValue.
                parametr.AddEditor(num);
                parametr.AddEditor(num2);
                parametr.AddEditor(num3);
                group.AddParametr(parametr);
            }
        }

        /// <summary>
        /// Builds the six channel parameters actually used by the constructor: one column, one
        /// shared list editor, and handlers that map list positions to capture objects.
        /// </summary>
        private unsafe void CreateGroupPrfSettSimple()
        {
            int num = this.AddEditorPrf();
            ConfigGroup group = new ConfigGroup(0x110c);
            base.AddGroup(group);
            group.AddValue(0x1109);
            // Six parameters, ids 0x119e to 0x11a3. The handlers use configRequest.ParameterID as
            // the channel number p, and BeforeWriteSmplPrfValue compares it with 0 to 5.
            for (int i = 0; i < 6; i++)
            {
                ConfigParametr parametr = new ConfigParametr(i + 0x119e, ParameterAccessType.ReadWrite, 0);
                parametr.OnWrite += new ConfigParametr.ExecuteValueHandler(this.WritePrfValueSimple);
                parametr.OnRead += new ConfigParametr.ExecuteValueHandler(this.ReadPrfValueSimple);
                parametr.OnBeforeExecute += new ConfigParametr.ExecuteValueHandler(this.BeforeWriteSmplPrfValue);
                parametr.AddEditor(num);
                group.AddParametr(parametr);
            }
        }

        /// <summary>
        /// Returns the position of the first entry whose OBIS code equals ob, or -1.
        /// ReadPrfValueSimple shows that position directly as the channel's list value.
        /// </summary>
        private static int FindInArray(ObisCodeM ob, int classId, PrfObjectSimple[] arr)
        {
            CosemObjectM otherTwiceDataHash = new CosemObjectM(ob, classId);
            for (int i = 0; i < arr.Length; i++)
            {
                PrfObjectSimple simpleData = arr[i];
                // A null entry, a null CosemObj or a null Obis ends the search with -1 instead of
                // being skipped, so no entry after such a gap can ever be found.
                if (simpleData == null)
                {
                    return -1;
                }
                CosemObjectM cosemObj = simpleData.CosemObj;
                if (cosemObj == null)
                {
                    return -1;
                }
                if (cosemObj.Obis == null)
                {
                    return -1;
                }
                // Only the OBIS codes are compared; classId goes into the built CosemObjectM but
                // takes no part in the match.
                if (arr[i].CosemObj.Obis.IsEqual(otherTwiceDataHash.Obis))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Linear search for the first object whose name, phase and condition all equal the given
        /// numbers; returns null when none does.
        /// </summary>
        private static PrfObject FindInArray(long caption, long phase, long cond, PrfObject[] arr)
        {
            int index = 0;
            int length = arr.Length;
            while (index < length)
            {
                PrfObject item = arr[index];
                // Each field is cast to int before it is compared with the long argument. For
                // example, caption 2, phase 1 and condition 5 match only an entry with Name 2,
                // Phase 1 and Condition 5.
                if (((((int) item.Condition) == cond) && (((int) item.Phase) == phase)) && (((int) item.Name) == caption))
                {
                    return arr[index];
                }
                index++;
            }
            return null;
        }

        /// <summary>
        /// Returns the first non-null entry whose OBIS code equals ob, or null. Null entries are
        /// skipped here, unlike in the PrfObjectSimple overload, and classId again plays no part in
        /// the comparison.
        /// </summary>
        private static PrfObject FindInArray(ObisCodeM ob, int classId, PrfObject[] arr)
        {
            CosemObjectM otherTwiceDataHash = new CosemObjectM(ob, classId);
            for (int i = 0; i < arr.Length; i++)
            {
                if ((arr[i] != null) && arr[i].CosemObj.Obis.IsEqual(otherTwiceDataHash.Obis))
                {
                    return arr[i];
                }
            }
            return null;
        }

        private static int FindInArrayIndex(long caption, long phase, long cond, PrfObject[] arr)
        {
            return -1;
        }

        private static PrfObject[] GetObisFor208()
        {
            return new PrfObject[] { 
                PrfObjects.ENERGY_P_PLUS, PrfObjects.ENERGY_P_MINUS, PrfObjects.ENERGY_Q_PLUS, PrfObjects.ENERGY_Q_MINUS, PrfObjects.ENERGY_S_PLUS, PrfObjects.ENERGY_S_MINUS, PrfObjects.FREQU_MIN, PrfObjects.FREQU_MID, PrfObjects.FREQU_MAX, PrfObjects.FREQU_MID_KV, 
                PrfObjects.VOLTA_MIN_L1, PrfObjects.VOLTA_MID_L1, PrfObjects.VOLTA_MAX_L1, PrfObjects.VOLTA_MID_KV_L1, PrfObjects.VOLTA_MIN_N, PrfObjects.VOLTA_MID_N, PrfObjects.VOLTA_MAX_N, PrfObjects.VOLTA_MID_KV_N, PrfObjects.CURRE_MIN_L1, PrfObjects.CURRE_MID_L1, 
                PrfObjects.CURRE_MAX_L1, PrfObjects.CURRE_MID_KV_L1, PrfObjects.CURRE_MIN_N, PrfObjects.CURRE_MID_N, PrfObjects.CURRE_MAX_N, PrfObjects.CURRE_MID_KV_N, PrfObjects.COS_MIN_L1, PrfObjects.COS_MID_L1, PrfObjects.COS_MAX_L1, PrfObjects.COS_MID_KV_L1, 
                PrfObjects.COS_MIN_N, PrfObjects.COS_MID_N, PrfObjects.COS_MAX_N, PrfObjects.COS_MID_KV_N, PrfObjects.POWER_P_MIN_L1, PrfObjects.POWER_P_MID_L1, PrfObjects.POWER_P_MAX_L1, PrfObjects.POWER_P_MID_KV_L1, PrfObjects.POWER_P_MIN_N, PrfObjects.POWER_P_MID_N, 
                PrfObjects.POWER_P_MAX_N, PrfObjects.POWER_P_MID_KV_N, PrfObjects.POWER_Q_MIN_L1, PrfObjects.POWER_Q_MID_L1, PrfObjects.POWER_Q_MAX_L1, PrfObjects.POWER_Q_MID_KV_L1, PrfObjects.POWER_Q_MIN_N, PrfObjects.POWER_Q_MID_N, PrfObjects.POWER_Q_MAX_N, PrfObjects.POWER_Q_MID_KV_N, 
                PrfObjects.POWER_FULL_MIN_L1, PrfObjects.POWER_FULL_MID_L1, PrfObjects.POWER_FULL_MAX_L1, PrfObjects.POWER_FULL_MID_KV_L1, PrfObjects.POWER_FULL_MIN_N, PrfObjects.POWER_FULL_MID_N, PrfObjects.POWER_FULL_MAX_N, PrfObjects.POWER_FULL_MID_KV_N, PrfObjects.POWER_P_FROM_EN, PrfObjects.POWER_P_MINUS_FROM_EN, 
                PrfObjects.POWER_Q_FROM_EN, PrfObjects.POWER_Q_MINUS_FROM_EN, PrfObjects.POWER_S_PLUS, PrfObjects.POWER_S_MINUS, PrfObjects.POWER_P_FROM_EN_L1, PrfObjects.POWER_P_MINUS_FROM_EN_L1, PrfObjects.POWER_Q_FROM_EN_L1, PrfObjects.POWER_Q_MINUS_FROM_EN_L1, PrfObjects.POWER_S_PLUS_L1, PrfObjects.POWER_S_MINUS_L1, 
                PrfObjects.POWER_P_FROM_EN_N, PrfObjects.POWER_P_MINUS_FROM_EN_N, PrfObjects.POWER_Q_FROM_EN_N, PrfObjects.POWER_Q_MINUS_FROM_EN_N, PrfObjects.POWER_S_PLUS_N, PrfObjects.POWER_S_MINUS_N
             };
        }

        /// <summary>
        /// Objects that the name/phase/condition layout can record. Lookups go by field values, not
        /// by position, so the first of any two entries with equal fields or equal OBIS codes wins.
        /// </summary>
        private static PrfObject[] GetObisFor308()
        {
            return new PrfObject[] { 
                PrfObjects.ENERGY_P_PLUS, PrfObjects.ENERGY_P_MINUS, PrfObjects.ENERGY_Q_PLUS, PrfObjects.ENERGY_Q_MINUS, PrfObjects.ENERGY_S_PLUS, PrfObjects.ENERGY_S_MINUS, PrfObjects.FREQU_MIN, PrfObjects.FREQU_MID, PrfObjects.FREQU_MAX, PrfObjects.FREQU_MID_KV, 
                PrfObjects.VOLTA_MIN_L1, PrfObjects.VOLTA_MID_L1, PrfObjects.VOLTA_MID_KV_L1, PrfObjects.VOLTA_MAX_L1, PrfObjects.VOLTA_MIN_L2, PrfObjects.VOLTA_MID_L2, PrfObjects.VOLTA_MID_KV_L2, PrfObjects.VOLTA_MAX_L2, PrfObjects.VOLTA_MIN_L3, PrfObjects.VOLTA_MID_L3, 
                PrfObjects.VOLTA_MID_KV_L3, PrfObjects.VOLTA_MAX_L3, PrfObjects.CURRE_MIN_L1, PrfObjects.CURRE_MID_L1, PrfObjects.CURRE_MID_KV_L1, PrfObjects.CURRE_MAX_L1, PrfObjects.CURRE_MIN_L2, PrfObjects.CURRE_MID_L2, PrfObjects.CURRE_MID_KV_L2, PrfObjects.CURRE_MAX_L2, 
                PrfObjects.CURRE_MIN_L3, PrfObjects.CURRE_MID_L3, PrfObjects.CURRE_MID_KV_L3, PrfObjects.CURRE_MAX_L3, PrfObjects.COS_MIN, PrfObjects.COS_MID, PrfObjects.COS_MID_KV, PrfObjects.COS_MAX, PrfObjects.COS_MIN_L1, PrfObjects.COS_MID_L1, 
                PrfObjects.COS_MID_KV_L1, PrfObjects.COS_MAX_L1, PrfObjects.COS_MIN_L2, PrfObjects.COS_MID_L2, PrfObjects.COS_MID_KV_L2, PrfObjects.COS_MAX_L2, PrfObjects.COS_MIN_L3, PrfObjects.COS_MID_L3, PrfObjects.COS_MID_KV_L3, PrfObjects.COS_MAX_L3, 
                PrfObjects.POWER_P_MIN, PrfObjects.POWER_P_MID, PrfObjects.POWER_P_MID_KV, PrfObjects.POWER_P_MAX, PrfObjects.POWER_P_MIN_L1, PrfObjects.POWER_P_MID_L1, PrfObjects.POWER_P_MAX_L1, PrfObjects.POWER_P_MID_KV_L1, PrfObjects.POWER_P_MIN_L2, PrfObjects.POWER_P_MID_L2, 
                PrfObjects.POWER_P_MAX_L2, PrfObjects.POWER_P_MID_KV_L2, PrfObjects.POWER_P_MIN_L3, PrfObjects.POWER_P_MID_L3, PrfObjects.POWER_P_MAX_L3, PrfObjects.POWER_P_MID_KV_L3, PrfObjects.POWER_Q_MIN, PrfObjects.POWER_Q_MID, PrfObjects.POWER_Q_MAX, PrfObjects.POWER_Q_MID_KV, 
                PrfObjects.POWER_Q_MIN_L1, PrfObjects.POWER_Q_MID_L1, PrfObjects.POWER_Q_MID_KV_L1, PrfObjects.POWER_Q_MAX_L1, PrfObjects.POWER_Q_MIN_L2, PrfObjects.POWER_Q_MID_L2, PrfObjects.POWER_Q_MID_KV_L2, PrfObjects.POWER_Q_MAX_L2, PrfObjects.POWER_Q_MIN_L3, PrfObjects.POWER_Q_MID_L3, 
                PrfObjects.POWER_Q_MID_KV_L3, PrfObjects.POWER_Q_MAX_L3, PrfObjects.POWER_FULL_MIN, PrfObjects.POWER_FULL_MID, PrfObjects.POWER_FULL_MAX, PrfObjects.POWER_FULL_MID_KV, PrfObjects.POWER_FULL_MIN_L1, PrfObjects.POWER_FULL_MID_L1, PrfObjects.POWER_FULL_MID_KV_L1, PrfObjects.POWER_FULL_MAX_L1, 
                PrfObjects.POWER_FULL_MIN_L2, PrfObjects.POWER_FULL_MID_L2, PrfObjects.POWER_FULL_MID_KV_L2, PrfObjects.POWER_FULL_MAX_L2, PrfObjects.POWER_FULL_MIN_L3, PrfObjects.POWER_FULL_MID_L3, PrfObjects.POWER_FULL_MID_KV_L3, PrfObjects.POWER_FULL_MAX_L3, PrfObjects.ENERGY_P_PLUS_L1, PrfObjects.ENERGY_P_PLUS_L2, 
                PrfObjects.ENERGY_P_PLUS_L3, PrfObjects.ENERGY_P_MINUS_L1, PrfObjects.ENERGY_P_MINUS_L2, PrfObjects.ENERGY_P_MINUS_L3, PrfObjects.ENERGY_Q_PLUS_L1, PrfObjects.ENERGY_Q_PLUS_L2, PrfObjects.ENERGY_Q_PLUS_L3, PrfObjects.ENERGY_Q_MINUS_L1, PrfObjects.ENERGY_Q_MINUS_L2, PrfObjects.ENERGY_Q_MINUS_L3, 
                PrfObjects.ENERGY_S_PLUS_L1, PrfObjects.ENERGY_S_PLUS_L2, PrfObjects.ENERGY_S_PLUS_L3, PrfObjects.ENERGY_S_MINUS_L1, PrfObjects.ENERGY_S_MINUS_L2, PrfObjects.ENERGY_S_MINUS_L3, PrfObjects.POWER_P_FROM_EN, PrfObjects.POWER_P_MINUS_FROM_EN, PrfObjects.POWER_Q_FROM_EN, PrfObjects.POWER_Q_MINUS_FROM_EN, 
                PrfObjects.POWER_S_PLUS, PrfObjects.POWER_S_MINUS, PrfObjects.POWER_P_FROM_EN_L1, PrfObjects.POWER_P_FROM_EN_L2, PrfObjects.POWER_P_FROM_EN_L3, PrfObjects.POWER_P_MINUS_FROM_EN_L1, PrfObjects.POWER_P_MINUS_FROM_EN_L2, PrfObjects.POWER_P_MINUS_FROM_EN_L3, PrfObjects.POWER_Q_FROM_EN_L1, PrfObjects.POWER_Q_FROM_EN_L2, 
                PrfObjects.POWER_Q_FROM_EN_L3, PrfObjects.POWER_Q_MINUS_FROM_EN_L1, PrfObjects.POWER_Q_MINUS_FROM_EN_L2, PrfObjects.POWER_Q_MINUS_FROM_EN_L3, PrfObjects.POWER_S_PLUS_L1, PrfObjects.POWER_S_PLUS_L2, PrfObjects.POWER_S_PLUS_L3, PrfObjects.POWER_S_MINUS_L1, PrfObjects.POWER_S_MINUS_L2, PrfObjects.POWER_S_MINUS_L3
             };
        }

        /// <summary>
        /// Objects a simple channel can hold. An entry's position is both the number stored in the
        /// channel editor and the offset of its caption from 0x5c94, so inserting or reordering
        /// entries changes which object a stored number means. A new array is built on every call.
        /// </summary>
        private static PrfObjectSimple[] GetObisSimpleFor308()
        {
            return new PrfObjectSimple[] { 
                PrfSimpleObjects.ENERGY_P_PLUS, PrfSimpleObjects.ENERGY_P_MINUS, PrfSimpleObjects.ENERGY_Q_PLUS, PrfSimpleObjects.ENERGY_Q_MINUS, PrfSimpleObjects.ENERGY_S_PLUS, PrfSimpleObjects.ENERGY_S_MINUS, PrfSimpleObjects.FREQU_MIN, PrfSimpleObjects.FREQU_MID, PrfSimpleObjects.FREQU_MID_KV, PrfSimpleObjects.FREQU_MAX, 
                PrfSimpleObjects.VOLTA_MIN_L1, PrfSimpleObjects.VOLTA_MID_L1, PrfSimpleObjects.VOLTA_MID_KV_L1, PrfSimpleObjects.VOLTA_MAX_L1, PrfSimpleObjects.VOLTA_MIN_L2, PrfSimpleObjects.VOLTA_MID_L2, PrfSimpleObjects.VOLTA_MID_KV_L2, PrfSimpleObjects.VOLTA_MAX_L2, PrfSimpleObjects.VOLTA_MIN_L3, PrfSimpleObjects.VOLTA_MID_L3, 
                PrfSimpleObjects.VOLTA_MID_KV_L3, PrfSimpleObjects.VOLTA_MAX_L3, PrfSimpleObjects.CURRE_MIN_L1, PrfSimpleObjects.CURRE_MID_L1, PrfSimpleObjects.CURRE_MID_KV_L1, PrfSimpleObjects.CURRE_MAX_L1, PrfSimpleObjects.CURRE_MIN_L2, PrfSimpleObjects.CURRE_MID_L2, PrfSimpleObjects.CURRE_MID_KV_L2, PrfSimpleObjects.CURRE_MAX_L2, 
                PrfSimpleObjects.CURRE_MIN_L3, PrfSimpleObjects.CURRE_MID_L3, PrfSimpleObjects.CURRE_MID_KV_L3, PrfSimpleObjects.CURRE_MAX_L3, PrfSimpleObjects.COS_MIN, PrfSimpleObjects.COS_MID, PrfSimpleObjects.COS_MID_KV, PrfSimpleObjects.COS_MAX, PrfSimpleObjects.COS_MIN_L1, PrfSimpleObjects.COS_MID_L1, 
                PrfSimpleObjects.COS_MID_KV_L1, PrfSimpleObjects.COS_MAX_L1, PrfSimpleObjects.COS_MIN_L2, PrfSimpleObjects.COS_MID_L2, PrfSimpleObjects.COS_MID_KV_L2, PrfSimpleObjects.COS_MAX_L2, PrfSimpleObjects.COS_MIN_L3, PrfSimpleObjects.COS_MID_L3, PrfSimpleObjects.COS_MID_KV_L3, PrfSimpleObjects.COS_MAX_L3, 
                PrfSimpleObjects.POWER_P_MIN, PrfSimpleObjects.POWER_P_MID, PrfSimpleObjects.POWER_P_MAX, PrfSimpleObjects.POWER_P_MID_KV, PrfSimpleObjects.POWER_P_MIN_L1, PrfSimpleObjects.POWER_P_MID_L1, PrfSimpleObjects.POWER_P_MID_KV_L1, PrfSimpleObjects.POWER_P_MAX_L1, PrfSimpleObjects.POWER_P_MIN_L2, PrfSimpleObjects.POWER_P_MID_L2, 
                PrfSimpleObjects.POWER_P_MID_KV_L2, PrfSimpleObjects.POWER_P_MAX_L2, PrfSimpleObjects.POWER_P_MIN_L3, PrfSimpleObjects.POWER_P_MID_L3, PrfSimpleObjects.POWER_P_MID_KV_L3, PrfSimpleObjects.POWER_P_MAX_L3, PrfSimpleObjects.POWER_Q_MIN, PrfSimpleObjects.POWER_Q_MID, PrfSimpleObjects.POWER_Q_MID_KV, PrfSimpleObjects.POWER_Q_MAX, 
                PrfSimpleObjects.POWER_Q_MIN_L1, PrfSimpleObjects.POWER_Q_MID_L1, PrfSimpleObjects.POWER_Q_MID_KV_L1, PrfSimpleObjects.POWER_Q_MAX_L1, PrfSimpleObjects.POWER_Q_MIN_L2, PrfSimpleObjects.POWER_Q_MID_L2, PrfSimpleObjects.POWER_Q_MID_KV_L2, PrfSimpleObjects.POWER_Q_MAX_L2, PrfSimpleObjects.POWER_Q_MIN_L3, PrfSimpleObjects.POWER_Q_MID_L3, 
                PrfSimpleObjects.POWER_Q_MID_KV_L3, PrfSimpleObjects.POWER_Q_MAX_L3, PrfSimpleObjects.POWER_FULL_MIN, PrfSimpleObjects.POWER_FULL_MID, PrfSimpleObjects.POWER_FULL_MAX, PrfSimpleObjects.POWER_FULL_MID_KV, PrfSimpleObjects.POWER_FULL_MIN_L1, PrfSimpleObjects.POWER_FULL_MID_L1, PrfSimpleObjects.POWER_FULL_MID_KV_L1, PrfSimpleObjects.POWER_FULL_MAX_L1, 
                PrfSimpleObjects.POWER_FULL_MIN_L2, PrfSimpleObjects.POWER_FULL_MID_L2, PrfSimpleObjects.POWER_FULL_MID_KV_L2, PrfSimpleObjects.POWER_FULL_MAX_L2, PrfSimpleObjects.POWER_FULL_MIN_L3, PrfSimpleObjects.POWER_FULL_MID_L3, PrfSimpleObjects.POWER_FULL_MID_KV_L3, PrfSimpleObjects.POWER_FULL_MAX_L3, PrfSimpleObjects.ENERGY_P_PLUS_L1, PrfSimpleObjects.ENERGY_P_PLUS_L2, 
                PrfSimpleObjects.ENERGY_P_PLUS_L3, PrfSimpleObjects.ENERGY_P_MINUS_L1, PrfSimpleObjects.ENERGY_P_MINUS_L2, PrfSimpleObjects.ENERGY_P_MINUS_L3, PrfSimpleObjects.ENERGY_Q_PLUS_L1, PrfSimpleObjects.ENERGY_Q_PLUS_L2, PrfSimpleObjects.ENERGY_Q_PLUS_L3, PrfSimpleObjects.ENERGY_Q_MINUS_L1, PrfSimpleObjects.ENERGY_Q_MINUS_L2, PrfSimpleObjects.ENERGY_Q_MINUS_L3, 
                PrfSimpleObjects.ENERGY_S_PLUS_L1, PrfSimpleObjects.ENERGY_S_PLUS_L2, PrfSimpleObjects.ENERGY_S_PLUS_L3, PrfSimpleObjects.ENERGY_S_MINUS_L1, PrfSimpleObjects.ENERGY_S_MINUS_L2, PrfSimpleObjects.ENERGY_S_MINUS_L3, PrfSimpleObjects.POWER_P_FROM_EN, PrfSimpleObjects.POWER_P_MINUS_FROM_EN, PrfSimpleObjects.POWER_Q_FROM_EN, PrfSimpleObjects.POWER_Q_MINUS_FROM_EN, 
                PrfSimpleObjects.POWER_S_PLUS, PrfSimpleObjects.POWER_S_MINUS, PrfSimpleObjects.POWER_P_FROM_EN_L1, PrfSimpleObjects.POWER_P_MINUS_FROM_EN_L1, PrfSimpleObjects.POWER_Q_FROM_EN_L1, PrfSimpleObjects.POWER_Q_MINUS_FROM_EN_L1, PrfSimpleObjects.POWER_S_PLUS_L1, PrfSimpleObjects.POWER_S_MINUS_L1, PrfSimpleObjects.POWER_P_FROM_EN_L2, PrfSimpleObjects.POWER_P_MINUS_FROM_EN_L2, 
                PrfSimpleObjects.POWER_Q_FROM_EN_L2, PrfSimpleObjects.POWER_Q_MINUS_FROM_EN_L2, PrfSimpleObjects.POWER_S_PLUS_L2, PrfSimpleObjects.POWER_S_MINUS_L2, PrfSimpleObjects.POWER_P_FROM_EN_L3, PrfSimpleObjects.POWER_P_MINUS_FROM_EN_L3, PrfSimpleObjects.POWER_Q_FROM_EN_L3, PrfSimpleObjects.POWER_Q_MINUS_FROM_EN_L3, PrfSimpleObjects.POWER_S_PLUS_L3, PrfSimpleObjects.POWER_S_MINUS_L3
             };
        }

        /// <summary>
        /// The load profile (class 7) whose channels the page sets: its capture objects
        /// (attribute 3; entry 0 is the clock, channel p is entry p + 1). Its averaging interval,
        /// in minutes, is the meter's data object LOAD_PROFILE_AVERAGING_INTERVAL.
        /// </summary>
        const string PrfObis = "1.0.99.1.0.255";

        /// <summary>
        /// Limits the interval to whole numbers from 1 to 60, which the PrfObis comment gives in
        /// minutes.
        /// </summary>
        private int CreateTaverEditor()
        {
            return base.AddEditor(new IntegerEditor(1, 60));
        }

        private unsafe void ReadTaverValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            // Reads attribute 2 (the value) of the class 1 data object and stores its integer form
            // in the parameter's single value.
            CfgValue.SetLong(configRequest.GetValue(0), CfgValue.Read(Session, CeX07_Obises.CeX07.LOAD_PROFILE_AVERAGING_INTERVAL.Obis.ToString(), 1, 2).IntValue);
        }

        private unsafe void WriteTaverValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            // Writes the edited number back to the same object and attribute that ReadTaverValue
            // reads.
            CfgValue.WriteSameType(Session, CeX07_Obises.CeX07.LOAD_PROFILE_AVERAGING_INTERVAL.Obis.ToString(), 1, 2, CfgValue.GetLong(configRequest.GetValue(0)));
        }

        /// <summary>
        /// The capture object of channel p, or null when the profile has no such channel.
        /// </summary>
        static dlms_vers.VARVALUE_CS Channel(SESSION Session, int p)
        {
            // Fetches the whole capture-object array from the meter on every call. Entry 0 is the
            // clock, so channel p sits at p + 1.
            dlms_vers.VARVALUE_CS[] captures = CfgValue.Read(Session, PrfObis, 7, 3).Items;
            // For example, an array with 3 entries holds the clock and channels 0 and 1, so p = 2
            // gives null.
            return p + 1 < captures.Length ? captures[p + 1] : null;
        }

        static ObisCodeM Obis(dlms_vers.VARVALUE_CS capture)
        {
            // A capture entry is a structure of class id, logical name, attribute index and data
            // index. Items[1] holds the six-byte logical name, and callers read the class id from
            // Items[0].
            byte[] b = capture.Items[1].Bytes;
            return new ObisCodeM(b[0], b[1], b[2], b[3], b[4], b[5]);
        }

        /// <summary>
        /// Channel p becomes the object (or, with null, is removed with the channels after it).
        /// </summary>
        static void WriteChannel(SESSION Session, int p, CosemObjectM obj, int attrIndex)
        {
            // memory is handed to every CfgValue call that builds or copies a value, and then to
            // the final Write together with the new array.
            System.Collections.Generic.List<System.IntPtr> memory = new System.Collections.Generic.List<System.IntPtr>();
            System.Collections.Generic.List<VarValue> captures = new System.Collections.Generic.List<VarValue>();
            // Copies every current entry, the clock included, so that channels other than p are
            // written back unchanged.
            foreach (dlms_vers.VARVALUE_CS capture in CfgValue.Read(Session, PrfObis, 7, 3).Items)
                captures.Add(CfgValue.Copy(capture, memory));
            if (obj == null)
            {
                // Removal truncates the list. For example, with 5 entries and p = 1,
                // RemoveRange(2, 3) leaves only the clock and channel 0, so every channel after p
                // is dropped too.
                if (p + 1 < captures.Count)
                    captures.RemoveRange(p + 1, captures.Count - p - 1);
            }
            else
            {
                // Builds a capture entry of class id, OBIS code, attribute index and data index 0;
                // in DLMS, data index 0 means the whole attribute is captured.
                VarValue entry = CfgValue.Items(dlms_vers.DLMS_TYPE.Structure, new VarValue[] { CfgValue.Num(dlms_vers.DLMS_TYPE.LongUnsigned, obj.Ic), CfgValue.Bytes(dlms_vers.DLMS_TYPE.OctetString, obj.Obis.Code, memory), CfgValue.Num(dlms_vers.DLMS_TYPE.Integer, attrIndex), CfgValue.Num(dlms_vers.DLMS_TYPE.LongUnsigned, 0) }, memory);
                // A channel past the end is appended, not placed at p + 1. For example, with the
                // clock and one channel, writing p = 4 creates the entry at index 2, which then
                // reads back as channel 1.
                if (p + 1 < captures.Count)
                    captures[p + 1] = entry;
                else
                    captures.Add(entry);
            }
            // The whole array is written back as attribute 3 in one request; nothing is written
            // per entry.
            CfgValue.Write(Session, PrfObis, 7, 3, CfgValue.Items(dlms_vers.DLMS_TYPE.Array, captures.ToArray(), memory), memory);
        }

        /// <summary>
        /// Channel p as its place in GetObisSimpleFor308, -1 for none.
        /// </summary>
        private unsafe void ReadPrfValueSimple(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            // Reads channel p from the meter; a missing channel becomes -1, the "no object" list
            // choice.
            dlms_vers.VARVALUE_CS capture = Channel(Session, configRequest.ParameterID);
            // A capture whose OBIS code is not in GetObisSimpleFor308 also gives -1, through
            // FindInArray.
            CfgValue.SetLong(configRequest.GetValue(0), capture == null ? -1 : FindInArray(Obis(capture), (int)capture.Items[0].IntValue, GetObisSimpleFor308()));
        }

        private unsafe void WritePrfValueSimple(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            // The number is the list position chosen in the editor from AddEditorPrf.
            long index = CfgValue.GetLong(configRequest.GetValue(0));
            // Any negative number means no object; a number at or past the array length makes the
            // index access throw.
            PrfObjectSimple obj = index < 0 ? null : GetObisSimpleFor308()[index];
            // With no object, WriteChannel removes channel p and every channel after it; otherwise
            // it stores the object with its AttrIndex.
            WriteChannel(Session, configRequest.ParameterID, obj == null ? null : obj.CosemObj, obj == null ? 0 : obj.AttrIndex);
        }

        /// <summary>
        /// No object goes into two channels.
        /// </summary>
        private unsafe void BeforeWriteSmplPrfValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            VALUE* value = configRequest.GetValue(0);
            // Clearing a channel can never duplicate another one, so a missing or negative value
            // skips the check.
            if (value == null || CfgValue.GetLong(value) < 0)
                return;
            // Compares the new value with the current value of each of the other five channels and
            // throws on the first one with the same list position.
            for (int q = 0; q < 6; q++)
            {
                VALUE* other = configRequest.GetValue(q, 0);
                if (q != configRequest.ParameterID && other != null && CfgValue.GetLong(other) == CfgValue.GetLong(value))
                    throw new System.Exception("Один объект выбран в профиль дважды");
            }
        }

        /// <summary>
        /// Channel p as name, phase and condition of its PrfObject.
        /// </summary>
        private unsafe void ReadPrfValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            // Missing channels and unknown OBIS codes both give null here.
            dlms_vers.VARVALUE_CS capture = Channel(Session, configRequest.ParameterID);
            PrfObject obj = capture == null ? null : FindInArray(Obis(capture), (int)capture.Items[0].IntValue, GetObisFor308());
            // When nothing matches, the three values are left as they were, so the row shows no
            // object rather than a default triple.
            if (obj == null)
                return;
            // The three numbers are written in the same column order as the editors added in
            // CreateGroupPrfSett.
            CfgValue.SetLong(configRequest.GetValue(0), (long)obj.Name);
            CfgValue.SetLong(configRequest.GetValue(1), (long)obj.Phase);
            CfgValue.SetLong(configRequest.GetValue(2), (long)obj.Condition);
        }

        private unsafe void WritePrfValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            // When the triple names no object, obj is null and WriteChannel removes channel p and
            // all channels after it.
            PrfObject obj = FindInArray(CfgValue.GetLong(configRequest.GetValue(0)), CfgValue.GetLong(configRequest.GetValue(1)), CfgValue.GetLong(configRequest.GetValue(2)), GetObisFor308());
            WriteChannel(Session, configRequest.ParameterID, obj == null ? null : obj.CosemObj, obj == null ? 0 : obj.AttrIndex);
        }

        /// <summary>
        /// The name, phase and condition must name an object the meter can record.
        /// </summary>
        private unsafe void BeforeWritePrfValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            // Throws only when all three values are present and together match no object; if any
            // value is missing, the check is skipped.
            VALUE* name = configRequest.GetValue(0), phase = configRequest.GetValue(1), cond = configRequest.GetValue(2);
            if (name != null && phase != null && cond != null && FindInArray(CfgValue.GetLong(name), CfgValue.GetLong(phase), CfgValue.GetLong(cond), GetObisFor308()) == null)
                throw new System.Exception("Такой объект профиль не записывает");
        }
    }
}
