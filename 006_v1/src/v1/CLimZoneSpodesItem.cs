/*
 * Builds an item with one group holding a single LMZON parameter. Its integer editor allows 0
 * through 7.
 */
using Zaltetra.Config;

namespace v1
{
    /// <summary>
    /// The tariff zone the limits apply to, LMZON 0..7.
    /// </summary>
    class CLimZoneSpodesItem : ConfigItem
    {
        public CLimZoneSpodesItem(int ID)
        {
            // If construction throws, the finally block disposes the partly built item.
            bool success = false;
            try
            {
                Init(ID, 5186, true);
                AddGroup(CStringParametr.CreateGroup(5187, 5188, "LMZON", AddEditor(new IntegerEditor(0, 7))));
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
