/*
 * Builds DataItem descriptors for a DLMS meter family and supplies the reader methods that fill
 * them. Each Create method makes a DataItem, gives it the same initialisation except for the
 * FixCadr pair, attaches tariff 6002, appends a fixed list of DataMC entries and registers
 * instance methods on the item's OnGetData, OnGetData40 and OnGetDataLastIndex events. Each reader
 * is a fixed sequence of GetDLMSDatasByGroupMCID or GetDLMSDatas40ByGroupMCID calls. Each call
 * passes a six-group OBIS logical name and a running index from zero; apart from the load items,
 * the number of indexes equals the number of DataMC entries its factory added. The CData40 readers
 * end by stamping every record in the list with one meter time from
 * ReadDataTools.GetCurrentDTTime, and none of these methods writes a field.
 */
using System;
using System.Collections.Generic;
using Zaltetra;
using Zaltetra.Data;
using dlms_vers_v1;

namespace dlms_vers_v3
{
    unsafe partial class SpodesDataQual1_9
    {
        /// <summary>
        /// Empty constructor. The readers are instance methods, so every DataItem built here holds
        /// a reference to the instance that registered them.
        /// </summary>
        public SpodesDataQual1_9()
        {
        }

        /// <summary>
        /// Builds the item read by GetQualData_208 and GetQualData40_208: twelve DataMC entries,
        /// matching the twelve indexes 0 to 11 those readers pass.
        /// </summary>
        public DataItem CreateItem208(int id, int captID, bool visivle)
        {
            // id, captID and visivle go straight into the DataItem constructor; nothing here
            // checks them.
            DataItem item = new DataItem(id, captID, visivle);
            // All factories in this class pass these values except the two FixCadr factories,
            // which pass 6 instead of 0 as the third argument.
            item.InitDataItem(true, false, 0, 6, 1);

            // Every factory attaches the single tariff 6002 before adding any DataMC entry.
            item.AddTarif(6002);
            // The first three entries pass 10 as their fourth argument and the rest pass 0. The
            // matching reader calls 0 to 2 pass 3 as their second argument and the later calls
            // pass 0, the same split that CreateItem and GetQualData show.
            item.AddMC(new DataMC(2412, 3, 6, 10, false)); //A+
            item.AddMC(new DataMC(2404, 3, 10, 10, false)); //P+ 

            // P1+ and P2+ take third arguments 33 and 477; 477 is used by no other entry in this
            // class.
            item.AddMC(new DataMC(2408, 3, 14, 10, false)); //Q+
            item.AddMC(new DataMC(2431, 3, 33, 0, false)); //P1+
            item.AddMC(new DataMC(2432, 3, 477, 0, false)); //P2+

            item.AddMC(new DataMC(2470, 3, 26, 0, false)); //U
            item.AddMC(new DataMC(2471, 3, 22, 0, false)); //I
            item.AddMC(new DataMC(2440, 3, 40, 0, false)); //Cos

            item.AddMC(new DataMC(2438, 3, 37, 0, false)); //MAX  
            // These two entries pass 0 as their third argument. The same ids 20402 and 20403
            // reappear with other arguments in the load factories.
            item.AddMC(new DataMC(20402, 3, 0, 0, false)); //Time predel P+* 

            item.AddMC(new DataMC(20403, 3, 0, 0, false)); //Time predel A+*
            // MDamount here is id 24093, while CreateItem uses 23959; both pass 18 as the third
            // argument.
            item.AddMC(new DataMC(24093, 3, 18, 0, false)); //MDamount

            // OnGetData receives the CData reader and OnGetData40 receives the CData40 reader with
            // the same twelve requests.
            item.OnGetData += new GetDataItemEventHandler(GetQualData_208);
            item.OnGetData40 += new GetDataItem40EventHandler(GetQualData40_208);
            // GetDataLastIndex ignores the item and returns 1. Every Qual and FixCadr factory
            // registers it, but the load, Strange and U factories do not.
            item.OnGetDataLastIndex += new GetDataLastIndexEventHandler(GetDataLastIndex);
            // Building the item reads nothing from the meter; reads happen only when one of its
            // events invokes a registered method.
            return item;
        }



