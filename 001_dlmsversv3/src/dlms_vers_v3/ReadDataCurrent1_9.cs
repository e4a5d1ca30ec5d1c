/*
 * Creates two data items with the same layout: ten tariffs plus a list of measurement channels.
 * Each item gets its own GetData handler, GetCurrSummChanel for the summary item and
 * GetCurrSpecChanel for the special one.
 */
using Zaltetra.Data;

namespace dlms_vers_v3
{
    partial class ReadDataCurrent1_9
    {
        public ReadDataCurrent1_9(){}
        public DataItem CreateItem(int id, int captID, bool visible)
        {
            DataItem item = new DataItem(id, captID, visible);
            item.InitDataItem(true, false, 4, 6, 1);
            // Nine passes add tariffs 1200 through 1208, and 1220 is added after the loop, for ten
            // in all.
            for (int index = 0; index < 9; index++)
            {
                item.AddTarif(index + 1200);                
            }
            item.AddTarif(1220);
            // Four channels, 1100 to 1103, whose third argument runs 1 to 4.
            item.AddMC(new DataMC(1100, 3, 1, 10, false));
            item.AddMC(new DataMC(1101, 3, 2, 10, false));
            item.AddMC(new DataMC(1102, 3, 3, 10, false));
            item.AddMC(new DataMC(1103, 3, 4, 10, false));
            item.OnGetData += new GetDataItemEventHandler(GetCurrSummChanel);
            return item;
        }
        public DataItem CreateItemSpec(int id, int captID, bool visible)
        {
            DataItem item = new DataItem(id, captID, visible);
            item.InitDataItem(true, false, 4, 6, 1);
            for (int index = 0; index < 9; index++)
            {
                item.AddTarif(index + 1200);
            }
            item.AddTarif(1220);
            // Only two channels, 20400 and 20401, both with 0 as their third argument.
            item.AddMC(new DataMC(20400, 3, 0, 10, false));
            item.AddMC(new DataMC(20401, 3, 0, 10, false));
            item.OnGetData += new GetDataItemEventHandler(GetCurrSpecChanel);
            return item;
        }
    }
}
