/*
 * Builds preset JJournal objects through static factory methods that take an id and return a new
 * journal. Each factory runs the same steps: construct a JJournal from the id and a fixed number,
 * register its JEventValue entries, then attach one or more source objects. Every factory
 * registers value 5120 in an Int64TextBox first, and ListBox values get items from consecutive
 * numbers in short loops. No state is shared between calls; each call builds new values and
 * sources. In every factory except CreateJournalElPl, the second argument of each source
 * constructor runs 0, 1, 2… in the order the sources are added.
 */
using System;
using Zaltetra.Journal;

namespace v1
{
    /// <summary>
    /// Has no access modifier, so it is internal to its assembly; it holds no fields, only static
    /// factories, so no instance is ever needed.
    /// </summary>
    class JJournalsDlmsV1
    {
        /// <summary>
        /// Uses journal number 5110 and passes true as the third JJournal constructor argument. It
        /// registers three values: 5120 and 5121 as Int64TextBox and 6002 as a ListBox. Unlike most
        /// factories here, it adds no StringTextBox value.
        /// </summary>
        public static JJournal CreateJournalElPl(Int32 idItem)
        {
            JJournal journal = new JJournal(idItem, 5110, true);

            JEventValue xAP = new JEventValue(5120, "", JEventValue.ViewerTypes.Int64TextBox);
            JEventValue xEv = new JEventValue(6002, "", JEventValue.ViewerTypes.ListBox);
            // Fills xEv before it is added to the journal: i = 0 gives 5113 and i = 4 gives 5117,
            // so five items, 5113 through 5117.
            for (int i = 0; i < 5; i++)
                xEv.AddItem(i + 5113);
            JEventValue xV = new JEventValue(5121, "", JEventValue.ViewerTypes.Int64TextBox);
            journal.AddJEventValue(xAP);
            journal.AddJEventValue(xEv);
            journal.AddJEventValue(xV);
            // The two Journal_ElPL sources share the trailing false, 4 and differ only in their
            // first three numbers. Their second arguments are 56 and 57, not the 0-based sequence
            // the other factories use.
            journal.AddJSource(new Journal_ElPL(5111, 56, 28, false, 4));
            journal.AddJSource(new Journal_ElPL(5112, 57, 29, false, 4));
            return journal;
        }

        /// <summary>
        /// Uses journal number 4903 with four values: 5120, the NF list, the PhA list and string
        /// value 5202. Its four sources carry the same first, third and later arguments as sources
        /// in CreateJournalWrite. Here the second arguments are renumbered 0–3, so 4899 sits at 3
        /// instead of 4.
        /// </summary>
        public static JJournal CreateJournalWriteTime(Int32 id)
        {
            JJournal journal = new JJournal(id, 4903);
            journal.AddJEventValue(new JEventValue(5120, "", JEventValue.ViewerTypes.Int64TextBox));
            JEventValue xNF = new JEventValue(5201, "", JEventValue.ViewerTypes.ListBox);
            // i runs 0 to 5, giving six items, 5001 through 5006; the same loop appears in every
            // factory that builds an NF list.
            for (Int32 i = 0; i < 6; i++)
                xNF.AddItem(i + 5001);
            journal.AddJEventValue(xNF);
            JEventValue xPhA = new JEventValue(5200, "", JEventValue.ViewerTypes.ListBox);
            // i runs 0 to 3, giving four items, 5020 through 5023.
            for (Int32 i = 0; i < 4; i++)
                xPhA.AddItem(i + 5020);
            journal.AddJEventValue(xPhA);
            journal.AddJEventValue(new JEventValue(5202, "", JEventValue.ViewerTypes.StringTextBox));
            journal.AddJSource(new Journal_Write(4800, 0, 1, true, 20));
            journal.AddJSource(new Journal_Write(4802, 1, 3, true, 4));
            journal.AddJSource(new Journal_Write(4803, 2, 4, true, 4));
            // Journal_WriteWithBitCaptions takes one more number than Journal_Write, placed
            // fourth; here it is 5245.
            journal.AddJSource(new Journal_WriteWithBitCaptions(4899, 3, 6, 5245, true, 4));
            return journal;
        }
        /// <summary>
        /// Uses journal number 4918. A Journal_SyncWatch comes first, then four Journal_EvNum
        /// sources. The 4913 and 3461 sources repeat the sole sources of CreateJournalTimeSUMWIN
        /// and CreateJournalRtcFail, apart from their second arguments (3 and 4 here, 0 there).
        /// </summary>
        public static JJournal CreateJournalTimeSync(Int32 id)
        {
            JJournal journal = new JJournal(id, 4918);
            journal.AddJEventValue(new JEventValue(5120, "", JEventValue.ViewerTypes.Int64TextBox));
            journal.AddJEventValue(new JEventValue(5202, "", JEventValue.ViewerTypes.StringTextBox));
            journal.AddJSource(new Journal_SyncWatch(4801, 0, 2, true, 20));
            journal.AddJSource(new Journal_EvNum(4848, 1, 20, 5351, false, 12));
            journal.AddJSource(new Journal_EvNum(4849, 2, 21, 5350, false, 12));
            journal.AddJSource(new Journal_EvNum(4913, 3, 23, 5370, false, 4));
            journal.AddJSource(new Journal_EvNum(3461, 4, 2, 3550, false, 12));
            return journal;
        }
        /// <summary>
        /// Journal number 3461 equals its only source's first argument, as in most of the
        /// single-source factories below.
        /// </summary>
        public static JJournal CreateJournalRtcFail(Int32 id)
        {
            JJournal journal = new JJournal(id, 3461);

            journal.AddJEventValue(new JEventValue(5120, "", JEventValue.ViewerTypes.Int64TextBox));
            journal.AddJEventValue(new JEventValue(5202, "", JEventValue.ViewerTypes.StringTextBox));
            journal.AddJSource(new Journal_EvNum(3461, 0, 2, 3550, false, 12));
            return journal;
        }