        /// <summary>
        /// Builds the item read by GetQualData and GetQualData40: 36 DataMC entries, matching the
        /// 36 indexes 0 to 35 those readers pass. Adding or removing an entry without a matching
        /// reader call breaks that one-to-one count.
        /// </summary>
        public DataItem CreateItem(int id, int captID, bool visivle)
        {
            DataItem item = new DataItem(id, captID, visivle);
            // Same initialisation as CreateItem208; the two items differ only in their DataMC
            // lists and handlers.
            item.InitDataItem(true, false, 0, 6, 1);

            item.AddTarif(6002);
            // In each group of four, the entry without a phase comment comes first (2404, 2408,
            // 2412) and its three phase ids follow.
            item.AddMC(new DataMC(2404, 3, 10, 10, false));
            item.AddMC(new DataMC(2401, 3, 11, 10, false)); //P+ A
            item.AddMC(new DataMC(2402, 3, 12, 10, false)); //P+ B
            item.AddMC(new DataMC(2403, 3, 13, 10, false)); //P+ C

            item.AddMC(new DataMC(2408, 3, 14, 10, false));
            item.AddMC(new DataMC(2405, 3, 15, 10, false)); //Q+ A
            item.AddMC(new DataMC(2406, 3, 16, 10, false)); //Q+ B
            item.AddMC(new DataMC(2407, 3, 17, 10, false)); //Q+ C

            // These twelve energy entries are the only ones here that pass 10 as their fourth
            // argument, and GetQualData passes 3 for exactly its first twelve indexes.
            item.AddMC(new DataMC(2412, 3, 6, 10, false));    //A+
            item.AddMC(new DataMC(2409, 3, 7, 10, false)); //A+ A
            item.AddMC(new DataMC(2410, 3, 8, 10, false)); //A+ B
            item.AddMC(new DataMC(2411, 3, 9, 10, false)); //A+ C

            item.AddMC(new DataMC(2420, 3, 34, 0, false)); //U A
            item.AddMC(new DataMC(2421, 3, 35, 0, false)); //U B
            item.AddMC(new DataMC(2422, 3, 36, 0, false)); //U C

            item.AddMC(new DataMC(2417, 3, 27, 0, false)); //I A
            item.AddMC(new DataMC(2418, 3, 28, 0, false)); //I B
            item.AddMC(new DataMC(2419, 3, 29, 0, false)); //I C

            item.AddMC(new DataMC(2423, 3, 23, 0, false)); //AngelI A
            item.AddMC(new DataMC(2424, 3, 24, 0, false)); //AngelI B
            item.AddMC(new DataMC(2425, 3, 25, 0, false)); //AngelI C

            // Third argument 40 is used by every Cos entry in this class, including the FixCadr
            // ones.
            item.AddMC(new DataMC(2426, 3, 22, 0, false)); //I сумм
            item.AddMC(new DataMC(2440, 3, 40, 0, false)); //Cos

            item.AddMC(new DataMC(2442, 3, 238, 0, false)); //Angel U A
            item.AddMC(new DataMC(2443, 3, 239, 0, false)); //Angel U B
            item.AddMC(new DataMC(2444, 3, 240, 0, false)); //Angel U C

            // The three MAX entries take third arguments 37 to 39; CreateItem208 gives its single
            // MAX entry 37 as well.
            item.AddMC(new DataMC(2434, 3, 37, 0, false)); //MAX P +
            item.AddMC(new DataMC(2435, 3, 38, 0, false)); //MAX P - 
            item.AddMC(new DataMC(2436, 3, 39, 0, false)); //MAX Q +

            item.AddMC(new DataMC(8650, 3, 30, 0, false)); //F
            item.AddMC(new DataMC(8651, 3, 31, 0, false)); //U сум
            item.AddMC(new DataMC(8652, 3, 32, 0, false)); //P сум

            // The three PF entries and MDamount are the four entries CreateItemEgypt omits.
            // GetQualData passes the four extra indexes 32 to 35, while the Egypt readers stop at
            // 31.
            item.AddMC(new DataMC(23954, 3, 19, 0, false)); //PF A
            item.AddMC(new DataMC(23955, 3, 20, 0, false)); //PF B
            item.AddMC(new DataMC(23956, 3, 21, 0, false)); //PF C

            item.AddMC(new DataMC(23959, 3, 18, 0, false)); //MDamount

            // Registers the CreateItem readers together with GetDataLastIndex, which all Qual and
            // FixCadr items share.
            item.OnGetData += new GetDataItemEventHandler(GetQualData);
            item.OnGetData40 += new GetDataItem40EventHandler(GetQualData40);
            item.OnGetDataLastIndex += new GetDataLastIndexEventHandler(GetDataLastIndex);
            return item;
        }
        /// <summary>
        /// Uses the same first 32 DataMC entries as CreateItem, in the same order and with the same
        /// arguments, but drops the PF and MDamount tail. Its readers pass indexes 0 to 31 only.
        /// </summary>
        public DataItem CreateItemEgypt(int id, int captID, bool visivle)
        {
            DataItem item = new DataItem(id, captID, visivle);
            item.InitDataItem(true, false, 0, 6, 1);

            item.AddTarif(6002);
            // From here to the 8652 entry the list copies CreateItem line for line, so a change to
            // one list usually needs checking against the other.
            item.AddMC(new DataMC(2404, 3, 10, 10, false));
            item.AddMC(new DataMC(2401, 3, 11, 10, false)); //P+ A
            item.AddMC(new DataMC(2402, 3, 12, 10, false)); //P+ B
            item.AddMC(new DataMC(2403, 3, 13, 10, false)); //P+ C

            item.AddMC(new DataMC(2408, 3, 14, 10, false));
            item.AddMC(new DataMC(2405, 3, 15, 10, false)); //Q+ A
            item.AddMC(new DataMC(2406, 3, 16, 10, false)); //Q+ B
            item.AddMC(new DataMC(2407, 3, 17, 10, false)); //Q+ C

            item.AddMC(new DataMC(2412, 3, 6, 10, false));    //A+
            item.AddMC(new DataMC(2409, 3, 7, 10, false)); //A+ A
            item.AddMC(new DataMC(2410, 3, 8, 10, false)); //A+ B
            item.AddMC(new DataMC(2411, 3, 9, 10, false)); //A+ C

            item.AddMC(new DataMC(2420, 3, 34, 0, false)); //U A
            item.AddMC(new DataMC(2421, 3, 35, 0, false)); //U B
            item.AddMC(new DataMC(2422, 3, 36, 0, false)); //U C

            item.AddMC(new DataMC(2417, 3, 27, 0, false)); //I A
            item.AddMC(new DataMC(2418, 3, 28, 0, false)); //I B
            item.AddMC(new DataMC(2419, 3, 29, 0, false)); //I C

            item.AddMC(new DataMC(2423, 3, 23, 0, false)); //AngelI A
            item.AddMC(new DataMC(2424, 3, 24, 0, false)); //AngelI B
            item.AddMC(new DataMC(2425, 3, 25, 0, false)); //AngelI C

            item.AddMC(new DataMC(2426, 3, 22, 0, false)); //I сумм
            item.AddMC(new DataMC(2440, 3, 40, 0, false)); //Cos

            item.AddMC(new DataMC(2442, 3, 238, 0, false)); //Angel U A
            item.AddMC(new DataMC(2443, 3, 239, 0, false)); //Angel U B
            item.AddMC(new DataMC(2444, 3, 240, 0, false)); //Angel U C

            item.AddMC(new DataMC(2434, 3, 37, 0, false)); //MAX P +
            item.AddMC(new DataMC(2435, 3, 38, 0, false)); //MAX P - 
            item.AddMC(new DataMC(2436, 3, 39, 0, false)); //MAX Q +

            item.AddMC(new DataMC(8650, 3, 30, 0, false)); //F
            item.AddMC(new DataMC(8651, 3, 31, 0, false)); //U сум
            item.AddMC(new DataMC(8652, 3, 32, 0, false)); //P сум

            // GetQualDataEgypt and GetQualData40Egypt repeat the first 32 calls of GetQualData and
            // GetQualData40 unchanged.
            item.OnGetData += new GetDataItemEventHandler(GetQualDataEgypt);
            item.OnGetData40 += new GetDataItem40EventHandler(GetQualData40Egypt);
            item.OnGetDataLastIndex += new GetDataLastIndexEventHandler(GetDataLastIndex);
            return item;
        }

        /// <summary>
        /// Builds a FixCadr item of 46 DataMC entries with ids 20613 to 20658, each added once in
        /// ascending order. It is read through GetFixCadrData and GetFixCadrData40.
        /// </summary>
        public DataItem CreateItemFixCadr(int id, int captID, bool visivle)
        {
            DataItem item = new DataItem(id, captID, visivle);
            // Third argument 6 appears only here and in CreateItemFixCadr207; every other factory
            // passes 0.
            item.InitDataItem(true, false, 6, 6, 1);

            item.AddTarif(6002);
            // Voltage, current, angle and Cos entries reuse the third arguments 34 to 36, 27 to
            // 29, 238 to 240 and 40 that CreateItem gives its matching entries.
            item.AddMC(new DataMC(20613, 3, 34, 0, false)); //U A
            item.AddMC(new DataMC(20614, 3, 35, 0, false)); //U B
            item.AddMC(new DataMC(20615, 3, 36, 0, false)); //U C

            item.AddMC(new DataMC(20616, 3, 27, 0, false)); //I A
            item.AddMC(new DataMC(20617, 3, 28, 0, false)); //I B
            item.AddMC(new DataMC(20618, 3, 29, 0, false)); //I C

            item.AddMC(new DataMC(20619, 3, 22, 0, false)); //U_
            item.AddMC(new DataMC(20620, 3, 23, 0, false)); //I_

            item.AddMC(new DataMC(20621, 3, 24, 0, false)); //Fi_ A
            item.AddMC(new DataMC(20622, 3, 25, 0, false)); //Fi_ B
            item.AddMC(new DataMC(20623, 3, 40, 0, false)); //Cos_

            item.AddMC(new DataMC(20624, 3, 6, 10, false));    //A+
            item.AddMC(new DataMC(20625, 3, 7, 10, false)); //A+ A
            item.AddMC(new DataMC(20626, 3, 8, 10, false)); //A+ B
            item.AddMC(new DataMC(20627, 3, 9, 10, false)); //A+ C

            item.AddMC(new DataMC(20628, 3, 10, 10, false)); // +A
            item.AddMC(new DataMC(20629, 3, 11, 10, false)); // +A A
            item.AddMC(new DataMC(20630, 3, 12, 10, false)); // +A B
            item.AddMC(new DataMC(20631, 3, 13, 10, false)); // +A C

            item.AddMC(new DataMC(20632, 3, 14, 10, false)); //_
            item.AddMC(new DataMC(20633, 3, 15, 10, false)); // _A A
            item.AddMC(new DataMC(20634, 3, 16, 10, false)); // _A B
            item.AddMC(new DataMC(20635, 3, 17, 10, false)); // _A C

            // These two entries pass 0 as their third argument, while the energy entries around
            // them pass 6 to 17.
            item.AddMC(new DataMC(20636, 3, 0, 10, false)); // +A +R

            item.AddMC(new DataMC(20637, 3, 0, 10, false)); // +A -R

            item.AddMC(new DataMC(20638, 3, 238, 0, false)); //Angel U A
            item.AddMC(new DataMC(20639, 3, 239, 0, false)); //Angel U B
            item.AddMC(new DataMC(20640, 3, 240, 0, false)); //Angel U C

            // From here on every entry passes 10 as its fourth argument. The P+ max and P- max
            // entries both take 301, and the third argument then runs 1 to 4 and 258 to 269.
            item.AddMC(new DataMC(20641, 3, 301, 10, false)); // P+ max
            item.AddMC(new DataMC(20642, 3, 301, 10, false)); // P- max
            item.AddMC(new DataMC(20643, 3, 1, 10, false)); //   Q+ max
            item.AddMC(new DataMC(20644, 3, 2, 10, false)); //   Q- max

            item.AddMC(new DataMC(20645, 3, 3, 10, false)); //    S max

            item.AddMC(new DataMC(20646, 3, 4, 10, false)); //   I1 max
            item.AddMC(new DataMC(20647, 3, 258, 10, false)); //   I2 max
            item.AddMC(new DataMC(20648, 3, 259, 10, false)); //   I3 max

            item.AddMC(new DataMC(20649, 3, 260, 10, false)); //   P1 max
            item.AddMC(new DataMC(20650, 3, 261, 10, false)); //   P2 max
            item.AddMC(new DataMC(20651, 3, 262, 10, false)); //   P3 max


            item.AddMC(new DataMC(20652, 3, 263, 10, false)); //   Q1 max
            item.AddMC(new DataMC(20653, 3, 264, 10, false)); //   Q2 max
            item.AddMC(new DataMC(20654, 3, 265, 10, false)); //   Q3 max

            item.AddMC(new DataMC(20655, 3, 266, 10, false)); //   S1 max
            item.AddMC(new DataMC(20656, 3, 267, 10, false)); //   S2 max
            item.AddMC(new DataMC(20657, 3, 268, 10, false)); //   S3 max

            item.AddMC(new DataMC(20658, 3, 269, 10, false)); //   Freq max

            // Shares GetFixCadrData, GetFixCadrData40 and GetDataLastIndex with
            // CreateItemFixCadr207. A change to those readers affects both items, even though
            // their lists differ: 46 entries here and 13 there.
            item.OnGetData += new GetDataItemEventHandler(GetFixCadrData);
            item.OnGetData40 += new GetDataItem40EventHandler(GetFixCadrData40);
            item.OnGetDataLastIndex += new GetDataLastIndexEventHandler(GetDataLastIndex);

            return item;
        }

