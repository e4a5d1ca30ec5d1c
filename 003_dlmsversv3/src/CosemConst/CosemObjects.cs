using System;
using System.IO;

namespace CosemConst
{
    /// <summary>
    /// A six-group OBIS code A.B.C.D.E.F; ObisCodeM(0) is the empty code.
    /// </summary>
    public class ObisCodeM
    {
        public byte[] Code { get; set; }

        public ObisCodeM()
        {
            Code = new byte[6];
        }

        public ObisCodeM(int value)
            : this()
        {
            for (int i = 0; i < 6; i++)
            {
                Code[i] = (byte)value;
            }
        }

        public ObisCodeM(int a, int b, int c, int d, int e, int f)
        {
            Code = new byte[] { (byte)a, (byte)b, (byte)c, (byte)d, (byte)e, (byte)f };
        }

        public bool IsEqual(ObisCodeM other)
        {
            if (other == null)
            {
                return false;
            }
            for (int i = 0; i < 6; i++)
            {
                if (Code[i] != other.Code[i])
                {
                    return false;
                }
            }
            return true;
        }

        public override string ToString()
        {
            return string.Join(".", Code);
        }
    }

    /// <summary>
    /// A COSEM object: its interface class, its OBIS code and the scaler its values are shown with.
    /// </summary>
    public class CosemObjectM
    {
        public int Ic { get; set; }
        public ObisCodeM Obis { get; set; }
        public int Scaler { get; set; }

        public CosemObjectM()
        {
            Obis = new ObisCodeM();
        }

        public CosemObjectM(int ic, ObisCodeM obis, int scaler)
        {
            Ic = ic;
            Obis = obis;
            Scaler = scaler;
        }

        public CosemObjectM(ObisCodeM obis, int ic)
            : this(ic, obis, 0)
        {
        }
    }

    /// <summary>
    /// One column of a profile: the captured object, its attribute, and the divisor of its values.
    /// </summary>
    public class CaptureObject
    {
        public CosemObjectM CosemObject { get; set; }
        public int AttrIndex { get; set; }
        public int Scaler { get; set; }

        public CaptureObject()
        {
            CosemObject = new CosemObjectM();
        }

        public CaptureObject(CosemObjectM cosemObject, int attrIndex, int scaler)
        {
            CosemObject = cosemObject;
            AttrIndex = attrIndex;
            Scaler = scaler;
        }
    }

    /// <summary>
    /// A value the module reads from an object: measuring channel, tariff, the object and its
    /// attribute, and the divisor of its values.
    /// </summary>
    public class ItemWithCosemObj
    {
        public int McId;
        public int TarifId;
        public CosemObjectM CosemObj;
        public int AttrIndex;
        public int Scaler;

        public ItemWithCosemObj(int mcId, int tarifId, CosemObjectM cosemObj, int attrIndex, int scaler)
        {
            McId = mcId;
            TarifId = tarifId;
            CosemObj = cosemObj;
            AttrIndex = attrIndex;
            Scaler = scaler;
        }
    }

    public partial class MeterSettTools
    {
        /// <summary>
        /// The module's own file.
        /// </summary>
        public static String GetCurrentFullFileName()
        {
            return typeof(MeterSettTools).Assembly.Location;
        }
    }
}