        /// <summary>
        /// Registers string value 5205 where most factories here use 5202, and attaches a single
        /// Journal_SelfTestEvents whose first argument matches the journal number 3460.
        /// </summary>
        public static JJournal CreateJournalSelfTest(Int32 id)
        {
            JJournal journal = new JJournal(id, 3460);

            journal.AddJEventValue(new JEventValue(5120, "", JEventValue.ViewerTypes.Int64TextBox));
            journal.AddJEventValue(new JEventValue(5205, "", JEventValue.ViewerTypes.StringTextBox));
            journal.AddJSource(new Journal_SelfTestEvents(3460, 0, 1, 3560, false, 20));
            return journal;
        }

        /// <summary>
        /// The journal number is 3462, but the source's first argument is 3460, the number
        /// CreateJournalSelfTest uses. The source also shares 3560 with that factory's source and
        /// differs in its third (3) and last (4) arguments.
        /// </summary>
        public static JJournal CreateJournalClearRetro(Int32 id)
        {
            JJournal journal = new JJournal(id, 3462);

            journal.AddJEventValue(new JEventValue(5120, "", JEventValue.ViewerTypes.Int64TextBox));
            journal.AddJEventValue(new JEventValue(5202, "", JEventValue.ViewerTypes.StringTextBox));
            journal.AddJSource(new Journal_EventsDo(3460, 0, 3, 3560, false, 4));
            return journal;
        }

        /// <summary>
        /// Uses journal number 899 with three Journal_EvNum sources. The 7830 passed by the 4833
        /// source is also passed by the 4842 source in CreateJournalKONTROL_STAT.
        /// </summary>
        public static JJournal CreateJournalStatBattery(Int32 id)
        {
            JJournal journal = new JJournal(id, 899);

            journal.AddJEventValue(new JEventValue(5120, "", JEventValue.ViewerTypes.Int64TextBox));
            journal.AddJEventValue(new JEventValue(5202, "", JEventValue.ViewerTypes.StringTextBox));
            journal.AddJSource(new Journal_EvNum(4832, 0, 4, 5380, false, 20));
            journal.AddJSource(new Journal_EvNum(4833, 1, 5, 7830, false, 4));
            journal.AddJSource(new Journal_EvNum(3481, 2, 22, 3570, false, 4));
            return journal;
        }

        /// <summary>
        /// Single Journal_EvNum source whose first argument matches the journal number 3489; its
        /// 3575 is also passed by CreateJournalSwGrpTar.
        /// </summary>
        public static JJournal CreateJournalExistMagnet(Int32 id)
        {
            JJournal journal = new JJournal(id, 3489);

            journal.AddJEventValue(new JEventValue(5120, "", JEventValue.ViewerTypes.Int64TextBox));
            journal.AddJEventValue(new JEventValue(5202, "", JEventValue.ViewerTypes.StringTextBox));
            journal.AddJSource(new Journal_EvNum(3489, 0, 30, 3575, false, 12));
            return journal;
        }

        /// <summary>
        /// Same value layout as CreateJournalExistMagnet but attaches a Journal_EventsDo, with 3575
        /// in fourth place and 31 as its third argument.
        /// </summary>
        public static JJournal CreateJournalSwGrpTar(Int32 id)
        {
            JJournal journal = new JJournal(id, 3490);
            journal.AddJEventValue(new JEventValue(5120, "", JEventValue.ViewerTypes.Int64TextBox));
            journal.AddJEventValue(new JEventValue(5202, "", JEventValue.ViewerTypes.StringTextBox));
            journal.AddJSource(new Journal_EventsDo(3490, 0, 31, 3575, false, 12));
            return journal;
        }