        /// <summary>
        /// Smaller FixCadr item: 13 DataMC entries with contiguous ids 20600 to 20612.
        /// </summary>
        public DataItem CreateItemFixCadr207(int id, int captID, bool visivle)
        {
            DataItem item = new DataItem(id, captID, visivle);
            // Same initialisation as CreateItemFixCadr, including third argument 6.
            item.InitDataItem(true, false, 6, 6, 1);

            item.AddTarif(6002);
            // The three voltage entries share third argument 33, while CreateItemFixCadr gives
            // each phase its own value.
            item.AddMC(new DataMC(20600, 3, 33, 0, false)); //U RMS L1
            item.AddMC(new DataMC(20601, 3, 33, 0, false)); //U RMS L2
            item.AddMC(new DataMC(20602, 3, 33, 0, false)); //U RMS L3
            item.AddMC(new DataMC(20603, 3, 26, 0, false)); //F
            item.AddMC(new DataMC(20604, 3, 22, 0, false)); //I RMS
            item.AddMC(new DataMC(20605, 3, 40, 0, false)); //Cos

            item.AddMC(new DataMC(20606, 3, 6, 10, false));    //A+
            item.AddMC(new DataMC(20607, 3, 10, 10, false)); //+A
            item.AddMC(new DataMC(20608, 3, 14, 10, false)); //_+A

            // Ids 20609 to 20612 reuse the third arguments 1 to 4 that CreateItemFixCadr gives its
            // Q+ max, Q- max, S max and I1 max entries.
            item.AddMC(new DataMC(20609, 3, 1, 10, false)); //Q+ max
            item.AddMC(new DataMC(20610, 3, 2, 10, false)); //Q- max
            item.AddMC(new DataMC(20611, 3, 3, 10, false)); //S max
            item.AddMC(new DataMC(20612, 3, 4, 10, false)); //I1 max

            // Same three handlers as CreateItemFixCadr, so both FixCadr items are read by the same
            // code.
            item.OnGetData += new GetDataItemEventHandler(GetFixCadrData);
            item.OnGetData40 += new GetDataItem40EventHandler(GetFixCadrData40);
            item.OnGetDataLastIndex += new GetDataLastIndexEventHandler(GetDataLastIndex);

            return item;
        }

        /// <summary>
        /// Builds a four-entry item that registers only OnGetData, so it has no CData40 reader and
        /// no OnGetDataLastIndex handler. The reader GetDataLoad_208 passes indexes 0 and 1.
        /// </summary>
        public DataItem CreateItemLoad208(int id, int captID, bool visivle)
        {
            DataItem item = new DataItem(id, captID, visivle);
            item.InitDataItem(true, false, 0, 6, 1);

            item.AddTarif(6002);
            // Id 20402 is added three times and 20403 once. The 20403 entries in the two load
            // factories are the only DataMC entries in this class that pass 2 as their second
            // argument.
            item.AddMC(new DataMC(20402, 3, 33, 0, false)); //Маска N
            item.AddMC(new DataMC(20403, 2, 4, 0, false)); //Задержка для записи
            item.AddMC(new DataMC(20402, 3, 33, 0, false));//Маска N
            item.AddMC(new DataMC(20402, 3, 33, 0, false));//Маска N

            // Only OnGetData is wired, so raising OnGetData40 on this item runs no method from
            // this class.
            item.OnGetData += new GetDataItemEventHandler(GetDataLoad_208);
            return item;
        }

        /// <summary>
        /// Builds a DataMC list identical to CreateItemLoad208's.
        /// </summary>
        public DataItem CreateItemLoad308(int id, int captID, bool visivle)
        {
            DataItem item = new DataItem(id, captID, visivle);
            item.InitDataItem(true, false, 0, 6, 1);

            item.AddTarif(6002);
            item.AddMC(new DataMC(20402, 3, 33, 0, false)); //Маска N
            item.AddMC(new DataMC(20403, 2, 4, 0, false)); //Задержка для записи
            item.AddMC(new DataMC(20402, 3, 33, 0, false));//Маска N
            item.AddMC(new DataMC(20402, 3, 33, 0, false));//Маска N

            // Registers GetDataLoad_208, the same handler CreateItemLoad208 uses.
            item.OnGetData += new GetDataItemEventHandler(GetDataLoad_208);
            return item;
        }


        /// <summary>
        /// Builds an item of twelve loop-generated DataMC entries read by GetDataStrange; only
        /// OnGetData is registered.
        /// </summary>
        public DataItem CreateItemStrange(int id, int captID, bool visivle)
        {
            DataItem item = new DataItem(id, captID, visivle);
            item.InitDataItem(true, false, 0, 6, 1);

            item.AddTarif(6002);
            //Технологические сообщения
            for (int i = 1; i < 13; i++)
                item.AddMC(new DataMC(i + 20717, 3, 0, 0, false));

            // The loop above runs i from 1 to 12 and adds id i + 20717. For example, i = 1 gives
            // 20718 and i = 12 gives 20729, which makes twelve entries to match GetDataStrange's
            // indexes 0 to 11.
            item.OnGetData += new GetDataItemEventHandler(GetDataStrange);
            return item;
        }
        /// <summary>
        /// Builds seven DataMC entries with ids 23000 to 23006, matching the seven indexes 0 to 6
        /// that GetDataU passes; only OnGetData is registered.
        /// </summary>
        public DataItem CreateItemU(int id, int captID, bool visivle)
        {
            DataItem item = new DataItem(id, captID, visivle);
            item.InitDataItem(true, false, 0, 6, 1);

            item.AddTarif(6002);
            // Third arguments 241 to 245 are used only by this factory.
            item.AddMC(new DataMC(23000, 3, 241, 0, false));
            item.AddMC(new DataMC(23001, 3, 242, 0, false));
            item.AddMC(new DataMC(23002, 3, 243, 0, false));
            item.AddMC(new DataMC(23003, 3, 244, 0, false));
            item.AddMC(new DataMC(23004, 3, 245, 0, false));
            // The last two entries reuse third arguments 241 and 242 from the first two.
            item.AddMC(new DataMC(23005, 3, 241, 0, false));
            item.AddMC(new DataMC(23006, 3, 242, 0, false));
            item.OnGetData += new GetDataItemEventHandler(GetDataU);
            return item;
        }
        /// <summary>
        /// Builds the same twelve loop-generated entries as CreateItemStrange and registers
        /// GetDataStrangeEgypt, whose twelve calls match GetDataStrange's.
        /// </summary>
        public DataItem CreateItemStrangeEgypt(int id, int captID, bool visivle)
        {
            DataItem item = new DataItem(id, captID, visivle);
            item.InitDataItem(true, false, 0, 6, 1);

            item.AddTarif(6002);
            //Технологические сообщения
            for (int i = 1; i < 13; i++)
                item.AddMC(new DataMC(i + 20717, 3, 0, 0, false));

            item.OnGetData += new GetDataItemEventHandler(GetDataStrangeEgypt);
            return item;
        }




