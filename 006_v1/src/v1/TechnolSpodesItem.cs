/*
 * Builds a configuration item with one group for the TECHN parameter, whose integer editor limits
 * values to 0..0xFFFF (0 to 65535).
 */
using Zaltetra.Config;

namespace v1
{
    /// <summary>
    /// The technological mode word of the meter, TECHN.
    /// </summary>
    class TechnolSpodesItem : ConfigItem
    {
        public TechnolSpodesItem(int ID)
        {
            bool success = false;
            try
            {
                Init(ID, 5201, true);
                AddGroup(CStringParametr.CreateGroup(5202, 5203, "TECHN", AddEditor(new IntegerEditor(0, 0xFFFF))));
                success = true;
            }
            finally
            {
                // This runs only when Init or AddGroup threw; the item is disposed and the
                // exception still propagates.
                if (!success)
                    Dispose(true);
            }
        }
    }
}