        /// <summary>
        /// Attaches a Journal_Events built with the six-argument form; its 5377 also appears on the
        /// 4816 source in CreateJournalWrite and CreateJournalWriteSpodes.
        /// </summary>
        public static JJournal CreateJournalSwGrpCfg(Int32 id)
        {
            JJournal journal = new JJournal(id, 3491);
            journal.AddJEventValue(new JEventValue(5120, "", JEventValue.ViewerTypes.Int64TextBox));
            journal.AddJEventValue(new JEventValue(5202, "", JEventValue.ViewerTypes.StringTextBox));
            journal.AddJSource(new Journal_Events(3491, 0, 32, 5377, false, 12));
            return journal;
        }

        /// <summary>
        /// Registers three values (5120, 5204, 5202) and four sources whose arguments match the
        /// sole sources of the four CreateJournalQual_ factories, renumbered 0–3 here. The two text
        /// sources here are Journal_Text, while those factories use Journal_TextWith_Ms with the
        /// same numbers.
        /// </summary>
        public static JJournal CreateJournalTimeQualState(Int32 id)
        {
            JJournal journal = new JJournal(id, 5703);

            journal.AddJEventValue(new JEventValue(5120, "", JEventValue.ViewerTypes.Int64TextBox));
            journal.AddJEventValue(new JEventValue(5204, "", JEventValue.ViewerTypes.StringTextBox));
            journal.AddJEventValue(new JEventValue(5202, "", JEventValue.ViewerTypes.StringTextBox));
            // Uses the seven-argument Journal_Events form, which adds a number (7849) just before
            // the final 20.
            journal.AddJSource(new Journal_Events(4838, 0, 10, 7844, false, 7849, 20));
            journal.AddJSource(new Journal_Text(4839, 1, 11, 7866, 7865, 7857, false, 12));
            journal.AddJSource(new Journal_Text(4840, 2, 12, 7867, 7865, 7858, false, 12));
            journal.AddJSource(new Journal_BreakVoltaQ(4841, 3, 13, false, 12));
            return journal;
        }
        
        /// <summary>
        /// Shares journal number 5702 with CreateJournalTimeQualWRBufSpds, but registers only 5120
        /// and 5204. Its source matches the 4829 source of CreateJournalBuffWrite except for the
        /// second argument.
        /// </summary>
        public static JJournal CreateJournalTimeQualWRBuf(Int32 id)
        {
            JJournal journal = new JJournal(id, 5702);

            journal.AddJEventValue(new JEventValue(5120, "", JEventValue.ViewerTypes.Int64TextBox));
            journal.AddJEventValue(new JEventValue(5204, "", JEventValue.ViewerTypes.StringTextBox));
            journal.AddJSource(new Journal_Events(4829, 0, 33, 5328, true, 12));
            return journal;
        }

        /// <summary>
        /// Its single source repeats the 4913 source of CreateJournalTimeSync, here at position 0
        /// instead of 3, under a journal number equal to that first argument.
        /// </summary>
        public static JJournal CreateJournalTimeSUMWIN(Int32 id)
        {
            JJournal journal = new JJournal(id, 4913);

            journal.AddJEventValue(new JEventValue(5120, "", JEventValue.ViewerTypes.Int64TextBox));
            journal.AddJEventValue(new JEventValue(5204, "", JEventValue.ViewerTypes.StringTextBox));
            journal.AddJSource(new Journal_EvNum(4913, 0, 23, 5370, false, 4));
            return journal;
        }

        /// <summary>
        /// Uses the same four-value layout as CreateJournalWriteTime. The four bit-caption sources
        /// all pass 5230; their first arguments 4807–4810 and third arguments 10–13 match entries
        /// 8–11 of CreateJournalWrite.
        /// </summary>
        public static JJournal CreateJournalWriteRele(Int32 id)
        {
            JJournal journal = new JJournal(id, 4906);

            journal.AddJEventValue(new JEventValue(5120, "", JEventValue.ViewerTypes.Int64TextBox));
            JEventValue xNF = new JEventValue(5201, "", JEventValue.ViewerTypes.ListBox);
            for (Int32 i = 0; i < 6; i++)
                xNF.AddItem(i + 5001);
            journal.AddJEventValue(xNF);
            JEventValue xPhA = new JEventValue(5200, "", JEventValue.ViewerTypes.ListBox);
            for (Int32 i = 0; i < 4; i++)
                xPhA.AddItem(i + 5020);
            journal.AddJEventValue(xPhA);
            journal.AddJEventValue(new JEventValue(5202, "", JEventValue.ViewerTypes.StringTextBox));
            journal.AddJSource(new Journal_WriteWithBitCaptions(4807, 0, 10, 5230, true, 4));
            journal.AddJSource(new Journal_WriteWithBitCaptions(4808, 1, 11, 5230, true, 4));
            journal.AddJSource(new Journal_WriteWithBitCaptions(4809, 2, 12, 5230, true, 4));
            journal.AddJSource(new Journal_WriteWithBitCaptions(4810, 3, 13, 5230, true, 4));
            return journal;
        }

