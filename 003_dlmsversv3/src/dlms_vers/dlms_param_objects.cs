/*
 * Push data holders: a value with its timestamp, and push parameters listing OBIS codes.
 */
using System.Collections.Generic;
using CeX07_Obises;
using CosemConst;

namespace dlms_vers
{
  public class PushValue
  {
    public string Value;
    public System.DateTime Dt;
  }

  public class PushParam
  {
    public string pIdentifier;
    public uint dAddress;
    public List<ObisCodeM> Obises;

    /// <summary>
    /// Linear scan returning the first matching index, or -1.
    /// </summary>
    public int GetIndexInParam(ObisCodeM obis)
       {
         for (int i=0; i<Obises.Count; i++)
         {
           if (Obises[i].IsEqual(obis))
             return i;
         }
         return -1;
       }
  }
}
