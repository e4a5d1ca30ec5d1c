/*
 * Builds quality data items for two channel layouts and reads them over a DLMS session.
 * CreateItem208 registers 15 measurement channels and CreateItem registers 26. Both use the same
 * tariff and init arguments, and both end with channel 2440. Each item then subscribes this
 * instance's handlers to OnGetData, OnGetData40 and OnGetDataLastIndex, so the item calls back
 * into this reader when data is requested. GetQualData_208 opens the session if needed and chooses
 * one of two read routines based on a device register.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Zaltetra;
using Zaltetra.Data;
using dlms_vers_v3;
namespace dlms_vers_v1
{
    unsafe partial class ReadDataQual
    {
        /// <summary>
        /// Starts as an empty list, created in the constructor.
        /// </summary>
        private List<string> readParams;

        public  ReadDataQual()
        {
            readParams = new List<string>();
        }

        public DataItem CreateItem208(int id)
        {
            DataItem item = new DataItem(id, 8708, true);
            item.InitDataItem(true, false, 0);
            item.AddTarif(6002);
            item.AddMC(new DataMC(2413, 3, 11, 10, false));//U()
            item.AddMC(new DataMC(2414, 3, 12, 10, false));//U()
            item.AddMC(new DataMC(2415, 3, 15, 10, false));//U()
            item.AddMC(new DataMC(2416, 3, 16, 10, false));//U()
            item.AddMC(new DataMC(2427, 3, 7, 10, false));//I()
            item.AddMC(new DataMC(2428, 3, 8, 10, false));//I()
            item.AddMC(new DataMC(2429, 3, 27, 0, false));//Pa()
            item.AddMC(new DataMC(2430, 3, 28, 0, false));//Pb()
            item.AddMC(new DataMC(2431, 3, 34, 0, false));//Qa()
            item.AddMC(new DataMC(2432, 3, 35, 0, false));//Qb()
            item.AddMC(new DataMC(2433, 3, 23, 0, false));//S()
            item.AddMC(new DataMC(2437, 3, 24, 0, false));//S()
            item.AddMC(new DataMC(2438, 3, 37, 0, false));//S()
            item.AddMC(new DataMC(2439, 3, 38, 0, false));//S()
            item.AddMC(new DataMC(2440, 3, 40, 0, false));
            item.OnGetData += GetQualData_208;
            item.OnGetData40 += GetQualData40_208;
            item.OnGetDataLastIndex += GetDataLastIndex;
            return item;
        }
        public DataItem CreateItem(int id)
        {
            DataItem item = new DataItem(id, 1400, true);
            item.InitDataItem(true, false, 0);
            item.AddTarif(6002);

            item.AddMC(new DataMC(2401, 3, 11, 10, false));//U()
            item.AddMC(new DataMC(2402, 3, 12, 10, false));//U()
            item.AddMC(new DataMC(2403, 3, 13, 10, false));//U()
            item.AddMC(new DataMC(2404, 3, 10, 10, false));//U()
            item.AddMC(new DataMC(2405, 3, 15, 10, false));//U()
            item.AddMC(new DataMC(2406, 3, 16, 10, false));//U()
            item.AddMC(new DataMC(2407, 3, 17, 10, false));//U()
            item.AddMC(new DataMC(2408, 3, 14, 10, false));//U()
            item.AddMC(new DataMC(2409, 3, 7, 10, false));//I()
            item.AddMC(new DataMC(2410, 3, 8, 10, false));//I()
            item.AddMC(new DataMC(2411, 3, 9, 10, false));//I()
            item.AddMC(new DataMC(2412, 3, 6, 10, false));//I()
            item.AddMC(new DataMC(2417, 3, 27, 0, false));//Pa()
            item.AddMC(new DataMC(2418, 3, 28, 0, false));//Pb()
            item.AddMC(new DataMC(2419, 3, 29, 0, false));//Pc()
            item.AddMC(new DataMC(2420, 3, 34, 0, false));//Qa()
            item.AddMC(new DataMC(2421, 3, 35, 0, false));//Qb()
            item.AddMC(new DataMC(2422, 3, 36, 0, false));//Qc()
            item.AddMC(new DataMC(2423, 3, 23, 0, false));//S()
            item.AddMC(new DataMC(2424, 3, 24, 0, false));//S()
            item.AddMC(new DataMC(2425, 3, 25, 0, false));//S()
            item.AddMC(new DataMC(2426, 3, 22, 0, false));//S()
            item.AddMC(new DataMC(2434, 3, 37, 0, false));//S()
            item.AddMC(new DataMC(2435, 3, 38, 0, false));//S()
            item.AddMC(new DataMC(2436, 3, 39, 0, false));//S()
            item.AddMC(new DataMC(2440, 3, 40, 0, false));
            item.OnGetData += GetQualData;
            item.OnGetData40 += GetQualData40;
            item.OnGetDataLastIndex += GetDataLastIndex;
            return item;
        }


        /// <summary>
        /// Returns the constant 1 whatever the session or item. Both CreateItem208 and CreateItem
        /// hook it to OnGetDataLastIndex.
        /// </summary>
        public uint GetDataLastIndex()
        {
            return 1;
        }

        //read data
        unsafe public void GetQualData_208(SESSION Session, List<CData> datas, void* pProcessCallBack, bool* IsOpenSes)
        {
            // IsOpenSes points at the caller's flag. The session is opened only when the flag
            // reads false, and setting it to true tells later calls that share the flag not to
            // open it again.
            if (*IsOpenSes == false)
            {
                dlms_vers.Prot.dll.dlms_OpenSession(Session);
                *IsOpenSes = true;
            }
            
            // Reads register 0.0.96.1.3.255, the logical name the InfoMODEL entry in Ce208Dlmsv1
            // uses, as a string. It parses the string as an int and tests bit 15 of its low 16
            // bits. For example, "32769" is 0x8001, so the bit is set and the 2Sence routine runs,
            // while "1234" is 0x04D2, so the 1Sence routine runs. "-1" becomes 0xFFFF and also
            // takes the first branch, and a non-integer reply makes int.Parse throw.
            if ((ushort)(int.Parse(dlms_vers.Prot.dll.dlms_ReaIC1_Str(Session, "0.0.96.1.3.255")) & 0x8000) != 0)
            {
                // Both branches receive the same arguments, including the flag pointer, so
                // whichever routine runs sees the session already marked open.
                GetQualData_208_2Sence(Session, datas, pProcessCallBack, IsOpenSes);
            }
            else
            {
                GetQualData_208_1Sence(Session, datas, pProcessCallBack, IsOpenSes);
            }
        }
    }
}
