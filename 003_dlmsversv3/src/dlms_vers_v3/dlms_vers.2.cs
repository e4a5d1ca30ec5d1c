using System;
using System.Runtime.InteropServices;
using Tools = Zaltetra.Tools;
using Zaltetra;
using Config = Zaltetra.Config;
using State = Zaltetra.State;

namespace dlms_vers_v3
{
    class StateItemVect
    {
        /// <summary>
        /// Returns the angle in degrees, rounded to two places, from the cosine stored at attribute
        /// 2 of the class 3 object. The sign follows poweq. A cosine outside -1..1 gives 0. For
        /// example, cos 0.5 with negative power gives -60.
        /// </summary>
        unsafe static double GetAngleFromCos(SESSION Session, string cosObis, double poweq)
        {
            DLMSClasses* dlms_unCos = dlms_vers.Prot.dll.dlms_GetData(Session, cosObis, 3, 2);

            double angle = 0;
            double cos = new dlms_vers.VARVALUE_CS(dlms_unCos->VarValue).DoubleValue;
            if (cos >= -1 && cos <= 1)
            {
                angle = Math.Round(Math.Acos(cos) * 180 / Math.PI, 2);
            }

            if (poweq < 0)
            {
                angle = Math.Abs(angle) * -1;
            }
            else
            {
                angle = Math.Abs(angle);
            }
            return angle;
        }
        unsafe static double GetRegisterDouble(DLMSClasses* dlms_un)
        {
            return new dlms_vers.VARVALUE_CS(dlms_un->VarValue).DoubleValue;
        }
    }

    class FixStopCadrCommandItem : Zaltetra.Command.CommandItem
    {
        public static Zaltetra.Command.CommandItem CreateItem(int id, int captionID)
        {
            return CreateItem(id, captionID, true);
        }

        public static Zaltetra.Command.CommandItem CreateItem(int id, int captionID, [MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] bool visible)
        {
            Zaltetra.Command.CommandItem item;
            FixStopCadrCommandValue value2;
            // The command carries no input, so its editor has a range of 0 to 0.
            Zaltetra.Config.v ev2 = new Zaltetra.Config.v(0L, 0L);
            item = new Zaltetra.Command.CommandItem(id, captionID, visible);
            value2 = new FixStopCadrCommandValue(0x51ba, item.AddEditor(ev2));
            item.AddValue(value2);
            return item;
        }
    }
}