        /// <summary>
        /// Registers value 5203 and four Journal_StatReleAlrm sources with third arguments 24–27.
        /// Only the last one (4855) passes true as its final argument.
        /// </summary>
        public static JJournal CreateJournalReleState(Int32 id)
        {
            JJournal journal = new JJournal(id, 4907);

            journal.AddJEventValue(new JEventValue(5120, "", JEventValue.ViewerTypes.Int64TextBox));
            journal.AddJEventValue(new JEventValue(5203, "", JEventValue.ViewerTypes.StringTextBox));
            // The 4855 source is the only one in this journal that passes true as its final
            // argument.
            journal.AddJSource(new Journal_StatReleAlrm(4852, 0, 24, false, 12, false));
            journal.AddJSource(new Journal_StatReleAlrm(4853, 1, 25, false, 12, false));
            journal.AddJSource(new Journal_StatReleAlrm(4854, 2, 26, false, 12, false));
            journal.AddJSource(new Journal_StatReleAlrm(4855, 3, 27, false, 12, true));
            return journal;
        }

        /// <summary>
        /// Journal number 4909 with the standard write-value layout. Its three sources are the
        /// 4811, 4812 and 4813 entries of CreateJournalWrite, renumbered 0–2.
        /// </summary>
        public static JJournal CreateJournalKONTROL_W(Int32 id)
        {
            JJournal journal = new JJournal(id, 4909);

            journal.AddJEventValue(new JEventValue(5120, "", JEventValue.ViewerTypes.Int64TextBox));
            JEventValue xNF = new JEventValue(5201, "", JEventValue.ViewerTypes.ListBox);
            for (Int32 i = 0; i < 6; i++)
                xNF.AddItem(i + 5001);
            journal.AddJEventValue(xNF);
            JEventValue xPhA = new JEventValue(5200, "", JEventValue.ViewerTypes.ListBox);
            for (Int32 i = 0; i < 4; i++)
                xPhA.AddItem(i + 5020);
            journal.AddJEventValue(xPhA);
            journal.AddJEventValue(new JEventValue(5202, "", JEventValue.ViewerTypes.StringTextBox));
            journal.AddJSource(new Journal_Write(4811, 0, 14, true, 12));
            journal.AddJSource(new Journal_WriteWithBitCaptions(4812, 1, 15, 5238, true, 12));
            journal.AddJSource(new Journal_WriteWithBitCaptions(4813, 2, 16, 5242, true, 12));
            return journal;
        }

        /// <summary>
        /// Starts identical to CreateJournalKONTROL_W, including journal number 4909, then appends
        /// five sources that also appear in CreateJournalWriteSpodes.
        /// </summary>
        public static JJournal CreateJournalKONTROL_W_Spds(Int32 id)
        {
            JJournal journal = new JJournal(id, 4909);

            journal.AddJEventValue(new JEventValue(5120, "", JEventValue.ViewerTypes.Int64TextBox));
            JEventValue xNF = new JEventValue(5201, "", JEventValue.ViewerTypes.ListBox);
            for (Int32 i = 0; i < 6; i++)
                xNF.AddItem(i + 5001);
            journal.AddJEventValue(xNF);
            JEventValue xPhA = new JEventValue(5200, "", JEventValue.ViewerTypes.ListBox);
            for (Int32 i = 0; i < 4; i++)
                xPhA.AddItem(i + 5020);
            journal.AddJEventValue(xPhA);
            journal.AddJEventValue(new JEventValue(5202, "", JEventValue.ViewerTypes.StringTextBox));
            journal.AddJSource(new Journal_Write(4811, 0, 14, true, 12));
            journal.AddJSource(new Journal_WriteWithBitCaptions(4812, 1, 15, 5238, true, 12));
            journal.AddJSource(new Journal_WriteWithBitCaptions(4813, 2, 16, 5242, true, 12));
            journal.AddJSource(new Journal_Write(4892, 3, 28, true, 12));
            // The 4893 source passes 20060 here, while the 4893 source in CreateJournalWriteSpodes
            // passes 7893.
            journal.AddJSource(new Journal_WriteWithBitCaptions(4893, 4, 29, 20060, true, 12));
            journal.AddJSource(new Journal_Write(4894, 5, 30, true, 12));
            journal.AddJSource(new Journal_Write(4895, 6, 31, true, 12));
            journal.AddJSource(new Journal_Write(4896, 7, 32, true, 12));
            return journal;
        }

