/*
 * Declares an empty internal class with no fields or methods.
 */
using System.Windows.Forms;

namespace ModemTools
{
    class ICE831View
    {
    }
}
