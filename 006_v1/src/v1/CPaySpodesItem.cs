/*
 * Builds an item with one group holding a single PAYMN parameter. Its editor takes 0 to 1000000,
 * shown with two decimals.
 */
using Zaltetra.Config;

namespace v1
{
    /// <summary>
    /// The paid amount, PAYMN.
    /// </summary>
    class CPaySpodesItem : ConfigItem
    {
        public CPaySpodesItem(int ID)
        {
            // If construction throws, the finally block disposes the partly built item.
            bool success = false;
            try
            {
                Init(ID, 5195, true);
                AddGroup(CStringParametr.CreateGroup(5196, 5197, "PAYMN", AddEditor(new NumericEditor(0, 1000000, "F2"))));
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