        /// <summary>
        /// Uses journal number 4910 with five Journal_Events. Their first arguments are 4824–4828,
        /// their third arguments 28–32, and their fourth arguments rise by 10 from 5280 to 5320.
        /// These are entries 6–10 of CreateJournalBuffWrite, renumbered 0–4.
        /// </summary>
        public static JJournal CreateJournalKONTROL_WB(Int32 id)
        {
            JJournal journal = new JJournal(id, 4910);
            journal.AddJEventValue(new JEventValue(5120, "", JEventValue.ViewerTypes.Int64TextBox));
            journal.AddJEventValue(new JEventValue(5204, "", JEventValue.ViewerTypes.StringTextBox));
            journal.AddJSource(new Journal_Events(4824, 0, 28, 5280, true, 12));
            journal.AddJSource(new Journal_Events(4825, 1, 29, 5290, true, 12));
            journal.AddJSource(new Journal_Events(4826, 2, 30, 5300, true, 12));
            journal.AddJSource(new Journal_Events(4827, 3, 31, 5310, true, 12));
            journal.AddJSource(new Journal_Events(4828, 4, 32, 5320, true, 12));
            return journal;
        }

        /// <summary>
        /// Uses journal number 4911 with ten sources of four types. The 4843 and 4844 sources both
        /// pass 5350, which the 4849 source in CreateJournalTimeSync also passes.
        /// </summary>
        public static JJournal CreateJournalKONTROL_STAT(Int32 id)
        {
            JJournal journal = new JJournal(id, 4911);

            journal.AddJEventValue(new JEventValue(5120, "", JEventValue.ViewerTypes.Int64TextBox));
            journal.AddJEventValue(new JEventValue(5204, "", JEventValue.ViewerTypes.StringTextBox));
            journal.AddJSource(new Journal_Events(4834, 0, 6, 7800, false, 12));
            journal.AddJSource(new Journal_Events(4835, 1, 7, 7810, false, 4));
            journal.AddJSource(new Journal_DeviatVolta(4836, 2, 8, false, 20));
            journal.AddJSource(new Journal_DeviatCurre(4837, 3, 9, false, 20));
            journal.AddJSource(new Journal_EvNum(4842, 4, 14, 7830, false, 20));
            journal.AddJSource(new Journal_EvNum(4843, 5, 15, 5350, false, 20));
            journal.AddJSource(new Journal_EvNum(4844, 6, 16, 5350, false, 20));
            journal.AddJSource(new Journal_EvNum(4845, 7, 17, 7880, false, 4));
            journal.AddJSource(new Journal_Events(4846, 8, 18, 7870, false, 12));
            // Second use in this class of the seven-argument Journal_Events form, with 7859 before
            // the final 12.
            journal.AddJSource(new Journal_Events(4847, 9, 19, 7860, false, 7859, 12));
            return journal;
        }

        /// <summary>
        /// Uses journal number 4900, passes true to the JJournal constructor and adds thirteen
        /// Journal_Events, each with true. Third arguments run from 22 to 34. The first four share
        /// 5340; the fourth differs from the first three only in its last argument, 12 instead of
        /// 4.
        /// </summary>
        public static JJournal CreateJournalBuffWrite(Int32 id)
        {
            JJournal journal = new JJournal(id, 4900, true);
            journal.AddJEventValue(new JEventValue(5120, "", JEventValue.ViewerTypes.Int64TextBox));
            journal.AddJEventValue(new JEventValue(5202, "", JEventValue.ViewerTypes.StringTextBox));
            journal.AddJSource(new Journal_Events(4818, 0, 22, 5340, true, 4));
            journal.AddJSource(new Journal_Events(4819, 1, 23, 5340, true, 4));
            journal.AddJSource(new Journal_Events(4820, 2, 24, 5340, true, 4));
            journal.AddJSource(new Journal_Events(4821, 3, 25, 5340, true, 12));
            journal.AddJSource(new Journal_Events(4822, 4, 26, 5261, true, 12));
            journal.AddJSource(new Journal_Events(4823, 5, 27, 5270, true, 12));
            journal.AddJSource(new Journal_Events(4824, 6, 28, 5280, true, 12));
            journal.AddJSource(new Journal_Events(4825, 7, 29, 5290, true, 12));
            journal.AddJSource(new Journal_Events(4826, 8, 30, 5300, true, 12));
            journal.AddJSource(new Journal_Events(4827, 9, 31, 5310, true, 12));
            journal.AddJSource(new Journal_Events(4828, 10, 32, 5320, true, 12));
            journal.AddJSource(new Journal_Events(4829, 11, 33, 5328, true, 12));
            journal.AddJSource(new Journal_Events(4863, 12, 34, 5390, true, 4));
            return journal;
        }

