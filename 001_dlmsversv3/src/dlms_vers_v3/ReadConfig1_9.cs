/*
 * Builds a configuration item with one group holding a single read-write string parameter, 10690,
 * on logical name "0.0.96.1.10.255". It is read with IC1StringParametr, written with
 * WriteUserPointValue, and passes through CCommsParametr.BeforeWriteIdpas as its before-execute
 * hook.
 */
using Zaltetra.Config;

namespace dlms_vers_v3
{
    partial class СUserPointItem : ConfigItem
    {
        /// <summary>
        /// If Init or the group setup throws, created stays false and the item is disposed in the
        /// finally block.
        /// </summary>
        public СUserPointItem(int idItem, int captID, bool visible)
            : base()
        {
            bool created = false;
            try
            {
                Init(idItem, captID, visible);
                {                   
                    int ePoinr_ID = CreatePointEditor();
                    AddGroupPoint(ePoinr_ID);
                }
                created = true;
            }
            finally
            {
                if (!created) Dispose(true);
            }
        }

        /// <summary>
        /// The group is registered before its parameter is attached. Only the write goes through
        /// the local handler; reading uses the shared IC1StringParametr method.
        /// </summary>
        private void AddGroupPoint(int ePoinr_ID)
        {
            ConfigParametr configParametr;
            ConfigGroup cgroup_2 = new ConfigGroup(10690);
            cgroup_2.AddValue(6002);
            AddGroup(cgroup_2);
            configParametr = new ConfigParametr(10690, ParameterAccessType.ReadWrite, -1, "0.0.96.1.10.255");
            configParametr.OnRead += new ConfigParametr.ExecuteValueHandler(IC1StringParametr.ReadValue);
            configParametr.OnWrite += new ConfigParametr.ExecuteValueHandler(WriteUserPointValue);
            configParametr.OnBeforeExecute += new ConfigParametr.ExecuteValueHandler(CCommsParametr.BeforeWriteIdpas);
            configParametr.AddEditor(ePoinr_ID);
            cgroup_2.AddParametr(configParametr);
        }

        private int CreatePointEditor()
        {
            // Strings of 0 to 32 characters.
            EdString edPoint = new EdString(0, 32);
            return AddEditor(edPoint);
        }
    }
}
