/*
 * Converts DLMS register readings to doubles and turns a cosine register into a signed phase angle
 * in degrees. Both methods read the value from the DLMSClasses structure returned by the protocol
 * library and convert it with VARVALUE_CS.DoubleValue.
 */
using System;
using Zaltetra.State;

namespace dlms_vers_v3
{
    internal class StateItemVect
    {
        /// <summary>
        /// Fetches cosObis with arguments 3 and 2. A cosine between -1 and 1 becomes acos in
        /// degrees, rounded to 2 places, and any other reading leaves the angle at 0. The sign then
        /// follows poweq. Example: a cosine of 0.5 with poweq of -10 gives 60, returned as -60.
        /// </summary>
        private static unsafe double GetAngleFromCos(SESSION Session, string cosObis, double poweq)
        {
            DLMSClasses* ptr = dlms_vers.Prot.dll.dlms_GetData(Session, cosObis, 3, 2);
            double angle = 0.0;
            double cosVal = new dlms_vers.VARVALUE_CS(ptr->value).DoubleValue;
            if (cosVal >= -1.0 && cosVal <= 1.0)
                angle = Math.Round(Math.Acos(cosVal) * 180 / Math.PI, 2);
            if (poweq < 0.0)
                angle = Math.Abs(angle) * (-1);
            else
                angle = Math.Abs(angle);
            return angle;
        }

        /// <summary>
        /// Reads the value field of an already fetched object and converts it with
        /// VARVALUE_CS.DoubleValue.
        /// </summary>
        private static unsafe double GetRegisterDouble(DLMSClasses* dlms_un)
        {
            return new dlms_vers.VARVALUE_CS(dlms_un->value).DoubleValue;
        }
    }
}