        /// <summary>
        /// Uses journal number 4799 (true flag) with the standard write-value layout and nineteen
        /// sources. Third arguments run 1, then 3 through 20, skipping 2. The last is a
        /// Journal_PayMent whose final argument is false.
        /// </summary>
        public static JJournal CreateJournalWrite(Int32 id)
        {
            JJournal journal = new JJournal(id, 4799, true);

            journal.AddJEventValue(new JEventValue(5120, "", JEventValue.ViewerTypes.Int64TextBox));
            JEventValue xNF = new JEventValue(5201, "", JEventValue.ViewerTypes.ListBox);
            for (Int32 i = 0; i < 6; i++)
                xNF.AddItem(i + 5001);
            journal.AddJEventValue(xNF);
            JEventValue xPhA = new JEventValue(5200, "", JEventValue.ViewerTypes.ListBox);
            for (Int32 i = 0; i < 4; i++)
                xPhA.AddItem(i + 5020);
            journal.AddJEventValue(xPhA);
            journal.AddJEventValue(new JEventValue(5202, "", JEventValue.ViewerTypes.StringTextBox));
            journal.AddJSource(new Journal_Write(4800, 0, 1, true, 20));
            journal.AddJSource(new Journal_Write(4802, 1, 3, true, 4));
            journal.AddJSource(new Journal_Write(4803, 2, 4, true, 4));
            journal.AddJSource(new Journal_WriteWithBitCaptions(4804, 3, 5, 5210, true, 4));
            journal.AddJSource(new Journal_WriteWithBitCaptions(4899, 4, 6, 5245, true, 4));
            journal.AddJSource(new Journal_WriteWithBitCaptions(4865, 5, 7, 5249, true, 4));
            journal.AddJSource(new Journal_WriteWithBitCaptions(4866, 6, 8, 5249, true, 4));
            journal.AddJSource(new Journal_WriteWithBitCaptions(4806, 7, 9, 5219, true, 12));
            journal.AddJSource(new Journal_WriteWithBitCaptions(4807, 8, 10, 5230, true, 4));
            journal.AddJSource(new Journal_WriteWithBitCaptions(4808, 9, 11, 5230, true, 4));
            journal.AddJSource(new Journal_WriteWithBitCaptions(4809, 10, 12, 5230, true, 4));
            journal.AddJSource(new Journal_WriteWithBitCaptions(4810, 11, 13, 5230, true, 4));
            journal.AddJSource(new Journal_Write(4811, 12, 14, true, 12));
            journal.AddJSource(new Journal_WriteWithBitCaptions(4812, 13, 15, 5238, true, 12));
            journal.AddJSource(new Journal_WriteWithBitCaptions(4813, 14, 16, 5242, true, 12));
            journal.AddJSource(new Journal_WriteWithBitCaptions(4814, 15, 17, 5250, true, 20));
            journal.AddJSource(new Journal_Write(4815, 16, 18, true, 12));
            journal.AddJSource(new Journal_WriteWithBitCaptions(4816, 17, 19, 5377, true, 12));
            // CreateJournalWriteSpodes builds the same Journal_PayMent but passes true as the
            // final argument.
            journal.AddJSource(new Journal_PayMent(4817, 18, 20, true, 12, false));
            return journal;
        }

        /// <summary>
        /// Uses journal number 3494 (true flag). Unlike the other write-style factories, it
        /// registers only 5120 and the NF list, with no PhA list or string value. It then attaches
        /// two Journal_PSW sources.
        /// </summary>
        public static JJournal CreateJournalPSW(Int32 id)
        {
            JJournal journal = new JJournal(id, 3494, true);

            journal.AddJEventValue(new JEventValue(5120, "", JEventValue.ViewerTypes.Int64TextBox));
            JEventValue xNF = new JEventValue(5201, "", JEventValue.ViewerTypes.ListBox);
            for (Int32 i = 0; i < 6; i++)
                xNF.AddItem(i + 5001);
            journal.AddJEventValue(xNF);
            journal.AddJSource(new Journal_PSW(4861, 0, 33, false, 12));
            journal.AddJSource(new Journal_PSW(4862, 1, 34, false, 4));
            return journal;
        }

        /// <summary>
        /// Registers the same four-value layout as CreateJournalWrite under journal number 5702,
        /// which it shares with CreateJournalTimeQualWRBuf. Its single source is the 4897 entry of
        /// CreateJournalWriteSpodes, at position 0 here.
        /// </summary>
        public static JJournal CreateJournalTimeQualWRBufSpds(Int32 id)
        {
            JJournal journal = new JJournal(id, 5702);

            journal.AddJEventValue(new JEventValue(5120, "", JEventValue.ViewerTypes.Int64TextBox));
            JEventValue xNF = new JEventValue(5201, "", JEventValue.ViewerTypes.ListBox);
            for (Int32 i = 0; i < 6; i++)
                xNF.AddItem(i + 5001);
            journal.AddJEventValue(xNF);
            JEventValue xPhA = new JEventValue(5200, "", JEventValue.ViewerTypes.ListBox);
            for (Int32 i = 0; i < 4; i++)
                xPhA.AddItem(i + 5020);
            journal.AddJEventValue(xPhA);
            journal.AddJEventValue(new JEventValue(5202, "", JEventValue.ViewerTypes.StringTextBox));
            journal.AddJSource(new Journal_WriteWithBitCaptions(4897, 0, 33, 5332, true, 12));
            return journal;
        }

