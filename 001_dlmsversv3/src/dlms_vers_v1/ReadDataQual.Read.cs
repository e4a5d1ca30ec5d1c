/*
 * Reads the meter's instantaneous quality values by OBIS code through SpodesDataQual1_9's group
 * readers, in CData and CData40 forms. A fixed code list drives the reads, with each code passed
 * its position number: item208 holds the single-phase set, and the full set is written out as
 * inline calls. The 208 readers either read all of item208 or skip the odd positions below 12; the
 * CData40 one chooses between these by a status bit it reads from the meter. The CData40 methods
 * stamp every list entry with one meter clock reading taken after all values are read.
 */
using System;
using System.Collections.Generic;
using Zaltetra;
using Zaltetra.Data;
using dlms_vers_v3;

namespace dlms_vers_v1
{
    partial class ReadDataQual
    {
        /// <summary>
        /// The meter with one current sensor: the first sensor's channels (line), the maximum
        /// powers and cos; the second sensor's channels stay unread.
        /// </summary>
        unsafe void GetQualData_208_1Sence(SESSION Session, List<CData> datas, void* pProcessCallBack, bool* IsOpenSes)
        {
            // Reads positions 0, 2, 4, 6, 8, 10 and 12 to 14 of item208, nine of fifteen. Below 12
            // only the even ones are read, the first of each pair, and the last three are always
            // read. Positions below 6 pass 3 as the second argument and the rest pass 0; the third
            // argument is the position itself.
            for (int i = 0; i < item208.Length; i++)
                if (i > 11 || i % 2 == 0)
                    SpodesDataQual1_9.GetDLMSDatasByGroupMCID(item208[i], i < 6 ? 3 : 0, i, Session, datas, pProcessCallBack, IsOpenSes);
        }

        /// <summary>
        /// The meter with two current sensors: the channels of both, in the order of
        /// CreateItem208 (powers in kW, kvar, kVA).
        /// </summary>
        unsafe void GetQualData_208_2Sence(SESSION Session, List<CData> datas, void* pProcessCallBack, bool* IsOpenSes)
        {
            // Makes the same call as the one-sensor reader, but for all fifteen positions. Neither
            // of these two reads the sensor bit, so the caller picks one of them.
            for (int i = 0; i < item208.Length; i++)
                SpodesDataQual1_9.GetDLMSDatasByGroupMCID(item208[i], i < 6 ? 3 : 0, i, Session, datas, pProcessCallBack, IsOpenSes);
        }

        /// <summary>
        /// The CData40 twin of GetQualData_208, with the meter's time on every value.
        /// </summary>
        unsafe public void GetQualData40_208(SESSION Session, List<CData40> datas, void* pProcessCallBack, bool* IsOpenSes)
        {
            // The bit read below calls the protocol library directly, so the session is opened
            // here first. The shared flag is set so that the later reads see the session as open.
            if (*IsOpenSes == false)
            {
                dlms_vers.Prot.dll.dlms_OpenSession(Session);
                *IsOpenSes = true;
            }
            // Bit 0x8000 of the integer text read from 0.0.96.1.3.255 marks a second current
            // sensor. For example, 32769 (0x8001) gives true and 1 gives false. Text that is not
            // an integer makes int.Parse throw before any value is read.
            bool twoSence = (ushort)(int.Parse(dlms_vers.Prot.dll.dlms_ReaIC1_Str(Session, "0.0.96.1.3.255")) & 0x8000) != 0;
            // With the bit set every position is read; without it, the same nine as
            // GetQualData_208_1Sence are read.
            for (int i = 0; i < item208.Length; i++)
                if (twoSence || i > 11 || i % 2 == 0)
                    SpodesDataQual1_9.GetDLMSDatas40ByGroupMCID(item208[i], i < 6 ? 3 : 0, i, Session, datas, pProcessCallBack, IsOpenSes);

            // One clock read is taken after all values, so every entry gets the same time, taken
            // at the end rather than at each value's read. Entries already in the list before the
            // call are overwritten too.
            DateTime dt = ReadDataTools.GetCurrentDTTime(Session);
            for (int i = 0; i < datas.Count; i++)
                datas[i].DT = dt;
        }

