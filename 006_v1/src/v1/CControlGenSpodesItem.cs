using Zaltetra.Config;

namespace v1
{
    /// <summary>
    /// Whether the meter controls the load by its limits, CTRLG 0 or 1.
    /// </summary>
    class CControlGenSpodesItem : ConfigItem
    {
        public CControlGenSpodesItem(int ID)
        {
            bool success = false;
            try
            {
                Init(ID, 5183, true);
                AddGroup(CStringParametr.CreateGroup(5184, 5185, "CTRLG", AddEditor(new CheckEditor())));
                success = true;
            }
            finally
            {
                if (!success)
                    Dispose(true);
            }
        }
    }
}
