// The state Module1 keeps for the data readers.
internal partial class Module1
{
    /// <summary>
    /// Set once the load profile's columns are read for a read of profile data (DataPrfSpds2):
    /// the data information clears it, the first channel description reads them.
    /// </summary>
    internal static bool iu;
}