        /// <summary>
        /// Fifteen codes in pairs at positions 0-1 through 10-11, then three single codes at 12-14.
        /// The one-sensor filter relies on this layout, so inserting a code shifts which codes are
        /// skipped and which ones get 3.
        /// </summary>
        static readonly string[] item208 = { "1.0.21.7.0.255", "1.0.41.7.0.255", "1.0.23.7.0.255", "1.0.43.7.0.255", "1.0.29.7.0.255", "1.0.49.7.0.255", "1.0.32.7.0.255", "1.0.52.7.0.255", "1.0.31.7.0.255", "1.0.51.7.0.255", "1.0.33.7.0.255", "1.0.53.7.0.255", "1.0.81.7.4.255", "1.0.81.7.15.255", "1.0.14.7.0.255" };

        /// <summary>
        /// The channels of CreateItem: powers by phase and sum (kW, kvar, kVA), voltages,
        /// currents, angles, maximum powers and cos.
        /// </summary>
        unsafe public void GetQualData(SESSION Session, List<CData> datas, void* pProcessCallBack, bool* IsOpenSes)
        {
            // Twenty-six reads in fixed order, each passing its own position from 0 to 25;
            // positions 0 to 11 pass 3 as the second argument. These numbers differ from item208's
            // for the same code: for example, 1.0.32.7.0.255 is 12 here and 6 there.
            SpodesDataQual1_9.GetDLMSDatasByGroupMCID("1.0.21.7.0.255", 3, 0, Session, datas, pProcessCallBack, IsOpenSes);
            SpodesDataQual1_9.GetDLMSDatasByGroupMCID("1.0.41.7.0.255", 3, 1, Session, datas, pProcessCallBack, IsOpenSes);
            SpodesDataQual1_9.GetDLMSDatasByGroupMCID("1.0.61.7.0.255", 3, 2, Session, datas, pProcessCallBack, IsOpenSes);
            SpodesDataQual1_9.GetDLMSDatasByGroupMCID("1.0.1.7.0.255", 3, 3, Session, datas, pProcessCallBack, IsOpenSes);
            SpodesDataQual1_9.GetDLMSDatasByGroupMCID("1.0.23.7.0.255", 3, 4, Session, datas, pProcessCallBack, IsOpenSes);
            SpodesDataQual1_9.GetDLMSDatasByGroupMCID("1.0.43.7.0.255", 3, 5, Session, datas, pProcessCallBack, IsOpenSes);
            SpodesDataQual1_9.GetDLMSDatasByGroupMCID("1.0.63.7.0.255", 3, 6, Session, datas, pProcessCallBack, IsOpenSes);
            SpodesDataQual1_9.GetDLMSDatasByGroupMCID("1.0.3.7.0.255", 3, 7, Session, datas, pProcessCallBack, IsOpenSes);
            SpodesDataQual1_9.GetDLMSDatasByGroupMCID("1.0.29.7.0.255", 3, 8, Session, datas, pProcessCallBack, IsOpenSes);
            SpodesDataQual1_9.GetDLMSDatasByGroupMCID("1.0.49.7.0.255", 3, 9, Session, datas, pProcessCallBack, IsOpenSes);
            SpodesDataQual1_9.GetDLMSDatasByGroupMCID("1.0.69.7.0.255", 3, 10, Session, datas, pProcessCallBack, IsOpenSes);
            SpodesDataQual1_9.GetDLMSDatasByGroupMCID("1.0.9.7.0.255", 3, 11, Session, datas, pProcessCallBack, IsOpenSes);
            // From position 12 on, the second argument is 0.
            SpodesDataQual1_9.GetDLMSDatasByGroupMCID("1.0.32.7.0.255", 0, 12, Session, datas, pProcessCallBack, IsOpenSes);
            SpodesDataQual1_9.GetDLMSDatasByGroupMCID("1.0.52.7.0.255", 0, 13, Session, datas, pProcessCallBack, IsOpenSes);
            SpodesDataQual1_9.GetDLMSDatasByGroupMCID("1.0.72.7.0.255", 0, 14, Session, datas, pProcessCallBack, IsOpenSes);
            SpodesDataQual1_9.GetDLMSDatasByGroupMCID("1.0.31.7.0.255", 0, 15, Session, datas, pProcessCallBack, IsOpenSes);
            SpodesDataQual1_9.GetDLMSDatasByGroupMCID("1.0.51.7.0.255", 0, 16, Session, datas, pProcessCallBack, IsOpenSes);
            SpodesDataQual1_9.GetDLMSDatasByGroupMCID("1.0.71.7.0.255", 0, 17, Session, datas, pProcessCallBack, IsOpenSes);
            SpodesDataQual1_9.GetDLMSDatasByGroupMCID("1.0.33.7.0.255", 0, 18, Session, datas, pProcessCallBack, IsOpenSes);
            SpodesDataQual1_9.GetDLMSDatasByGroupMCID("1.0.53.7.0.255", 0, 19, Session, datas, pProcessCallBack, IsOpenSes);
            SpodesDataQual1_9.GetDLMSDatasByGroupMCID("1.0.73.7.0.255", 0, 20, Session, datas, pProcessCallBack, IsOpenSes);
            SpodesDataQual1_9.GetDLMSDatasByGroupMCID("1.0.13.7.0.255", 0, 21, Session, datas, pProcessCallBack, IsOpenSes);
            // The last four positions read the 81 and 14 group codes. 1.0.81.7.26.255 is read here
            // but is not in item208.
            SpodesDataQual1_9.GetDLMSDatasByGroupMCID("1.0.81.7.4.255", 0, 22, Session, datas, pProcessCallBack, IsOpenSes);
            SpodesDataQual1_9.GetDLMSDatasByGroupMCID("1.0.81.7.15.255", 0, 23, Session, datas, pProcessCallBack, IsOpenSes);
            SpodesDataQual1_9.GetDLMSDatasByGroupMCID("1.0.81.7.26.255", 0, 24, Session, datas, pProcessCallBack, IsOpenSes);
            SpodesDataQual1_9.GetDLMSDatasByGroupMCID("1.0.14.7.0.255", 0, 25, Session, datas, pProcessCallBack, IsOpenSes);
        }

