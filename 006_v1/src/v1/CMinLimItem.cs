using Zaltetra.Config;

namespace v1
{
    /// <summary>
    /// The energy left that warns of the limit, in kWh, LMMIN.
    /// </summary>
    class CMinLimItem : ConfigItem
    {
        public CMinLimItem(int ID)
        {
            bool success = false;
            try
            {
                Init(ID, 5198, true);
                AddGroup(CStringParametr.CreateGroup(5199, 5200, "LMMIN", AddEditor(new NumericEditor(0, 1000000, "F2"))));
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