        /// <summary>
        /// Handler for OnGetDataLastIndex on the Qual and FixCadr items; it reads nothing and
        /// returns 1 whatever the session.
        /// </summary>
        public uint GetDataLastIndex()
        {
            return 1;
        }

        /// <summary>
        /// Reader for CreateItem208 items. It makes twelve GetDLMSDatasByGroupMCID calls in a fixed
        /// order, each with a logical name, 3 or 0, and an index 0 to 11. Every call receives the
        /// same Session, result list and both pointers unchanged. No result and no IsOpenSes value
        /// is checked between calls.
        /// </summary>
        public void GetQualData_208(SESSION Session, List<CData> datas, void* pProcessCallBack, bool* IsOpenSes)
        {
            // Only calls 0 to 2 pass 3, matching the three CreateItem208 entries whose fourth
            // argument is 10.
            GetDLMSDatasByGroupMCID("1.0.9.7.0.255", 3, 0, Session, datas, pProcessCallBack, IsOpenSes);    //1.0.9.7.0.255
            GetDLMSDatasByGroupMCID("1.0.1.7.0.255", 3, 1, Session, datas, pProcessCallBack, IsOpenSes);    //1.0.1.7.0.255
            GetDLMSDatasByGroupMCID("1.0.3.7.0.255", 3, 2, Session, datas, pProcessCallBack, IsOpenSes);    // +Power max month
            GetDLMSDatasByGroupMCID("1.0.11.7.0.255", 0, 3, Session, datas, pProcessCallBack, IsOpenSes); // E Alarm
            GetDLMSDatasByGroupMCID("1.0.91.7.0.255", 0, 4, Session, datas, pProcessCallBack, IsOpenSes); // Ec All Alarm

            // The names at indexes 5 and 6 (C groups 12 and 13) appear again in GetQualData, where
            // they sit at indexes 21 and 22 along with C group 14.
            GetDLMSDatasByGroupMCID("1.0.12.7.0.255", 0, 5, Session, datas, pProcessCallBack, IsOpenSes); //U
            GetDLMSDatasByGroupMCID("1.0.13.7.0.255", 0, 6, Session, datas, pProcessCallBack, IsOpenSes); //I
            GetDLMSDatasByGroupMCID("1.0.14.7.0.255", 0, 7, Session, datas, pProcessCallBack, IsOpenSes); //Freq

            GetDLMSDatasByGroupMCID("1.0.81.7.4.255", 0, 8, Session, datas, pProcessCallBack, IsOpenSes); // закрыт вх реле кнопки
            // GetDataLoad_208 requests the names at indexes 9 and 10 again, there as its indexes 0
            // and 1.
            GetDLMSDatasByGroupMCID("1.0.91.7.131.255", 0, 9, Session, datas, pProcessCallBack, IsOpenSes); // Time Pover P (1.0.1.7.0.255 sost)
            GetDLMSDatasByGroupMCID("1.0.91.7.132.255", 0, 10, Session, datas, pProcessCallBack, IsOpenSes); // Time Pover A (1.0.1.7.0.255 sost)
            GetDLMSDatasByGroupMCID("1.0.131.7.0.255", 0, 11, Session, datas, pProcessCallBack, IsOpenSes); // A+/- sost
        }

        /// <summary>
        /// Makes the same twelve names, second arguments and indexes as GetQualData_208 through
        /// GetDLMSDatas40ByGroupMCID for CData40 records, then stamps the records with a time.
        /// </summary>
        public void GetQualData40_208(SESSION Session, List<CData40> datas, void* pProcessCallBack, bool* IsOpenSes)
        {
            GetDLMSDatas40ByGroupMCID("1.0.9.7.0.255", 3, 0, Session, datas, pProcessCallBack, IsOpenSes);    //1.0.9.7.0.255
            GetDLMSDatas40ByGroupMCID("1.0.1.7.0.255", 3, 1, Session, datas, pProcessCallBack, IsOpenSes);    //1.0.1.7.0.255
            GetDLMSDatas40ByGroupMCID("1.0.3.7.0.255", 3, 2, Session, datas, pProcessCallBack, IsOpenSes);    // +Power max month
            GetDLMSDatas40ByGroupMCID("1.0.11.7.0.255", 0, 3, Session, datas, pProcessCallBack, IsOpenSes); // E Alarm
            GetDLMSDatas40ByGroupMCID("1.0.91.7.0.255", 0, 4, Session, datas, pProcessCallBack, IsOpenSes); // Ec All Alarm

            GetDLMSDatas40ByGroupMCID("1.0.12.7.0.255", 0, 5, Session, datas, pProcessCallBack, IsOpenSes); //U
            GetDLMSDatas40ByGroupMCID("1.0.13.7.0.255", 0, 6, Session, datas, pProcessCallBack, IsOpenSes); //I
            GetDLMSDatas40ByGroupMCID("1.0.14.7.0.255", 0, 7, Session, datas, pProcessCallBack, IsOpenSes); //Freq

            GetDLMSDatas40ByGroupMCID("1.0.81.7.4.255", 0, 8, Session, datas, pProcessCallBack, IsOpenSes); // закрыт вх реле кнопки
            GetDLMSDatas40ByGroupMCID("1.0.91.7.131.255", 0, 9, Session, datas, pProcessCallBack, IsOpenSes); // Time Pover P (1.0.1.7.0.255 sost)
            GetDLMSDatas40ByGroupMCID("1.0.91.7.132.255", 0, 10, Session, datas, pProcessCallBack, IsOpenSes); // Time Pover A (1.0.1.7.0.255 sost)
            GetDLMSDatas40ByGroupMCID("1.0.131.7.0.255", 0, 11, Session, datas, pProcessCallBack, IsOpenSes); // A+/- sost

            // The meter time is read once, after all the requests, and copied into every element
            // of datas. Records already in the list before this call are overwritten too, so all
            // of them end with the same DT.
            DateTime dt = ReadDataTools.GetCurrentDTTime(Session);
            // An empty list leaves the loop idle, but GetCurrentDTTime has already been called on
            // the session.
            for (int i = 0; i < datas.Count; i++)
                datas[i].DT = dt;
        }