        /// <summary>
        /// Uses journal number 10650 (true flag): value 5120, then eight string values, then one
        /// Journal_VOLTAPOW built from only two arguments.
        /// </summary>
        public static JJournal CreateJournalVoltaPow(Int32 id)
        {
            JJournal journal = new JJournal(id, 10650, true);

            journal.AddJEventValue(new JEventValue(5120, "", JEventValue.ViewerTypes.Int64TextBox));
            // i = 0 gives 10651 and i = 7 gives 10658, so eight StringTextBox values numbered
            // 10651–10658.
            for (Int32 i = 0; i < 8; i++)
            {
                journal.AddJEventValue(new JEventValue(10651 + i, "", JEventValue.ViewerTypes.StringTextBox));
            }
            journal.AddJSource(new Journal_VOLTAPOW(10650, 0));
            return journal;
        }

        
        /// <summary>
        /// Same shape as CreateJournalVoltaPow with six string values. i = 0 gives 10660 and i = 5
        /// gives 10665, just above the journal number 10659.
        /// </summary>
        public static JJournal CreateJournalVoltUUUUU(Int32 id)
        {
            JJournal journal = new JJournal(id, 10659, true);

            journal.AddJEventValue(new JEventValue(5120, "", JEventValue.ViewerTypes.Int64TextBox));
            for (Int32 i = 0; i < 6; i++)
            {
                journal.AddJEventValue(new JEventValue(10660 + i, "", JEventValue.ViewerTypes.StringTextBox));
            }
            journal.AddJSource(new Journal_UUU(10659, 0));
            return journal;
        }

        /// <summary>
        /// Uses the only DateTimePicker value in this class (10667). Its two-argument
        /// Journal_BreakVoltaQ___ differs from the five-argument Journal_BreakVoltaQ used
        /// elsewhere.
        /// </summary>
        public static JJournal CreateJournalUSwitchOff(Int32 id)
        {
            JJournal journal = new JJournal(id, 10666);
            journal.AddJEventValue(new JEventValue(5120, "", JEventValue.ViewerTypes.Int64TextBox));
            journal.AddJEventValue(new JEventValue(10667, "", JEventValue.ViewerTypes.DateTimePicker));
            journal.AddJEventValue(new JEventValue(10668, "", JEventValue.ViewerTypes.StringTextBox));
            journal.AddJSource(new Journal_BreakVoltaQ___(10666, 0));
            return journal;
        }
        /// <summary>
        /// Matches CreateJournalWrite's journal number 4799 and value layout. It has no 4866
        /// source, so from 4806 on the second arguments are one lower than there. Journal_PayMent
        /// gets true instead of false, and twelve more sources follow, 4886–4898 with third
        /// arguments 22–34, for 31 sources at positions 0–30.
        /// </summary>
        public static JJournal CreateJournalWriteSpodes(Int32 id)
        {
            JJournal journal = new JJournal(id, 4799, true);

            journal.AddJEventValue(new JEventValue(5120, "", JEventValue.ViewerTypes.Int64TextBox));
            JEventValue xNF = new JEventValue(5201, "", JEventValue.ViewerTypes.ListBox);
            for (Int32 i = 0; i < 6; i++)
                xNF.AddItem(i + 5001);
            journal.AddJEventValue(xNF);
            JEventValue xPhA = new JEventValue(5200, "", JEventValue.ViewerTypes.ListBox);
            for (Int32 i = 0; i < 4; i++)
                xPhA.AddItem(i + 5020);
            journal.AddJEventValue(xPhA);
            journal.AddJEventValue(new JEventValue(5202, "", JEventValue.ViewerTypes.StringTextBox));
            journal.AddJSource(new Journal_Write(4800, 0, 1, true, 20));
            journal.AddJSource(new Journal_Write(4802, 1, 3, true, 4));
            journal.AddJSource(new Journal_Write(4803, 2, 4, true, 4));
            journal.AddJSource(new Journal_WriteWithBitCaptions(4804, 3, 5, 5210, true, 4));
            journal.AddJSource(new Journal_WriteWithBitCaptions(4899, 4, 6, 5245, true, 4));
            journal.AddJSource(new Journal_WriteWithBitCaptions(4865, 5, 7, 5249, true, 4));
            journal.AddJSource(new Journal_WriteWithBitCaptions(4806, 6, 9, 5219, true, 12));
            journal.AddJSource(new Journal_WriteWithBitCaptions(4807, 7, 10, 5230, true, 4));
            journal.AddJSource(new Journal_WriteWithBitCaptions(4808, 8, 11, 5230, true, 4));
            journal.AddJSource(new Journal_WriteWithBitCaptions(4809, 9, 12, 5230, true, 4));
            journal.AddJSource(new Journal_WriteWithBitCaptions(4810, 10, 13, 5230, true, 4));
            journal.AddJSource(new Journal_Write(4811, 11, 14, true, 12));
            journal.AddJSource(new Journal_WriteWithBitCaptions(4812, 12, 15, 5238, true, 12));
            journal.AddJSource(new Journal_WriteWithBitCaptions(4813, 13, 16, 5242, true, 12));
            journal.AddJSource(new Journal_WriteWithBitCaptions(4814, 14, 17, 5250, true, 20));
            journal.AddJSource(new Journal_Write(4815, 15, 18, true, 12));
            journal.AddJSource(new Journal_WriteWithBitCaptions(4816, 16, 19, 5377, true, 12));
            // Final argument true here; CreateJournalWrite passes false to the same constructor
            // with otherwise equal first, third and fourth values.
            journal.AddJSource(new Journal_PayMent(4817, 17, 20, true, 12, true));
            journal.AddJSource(new Journal_Write(4886, 18, 22, true, 4));
            journal.AddJSource(new Journal_Write(4887, 19, 23, true, 4));
            journal.AddJSource(new Journal_Write(4888, 20, 24, true, 4));
            journal.AddJSource(new Journal_Write(4889, 21, 25, true, 12));
            journal.AddJSource(new Journal_Write(4890, 22, 26, true, 12));
            journal.AddJSource(new Journal_Write(4891, 23, 27, true, 12));
            journal.AddJSource(new Journal_Write(4892, 24, 28, true, 12));
            journal.AddJSource(new Journal_WriteWithBitCaptions(4893, 25, 29, 7893, true, 12));
            journal.AddJSource(new Journal_Write(4894, 26, 30, true, 12));
            journal.AddJSource(new Journal_Write(4895, 27, 31, true, 12));
            journal.AddJSource(new Journal_Write(4896, 28, 32, true, 12));
            journal.AddJSource(new Journal_WriteWithBitCaptions(4897, 29, 33, 5332, true, 12));
            journal.AddJSource(new Journal_Write(4898, 30, 34, true, 12));
            return journal;
        }

