using System.Runtime.InteropServices;

// The element and the C++ library's iterator types the list helpers of 001's Module1 (pt, RotateRange,
// UninitializedMove, UninitializedCopy) name: opaque, of the sizes the helpers step by; and the moves those helpers hand on to.

/// <summary>
/// One LCD output parameter of a list: 16 bytes, moved as a whole.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct LCD_OUT_PARAM
{
}

namespace std
{
    internal struct _Vb_iter
    {
    }

    internal struct _Container_base0
    {
    }

    internal struct _Nonscalar_ptr_iterator_tag
    {
    }
}

internal partial class Module1
{
    /// <summary>
    /// Rotates the range so that _Mid's element comes first: [_Mid, _Last) then [_First, _Mid).
    /// </summary>
    internal unsafe static void Rotate(LCD_OUT_PARAM* _First, LCD_OUT_PARAM* _Mid, LCD_OUT_PARAM* _Last, int a, int b)
    {
        Reverse(_First, _Mid);
        Reverse(_Mid, _Last);
        Reverse(_First, _Last);
    }

    unsafe static void Reverse(LCD_OUT_PARAM* first, LCD_OUT_PARAM* last)
    {
        for (last--; first < last; first++, last--)
        {
            LCD_OUT_PARAM t = *first;
            *first = *last;
            *last = t;
        }
    }

    /// <summary>
    /// Copies [_First, _Last) to _Dest; returns the end of the copy.
    /// </summary>
    internal unsafe static LCD_OUT_PARAM* MoveRange(LCD_OUT_PARAM* _First, LCD_OUT_PARAM* _Last, LCD_OUT_PARAM* _Dest, std._Container_base0* _Al, int a, std._Nonscalar_ptr_iterator_tag tag)
    {
        return CopyRange(_First, _Last, _Dest, _Al, tag);
    }

    internal unsafe static LCD_OUT_PARAM* CopyRange(LCD_OUT_PARAM* _First, LCD_OUT_PARAM* _Last, LCD_OUT_PARAM* _Dest, std._Container_base0* _Al, std._Nonscalar_ptr_iterator_tag tag)
    {
        for (; _First != _Last; _First++, _Dest++)
        {
            *_Dest = *_First;
        }
        return _Dest;
    }
}