        /// <summary>
        /// Reader for CreateItem items. It makes 36 calls with indexes 0 to 35; the first twelve
        /// pass 3 and the rest pass 0, the same split as the fourth DataMC argument (10 versus 0)
        /// in CreateItem. Like the other CData readers, it sets no DT.
        /// </summary>
        public void GetQualData(SESSION Session, List<CData> datas, void* pProcessCallBack, bool* IsOpenSes)
        {
            GetDLMSDatasByGroupMCID("1.0.1.7.0.255", 3, 0, Session, datas, pProcessCallBack, IsOpenSes); //P+
            GetDLMSDatasByGroupMCID("1.0.21.7.0.255", 3, 1, Session, datas, pProcessCallBack, IsOpenSes); //P+ A
            GetDLMSDatasByGroupMCID("1.0.41.7.0.255", 3, 2, Session, datas, pProcessCallBack, IsOpenSes); //P+ B
            GetDLMSDatasByGroupMCID("1.0.61.7.0.255", 3, 3, Session, datas, pProcessCallBack, IsOpenSes); //P+ C
            GetDLMSDatasByGroupMCID("1.0.3.7.0.255", 3, 4, Session, datas, pProcessCallBack, IsOpenSes);  //Q+ 
            GetDLMSDatasByGroupMCID("1.0.23.7.0.255", 3, 5, Session, datas, pProcessCallBack, IsOpenSes); // Q+ A
            GetDLMSDatasByGroupMCID("1.0.43.7.0.255", 3, 6, Session, datas, pProcessCallBack, IsOpenSes); // Q+ B
            GetDLMSDatasByGroupMCID("1.0.63.7.0.255", 3, 7, Session, datas, pProcessCallBack, IsOpenSes); // Q+ C
            GetDLMSDatasByGroupMCID("1.0.9.7.0.255", 3, 8, Session, datas, pProcessCallBack, IsOpenSes);  //A+
            GetDLMSDatasByGroupMCID("1.0.29.7.0.255", 3, 9, Session, datas, pProcessCallBack, IsOpenSes); // A+ A
            GetDLMSDatasByGroupMCID("1.0.49.7.0.255", 3, 10, Session, datas, pProcessCallBack, IsOpenSes); // A+ B
            GetDLMSDatasByGroupMCID("1.0.69.7.0.255", 3, 11, Session, datas, pProcessCallBack, IsOpenSes); // A+ C

            GetDLMSDatasByGroupMCID("1.0.31.7.0.255", 0, 12, Session, datas, pProcessCallBack, IsOpenSes); //I A
            GetDLMSDatasByGroupMCID("1.0.51.7.0.255", 0, 13, Session, datas, pProcessCallBack, IsOpenSes); //I B
            GetDLMSDatasByGroupMCID("1.0.71.7.0.255", 0, 14, Session, datas, pProcessCallBack, IsOpenSes); //I C

            GetDLMSDatasByGroupMCID("1.0.32.7.0.255", 0, 15, Session, datas, pProcessCallBack, IsOpenSes); //Angel U I A
            GetDLMSDatasByGroupMCID("1.0.52.7.0.255", 0, 16, Session, datas, pProcessCallBack, IsOpenSes); //Angel U I B
            GetDLMSDatasByGroupMCID("1.0.72.7.0.255", 0, 17, Session, datas, pProcessCallBack, IsOpenSes); //Angel U I C

            GetDLMSDatasByGroupMCID("1.0.33.7.0.255", 0, 18, Session, datas, pProcessCallBack, IsOpenSes); //Angel I I A
            GetDLMSDatasByGroupMCID("1.0.53.7.0.255", 0, 19, Session, datas, pProcessCallBack, IsOpenSes); //Angel I I B
            GetDLMSDatasByGroupMCID("1.0.73.7.0.255", 0, 20, Session, datas, pProcessCallBack, IsOpenSes); //Angel I I C

            // The names 1.0.13.7.0.255 and 1.0.14.7.0.255 are also read by GetQualData_208, there
            // as indexes 6 and 7.
            GetDLMSDatasByGroupMCID("1.0.13.7.0.255", 0, 21, Session, datas, pProcessCallBack, IsOpenSes); //I
            GetDLMSDatasByGroupMCID("1.0.14.7.0.255", 0, 22, Session, datas, pProcessCallBack, IsOpenSes); //cosF

            GetDLMSDatasByGroupMCID("1.0.12.7.1.255", 0, 23, Session, datas, pProcessCallBack, IsOpenSes); //Angel U A
            GetDLMSDatasByGroupMCID("1.0.12.7.2.255", 0, 24, Session, datas, pProcessCallBack, IsOpenSes); // Angel U B
            GetDLMSDatasByGroupMCID("1.0.12.7.3.255", 0, 25, Session, datas, pProcessCallBack, IsOpenSes); // Angel U C

            // The 1.0.81.7.x.255 names are requested with E groups 4, 15, 26, 10, 21 and 2, in
            // that order. 1.0.81.7.4.255 is also index 8 in GetQualData_208.
            GetDLMSDatasByGroupMCID("1.0.81.7.4.255", 0, 26, Session, datas, pProcessCallBack, IsOpenSes); //MAX P +
            GetDLMSDatasByGroupMCID("1.0.81.7.15.255", 0, 27, Session, datas, pProcessCallBack, IsOpenSes); // MAX P -
            GetDLMSDatasByGroupMCID("1.0.81.7.26.255", 0, 28, Session, datas, pProcessCallBack, IsOpenSes); // MAX Q +
            GetDLMSDatasByGroupMCID("1.0.81.7.10.255", 0, 29, Session, datas, pProcessCallBack, IsOpenSes); // f
            GetDLMSDatasByGroupMCID("1.0.81.7.21.255", 0, 30, Session, datas, pProcessCallBack, IsOpenSes); // sum U
            GetDLMSDatasByGroupMCID("1.0.81.7.2.255", 0, 31, Session, datas, pProcessCallBack, IsOpenSes); // cum I

            // Indexes 32 to 35 are the four calls that GetQualDataEgypt leaves out.
            GetDLMSDatasByGroupMCID("1.0.128.7.0.255", 0, 32, Session, datas, pProcessCallBack, IsOpenSes); // DPF A
            GetDLMSDatasByGroupMCID("1.0.129.7.0.255", 0, 33, Session, datas, pProcessCallBack, IsOpenSes); // DPF B
            GetDLMSDatasByGroupMCID("1.0.130.7.0.255", 0, 34, Session, datas, pProcessCallBack, IsOpenSes); // DPF C
            // Index 35 uses the same name as index 11 of GetQualData_208.
            GetDLMSDatasByGroupMCID("1.0.131.7.0.255", 0, 35, Session, datas, pProcessCallBack, IsOpenSes); // A+/- sost
        }
        /// <summary>
        /// Mirror of GetQualData for CData40 lists, with the same 36 names, arguments and indexes,
        /// followed by the timestamp pass. Editing one of the two without the other makes the CData
        /// and CData40 reads of a CreateItem item request different values.
        /// </summary>
        public void GetQualData40(SESSION Session, List<CData40> datas, void* pProcessCallBack, bool* IsOpenSes)
        {
            GetDLMSDatas40ByGroupMCID("1.0.1.7.0.255", 3, 0, Session, datas, pProcessCallBack, IsOpenSes); //P+
            GetDLMSDatas40ByGroupMCID("1.0.21.7.0.255", 3, 1, Session, datas, pProcessCallBack, IsOpenSes); //P+ A
            GetDLMSDatas40ByGroupMCID("1.0.41.7.0.255", 3, 2, Session, datas, pProcessCallBack, IsOpenSes); //P+ B
            GetDLMSDatas40ByGroupMCID("1.0.61.7.0.255", 3, 3, Session, datas, pProcessCallBack, IsOpenSes); //P+ C
            GetDLMSDatas40ByGroupMCID("1.0.3.7.0.255", 3, 4, Session, datas, pProcessCallBack, IsOpenSes);  //Q+ 
            GetDLMSDatas40ByGroupMCID("1.0.23.7.0.255", 3, 5, Session, datas, pProcessCallBack, IsOpenSes); // Q+ A
            GetDLMSDatas40ByGroupMCID("1.0.43.7.0.255", 3, 6, Session, datas, pProcessCallBack, IsOpenSes); // Q+ B
            GetDLMSDatas40ByGroupMCID("1.0.63.7.0.255", 3, 7, Session, datas, pProcessCallBack, IsOpenSes); // Q+ C
            GetDLMSDatas40ByGroupMCID("1.0.9.7.0.255", 3, 8, Session, datas, pProcessCallBack, IsOpenSes);  //A+
            GetDLMSDatas40ByGroupMCID("1.0.29.7.0.255", 3, 9, Session, datas, pProcessCallBack, IsOpenSes); // A+ A
            GetDLMSDatas40ByGroupMCID("1.0.49.7.0.255", 3, 10, Session, datas, pProcessCallBack, IsOpenSes); // A+ B
            GetDLMSDatas40ByGroupMCID("1.0.69.7.0.255", 3, 11, Session, datas, pProcessCallBack, IsOpenSes); // A+ C

            GetDLMSDatas40ByGroupMCID("1.0.31.7.0.255", 0, 12, Session, datas, pProcessCallBack, IsOpenSes); //I A
            GetDLMSDatas40ByGroupMCID("1.0.51.7.0.255", 0, 13, Session, datas, pProcessCallBack, IsOpenSes); //I B
            GetDLMSDatas40ByGroupMCID("1.0.71.7.0.255", 0, 14, Session, datas, pProcessCallBack, IsOpenSes); //I C

            GetDLMSDatas40ByGroupMCID("1.0.32.7.0.255", 0, 15, Session, datas, pProcessCallBack, IsOpenSes); //Angel U I A
            GetDLMSDatas40ByGroupMCID("1.0.52.7.0.255", 0, 16, Session, datas, pProcessCallBack, IsOpenSes); //Angel U I B
            GetDLMSDatas40ByGroupMCID("1.0.72.7.0.255", 0, 17, Session, datas, pProcessCallBack, IsOpenSes); //Angel U I C

            GetDLMSDatas40ByGroupMCID("1.0.33.7.0.255", 0, 18, Session, datas, pProcessCallBack, IsOpenSes); //Angel I I A
            GetDLMSDatas40ByGroupMCID("1.0.53.7.0.255", 0, 19, Session, datas, pProcessCallBack, IsOpenSes); //Angel I I B
            GetDLMSDatas40ByGroupMCID("1.0.73.7.0.255", 0, 20, Session, datas, pProcessCallBack, IsOpenSes); //Angel I I C

            GetDLMSDatas40ByGroupMCID("1.0.13.7.0.255", 0, 21, Session, datas, pProcessCallBack, IsOpenSes); //I
            GetDLMSDatas40ByGroupMCID("1.0.14.7.0.255", 0, 22, Session, datas, pProcessCallBack, IsOpenSes); //cosF

            GetDLMSDatas40ByGroupMCID("1.0.12.7.1.255", 0, 23, Session, datas, pProcessCallBack, IsOpenSes); //Angel U A
            GetDLMSDatas40ByGroupMCID("1.0.12.7.2.255", 0, 24, Session, datas, pProcessCallBack, IsOpenSes); // Angel U B
            GetDLMSDatas40ByGroupMCID("1.0.12.7.3.255", 0, 25, Session, datas, pProcessCallBack, IsOpenSes); // Angel U C

            GetDLMSDatas40ByGroupMCID("1.0.81.7.4.255", 0, 26, Session, datas, pProcessCallBack, IsOpenSes); //MAX P +
            GetDLMSDatas40ByGroupMCID("1.0.81.7.15.255", 0, 27, Session, datas, pProcessCallBack, IsOpenSes); // MAX P -
            GetDLMSDatas40ByGroupMCID("1.0.81.7.26.255", 0, 28, Session, datas, pProcessCallBack, IsOpenSes); // MAX Q +
            GetDLMSDatas40ByGroupMCID("1.0.81.7.10.255", 0, 29, Session, datas, pProcessCallBack, IsOpenSes); // f
            GetDLMSDatas40ByGroupMCID("1.0.81.7.21.255", 0, 30, Session, datas, pProcessCallBack, IsOpenSes); // sum U
            GetDLMSDatas40ByGroupMCID("1.0.81.7.2.255", 0, 31, Session, datas, pProcessCallBack, IsOpenSes); // cum I

            GetDLMSDatas40ByGroupMCID("1.0.128.7.0.255", 0, 32, Session, datas, pProcessCallBack, IsOpenSes); // DPF A
            GetDLMSDatas40ByGroupMCID("1.0.129.7.0.255", 0, 33, Session, datas, pProcessCallBack, IsOpenSes); // DPF B
            GetDLMSDatas40ByGroupMCID("1.0.130.7.0.255", 0, 34, Session, datas, pProcessCallBack, IsOpenSes); // DPF C
            GetDLMSDatas40ByGroupMCID("1.0.131.7.0.255", 0, 35, Session, datas, pProcessCallBack, IsOpenSes); // A+/- sost

            // Same single-time stamping as GetQualData40_208: every element of datas, whether
            // added here or earlier, receives one DT.
            DateTime dt = ReadDataTools.GetCurrentDTTime(Session);
            for (int i = 0; i < datas.Count; i++)
                datas[i].DT = dt;
        }


