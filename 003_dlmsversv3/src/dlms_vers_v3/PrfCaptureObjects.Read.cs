using System.Collections.Generic;
using Zaltetra;
using CosemConst;
using dlms_vers;
using static dlms_vers.Prot;

namespace dlms_vers_v3
{
  partial class PrfCaptureObjects
  {
    /// <summary>
    /// The profile's columns (class 7 attribute 3: class, logical name, attribute, data index);
    /// with needscaler each register column takes its object's scaler (attribute 3).
    /// </summary>
    private static unsafe List<CaptureObject> GetCaptureObjects(SESSION Session, CosemObjectM obis, bool needscaler)
    {
      List<CaptureObject> list = new List<CaptureObject>();
      foreach (VARVALUE_CS c in new VARVALUE_CS(dll.dlms_GetData(Session, obis.Obis.ToString(), 7, 3)->VarValue).Items)
      {
        byte[] ln = c.Items[1].Bytes;
        CosemObjectM o = new CosemObjectM((int)c.Items[0].IntValue, new ObisCodeM(ln[0], ln[1], ln[2], ln[3], ln[4], ln[5]), 0);
        int scaler = 0;
        if (needscaler && (o.Ic == 3 || o.Ic == 4))
        {
          DLMSClasses* su = dll.dlms_GetDataWithoutErrOnNullData(Session, o.Obis.ToString(), (byte)o.Ic, 3);
          if (su != null)
            scaler = su->dlms_un.dlms_value.scalerunits.scaler;
        }
        list.Add(new CaptureObject(o, (int)c.Items[2].IntValue, scaler));
      }
      return list;
    }

    /// <summary>
    /// The scalers of a scaler profile: its first entry holds one scaler_unit per column.
    /// </summary>
    private static unsafe List<int> GetScalers(SESSION Session, CosemObjectM obisPrf)
    {
      List<int> scalers = new List<int>();
      VARVALUE_CS rows = new VARVALUE_CS(dll.dlms_GetData(Session, obisPrf.Obis.ToString(), 7, 2)->VarValue);
      if (rows.Items.Length > 0)
      {
        foreach (VARVALUE_CS su in rows.Items[0].Items)
          scalers.Add(su.Items != null && su.Items.Length > 0 ? (int)su.Items[0].IntValue : 0);
      }
      return scalers;
    }
  }
}
