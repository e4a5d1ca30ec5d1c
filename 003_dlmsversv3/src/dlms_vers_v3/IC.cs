using System.Windows.Forms;
using Zaltetra;
using Zaltetra.Config;
using dlms_vers;
using static dlms_vers.Prot;
using Zaltetra.State;

namespace dlms_vers_v3
{
    /// <summary>
    /// These classes are declared empty here and have no members in this file.
    /// </summary>
    class IC1Unsigned16Parametr
    {

    }

    class IC22DateParametr
    {

    }

    class IC1StringParametr
    {

    }

    class IC3Parametr
    {

    }
}