        /// <summary>
        /// Reader for CreateItemEgypt items: the first 32 calls of GetQualData, indexes 0 to 31,
        /// matching that factory's 32 DataMC entries. It sets no DT.
        /// </summary>
        public void GetQualDataEgypt(SESSION Session, List<CData> datas, void* pProcessCallBack, bool* IsOpenSes)
        {
            GetDLMSDatasByGroupMCID("1.0.1.7.0.255", 3, 0, Session, datas, pProcessCallBack, IsOpenSes); //P+
            GetDLMSDatasByGroupMCID("1.0.21.7.0.255", 3, 1, Session, datas, pProcessCallBack, IsOpenSes); //P+ A
            GetDLMSDatasByGroupMCID("1.0.41.7.0.255", 3, 2, Session, datas, pProcessCallBack, IsOpenSes); //P+ B
            GetDLMSDatasByGroupMCID("1.0.61.7.0.255", 3, 3, Session, datas, pProcessCallBack, IsOpenSes); //P+ C
            GetDLMSDatasByGroupMCID("1.0.3.7.0.255", 3, 4, Session, datas, pProcessCallBack, IsOpenSes);  //Q+ 
            GetDLMSDatasByGroupMCID("1.0.23.7.0.255", 3, 5, Session, datas, pProcessCallBack, IsOpenSes); // Q+ A
            GetDLMSDatasByGroupMCID("1.0.43.7.0.255", 3, 6, Session, datas, pProcessCallBack, IsOpenSes); // Q+ B
            GetDLMSDatasByGroupMCID("1.0.63.7.0.255", 3, 7, Session, datas, pProcessCallBack, IsOpenSes); // Q+ C
            GetDLMSDatasByGroupMCID("1.0.9.7.0.255", 3, 8, Session, datas, pProcessCallBack, IsOpenSes);  //A+
            GetDLMSDatasByGroupMCID("1.0.29.7.0.255", 3, 9, Session, datas, pProcessCallBack, IsOpenSes); // A+ A
            GetDLMSDatasByGroupMCID("1.0.49.7.0.255", 3, 10, Session, datas, pProcessCallBack, IsOpenSes); // A+ B
            GetDLMSDatasByGroupMCID("1.0.69.7.0.255", 3, 11, Session, datas, pProcessCallBack, IsOpenSes); // A+ C

            GetDLMSDatasByGroupMCID("1.0.31.7.0.255", 0, 12, Session, datas, pProcessCallBack, IsOpenSes); //I A
            GetDLMSDatasByGroupMCID("1.0.51.7.0.255", 0, 13, Session, datas, pProcessCallBack, IsOpenSes); //I B
            GetDLMSDatasByGroupMCID("1.0.71.7.0.255", 0, 14, Session, datas, pProcessCallBack, IsOpenSes); //I C

            GetDLMSDatasByGroupMCID("1.0.32.7.0.255", 0, 15, Session, datas, pProcessCallBack, IsOpenSes); //Angel U I A
            GetDLMSDatasByGroupMCID("1.0.52.7.0.255", 0, 16, Session, datas, pProcessCallBack, IsOpenSes); //Angel U I B
            GetDLMSDatasByGroupMCID("1.0.72.7.0.255", 0, 17, Session, datas, pProcessCallBack, IsOpenSes); //Angel U I C

            GetDLMSDatasByGroupMCID("1.0.33.7.0.255", 0, 18, Session, datas, pProcessCallBack, IsOpenSes); //Angel I I A
            GetDLMSDatasByGroupMCID("1.0.53.7.0.255", 0, 19, Session, datas, pProcessCallBack, IsOpenSes); //Angel I I B
            GetDLMSDatasByGroupMCID("1.0.73.7.0.255", 0, 20, Session, datas, pProcessCallBack, IsOpenSes); //Angel I I C

            GetDLMSDatasByGroupMCID("1.0.13.7.0.255", 0, 21, Session, datas, pProcessCallBack, IsOpenSes); //I
            GetDLMSDatasByGroupMCID("1.0.14.7.0.255", 0, 22, Session, datas, pProcessCallBack, IsOpenSes); //cosF

            GetDLMSDatasByGroupMCID("1.0.12.7.1.255", 0, 23, Session, datas, pProcessCallBack, IsOpenSes); //Angel U A
            GetDLMSDatasByGroupMCID("1.0.12.7.2.255", 0, 24, Session, datas, pProcessCallBack, IsOpenSes); // Angel U B
            GetDLMSDatasByGroupMCID("1.0.12.7.3.255", 0, 25, Session, datas, pProcessCallBack, IsOpenSes); // Angel U C

            GetDLMSDatasByGroupMCID("1.0.81.7.4.255", 0, 26, Session, datas, pProcessCallBack, IsOpenSes); //MAX P +
            GetDLMSDatasByGroupMCID("1.0.81.7.15.255", 0, 27, Session, datas, pProcessCallBack, IsOpenSes); // MAX P -
            GetDLMSDatasByGroupMCID("1.0.81.7.26.255", 0, 28, Session, datas, pProcessCallBack, IsOpenSes); // MAX Q +
            GetDLMSDatasByGroupMCID("1.0.81.7.10.255", 0, 29, Session, datas, pProcessCallBack, IsOpenSes); // f
            GetDLMSDatasByGroupMCID("1.0.81.7.21.255", 0, 30, Session, datas, pProcessCallBack, IsOpenSes); // sum U
            GetDLMSDatasByGroupMCID("1.0.81.7.2.255", 0, 31, Session, datas, pProcessCallBack, IsOpenSes); // cum I
        }
        /// <summary>
        /// CData40 counterpart of GetQualDataEgypt with the same 32 calls, then the timestamp pass
        /// over the whole list.
        /// </summary>
        public void GetQualData40Egypt(SESSION Session, List<CData40> datas, void* pProcessCallBack, bool* IsOpenSes)
        {
            GetDLMSDatas40ByGroupMCID("1.0.1.7.0.255", 3, 0, Session, datas, pProcessCallBack, IsOpenSes); //P+
            GetDLMSDatas40ByGroupMCID("1.0.21.7.0.255", 3, 1, Session, datas, pProcessCallBack, IsOpenSes); //P+ A
            GetDLMSDatas40ByGroupMCID("1.0.41.7.0.255", 3, 2, Session, datas, pProcessCallBack, IsOpenSes); //P+ B
            GetDLMSDatas40ByGroupMCID("1.0.61.7.0.255", 3, 3, Session, datas, pProcessCallBack, IsOpenSes); //P+ C
            GetDLMSDatas40ByGroupMCID("1.0.3.7.0.255", 3, 4, Session, datas, pProcessCallBack, IsOpenSes);  //Q+ 
            GetDLMSDatas40ByGroupMCID("1.0.23.7.0.255", 3, 5, Session, datas, pProcessCallBack, IsOpenSes); // Q+ A
            GetDLMSDatas40ByGroupMCID("1.0.43.7.0.255", 3, 6, Session, datas, pProcessCallBack, IsOpenSes); // Q+ B
            GetDLMSDatas40ByGroupMCID("1.0.63.7.0.255", 3, 7, Session, datas, pProcessCallBack, IsOpenSes); // Q+ C
            GetDLMSDatas40ByGroupMCID("1.0.9.7.0.255", 3, 8, Session, datas, pProcessCallBack, IsOpenSes);  //A+
            GetDLMSDatas40ByGroupMCID("1.0.29.7.0.255", 3, 9, Session, datas, pProcessCallBack, IsOpenSes); // A+ A
            GetDLMSDatas40ByGroupMCID("1.0.49.7.0.255", 3, 10, Session, datas, pProcessCallBack, IsOpenSes); // A+ B
            GetDLMSDatas40ByGroupMCID("1.0.69.7.0.255", 3, 11, Session, datas, pProcessCallBack, IsOpenSes); // A+ C

            GetDLMSDatas40ByGroupMCID("1.0.31.7.0.255", 0, 12, Session, datas, pProcessCallBack, IsOpenSes); //I A
            GetDLMSDatas40ByGroupMCID("1.0.51.7.0.255", 0, 13, Session, datas, pProcessCallBack, IsOpenSes); //I B
            GetDLMSDatas40ByGroupMCID("1.0.71.7.0.255", 0, 14, Session, datas, pProcessCallBack, IsOpenSes); //I C

            GetDLMSDatas40ByGroupMCID("1.0.32.7.0.255", 0, 15, Session, datas, pProcessCallBack, IsOpenSes); //Angel U I A
            GetDLMSDatas40ByGroupMCID("1.0.52.7.0.255", 0, 16, Session, datas, pProcessCallBack, IsOpenSes); //Angel U I B
            GetDLMSDatas40ByGroupMCID("1.0.72.7.0.255", 0, 17, Session, datas, pProcessCallBack, IsOpenSes); //Angel U I C

            GetDLMSDatas40ByGroupMCID("1.0.33.7.0.255", 0, 18, Session, datas, pProcessCallBack, IsOpenSes); //Angel I I A
            GetDLMSDatas40ByGroupMCID("1.0.53.7.0.255", 0, 19, Session, datas, pProcessCallBack, IsOpenSes); //Angel I I B
            GetDLMSDatas40ByGroupMCID("1.0.73.7.0.255", 0, 20, Session, datas, pProcessCallBack, IsOpenSes); //Angel I I C

            GetDLMSDatas40ByGroupMCID("1.0.13.7.0.255", 0, 21, Session, datas, pProcessCallBack, IsOpenSes); //I
            GetDLMSDatas40ByGroupMCID("1.0.14.7.0.255", 0, 22, Session, datas, pProcessCallBack, IsOpenSes); //cosF

            GetDLMSDatas40ByGroupMCID("1.0.12.7.1.255", 0, 23, Session, datas, pProcessCallBack, IsOpenSes); //Angel U A
            GetDLMSDatas40ByGroupMCID("1.0.12.7.2.255", 0, 24, Session, datas, pProcessCallBack, IsOpenSes); // Angel U B
            GetDLMSDatas40ByGroupMCID("1.0.12.7.3.255", 0, 25, Session, datas, pProcessCallBack, IsOpenSes); // Angel U C

            GetDLMSDatas40ByGroupMCID("1.0.81.7.4.255", 0, 26, Session, datas, pProcessCallBack, IsOpenSes); //MAX P +
            GetDLMSDatas40ByGroupMCID("1.0.81.7.15.255", 0, 27, Session, datas, pProcessCallBack, IsOpenSes); // MAX P -
            GetDLMSDatas40ByGroupMCID("1.0.81.7.26.255", 0, 28, Session, datas, pProcessCallBack, IsOpenSes); // MAX Q +
            GetDLMSDatas40ByGroupMCID("1.0.81.7.10.255", 0, 29, Session, datas, pProcessCallBack, IsOpenSes); // f
            GetDLMSDatas40ByGroupMCID("1.0.81.7.21.255", 0, 30, Session, datas, pProcessCallBack, IsOpenSes); // sum U
            GetDLMSDatas40ByGroupMCID("1.0.81.7.2.255", 0, 31, Session, datas, pProcessCallBack, IsOpenSes); // cum I

            // As in the other CData40 readers, the single time read here follows all 32 requests.
            DateTime dt = ReadDataTools.GetCurrentDTTime(Session);
            for (int i = 0; i < datas.Count; i++)
                datas[i].DT = dt;
        }

