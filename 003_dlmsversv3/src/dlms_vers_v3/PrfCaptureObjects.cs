/*
 * Loads a profile's capture-object list from the settings kept for the current meter key, and
 * reads it from the meter only when no stored list exists. Each overload first finds the settings
 * entry for the key, or creates one and saves at once. A freshly read list is wrapped in a SaveObj
 * together with its COSEM object, added to the entry and saved again, so the next call for that
 * OBIS code is served from settings. The scaler variant copies one scaler value onto each capture
 * object, matched by position.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Zaltetra;
using Zaltetra.Data;
using CosemConst;
using dlms_vers;
using static dlms_vers.Prot;

namespace dlms_vers_v3
{
  partial class PrfCaptureObjects
  {
    /// <summary>
    /// Filled by whichever LoadCaptureList overload ran last, and null if that overload found
    /// nothing stored and did not read the meter.
    /// </summary>
    public List<CosemConst.CaptureObject> captureList;
    /// <summary>
    /// Set only by the three-argument overload that takes obisScale.
    /// </summary>
    public List<CosemConst.CaptureObject> captureScalersList;

    public PrfCaptureObjects()
    {
    }

    /// <summary>
    /// Only captureList decides whether to read the meter. If it is stored, captureScalersList
    /// keeps whatever the settings returned for obisScale, even when that is null.
    /// </summary>
    public void LoadCaptureList(SESSION Session, CosemObjectM obis, CosemObjectM obisScale)
    {
      MetersDlmsSetting ms;
      SaveObj saveobj, saveobjScale;

      CSSD Cssd = dlms_vers.Prot.dll.GetSkop(Session);

      ms = MeterSettList.GetMeterSeetings(Cssd);
      if (ms == null)
      {
        ms = new  MetersDlmsSetting();
        ms.Cssd = Cssd;

        MeterSettList.Settings.SList.Add(ms);
        MeterSettList.Save();
      }
      
      captureList = ms.GetCaptureItems(obis.Obis);
      captureScalersList = ms.GetCaptureItems(obisScale.Obis);
      if (captureList == null)
      {
        captureList = GetCaptureObjects(Session, obis, false);
        captureScalersList = GetScalerCaptureObjects(Session, obisScale);

        saveobj = new SaveObj();
        saveobj.CaptureItems = captureList;
        saveobj.SaveCode = obis;
        ms.DlmsObjects.Add(saveobj);

        saveobjScale = new SaveObj();
        saveobjScale.CaptureItems = captureScalersList;
        saveobjScale.SaveCode = obisScale;
        ms.DlmsObjects.Add(saveobjScale);

        MeterSettList.Save();
      }
    }

    /// <summary>
    /// Never contacts the meter: the key comes from dll.Info.Skop rather than the session, so
    /// captureList is whatever the settings hold for this OBIS code.
    /// </summary>
    public void LoadCaptureList(CosemObjectM obis)
    {
      MetersDlmsSetting ms;

      CSSD Cssd = dlms_vers.Prot.dll.Info.Skop;

      ms = MeterSettList.GetMeterSeetings(Cssd);
      if (ms == null)
      {
        ms = new  MetersDlmsSetting();
        ms.Cssd = Cssd;

        MeterSettList.Settings.SList.Add(ms);
        MeterSettList.Save();
      }
      
      captureList = ms.GetCaptureItems(obis.Obis);
    }

    public void LoadCaptureList(SESSION Session, CosemObjectM obis, bool needscaler)
    {
      MetersDlmsSetting ms;
      SaveObj saveobj;
      List<CaptureObject> captureItem;

      // Takes the key from GetFastSkop, while the SESSION/obis/obisScale overload uses GetSkop.
      CSSD Cssd = dlms_vers.Prot.dll.GetFastSkop(Session);      

      ms = MeterSettList.GetMeterSeetings(Cssd);
      if (ms == null)
      {
        ms = new MetersDlmsSetting();
        ms.Cssd = Cssd;

        MeterSettList.Settings.SList.Add(ms);
        MeterSettList.Save();
      }

      captureItem = ms.GetCaptureItems(obis.Obis);
      captureList = captureItem;
      if (captureItem == null)
      {
        captureList = GetCaptureObjects(Session, obis, needscaler);

        saveobj = new SaveObj();
        saveobj.CaptureItems = captureList;
        saveobj.SaveCode = obis;
        ms.DlmsObjects.Add(saveobj);

        MeterSettList.Save();
      }
    }

    private static List<CosemConst.CaptureObject> GetScalerCaptureObjects(SESSION Session, CosemObjectM obisPrf)
    {
      List<CaptureObject> captureList;
      List<int> scalers;

      captureList = GetCaptureObjects(Session, obisPrf, false);
      scalers = GetScalers(Session, obisPrf);
      UpdateCaptureObjectsWithScaler(captureList, scalers);
      return captureList;
    }

    /// <summary>
    /// Pairs the two lists by index, so scalers must have at least captureList.Count entries and
    /// any extra are ignored. For example, with 3 capture objects and scalers [-1, 0, 2], the
    /// Scaler values become -1, 0 and 2.
    /// </summary>
    private static void UpdateCaptureObjectsWithScaler(List<CaptureObject> captureList, List<int> scalers)
    {
      for (int i = 0; i < captureList.Count; i++)
        captureList[i].Scaler = scalers[i];
    }
  }
}