        /// <summary>
        /// Registers 5120, 5204 and 5202, then the seven-argument Journal_Events also used first in
        /// CreateJournalTimeQualState, under journal number 4838.
        /// </summary>
        public static JJournal CreateJournalQual_QualitySupply(Int32 id)
        {
            JJournal journal = new JJournal(id, 4838);
            journal.AddJEventValue(new JEventValue(5120, "", JEventValue.ViewerTypes.Int64TextBox));
            journal.AddJEventValue(new JEventValue(5204, "", JEventValue.ViewerTypes.StringTextBox));
            journal.AddJEventValue(new JEventValue(5202, "", JEventValue.ViewerTypes.StringTextBox));
            journal.AddJSource(new Journal_Events(4838, 0, 10, 7844, false, 7849, 20));
            return journal;
        }

        /// <summary>
        /// Uses Journal_TextWith_Ms with the same numbers that CreateJournalTimeQualState passes to
        /// Journal_Text for its 4839 source.
        /// </summary>
        public static JJournal CreateJournalQual_UnderVoltaQ(Int32 id)
        {
            JJournal journal = new JJournal(id, 4839);
            journal.AddJEventValue(new JEventValue(5120, "", JEventValue.ViewerTypes.Int64TextBox));
            journal.AddJEventValue(new JEventValue(5204, "", JEventValue.ViewerTypes.StringTextBox));
            journal.AddJEventValue(new JEventValue(5202, "", JEventValue.ViewerTypes.StringTextBox));
            journal.AddJSource(new Journal_TextWith_Ms(4839, 0, 11, 7866, 7865, 7857, false, 12));
            return journal;
        }

        /// <summary>
        /// Differs from CreateJournalQual_UnderVoltaQ in its first four numbers (4840, 12, 7867)
        /// and sixth (7858); 7865 is shared by both.
        /// </summary>
        public static JJournal CreateJournalQual_OverVoltaQ(Int32 id)
        {
            JJournal journal = new JJournal(id, 4840);
            journal.AddJEventValue(new JEventValue(5120, "", JEventValue.ViewerTypes.Int64TextBox));
            journal.AddJEventValue(new JEventValue(5204, "", JEventValue.ViewerTypes.StringTextBox));
            journal.AddJEventValue(new JEventValue(5202, "", JEventValue.ViewerTypes.StringTextBox));
            journal.AddJSource(new Journal_TextWith_Ms(4840, 0, 12, 7867, 7865, 7858, false, 12));
            return journal;
        }

        /// <summary>
        /// Attaches the five-argument Journal_BreakVoltaQ matching the last source of
        /// CreateJournalTimeQualState, at position 0 here.
        /// </summary>
        public static JJournal CreateJournalQual_BreakVoltaQ(Int32 id)
        {
            JJournal journal = new JJournal(id, 4841);
            journal.AddJEventValue(new JEventValue(5120, "", JEventValue.ViewerTypes.Int64TextBox));
            journal.AddJEventValue(new JEventValue(5204, "", JEventValue.ViewerTypes.StringTextBox));
            journal.AddJEventValue(new JEventValue(5202, "", JEventValue.ViewerTypes.StringTextBox));
            journal.AddJSource(new Journal_BreakVoltaQ(4841, 0, 13, false, 12));
            return journal;
        }
    }
}