        /// <summary>
        /// Reader registered by both load factories. It makes two calls, indexes 0 and 1, with
        /// second argument 0, and sets no DT.
        /// </summary>
        public void GetDataLoad_208(SESSION Session, List<CData> datas, void* pProcessCallBack, bool* IsOpenSes)
        {
            GetDLMSDatasByGroupMCID("1.0.91.7.131.255", 0, 0, Session, datas, pProcessCallBack, IsOpenSes); // Time Pover P (1.0.1.7.0.255 sost)
            GetDLMSDatasByGroupMCID("1.0.91.7.132.255", 0, 1, Session, datas, pProcessCallBack, IsOpenSes); // Time Pover A (1.0.1.7.0.255 sost)
        }
        /// <summary>
        /// Makes the same two calls with the same arguments as GetDataLoad_208.
        /// </summary>
        public void GetDataLoad_308(SESSION Session, List<CData> datas, void* pProcessCallBack, bool* IsOpenSes)
        {
            GetDLMSDatasByGroupMCID("1.0.91.7.131.255", 0, 0, Session, datas, pProcessCallBack, IsOpenSes); // Time Pover P (1.0.1.7.0.255 sost)
            GetDLMSDatasByGroupMCID("1.0.91.7.132.255", 0, 1, Session, datas, pProcessCallBack, IsOpenSes); // Time Pover A (1.0.1.7.0.255 sost)
        }

