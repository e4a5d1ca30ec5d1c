using Zaltetra.Config;

namespace v1
{
    /// <summary>
    /// Whether the display blinks when a limit is reached, LMMIG 0 or 1.
    /// </summary>
    class CMigLimItem : ConfigItem
    {
        public CMigLimItem(int ID)
        {
            bool success = false;
            try
            {
                Init(ID, 5189, true);
                AddGroup(CStringParametr.CreateGroup(5190, 5191, "LMMIG", AddEditor(new CheckEditor())));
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
