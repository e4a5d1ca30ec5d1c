using System;
using Zaltetra.Journal;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Data.SqlClient;
using Zaltetra;
using Zaltetra.Config;
using Zaltetra.Command;
using Zaltetra.Data;



namespace dlms_vers_v3
{
    class PushCommandItem : CommandItem
    {
        public static CommandItem CreateItem(int id, int captionID, [MarshalAs(UnmanagedType.U1)] bool visible = true)
        {
            Zaltetra.Config.z cz = new Zaltetra.Config.z();
            for (int i = 0; i < 16; i++)
            {
                // Index 10 is left out, so entry 22910 never appears. This gives 15 entries, 22900
                // to 22915.
                if (i != 10)
                {
                    cz.AddItem(22900 + i, 1);
                }
            }
            CommandItem Item = new CommandItem(id, captionID, visible);
            // The value takes the editor handle returned by AddEditor, so the editor must be added
            // to this same item first.
            PushCommandValue PushValue = new PushCommandValue(20153, Item.AddEditor(cz));
            Item.AddValue(PushValue);
            return Item;
        }

        public static CommandItem CreateItemV1(int id, int captionID, [MarshalAs(UnmanagedType.U1)] bool visible = true)
        {
            Zaltetra.Config.z cz = new Zaltetra.Config.z();
            // The V1 variant stops at 22913, and with 22910 skipped it has 13 entries. Only the
            // editor list and the value class differ from CreateItem.
            for (int i = 0; i < 14; i++)
            {
                if (i != 10)
                {
                    cz.AddItem(22900 + i, 1);
                }
            }
            CommandItem Item = new CommandItem(id, captionID, visible);
            PushCommandValueV1 PushValue = new PushCommandValueV1(20153, Item.AddEditor(cz));
            Item.AddValue(PushValue);
            return Item;
        }
    }



    partial class ReadDataCurrent1_9
    {
        public ReadDataCurrent1_9() { }

        unsafe public DataItem CreateItem(int id, int captID, [MarshalAs(UnmanagedType.U1)] bool visible) 
        {

            DataItem item1 = new DataItem(id, captID, visible);//Чтение тарифных значений DataItem

            // The data item is initialised before any tariffs or channels are added.
            item1.InitDataItem(true, false, 4, 6, 1); //инициализация
            for (int i = 0; i < 5; i++)  
            {
                item1.AddTarif(1200 + i);
            }

            // Tariff 1220 follows 1200 to 1204, and 1211 to 1213 come after it, so tariff order is
            // not numeric.
            item1.AddTarif(1220);

            for (int i = 0; i < 3; i++)
            {
                item1.AddTarif(1211 + i);
            }

            // There are four channels, numbered 1 to 4, each using the same type code 3 and the
            // same value 10.
            item1.AddMC(new DataMC(1100, 3, 1, 10, false));
            item1.AddMC(new DataMC(1101, 3, 2, 10, false));
            item1.AddMC(new DataMC(1102, 3, 3, 10, false));
            item1.AddMC(new DataMC(1103, 3, 4, 10, false));

            // The handler is attached last, so it fires only for the fully built item.
            item1.OnGetData += new GetDataItemEventHandler(this.GetCurrSummChanel);//генерация события при прочтении

            return item1;
        }


        unsafe public DataItem CreateItemSpec(int id, int captID, [MarshalAs(UnmanagedType.U1)] bool visible)
        {
            DataItem item1 = new DataItem(id, captID, visible);

            item1.InitDataItem(true, false, 4, 6, 1);
            for (int i = 0; i < 5; i++)
            {
                item1.AddTarif(1200 + i);
            }

            item1.AddTarif(1220);
            // Both special channels pass 0 where the regular item passes a channel number.
            item1.AddMC(new DataMC(20400, 3, 0, 10, false));
            item1.AddMC(new DataMC(20401, 3, 0, 10, false));

            item1.OnGetData += new GetDataItemEventHandler(this.GetCurrSpecChanel);

            return item1;
        }
    }
}
