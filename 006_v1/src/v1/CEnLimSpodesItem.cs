/*
 * Builds an item with one group holding a single LMENE parameter. Its editor takes a number from 0
 * to 1000000, shown with two decimals.
 */
using Zaltetra.Config;

namespace v1
{
    /// <summary>
    /// The energy limit in kWh, LMENE.
    /// </summary>
    class CEnLimSpodesItem : ConfigItem
    {
        public CEnLimSpodesItem(int ID)
        {
            // If construction throws, the finally block disposes the partly built item before the
            // exception goes on.
            bool success = false;
            try
            {
                Init(ID, 5192, true);
                AddGroup(CStringParametr.CreateGroup(5193, 5194, "LMENE", AddEditor(new NumericEditor(0, 1000000, "F2"))));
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