        /// <summary>
        /// Reader for CreateItemStrange items: twelve calls, all passing 0 as the second argument,
        /// with indexes 0 to 11 matching the twelve loop-generated entries.
        /// </summary>
        public void GetDataStrange(SESSION Session, List<CData> datas, void* pProcessCallBack, bool* IsOpenSes)
        {
            // Indexes 2 to 7 come in pairs whose D group is 3 and then 6, for C groups 137, 15 and
            // 9; the other names differ from these in other groups.
            GetDLMSDatasByGroupMCID("1.0.131.27.0.255", 0, 0, Session, datas, pProcessCallBack, IsOpenSes);
            GetDLMSDatasByGroupMCID("1.0.131.38.0.255", 0, 1, Session, datas, pProcessCallBack, IsOpenSes);
            GetDLMSDatasByGroupMCID("1.0.137.3.128.255", 0, 2, Session, datas, pProcessCallBack, IsOpenSes);
            GetDLMSDatasByGroupMCID("1.0.137.6.128.255", 0, 3, Session, datas, pProcessCallBack, IsOpenSes);
            GetDLMSDatasByGroupMCID("1.0.15.3.128.255", 0, 4, Session, datas, pProcessCallBack, IsOpenSes);
            GetDLMSDatasByGroupMCID("1.0.15.6.128.255", 0, 5, Session, datas, pProcessCallBack, IsOpenSes);
            GetDLMSDatasByGroupMCID("1.0.9.3.128.255", 0, 6, Session, datas, pProcessCallBack, IsOpenSes);
            GetDLMSDatasByGroupMCID("1.0.9.6.128.255", 0, 7, Session, datas, pProcessCallBack, IsOpenSes);
            GetDLMSDatasByGroupMCID("1.0.15.6.129.255", 0, 8, Session, datas, pProcessCallBack, IsOpenSes);
            GetDLMSDatasByGroupMCID("1.0.15.6.130.255", 0, 9, Session, datas, pProcessCallBack, IsOpenSes);
            GetDLMSDatasByGroupMCID("1.0.15.16.0.255", 0, 10, Session, datas, pProcessCallBack, IsOpenSes);
            GetDLMSDatasByGroupMCID("1.0.15.16.1.255", 0, 11, Session, datas, pProcessCallBack, IsOpenSes);
        }
        /// <summary>
        /// Reader for CreateItemU items: seven calls, indexes 0 to 6, all passing 0 as the second
        /// argument. The first five names differ only in C group, 132 to 136.
        /// </summary>
        public void GetDataU(SESSION Session, List<CData> datas, void* pProcessCallBack, bool* IsOpenSes)
        {
            GetDLMSDatasByGroupMCID("1.0.132.7.0.255", 0, 0, Session, datas, pProcessCallBack, IsOpenSes);
            GetDLMSDatasByGroupMCID("1.0.133.7.0.255", 0, 1, Session, datas, pProcessCallBack, IsOpenSes);
            GetDLMSDatasByGroupMCID("1.0.134.7.0.255", 0, 2, Session, datas, pProcessCallBack, IsOpenSes);
            GetDLMSDatasByGroupMCID("1.0.135.7.0.255", 0, 3, Session, datas, pProcessCallBack, IsOpenSes);
            GetDLMSDatasByGroupMCID("1.0.136.7.0.255", 0, 4, Session, datas, pProcessCallBack, IsOpenSes);
            // Indexes 5 and 6 reuse C groups 132 and 133 with E group 200 instead of 0.
            GetDLMSDatasByGroupMCID("1.0.132.7.200.255", 0, 5, Session, datas, pProcessCallBack, IsOpenSes);// MAX U
            GetDLMSDatasByGroupMCID("1.0.133.7.200.255", 0, 6, Session, datas, pProcessCallBack, IsOpenSes);// MIN U
        }

        /// <summary>
        /// Makes exactly the same twelve calls as GetDataStrange, with the same names, arguments
        /// and indexes, and is registered by CreateItemStrangeEgypt.
        /// </summary>
        public void GetDataStrangeEgypt(SESSION Session, List<CData> datas, void* pProcessCallBack, bool* IsOpenSes)
        {
            GetDLMSDatasByGroupMCID("1.0.131.27.0.255", 0, 0, Session, datas, pProcessCallBack, IsOpenSes);
            GetDLMSDatasByGroupMCID("1.0.131.38.0.255", 0, 1, Session, datas, pProcessCallBack, IsOpenSes);
            GetDLMSDatasByGroupMCID("1.0.137.3.128.255", 0, 2, Session, datas, pProcessCallBack, IsOpenSes);
            GetDLMSDatasByGroupMCID("1.0.137.6.128.255", 0, 3, Session, datas, pProcessCallBack, IsOpenSes);
            GetDLMSDatasByGroupMCID("1.0.15.3.128.255", 0, 4, Session, datas, pProcessCallBack, IsOpenSes);
            GetDLMSDatasByGroupMCID("1.0.15.6.128.255", 0, 5, Session, datas, pProcessCallBack, IsOpenSes);
            GetDLMSDatasByGroupMCID("1.0.9.3.128.255", 0, 6, Session, datas, pProcessCallBack, IsOpenSes);
            GetDLMSDatasByGroupMCID("1.0.9.6.128.255", 0, 7, Session, datas, pProcessCallBack, IsOpenSes);
            GetDLMSDatasByGroupMCID("1.0.15.6.129.255", 0, 8, Session, datas, pProcessCallBack, IsOpenSes);
            GetDLMSDatasByGroupMCID("1.0.15.6.130.255", 0, 9, Session, datas, pProcessCallBack, IsOpenSes);
            GetDLMSDatasByGroupMCID("1.0.15.16.0.255", 0, 10, Session, datas, pProcessCallBack, IsOpenSes);
            GetDLMSDatasByGroupMCID("1.0.15.16.1.255", 0, 11, Session, datas, pProcessCallBack, IsOpenSes);
        }
    }
}