        /// <summary>
        /// Reads the same twenty-six codes, second arguments and positions as GetQualData, but as
        /// CData40. Unlike GetQualData40_208, it opens no session itself and reads no sensor bit.
        /// </summary>
        unsafe public void GetQualData40(SESSION Session, List<CData40> datas, void* pProcessCallBack, bool* IsOpenSes)
        {
            SpodesDataQual1_9.GetDLMSDatas40ByGroupMCID("1.0.21.7.0.255", 3, 0, Session, datas, pProcessCallBack, IsOpenSes);
            SpodesDataQual1_9.GetDLMSDatas40ByGroupMCID("1.0.41.7.0.255", 3, 1, Session, datas, pProcessCallBack, IsOpenSes);
            SpodesDataQual1_9.GetDLMSDatas40ByGroupMCID("1.0.61.7.0.255", 3, 2, Session, datas, pProcessCallBack, IsOpenSes);
            SpodesDataQual1_9.GetDLMSDatas40ByGroupMCID("1.0.1.7.0.255", 3, 3, Session, datas, pProcessCallBack, IsOpenSes);
            SpodesDataQual1_9.GetDLMSDatas40ByGroupMCID("1.0.23.7.0.255", 3, 4, Session, datas, pProcessCallBack, IsOpenSes);
            SpodesDataQual1_9.GetDLMSDatas40ByGroupMCID("1.0.43.7.0.255", 3, 5, Session, datas, pProcessCallBack, IsOpenSes);
            SpodesDataQual1_9.GetDLMSDatas40ByGroupMCID("1.0.63.7.0.255", 3, 6, Session, datas, pProcessCallBack, IsOpenSes);
            SpodesDataQual1_9.GetDLMSDatas40ByGroupMCID("1.0.3.7.0.255", 3, 7, Session, datas, pProcessCallBack, IsOpenSes);
            SpodesDataQual1_9.GetDLMSDatas40ByGroupMCID("1.0.29.7.0.255", 3, 8, Session, datas, pProcessCallBack, IsOpenSes);
            SpodesDataQual1_9.GetDLMSDatas40ByGroupMCID("1.0.49.7.0.255", 3, 9, Session, datas, pProcessCallBack, IsOpenSes);
            SpodesDataQual1_9.GetDLMSDatas40ByGroupMCID("1.0.69.7.0.255", 3, 10, Session, datas, pProcessCallBack, IsOpenSes);
            SpodesDataQual1_9.GetDLMSDatas40ByGroupMCID("1.0.9.7.0.255", 3, 11, Session, datas, pProcessCallBack, IsOpenSes);
            SpodesDataQual1_9.GetDLMSDatas40ByGroupMCID("1.0.32.7.0.255", 0, 12, Session, datas, pProcessCallBack, IsOpenSes);
            SpodesDataQual1_9.GetDLMSDatas40ByGroupMCID("1.0.52.7.0.255", 0, 13, Session, datas, pProcessCallBack, IsOpenSes);
            SpodesDataQual1_9.GetDLMSDatas40ByGroupMCID("1.0.72.7.0.255", 0, 14, Session, datas, pProcessCallBack, IsOpenSes);
            SpodesDataQual1_9.GetDLMSDatas40ByGroupMCID("1.0.31.7.0.255", 0, 15, Session, datas, pProcessCallBack, IsOpenSes);
            SpodesDataQual1_9.GetDLMSDatas40ByGroupMCID("1.0.51.7.0.255", 0, 16, Session, datas, pProcessCallBack, IsOpenSes);
            SpodesDataQual1_9.GetDLMSDatas40ByGroupMCID("1.0.71.7.0.255", 0, 17, Session, datas, pProcessCallBack, IsOpenSes);
            SpodesDataQual1_9.GetDLMSDatas40ByGroupMCID("1.0.33.7.0.255", 0, 18, Session, datas, pProcessCallBack, IsOpenSes);
            SpodesDataQual1_9.GetDLMSDatas40ByGroupMCID("1.0.53.7.0.255", 0, 19, Session, datas, pProcessCallBack, IsOpenSes);
            SpodesDataQual1_9.GetDLMSDatas40ByGroupMCID("1.0.73.7.0.255", 0, 20, Session, datas, pProcessCallBack, IsOpenSes);
            SpodesDataQual1_9.GetDLMSDatas40ByGroupMCID("1.0.13.7.0.255", 0, 21, Session, datas, pProcessCallBack, IsOpenSes);
            SpodesDataQual1_9.GetDLMSDatas40ByGroupMCID("1.0.81.7.4.255", 0, 22, Session, datas, pProcessCallBack, IsOpenSes);
            SpodesDataQual1_9.GetDLMSDatas40ByGroupMCID("1.0.81.7.15.255", 0, 23, Session, datas, pProcessCallBack, IsOpenSes);
            SpodesDataQual1_9.GetDLMSDatas40ByGroupMCID("1.0.81.7.26.255", 0, 24, Session, datas, pProcessCallBack, IsOpenSes);
            SpodesDataQual1_9.GetDLMSDatas40ByGroupMCID("1.0.14.7.0.255", 0, 25, Session, datas, pProcessCallBack, IsOpenSes);

            // As in GetQualData40_208, every entry of the list gets one clock reading taken after
            // the last value, not only the entries just added.
            DateTime dt = ReadDataTools.GetCurrentDTTime(Session);
            for (int i = 0; i < datas.Count; i++)
                datas[i].DT = dt;
        }
    }
}
