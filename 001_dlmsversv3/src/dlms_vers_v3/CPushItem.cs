/*
 * Fills a configuration item with a port group and a group of 14 filter flags, each parameter
 * bound to an OBIS code, read/write handlers and a list editor registered on the item.
 * CreateV1Group is static and takes the item as an argument, so it can populate any ConfigItem,
 * not only a CPushItem.
 */
using Zaltetra.Config;
using Zaltetra.Server;

namespace dlms_vers_v3
{
    partial class CPushItem : ConfigItem
    {
        public CPushItem(int idItem, int captID, bool visible)
            : base()
        {
            try
            {
                Init(idItem, captID, visible);
                CreateV1Group(this);

            }
            catch
            {
                base.Dispose(true);
                throw;
            }
        }


        #region создание конфигурации
        public static void CreateV1Group(ConfigItem item)
        {
            int u_i;
            ConfigGroup cg, cg3;

            ConfigParametr cp;
            int ieP = CreateEditorPort(item);
            int ieF;
          
            ieF = CreateEditorCheck(item);

            cg3 = new ConfigGroup(20116);

            item.AddGroup(cg3);
            cg3.AddValue(6002);

            cp = new ConfigParametr(20116, ParameterAccessType.ReadWrite, -1, "0.0.96.5.3.255");
            cp.OnRead += PortReadValue;
            cp.OnWrite += PortWriteValue;
            cp.AddEditor(ieP);

            cg3.AddParametr(cp);


            cg = new ConfigGroup(20117);

            item.AddGroup(cg);

            cg.AddValue(6002);

            // Parameters 22900 to 22913 all address "0.0.97.98.10.255" and share the two-entry
            // check editor, so only their IDs tell them apart.
            for (u_i = 0; u_i < 14; u_i++)
            {
                cp = new ConfigParametr(u_i + 22900, ParameterAccessType.ReadWrite, 0, "0.0.97.98.10.255");

                cp.OnRead += FilterReadValue;
                cp.OnWrite += FilterWriteValue;
                cp.AddEditor(ieF);
                cg.AddParametr(cp);
            }
        }

        public static int CreateEditorPort(ConfigItem item)
        {
            int u_i;
            ListEditor port = new ListEditor();
            for (u_i = 0; u_i < 4; u_i++)
            {
                // Pairs IDs 5002 to 5005 with values 0 to 3. For example, u_i = 2 adds ID 5004
                // with value 2.
                port.AddItem(u_i + 5002, u_i);
            }
            return item.AddEditor(port);
        }
        public static int CreateEditorCheck(ConfigItem item)
        {
            ListEditor ie3 = new ListEditor();
            // The check list maps 20350 to 1 and 20351 to 0.
            ie3.AddItem(20350, 1);
            ie3.AddItem(20351, 0);
            return item.AddEditor(ie3);
        }

    }
    #endregion
}
