/*
 * Connects the settings library's native-style API to the tool's shared static state. It logs
 * monitor callbacks into the growing MonitorPackage array. It wraps the device search, connect,
 * disconnect, clock, correction and information calls. It also packs edited command values into
 * raw unmanaged buffers. Text passes in both directions as BSTR buffers: these methods allocate
 * them with Marshal.StringToBSTR, hand them over to be filled, read them back with PtrToStringUni
 * and free them. Results go into the statics DeviceDesc, DT, Info and MonitorPackage. GetDateTime,
 * CheckInformation and ExecuteInformation load the per-device record from file by UniqueKey before
 * they work and save it afterwards.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Threading;
using AdminTools;

namespace AdminTools
{
public partial class cMain
{
  /// <summary>
  /// Entry point for monitor events. It checks the arguments, appends one entry to MonitorPackage
  /// through MonitorCallBack_ and returns a cSetting.RESULT code as a byte.
  /// </summary>
  public static Byte MonitorCallBack(Byte DllType, IntPtr DllName, UInt32 DllNameLength, Byte Action, cSetting.DATETIME DT, IntPtr PackagePtr, UInt32 PackageSize)
    {
    // Only the four module kinds listed here are accepted; any other DllType is rejected before
    // anything is recorded.
    if ((DllType != cConst.NET_ADAPTER) && (DllType != cConst.CONNECTION) && (DllType != cConst.LINE_PROTOCOL) && (DllType != cConst.IO_PROTOCOL)) return ((Byte)cSetting.RESULT.INVALID_PARAMETER);

    if (DllName == IntPtr.Zero) return ((Byte)cSetting.RESULT.INVALID_PARAMETER);
    // DllNameLength is unsigned, so this test rejects only a length of zero.
    if (DllNameLength <= 0) return ((Byte)cSetting.RESULT.INVALID_PARAMETER);

    // Action must lie below LAST_ACTION, which acts as the upper bound of the monitor action
    // codes.
    if (Action >= (Byte)cConst.cMONITOR.LAST_ACTION) return ((Byte)cSetting.RESULT.INVALID_PARAMETER);

    // When monitoring is switched off, the event is acknowledged with OK and nothing is stored.
    if (ExchangeMonitorActive == false) return ((Byte)cSetting.RESULT.OK);

    Byte RetVal = (Byte)cSetting.RESULT.OK;
    try
      {
      // ParentControl is used as the lock object, so the append never runs at the same time as
      // other code that locks the same control. With a null ParentControl the append runs without
      // a lock.
      if (ParentControl != null) Monitor.Enter(ParentControl);
      RetVal = MonitorCallBack_(DllType, DllName, DllNameLength, Action, DT, PackagePtr, PackageSize);
      }
    finally
      {
      // The finally block releases the lock even when MonitorCallBack_ throws, so the exception
      // still propagates but the control is not left locked.
      if (ParentControl != null) Monitor.Exit(ParentControl);
      }

    // Sleeps one millisecond after the lock is released, which gives up the rest of this thread's
    // time slice before returning to the caller.
    Thread.Sleep(1);
    return (RetVal);
    }

  /// <summary>
  /// Grows MonitorPackage by one entry and fills the new last entry from the callback arguments.
  /// Every existing Value array is copied byte by byte, so the new array shares no byte buffers
  /// with the old one.
  /// </summary>
  public static Byte MonitorCallBack_(Byte DllType, IntPtr DllName, UInt32 DllNameLength, Byte Action, cSetting.DATETIME DT, IntPtr PackagePtr, UInt32 PackageSize)
    {
    int i, j;

    // First pass: deep-copies the current log into a temporary array of the same length.
    cMain.MONITOR_PACKAGE[] NewMonitorPackage = new cMain.MONITOR_PACKAGE[MonitorPackage.Length];
    for (i = 0; i < NewMonitorPackage.Length; i++)
      {
      NewMonitorPackage[i].ModuleType = MonitorPackage[i].ModuleType;
      NewMonitorPackage[i].ModuleName = MonitorPackage[i].ModuleName;
      NewMonitorPackage[i].Action = MonitorPackage[i].Action;
      NewMonitorPackage[i].DT = MonitorPackage[i].DT;

      NewMonitorPackage[i].Value = new Byte[MonitorPackage[i].Value.Length];
      for (j = 0; j < NewMonitorPackage[i].Value.Length; j++) NewMonitorPackage[i].Value[j] = MonitorPackage[i].Value[j];

      NewMonitorPackage[i].Description = MonitorPackage[i].Description;
      }

    // Second pass: allocates the log one slot longer and copies the entries back, leaving the
    // final slot free for the new event.
    MonitorPackage = new cMain.MONITOR_PACKAGE[NewMonitorPackage.Length + 1];
    for (i = 0; i < NewMonitorPackage.Length; i++)
      {
      MonitorPackage[i].ModuleType = NewMonitorPackage[i].ModuleType;
      MonitorPackage[i].ModuleName = NewMonitorPackage[i].ModuleName;
      MonitorPackage[i].Action = NewMonitorPackage[i].Action;
      MonitorPackage[i].DT = NewMonitorPackage[i].DT;

      MonitorPackage[i].Value = new Byte[NewMonitorPackage[i].Value.Length];
      for (j = 0; j < NewMonitorPackage[i].Value.Length; j++) MonitorPackage[i].Value[j] = NewMonitorPackage[i].Value[j];

      MonitorPackage[i].Description = NewMonitorPackage[i].Description;
      }

    MonitorPackage[MonitorPackage.Length - 1].ModuleType = DllType;
    // The module name is read as a null-terminated UTF-16 string. DllNameLength is not used for
    // this read.
    MonitorPackage[MonitorPackage.Length - 1].ModuleName = Marshal.PtrToStringUni(DllName);
    MonitorPackage[MonitorPackage.Length - 1].Action = Action;
    try
      {
      // The DateTime constructor throws on impossible fields, such as a month of 0 or a second of
      // 60. In that case the entry is stamped with the local time at which it was received.
      MonitorPackage[MonitorPackage.Length - 1].DT = new DateTime((int)DT.Year, (int)DT.Month, (int)DT.Day, (int)DT.Hour, (int)DT.Min, (int)DT.Sec, (int)DT.MSec);
      } 
    catch
      {
      MonitorPackage[MonitorPackage.Length - 1].DT = DateTime.Now;
      }
    if ((PackagePtr != IntPtr.Zero) && (PackageSize > 0))
      {
      // After the copy loop, i equals NewMonitorPackage.Length, which is the index of the new last
      // entry. So this switch reads the action that was just stored.
      switch (MonitorPackage[i].Action)
        {
        case (Byte)cConst.cMONITOR.CREATE_HANDLE:
        case (Byte)cConst.cMONITOR.CREATE_HANDLE_ERROR:
        case (Byte)cConst.cMONITOR.CLOSE_HANDLE:
        case (Byte)cConst.cMONITOR.START:
        case (Byte)cConst.cMONITOR.STOP:
          {
          MonitorPackage[MonitorPackage.Length - 1].Value = new Byte[0];
          // For handle and start/stop events the payload is read as a null-terminated UTF-16 text
          // and kept as Description; PackageSize is ignored here.
          MonitorPackage[MonitorPackage.Length - 1].Description = Marshal.PtrToStringUni(PackagePtr);
          }
        break;
        case (Byte)cConst.cMONITOR.WRITE:
        case (Byte)cConst.cMONITOR.READ:
          {
          if (PackageSize > 0)
            {
            // Read and write payloads are capped at 65535 bytes. A larger PackageSize is cut down,
            // so only the first 65535 bytes are kept.
            if (PackageSize > 65535) PackageSize = 65535;
            List<Byte> Value = new List<Byte>();
            for (i = 0; i < PackageSize; i++)
              {
              try
                {
                // Bytes are read one at a time. If a read throws, the loop stops and keeps the
                // bytes read so far, so Value can be shorter than PackageSize.
                Byte B = Marshal.ReadByte(PackagePtr, i);
                Value.Add(B);
                } 
              catch
                {
                break;
                }
              }
            MonitorPackage[MonitorPackage.Length - 1].Value = Value.ToArray();
            }
          else
            {
            MonitorPackage[MonitorPackage.Length - 1].Value = new Byte[0];
            }
          MonitorPackage[MonitorPackage.Length - 1].Description = "";
          }
        break;
        default:
          {
          // Any other action, like a null pointer or zero size below, stores an empty Value and an
          // empty Description, so no entry holds a null array.
          MonitorPackage[MonitorPackage.Length - 1].Value = new Byte[0];
          MonitorPackage[MonitorPackage.Length - 1].Description = "";
          }
        break;
        }
      }
    else
      {
      MonitorPackage[MonitorPackage.Length - 1].Value = new Byte[0];
      MonitorPackage[MonitorPackage.Length - 1].Description = "";
      }
    return ((Byte)cSetting.RESULT.OK);
    }

  /// <summary>
  /// Looks up caption text through cLanguage and writes it into the caller's buffer pTextDesc of
  /// TextLength. It returns OK on success and UNKNOWN_CAPTION when the lookup reports false.
  /// pResDesc and ResLength are not touched.
  /// </summary>
  public static int GetCaptionText(Byte ModuleType, int CaptionID, IntPtr pTextDesc, UInt32 TextLength, IntPtr pResDesc, UInt32 ResLength)
    {
    int RetVal = cConst.OK;
    if (cLanguage.GetCaptionText(ModuleType, CaptionID, pTextDesc, TextLength) == false)
      {
      RetVal = cConst.UNKNOWN_CAPTION;
      }
    return (RetVal);
    }

  public static int Search(cSetting.SESSION Session, int DeviceID)
    {
    // The BSTR made from MAX_STRING serves as an output buffer whose capacity is passed as
    // MAX_STRING_LENGTH. DeviceSearch writes the serial number into it.
    IntPtr SerialNumber = Marshal.StringToBSTR(cConst.MAX_STRING);
    int RetVal = cSetting.DeviceSearch(Session, DeviceID, SerialNumber, cConst.MAX_STRING_LENGTH);
    if (RetVal == cConst.OK)
      {
      DeviceDesc.SerialNumber = Marshal.PtrToStringUni(SerialNumber);
      }
    else
      {
      // On any non-OK result the stored serial number is cleared, so a failed search leaves no
      // value from an earlier device.
      DeviceDesc.SerialNumber = "";
      }
    // The buffer is freed on both paths, after the string has been copied into DeviceDesc.
    Marshal.FreeBSTR(SerialNumber);

    AddToProgressDlg(1, false);
    return (RetVal);
    }
  
  /// <summary>
  /// Extended search that also returns the description. On success it fills DeviceDesc.VersionDesc
  /// and SerialNumber. On failure it clears the serial and sets the version text to a row of
  /// underscores.
  /// </summary>
  public static int SearchEx(cSetting.SESSION Session)
    {
    string Descriptoin = cConst.MAX_STRING;
    string SerialNumber = cConst.MAX_STRING;

    cSetting.DEVICE_INFORMATION pDeviceInfo = new cSetting.DEVICE_INFORMATION();
    // Both DEVICE_INFORMATION fields need writable BSTR buffers sized from MAX_STRING before the
    // call, because DeviceSearchEx fills them in place.
    pDeviceInfo.Description = Marshal.StringToBSTR(Descriptoin);
    pDeviceInfo.SerialNumber = Marshal.StringToBSTR(SerialNumber);
    int RetVal = cSetting.DeviceSearchEx(Session, ref pDeviceInfo);

    if (RetVal == cConst.OK)
      {
      DeviceDesc.VersionDesc = Marshal.PtrToStringUni(pDeviceInfo.Description);
      DeviceDesc.SerialNumber = Marshal.PtrToStringUni(pDeviceInfo.SerialNumber);
      }
    else
      {
      DeviceDesc.SerialNumber = "";
      DeviceDesc.VersionDesc = "__________";
      }
    Marshal.FreeBSTR(pDeviceInfo.Description);
    Marshal.FreeBSTR(pDeviceInfo.SerialNumber);

    AddToProgressDlg(1, false);
    return (RetVal);
    }

  public static int Connect(cSetting.SESSION Session, int DeviceID)
    {
    int RetVal = cSetting.DeviceConnect(Session, DeviceID);

    AddToProgressDlg(1, false);
    return (RetVal);
    }

  /// <summary>
  /// Unlike SearchEx, a failed ConnectEx leaves DeviceDesc unchanged. Only a successful connect
  /// overwrites the version and serial text.
  /// </summary>
  public static int ConnectEx(cSetting.SESSION Session)
    {
    string Description = cConst.MAX_STRING;

    cSetting.DEVICE_INFORMATION pDeviceInfo = new cSetting.DEVICE_INFORMATION();
    pDeviceInfo.Description = Marshal.StringToBSTR(Description);
    // Both fields are separate BSTR allocations made from the same placeholder text. Each one is
    // freed on its own below.
    pDeviceInfo.SerialNumber = Marshal.StringToBSTR(Description);
    int RetVal = cSetting.DeviceConnectEx(Session, ref pDeviceInfo);

    if (RetVal == cConst.OK)
      {
      DeviceDesc.VersionDesc = Marshal.PtrToStringUni(pDeviceInfo.Description);
      DeviceDesc.SerialNumber = Marshal.PtrToStringUni(pDeviceInfo.SerialNumber);
      }
    Marshal.FreeBSTR(pDeviceInfo.Description);
    Marshal.FreeBSTR(pDeviceInfo.SerialNumber);

    AddToProgressDlg(1, false);
    return (RetVal);
    }

  public static int Disconnect(cSetting.SESSION Session, int DeviceID)
    {
    int RetVal = cSetting.DeviceDisconnect(Session, DeviceID);

    AddToProgressDlg(1, false);
    return (RetVal);
    }

  /// <summary>
  /// Formats the device-minus-computer clock difference as a signed string of the form "+
  /// hh:mm:ss", with a day count put in front when the gap is at least one day.
  /// </summary>
  private static String Main_CountTimeDifference(UInt16 mSecDev, DateTime dtComputer, DateTime dtDev)
    {
    // A device that reports mSecDev 0 is treated as having only whole seconds. The computer's
    // milliseconds are dropped so that they do not show up as a false offset.
    if (mSecDev == 0) dtComputer = dtComputer.AddMilliseconds(-dtComputer.Millisecond);
    TimeSpan tsDif = dtDev.Subtract(dtComputer);
    // Holds the absolute fractional part of the difference in seconds. For example, a difference
    // of -2.995 s gives 0.995.
    Double EnemyMSec = tsDif.TotalSeconds - (Int64)tsDif.TotalSeconds;
    EnemyMSec = Math.Abs(EnemyMSec);
    // The fraction is rounded away from zero to the next whole second when it reaches 0.501 for
    // whole-second devices, or 0.991 for devices that report milliseconds. Example: a difference
    // of +2.995 s with milliseconds reported becomes +3 s. A difference of +2.400 s is left alone
    // and prints as 00:00:02.
    if (((mSecDev == 0) && (EnemyMSec >= 00.501)) || ((mSecDev > 0) && (EnemyMSec >= 00.991)))
      {
      if (tsDif.TotalSeconds > 0)
        {
        tsDif = tsDif.Add(new TimeSpan(0, 0, 0, 1, -tsDif.Milliseconds));
        }
      else
        {
        // For a negative span, Milliseconds is negative as well. With a difference of -2.995 s,
        // the span added is -1 s + 995 ms, which gives exactly -3 s.
        tsDif = tsDif.Add(new TimeSpan(0, 0, 0, -1, -tsDif.Milliseconds));
        }
      }
    String stDif = "";
    // No sign is written when the whole-second part is zero. The custom TimeSpan format below
    // never prints a sign, so the sign has to be added here.
    if ((Int64)tsDif.TotalSeconds < 0)
      {
      stDif += "- ";
      }
    else
      if ((Int64)tsDif.TotalSeconds > 0)
        {
        stDif += "+ ";
        }
    Int64 Days = (Int64)Math.Abs(tsDif.TotalDays);
    if (Days > 0) stDif += Days.ToString() + "(" + cConst.DAYS_SHORT + ") ";
    // The hh field shows only the hours within a day, which is why whole days are written
    // separately just above.
    stDif += tsDif.ToString(@"hh\:mm\:ss");
    return (stDif);
    }

  /// <summary>
  /// Reads the device's local and GMT clocks and fills the shared DT record with display strings,
  /// weekdays and differences against this computer's local and UTC time. The record is loaded from
  /// the device's file first and saved back afterwards.
  /// </summary>
  public static int GetDateTime(cSetting.SESSION Session, int DeviceID)
    {
    cSetting.DEV_DT DevDT = new cSetting.DEV_DT();
    cSetting.DEV_DT DevGmtDT = new cSetting.DEV_DT();
    Byte Timezone = 0;
    Byte Daylight = 0;
    LoadDateTimeFromFile(DeviceDesc.UniqueKey);
    // Year, Month and Day are reset to zero so that a field the device does not fill stays zero. A
    // zero in any of them selects the NO_DT_STR branch below.
    DevDT.Year = 0;
    DevDT.Month = 0;
    DevDT.Day = 0;
    DevGmtDT.Year = 0;
    DevGmtDT.Month = 0;
    DevGmtDT.Day = 0;
    // DevGmtDT receives the GMT time and DevDT the local time, while Timezone and Daylight come
    // back as raw bytes.
    int Result = cSetting.DeviceGetDateTime(Session, DeviceID, ref DevGmtDT, ref DevDT, ref Timezone, ref Daylight);
    if (Result == cConst.OK)
      {
      DateTime ddt;
      // Both computer reference clocks are sampled once, before any formatting, so the difference
      // and the displayed system time come from the same moment.
      DateTime dt = DateTime.Now;
      DateTime dtUtc = DateTime.UtcNow;

      if ((DevDT.Year > 0) && (DevDT.Month > 0) && (DevDT.Day > 0))
        {
        // The date is built by adding each field to DateTime.MinValue instead of calling the
        // constructor. Because of this, an hour of 24 carries over into the next day instead of
        // throwing.
        ddt = DateTime.MinValue;
        ddt = ddt.AddYears(DevDT.Year - 1);
        ddt = ddt.AddMonths(DevDT.Month - 1);
        ddt = ddt.AddDays(DevDT.Day - 1);
        ddt = ddt.AddHours(DevDT.Hour);
        ddt = ddt.AddMinutes(DevDT.Min);
        ddt = ddt.AddSeconds(DevDT.Sec);
        ddt = ddt.AddMilliseconds(DevDT.MSec);
        // The timezone and daylight bytes are reinterpreted as signed values.
        DT.DevTZ = (SByte)Timezone;
        DT.DevDlt = (SByte)Daylight;
        DT.stDevDT = ddt.ToString("dd.MM.yyyy HH:mm:ss");
        // A DayOfWeek of 7 or more is out of range for DEV_WEEK_DAY, so the weekday text is left
        // empty.
        if (DevDT.DayOfWeek < 7)
          {
          DT.stDevWD = cConst.DEV_WEEK_DAY[DevDT.DayOfWeek];
          }
        else
          {
          DT.stDevWD = "";
          }
        // The device's MSec field is passed as mSecDev. A zero there makes the comparison use
        // whole seconds only.
        DT.stDiff = Main_CountTimeDifference(DevDT.MSec, dt, ddt);
        }
      else
        {
        DT.DevTZ = 0;
        DT.DevDlt = 0;
        DT.stDevDT = cConst.NO_DT_STR;
        DT.stDevWD = cConst.NO_DT_STR;
        DT.stDiff = cConst.NO_DT_STR;
        }

      if ((DevGmtDT.Year > 0) && (DevGmtDT.Month > 0) && (DevGmtDT.Day > 0))
        {
        ddt = DateTime.MinValue;
        ddt = ddt.AddYears(DevGmtDT.Year - 1);
        ddt = ddt.AddMonths(DevGmtDT.Month - 1);
        ddt = ddt.AddDays(DevGmtDT.Day - 1);
        ddt = ddt.AddHours(DevGmtDT.Hour);
        ddt = ddt.AddMinutes(DevGmtDT.Min);
        ddt = ddt.AddSeconds(DevGmtDT.Sec);
        ddt = ddt.AddMilliseconds(DevGmtDT.MSec);
        DT.stDevGmt = ddt.ToString("dd.MM.yyyy HH:mm:ss");
        if (DevGmtDT.DayOfWeek < 7)
          {
          DT.stDevGmtWD = cConst.DEV_WEEK_DAY[(byte)DevGmtDT.DayOfWeek];
          }
        else
          {
          DT.stDevGmtWD = "";
          }
        // The GMT difference is measured against the computer's UTC time, not its local time.
        DT.stGmtDiff = Main_CountTimeDifference(DevGmtDT.MSec, dtUtc, ddt);
        }
      else
        {
        DT.stDevGmt = cConst.NO_DT_STR;
        DT.stDevGmtWD = cConst.NO_DT_STR;
        DT.stGmtDiff = cConst.NO_DT_STR;
        }

      TimeSpan GmtOffSet = TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now);
      // The system timezone counts as supported only for whole-hour offsets. An offset such as
      // +5:30 has non-zero minutes and sets SysTZSupported to false.
      if ((GmtOffSet.Minutes != 0) || (GmtOffSet.Seconds != 0))
        {
        DT.SysTZSupported = false;
        }
      else
        {
        DT.SysTZSupported = true;
        }

      // SysDlt is set to 2 while daylight saving time is in effect and to 1 otherwise. The
      // matching timezone name goes into stSysTZ.
      if (DateTime.Now.IsDaylightSavingTime() == true)
        {
        DT.stSysTZ = TimeZone.CurrentTimeZone.DaylightName;
        DT.SysDlt = 2;
        }
      else
        {
        DT.stSysTZ = TimeZone.CurrentTimeZone.StandardName;
        DT.SysDlt = 1;
        }
      DT.stSysDT = dt.ToString("dd.MM.yyyy HH:mm:ss");
      DT.stSysWD = cConst.SYS_WEEK_DAY[(Byte)dt.DayOfWeek];
      DT.stSysGmt = dtUtc.ToString("dd.MM.yyyy HH:mm:ss");
      DT.stSysGmtWD = cConst.SYS_WEEK_DAY[(Byte)dtUtc.DayOfWeek];
      // DT.Save and ExecuteDT are updated only after a successful read.
      DT.Save = true;
      DT.ExecuteDT = DateTime.Now;
      }
    // Saved even when the device call failed; in that case DT still holds what
    // LoadDateTimeFromFile read.
    SaveDateTimeToFile(DeviceDesc.UniqueKey);

    AddToProgressDlg(1, false);
    return (Result);
    }

  /// <summary>
  /// Sends this computer's current UTC time as the GMT value and its local time as the device time.
  /// ExecuteDT is stamped only when the call returns OK.
  /// </summary>
  public static int SetDateTime(cSetting.SESSION Session, int DeviceID)
    {
    cSetting.DATETIME GmtDT = new cSetting.DATETIME();
    cSetting.DATETIME DevDT = new cSetting.DATETIME();
    GmtDT.Year = (UInt16)DateTime.UtcNow.Year;
    GmtDT.Month = (UInt16)DateTime.UtcNow.Month;
    GmtDT.Day = (UInt16)DateTime.UtcNow.Day;
    GmtDT.Hour = (UInt16)DateTime.UtcNow.Hour;
    GmtDT.Min = (UInt16)DateTime.UtcNow.Minute;
    GmtDT.Sec = (UInt16)DateTime.UtcNow.Second;
    GmtDT.MSec = (UInt16)DateTime.UtcNow.Millisecond;
    DevDT.Year = (UInt16)DateTime.Now.Year;
    DevDT.Month = (UInt16)DateTime.Now.Month;
    DevDT.Day = (UInt16)DateTime.Now.Day;
    DevDT.Hour = (UInt16)DateTime.Now.Hour;
    DevDT.Min = (UInt16)DateTime.Now.Minute;
    DevDT.Sec = (UInt16)DateTime.Now.Second;
    DevDT.MSec = (UInt16)DateTime.Now.Millisecond;
    int Result = cSetting.DeviceSetDateTime(Session, DeviceID, GmtDT, DevDT);
    if (Result == cConst.OK)
      {
      DT.ExecuteDT = DateTime.Now;
      }

    AddToProgressDlg(1, false);
    return (Result);
    }

  /// <summary>
  /// Runs the device's time correction with an empty CORRECTION passed by ref. On OK, only
  /// DT.ExecuteDT is updated.
  /// </summary>
  public static int CorrectionTime(cSetting.SESSION Session, int DeviceID)
    {
    cSetting.CORRECTION TC = new cSetting.CORRECTION();
    int RetVal = cSetting.DeviceTimeCorrection(Session, DeviceID, ref TC);

    if (RetVal == cConst.OK)
      {
      DT.ExecuteDT = DateTime.Now;
      }

    AddToProgressDlg(1, false);
    return (RetVal);
    }

  /// <summary>
  /// Copies the set of checked information items from the current Info to each selected device from
  /// StartDeviceIndex up to StartDeviceIndex + DeviceCount, saving each device's file. It returns
  /// false when that range does not fit inside CheckCount.
  /// </summary>
  public static Boolean CheckInformation(int StartDeviceIndex, int DeviceCount)
    {
    int i, j;

    Byte[] CheckedItems = new Byte[Info.Items.Length];
    for (i = 0; i < Info.Items.Length; i++)
      {
      // RequestCount goes up by one for each checked item on every call. The method never resets
      // this shared counter.
      if (Info.Items[i].State == cConst.CHECKED)
        {
        CheckedItems[i] = Info.Items[i].State;
        RequestCount++;
        }
      else
        {
        CheckedItems[i] = 0;
        }
      }
    if (CheckCount > 0)
      {
      // Example: with CheckCount 5, a start of 3 and a count of 3 give 6 > 5, so nothing is
      // written and the method returns false.
      if ((StartDeviceIndex < 0) || (StartDeviceIndex >= CheckCount) || (StartDeviceIndex + DeviceCount > CheckCount))
        {
        return (false);
        }
      for (i = StartDeviceIndex; i < StartDeviceIndex + DeviceCount; i++)
        {
        cGroup.SELECTED_DEVICE SelectedDevice = cGroup.GetSelectedDevice(i);
        // LoadInfoFromFile replaces the shared Info with this device's data. After the loop, Info
        // holds the data of the last device processed.
        LoadInfoFromFile(cGroup.Network.Objects[SelectedDevice.ObjIdx].Devices[SelectedDevice.DevIdx].UniqueKey);
        for (j = 0; j < Info.Items.Length; j++)
          {
          if (CheckedItems[j] == cConst.CHECKED)
            {
            Info.Items[j].State = CheckedItems[j];
            }
          else
            {
            // Items checked in the template get CHECKED. Items checked only on this device are
            // cleared to 0. Items in any other state, such as READED, keep that state.
            if (Info.Items[j].State == cConst.CHECKED) Info.Items[j].State = 0;
            }
          }
        Info.Save = true;
        SaveInfoToFile(cGroup.Network.Objects[SelectedDevice.ObjIdx].Devices[SelectedDevice.DevIdx].UniqueKey);
        }
      }
    return (true);
    }

  /// <summary>
  /// Reads or writes the checked information items of one device, using either the device itself or
  /// custom storage depending on StorageType. Results are merged back into Info, and the file is
  /// saved.
  /// </summary>
  public static int ExecuteInformation(cSetting.SESSION Session, Byte Action, int DeviceID, Byte StorageType)
    {
    int i, j;
    int RetVal = cConst.OK;
    string EmptyString = cConst.MAX_STRING;

    UInt32 iLastItemID = 0;
    cSetting.INFO_DESC[] InfoList = new cSetting.INFO_DESC[0];

    cSetting.STORAGE_DEVICE StorDev = new cSetting.STORAGE_DEVICE();
    cSetting.DEVICE_INFORMATION pDeviceInfo = new cSetting.DEVICE_INFORMATION();

    StorDev.dNetAddress = Session.dNetAddress;
    StorDev.dAddress = Session.dAddress;
    StorDev.pIdentifier = Session.Identifier;

    LoadInfoFromFile(DeviceDesc.UniqueKey);
    // The first pass counts the checked items so that InfoList can be sized exactly.
    for (i = 0; i < Info.Items.Length; i++)
      {
      if (Info.Items[i].State == cConst.CHECKED)
        {
        iLastItemID++;
        }
      }
    j = 0;
    InfoList = new cSetting.INFO_DESC[iLastItemID];
    for (i = 0; ((i < Info.Items.Length) && (j < InfoList.Length)); i++)
      {
      if (Info.Items[i].State == cConst.CHECKED)
        {
        // InfoID holds the item's index in Info.Items. State starts at 0, and the callee reports
        // each handled entry by setting it to CHECKED.
        InfoList[j].InfoID = i;
        InfoList[j].State = 0;
        if (Action == (int)cConst.INFO_ACTION.WRITE)
          {
          InfoList[j].Desc = Marshal.StringToBSTR(Info.Items[i].Description);
          }
        else
          {
          // For anything other than a write, Desc is a writable placeholder buffer sized from
          // MAX_STRING, ready for the callee to fill.
          InfoList[j].Desc = Marshal.StringToBSTR(EmptyString);
          }
        j++;
        }
      }

    if (StorageType == cConst.INFO_STORAGE_DEVICE)
      {
      // On the device path, DeviceGetInformation is called with the list whatever the Action is.
      // fProcessCallBack is handed on for progress reporting during the call.
      RetVal = cSetting.DeviceGetInformation(Session, DeviceID, InfoList, iLastItemID, fProcessCallBack);
      Info.ExecuteDT = DateTime.Now;
      }

    if (StorageType == cConst.INFO_STORAGE_CUSTOM)
      {
      // On the custom storage path, a write first stores the device's version and serial text. The
      // information list is stored only if that first step returns OK.
      if (Action == (int)cConst.INFO_ACTION.WRITE)
        {
        pDeviceInfo.Description = Marshal.StringToBSTR(DeviceDesc.VersionDesc);
        pDeviceInfo.SerialNumber = Marshal.StringToBSTR(DeviceDesc.SerialNumber);
        RetVal = cSetting.StorageExecuteDeviceInfo(Action, StorDev, ref pDeviceInfo);
        Marshal.FreeBSTR(pDeviceInfo.Description);
        Marshal.FreeBSTR(pDeviceInfo.SerialNumber);
        }
      if (RetVal == cConst.OK)
        {
        RetVal = cSetting.StorageExecuteInformation(Action, StorDev, InfoList, iLastItemID, fProcessCallBack);
        }
      }

    for (i = 0; i < InfoList.Length; i++)
      {
      // Entries whose InfoID is outside Info.Items are skipped, but their Desc buffers are still
      // freed below.
      if (((int)InfoList[i].InfoID >= 0) && ((int)InfoList[i].InfoID < Info.Items.Length))
        {
        if (InfoList[i].State == cConst.CHECKED)
          {
          // Descriptions are copied back only for READ and for Action 2, and every action except 2
          // marks the item READED.
          if ((Action == (int)cConst.INFO_ACTION.READ) || (Action == 2))
            {
            Info.Items[InfoList[i].InfoID].Description = Marshal.PtrToStringUni(InfoList[i].Desc);
            }
          if (Action != 2)
            {
            Info.Items[InfoList[i].InfoID].State = (Byte)cConst.READED;
            }
          }
        else
          {
          // On READ, an entry the callee did not report as CHECKED has its description cleared.
          // This also happens when StorageType matched neither branch, because States then stay 0.
          if (Action == (int)cConst.INFO_ACTION.READ)
            {
            Info.Items[InfoList[i].InfoID].Description = "";
            }
          }
        }
      // Every Desc allocated above is freed here exactly once, including those of skipped entries.
      Marshal.FreeBSTR(InfoList[i].Desc);
      }

    Info.Save = true;
    SaveInfoToFile(DeviceDesc.UniqueKey);
    return (RetVal);
    }

  /// <summary>
  /// Turns the edited text of Command.Value[ValueID] into an EXT_VALUE whose VBuffer holds the raw
  /// bytes of the typed value. The first switch parses the value, and the second one lays out the
  /// bytes according to the editor type.
  /// </summary>
  static cMain.EXT_VALUE WriteCommandValueToBuffer(int ValueID)
    {
    int i, j;
    cMain.EXT_VALUE NewVal = new cMain.EXT_VALUE();
    int ItemIdx = 0;
    Byte B = 0;
    Int64 I64 = 0;
    Double D = 0;
    String S = "";
    // These locals are the fallback results. A parse that fails inside a try leaves 0, 0.0, an
    // empty string or this fixed default date.
    DateTime dt = new DateTime(2001, 1, 1);
    cSetting.DATETIME cdt = new cSetting.DATETIME();
    Char[] CharArray;
    Byte[] ByteArray = new Byte[0];
    Int64[] Int64Array = new Int64[0];
    Double[] DoubleArray = new Double[0];
    DateTime[] DateTimeArray = new DateTime[0];

    switch (CommandEditor[Command.Value[ValueID].EditorID].EditorType)
      {
      case ((Byte)cConst.EDITOR_TYPE.ETBool):
        {
        // A Bool editor becomes 1 only when the text equals SIGN_PLUS; any other text gives 0.
        if (Command.Value[ValueID].Value == cConst.SIGN_PLUS)
          {
          I64 = 1;
          }
        else
          {
          I64 = 0;
          }
        }
      break;
      case ((Byte)cConst.EDITOR_TYPE.ETCmb):
        {
        // For combo editors the text is an item index. int.Parse is not inside the try, so
        // non-numeric text throws out of this method, while an out-of-range index just leaves the
        // default.
        ItemIdx = int.Parse(Command.Value[ValueID].Value);
        if ((ItemIdx >= 0) && (ItemIdx < CommandEditor[Command.Value[ValueID].EditorID].Item.Length))
          {
          try
            {
            I64 = long.Parse(CommandEditor[Command.Value[ValueID].EditorID].Item[ItemIdx].Value);
            }
          catch
            {
            }
          }
        }
      break;
      case ((Byte)cConst.EDITOR_TYPE.ETFuel):
        {
        ItemIdx = int.Parse(Command.Value[ValueID].Value);
        if ((ItemIdx >= 0) && (ItemIdx < CommandEditor[Command.Value[ValueID].EditorID].Item.Length))
          {
          try
            {
            D = double.Parse(CommandEditor[Command.Value[ValueID].EditorID].Item[ItemIdx].Value);
            }
          catch
            {
            }
          }
        }
      break;
      case ((Byte)cConst.EDITOR_TYPE.ETCmbText):
        {
        ItemIdx = int.Parse(Command.Value[ValueID].Value);
        if ((ItemIdx >= 0) && (ItemIdx < CommandEditor[Command.Value[ValueID].EditorID].Item.Length))
          {
          // The combo-text case returns the selected item's Value string as is, without parsing
          // it.
          S = CommandEditor[Command.Value[ValueID].EditorID].Item[ItemIdx].Value;
          }
        }
      break;
      case ((Byte)cConst.EDITOR_TYPE.ETCmbDateTime):
        {
        ItemIdx = int.Parse(Command.Value[ValueID].Value);
        if ((ItemIdx >= 0) && (ItemIdx < CommandEditor[Command.Value[ValueID].EditorID].Item.Length))
          {
          try
            {
            dt = Common.DateTimeParse(CommandEditor[Command.Value[ValueID].EditorID].Item[ItemIdx].Value);
            }
          catch
            {
            }
          }
        cdt.Year = (UInt16)dt.Year;
        cdt.Month = (UInt16)dt.Month;
        cdt.Day = (UInt16)dt.Day;
        cdt.Hour = (UInt16)dt.Hour;
        cdt.Min = (UInt16)dt.Minute;
        cdt.Sec = (UInt16)dt.Second;
        cdt.MSec = (UInt16)dt.Millisecond;
        }
      break;
      case ((Byte)cConst.EDITOR_TYPE.ETInt):
        {
        try
          {
          I64 = long.Parse(Command.Value[ValueID].Value);
          }
        catch
          {
          }
        }
      break;
      case ((Byte)cConst.EDITOR_TYPE.ETDouble):
        {
        try
          {
          D = double.Parse(Command.Value[ValueID].Value);
          }
        catch
          {
          }
        }
      break;
      case ((Byte)cConst.EDITOR_TYPE.ETText):
      case ((Byte)cConst.EDITOR_TYPE.ETHex):
        {
        S = Command.Value[ValueID].Value;
        }
      break;
      case ((Byte)cConst.EDITOR_TYPE.ETDateTime):
        {
        try
          {
          dt = Common.DateTimeParse(Command.Value[ValueID].Value);
          }
        catch
          {
          }
        cdt.Year = (UInt16)dt.Year;
        cdt.Month = (UInt16)dt.Month;
        cdt.Day = (UInt16)dt.Day;
        cdt.Hour = (UInt16)dt.Hour;
        cdt.Min = (UInt16)dt.Minute;
        cdt.Sec = (UInt16)dt.Second;
        cdt.MSec = (UInt16)dt.Millisecond;
        }
      break;
      case ((Byte)cConst.EDITOR_TYPE.ETByteArray):
        {
        // Array editors treat the value text as a mask with one character per item. Example: with
        // three items and CHAR_PLUS at positions 0 and 2, elements 0 and 2 take the values of
        // Item[0] and Item[2], and element 1 keeps MinLimit.
        CharArray = Command.Value[ValueID].Value.ToCharArray();
        ByteArray = new Byte[CommandEditor[Command.Value[ValueID].EditorID].Item.Length];
        for (i = 0; i < ByteArray.Length; i++) ByteArray[i] = Byte.Parse(CommandEditor[Command.Value[ValueID].EditorID].MinLimit);
        // When the mask is shorter than the item count, no position is applied and every element
        // stays at MinLimit.
        if (CharArray.Length >= ByteArray.Length)
          {
          for (i = 0; i < ByteArray.Length; i++)
            {
            if (CharArray[i] == cConst.CHAR_PLUS) ByteArray[i] = Byte.Parse(CommandEditor[Command.Value[ValueID].EditorID].Item[i].Value);
            }
          }
        }
      break;
      case ((Byte)cConst.EDITOR_TYPE.ETIntArray):
        {
        CharArray = Command.Value[ValueID].Value.ToCharArray();
        Int64Array = new Int64[CommandEditor[Command.Value[ValueID].EditorID].Item.Length];
        for (i = 0; i < Int64Array.Length; i++) Int64Array[i] = Int64.Parse(CommandEditor[Command.Value[ValueID].EditorID].MinLimit);
        if (CharArray.Length >= Int64Array.Length)
          {
          for (i = 0; i < Int64Array.Length; i++)
            {
            if (CharArray[i] == cConst.CHAR_PLUS) Int64Array[i] = Int64.Parse(CommandEditor[Command.Value[ValueID].EditorID].Item[i].Value);
            }
          }
        }
      break;
      case ((Byte)cConst.EDITOR_TYPE.ETDoubleArray):
        {
        CharArray = Command.Value[ValueID].Value.ToCharArray();
        DoubleArray = new Double[CommandEditor[Command.Value[ValueID].EditorID].Item.Length];
        for (i = 0; i < DoubleArray.Length; i++) DoubleArray[i] = Double.Parse(CommandEditor[Command.Value[ValueID].EditorID].MinLimit);
        if (CharArray.Length >= DoubleArray.Length)
          {
          for (i = 0; i < DoubleArray.Length; i++)
            {
            if (CharArray[i] == cConst.CHAR_PLUS) DoubleArray[i] = Double.Parse(CommandEditor[Command.Value[ValueID].EditorID].Item[i].Value);
            }
          }
        }
      break;
      case ((Byte)cConst.EDITOR_TYPE.ETDateTimeArray):
        {
        CharArray = Command.Value[ValueID].Value.ToCharArray();
        DateTimeArray = new DateTime[CommandEditor[Command.Value[ValueID].EditorID].Item.Length];
        for (i = 0; i < DateTimeArray.Length; i++) DateTimeArray[i] = Common.DateTimeParse(CommandEditor[Command.Value[ValueID].EditorID].MinLimit);
        if (CharArray.Length >= DateTimeArray.Length)
          {
          for (i = 0; i < DateTimeArray.Length; i++)
            {
            if (CharArray[i] == cConst.CHAR_PLUS) DateTimeArray[i] = Common.DateTimeParse(CommandEditor[Command.Value[ValueID].EditorID].Item[i].Value);
            }
          }
        }
      break;
      }

    switch (CommandEditor[Command.Value[ValueID].EditorID].EditorType)
      {
      case ((Byte)cConst.EDITOR_TYPE.ETBool):
      case ((Byte)cConst.EDITOR_TYPE.ETCmb):
      case ((Byte)cConst.EDITOR_TYPE.ETInt):
        {
        NewVal.VType = (Byte)cConst.VALUE_TYPE.VTInt64;
        NewVal.VSize = System.Runtime.InteropServices.Marshal.SizeOf(I64);
        // The buffer is allocated as a BSTR of VSize null characters. That gives 2 × VSize bytes
        // of space, so the VSize bytes written below fit. For an Int64, VSize is 8.
        String EmptyString = new string('\0', NewVal.VSize);
        NewVal.VBuffer = System.Runtime.InteropServices.Marshal.StringToBSTR(EmptyString);
        unsafe
          {
          for (i = 0; i < System.Runtime.InteropServices.Marshal.SizeOf(I64); i++)
            {
            // Copies the value's in-memory bytes one at a time, so the buffer holds the number in
            // this machine's byte order.
            Byte* Ptr = (Byte*)&I64;
            System.Runtime.InteropServices.Marshal.WriteByte(NewVal.VBuffer, i, Ptr[i]);
            }
          }
        }
      break;
      case ((Byte)cConst.EDITOR_TYPE.ETFuel):
      case ((Byte)cConst.EDITOR_TYPE.ETDouble):
        {
        NewVal.VType = (Byte)cConst.VALUE_TYPE.VTDouble;
        NewVal.VSize = System.Runtime.InteropServices.Marshal.SizeOf(D);
        String EmptyString = new string('\0', NewVal.VSize);
        NewVal.VBuffer = System.Runtime.InteropServices.Marshal.StringToBSTR(EmptyString);
        unsafe
          {
          for (i = 0; i < System.Runtime.InteropServices.Marshal.SizeOf(D); i++)
            {
            Byte* Ptr = (Byte*)&D;
            System.Runtime.InteropServices.Marshal.WriteByte(NewVal.VBuffer, i, Ptr[i]);
            }
          }
        }
      break;
      case ((Byte)cConst.EDITOR_TYPE.ETCmbText):
      case ((Byte)cConst.EDITOR_TYPE.ETText):
      case ((Byte)cConst.EDITOR_TYPE.ETHex):
        {
        NewVal.VType = (Byte)cConst.VALUE_TYPE.VTString;
        // VSize is the UTF-16 byte count. For example, a string of 5 characters gives a VSize of
        // 10, which matches the contents of the BSTR.
        NewVal.VSize = (S.Length * 2);
        NewVal.VBuffer = System.Runtime.InteropServices.Marshal.StringToBSTR(S);
        }
      break;
      case ((Byte)cConst.EDITOR_TYPE.ETCmbDateTime):
      case ((Byte)cConst.EDITOR_TYPE.ETDateTime):
        {
        NewVal.VType = (Byte)cConst.VALUE_TYPE.VTDateTime;
        // The DATETIME struct is copied as raw bytes. VSize is its marshaled size, as returned by
        // Marshal.SizeOf.
        NewVal.VSize = System.Runtime.InteropServices.Marshal.SizeOf(cdt);
        String EmptyString = new string('\0', NewVal.VSize);
        NewVal.VBuffer = System.Runtime.InteropServices.Marshal.StringToBSTR(EmptyString);
        unsafe
          {
          for (i = 0; i < System.Runtime.InteropServices.Marshal.SizeOf(cdt); i++)
            {
            Byte* Ptr = (Byte*)&cdt;
            System.Runtime.InteropServices.Marshal.WriteByte(NewVal.VBuffer, i, Ptr[i]);
            }
          }
        }
      break;
      case ((Byte)cConst.EDITOR_TYPE.ETByteArray):
        {
        NewVal.VType = (Byte)cConst.VALUE_TYPE.VTArray;
        // Array sizes come from the item count times the element size. Example: four items of a
        // double array give 4 × 8 = 32 bytes.
        NewVal.VSize = CommandEditor[Command.Value[ValueID].EditorID].Item.Length * System.Runtime.InteropServices.Marshal.SizeOf(B);
        String EmptyString = new string('\0', NewVal.VSize);
        NewVal.VBuffer = System.Runtime.InteropServices.Marshal.StringToBSTR(EmptyString);
        for (i = 0; i < ByteArray.Length; i++)
          {
          B = ByteArray[i];
          unsafe
            {
            for (j = 0; j < System.Runtime.InteropServices.Marshal.SizeOf(B); j++)
              {
              Byte* Ptr = (Byte*)&B;
              // Element i is written at offset i × element size plus j, so the elements sit back
              // to back in the buffer.
              System.Runtime.InteropServices.Marshal.WriteByte(NewVal.VBuffer, i * System.Runtime.InteropServices.Marshal.SizeOf(B) + j, Ptr[j]);
              }
            }
          }
        }
      break;
      case ((Byte)cConst.EDITOR_TYPE.ETIntArray):
        {
        NewVal.VType = (Byte)cConst.VALUE_TYPE.VTArray;
        NewVal.VSize = CommandEditor[Command.Value[ValueID].EditorID].Item.Length * System.Runtime.InteropServices.Marshal.SizeOf(I64);
        String EmptyString = new string('\0', NewVal.VSize);
        NewVal.VBuffer = System.Runtime.InteropServices.Marshal.StringToBSTR(EmptyString);
        for (i = 0; i < Int64Array.Length; i++)
          {
          I64 = Int64Array[i];
          unsafe
            {
            for (j = 0; j < System.Runtime.InteropServices.Marshal.SizeOf(I64); j++)
              {
              Byte* Ptr = (Byte*)&I64;
              System.Runtime.InteropServices.Marshal.WriteByte(NewVal.VBuffer, i * System.Runtime.InteropServices.Marshal.SizeOf(I64) + j, Ptr[j]);
              }
            }
          }
        }
      break;
      case ((Byte)cConst.EDITOR_TYPE.ETDoubleArray):
        {
        NewVal.VType = (Byte)cConst.VALUE_TYPE.VTArray;
        NewVal.VSize = CommandEditor[Command.Value[ValueID].EditorID].Item.Length * System.Runtime.InteropServices.Marshal.SizeOf(D);
        String EmptyString = new string('\0', NewVal.VSize);
        NewVal.VBuffer = System.Runtime.InteropServices.Marshal.StringToBSTR(EmptyString);
        for (i = 0; i < DoubleArray.Length; i++)
          {
          D = DoubleArray[i];
          unsafe
            {
            for (j = 0; j < System.Runtime.InteropServices.Marshal.SizeOf(D); j++)
              {
              Byte* Ptr = (Byte*)&D;
              System.Runtime.InteropServices.Marshal.WriteByte(NewVal.VBuffer, i * System.Runtime.InteropServices.Marshal.SizeOf(D) + j, Ptr[j]);
              }
            }
          }
        }
      break;
      case ((Byte)cConst.EDITOR_TYPE.ETDateTimeArray):
        {
        NewVal.VType = (Byte)cConst.VALUE_TYPE.VTArray;
        NewVal.VSize = CommandEditor[Command.Value[ValueID].EditorID].Item.Length * System.Runtime.InteropServices.Marshal.SizeOf(cdt);
        String EmptyString = new string('\0', NewVal.VSize);
        NewVal.VBuffer = System.Runtime.InteropServices.Marshal.StringToBSTR(EmptyString);
        for (i = 0; i < DateTimeArray.Length; i++)
          {
          // Each DateTime is first converted into the shared cdt struct, and then its bytes are
          // copied into slot i.
          cdt.Year = (UInt16)DateTimeArray[i].Year;
          cdt.Month = (UInt16)DateTimeArray[i].Month;
          cdt.Day = (UInt16)DateTimeArray[i].Day;
          cdt.Hour = (UInt16)DateTimeArray[i].Hour;
          cdt.Min = (UInt16)DateTimeArray[i].Minute;
          cdt.Sec = (UInt16)DateTimeArray[i].Second;
          cdt.MSec = (UInt16)DateTimeArray[i].Millisecond;
          unsafe
            {
            for (j = 0; j < System.Runtime.InteropServices.Marshal.SizeOf(cdt); j++)
              {
              Byte* Ptr = (Byte*)&cdt;
              System.Runtime.InteropServices.Marshal.WriteByte(NewVal.VBuffer, i * System.Runtime.InteropServices.Marshal.SizeOf(cdt) + j, Ptr[j]);
              }
            }
          }
        }
      break;
      }
    // VBuffer is a BSTR allocation returned inside NewVal; this method does not free it.
    return (NewVal);
    }
  }
}
