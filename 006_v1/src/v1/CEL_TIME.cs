using System.Runtime.InteropServices;

namespace v1
{
    /// <summary>
    /// A value of a tariff limit parameter seen as the host's VALUE: fTrObhod is its State, 1 once
    /// the value is read.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    struct CEL_TIME
    {
        [FieldOffset(24)] public byte fTrObhod;
    }
}
