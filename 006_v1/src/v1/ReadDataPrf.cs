using Zaltetra;
using Zaltetra.Data;

namespace v1
{
    /// <summary>
    /// The state of a profile value as its reading finds it. A state of 0x80000000 is a value not
    /// yet read and is replaced outright; otherwise bit 1 (not read) and bit 64 (empty) are
    /// carried over.
    /// </summary>
    static class ReadDataPrf
    {
        public static bool IsStateBitSet(uint state, uint bitValue)
        {
            return (state & bitValue) != 0U;
        }

        /// <summary>
        /// Read in full: an unset state becomes 0; bit 64 adds bits 4 and 8, bit 1 becomes bit 16.
        /// </summary>
        public static unsafe void SetPrfStateOkData(CData data)
        {
            uint* currState = (uint*)&((DATA*)data.pdata)->State;
            if (*currState == 0x80000000)
            {
                *currState = 0;
                return;
            }
            if (IsStateBitSet(*currState, 0x40))
            {
                *currState |= (1 << 2) | (1 << 3);
            }
            if (IsStateBitSet(*currState, 1))
            {
                *currState &= ~1U;
                *currState |= 16;
            }
        }

        /// <summary>
        /// Not read: an unset state becomes 1; else bit 16 is added unless bit 1 is set, and bit 4
        /// unless bit 64 is set.
        /// </summary>
        public static unsafe void SetPrfStateNotData(CData data)
        {
            uint* currState = (uint*)&((DATA*)data.pdata)->State;
            if (*currState == 0x80000000)
            {
                *currState = 1;
                return;
            }
            if (!IsStateBitSet(*currState, 1))
            {
                *currState |= 16;
            }
            if (!IsStateBitSet(*currState, 64))
            {
                *currState |= 4;
            }
        }

        /// <summary>
        /// Read in part: an unset state becomes 16; else bit 1 becomes bit 16, and bit 4 is added
        /// unless bit 64 is set.
        /// </summary>
        public static unsafe void SetPrfStateNotFullData(CData data)
        {
            uint* currState = (uint*)&((DATA*)data.pdata)->State;
            if (*currState == 0x80000000)
            {
                *currState = 16;
                return;
            }
            if (IsStateBitSet(*currState, 1))
            {
                *currState &= ~1U;
                *currState |= 16;
            }
            if (!IsStateBitSet(*currState, 64))
            {
                *currState |= 4;
            }
        }
    }
}
