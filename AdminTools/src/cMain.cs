/*
 * Holds cMain's shared helpers: platform and folder setup, a registration hash bound to the device
 * ID, parsing of item selections such as "1-3,5", period arithmetic for archive requests, the
 * progress panel, audit records, and switching of the active device and protocol modules. State
 * lives in cMain's static fields (PLATFORM, the folders, SelValue and SelItem, the progress
 * controls, cGroup.ActiveModule), so GetPlatformID has to run before anything that reads PLATFORM
 * or the folders. CheckSelItems calls CheckSelValues and reads the SelValue array it fills.
 * ChangeActiveDevice saves the current module's settings, clears them and loads the new device
 * module, then calls ChangeActiveProtocol and the channel and storage changes with the old IDs for
 * comparison.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.IO;
using System.Reflection;
using audit;

namespace AdminTools
{
    public partial class cMain
    {
        public const Boolean AdminTools312Fl = true;
        
        public const string CE805M      = "CE805M";

        /// <summary>
        /// Windows CE kernel call; GetDeviceID uses it with IOCTL_HAL_GET_DEVICEID to fill a
        /// 256-byte output buffer.
        /// </summary>
        [DllImport("coredll.dll", SetLastError = true)]
        public static extern bool KernelIoControl(int dwIoControlCode, IntPtr lpInBuf, int nInBufSize, Byte[] lpOutBuf, int nOutBufSize, ref int lpBytesReturned);

        [DllImport("coredll.dll", SetLastError = true)]
        public static extern uint SetSystemPowerState(IntPtr psState, uint StateFlags, uint Options);

        /// <summary>
        /// Sets PLATFORM to 0 on Windows CE and 1 elsewhere, then derives every working folder from
        /// the folder of the running assembly; anything reading PLATFORM, TMP_FOLDER or
        /// DeviceFolder depends on this having run.
        /// </summary>
        public static void GetPlatformID()
        {
            PlatformID _Platform = Environment.OSVersion.Platform;

            if (_Platform == PlatformID.WinCE)
                PLATFORM = 0;
            
            else
                PLATFORM = 1;


            // CodeBase is a URI, and on the desktop the directory taken from it still carries a
            // "file:\" prefix, which the next line cuts off together with its six characters; on
            // Windows CE the value is used as it stands.
            PROG_FOLDER = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase);
            if (PLATFORM == 1)
                PROG_FOLDER = PROG_FOLDER.Remove(0, PROG_FOLDER.IndexOf(@"file:\") + 6);
            TMP_FOLDER = PROG_FOLDER + @"\TEMP\";
            SETTING_FOLDER = PROG_FOLDER + @"\SETTING\";
            TASK_FOLDER = PROG_FOLDER + @"\TASKS\";
            LANGUAGE_FOLDER = PROG_FOLDER + @"\LANGUAGE\";
            // DeviceFolder is the subfolder that ModulesPaths names for the device module slot, so
            // ModulesPaths must already be filled when this runs.
            DeviceFolder = PROG_FOLDER + @"\" + ModulesPaths[cConst.SOURCE_DEVICE_ID] + @"\";
        }

        /// <summary>
        /// Builds a hex string that identifies the hardware on Windows CE; on the desktop it
        /// returns "". CreateSNFile and CheckSN hash this exact text, so its format (uppercase hex,
        /// no separators) is part of the registration key.
        /// </summary>
        public static string GetDeviceID()
        {
            string _DeviceID = "";

            if (PLATFORM == 0)
            {
                int outsize = 256;
                int bytesreturned = 0;
                Byte[] outbuff = new Byte[outsize];
                StringBuilder _sbResult = new StringBuilder();

                outbuff[0] = 0;
                outbuff[1] = 1;

                KernelIoControl(IOCTL_HAL_GET_DEVICEID, IntPtr.Zero, 0, outbuff, outsize, ref bytesreturned);

                // These three fields are an offset, another offset and a byte count relative to
                // the start of the buffer, so the two ID parts are read wherever the call placed
                // them within the 256 bytes.
                Int32 dwPresetIDOffset = BitConverter.ToInt32(outbuff, 0x4);
                Int32 dwPlatformIDOffset = BitConverter.ToInt32(outbuff, 0xc);
                Int32 dwPlatformIDBytes = BitConverter.ToInt32(outbuff, 0x10);
                // The preset ID is one 32-bit value and three 16-bit values padded to 8+4+4+4 = 20
                // uppercase hex digits; for example, 0x1A followed by 1, 2 and 3 gives
                // 0000001A000100020003.
                _sbResult.Append(String.Format("{0:X8}{1:X4}{2:X4}{3:X4}",
                    BitConverter.ToInt32(outbuff, dwPresetIDOffset + 0x0),
                    BitConverter.ToInt16(outbuff, dwPresetIDOffset + 0x4),
                    BitConverter.ToInt16(outbuff, dwPresetIDOffset + 0x6),
                    BitConverter.ToInt16(outbuff, dwPresetIDOffset + 0x8)));
                // Append the hardware ID bytes in a human readable format: 0102030405...
                for (int i = dwPlatformIDOffset; i < dwPlatformIDOffset + dwPlatformIDBytes; i++)
                {
                    // Each platform ID byte becomes two hex digits, so N bytes append 2N
                    // characters after the 20-digit preset part.
                    _sbResult.Append(String.Format("{0:X2}", outbuff[i]));
                }

                _DeviceID = _sbResult.ToString();
            }

            return _DeviceID;
        }

        /// <summary>
        /// Writes Registration.bin, relative to the current directory, holding 256 random bytes
        /// with the 16-byte MD5 of the device ID placed at the positions listed in cConst.RegByte.
        /// It returns true whenever no exception is thrown.
        /// </summary>
        public static Boolean CreateSNFile()
        {
            string _StrHash;
            MD5 _md5;
            Byte[] _B2 = new Byte[256];

            
            _md5 = MD5.Create();
            _StrHash = GetDeviceID();
            char[] _CharData = _StrHash.ToCharArray();
            // The hash input is the raw in-memory bytes of the string's UTF-16 chars, two per
            // char, copied one byte at a time through a pinned pointer; an empty ID gives a
            // zero-length array, and the loop body then never runs.
            Byte[] _b = new Byte[_CharData.Length * sizeof(char)];
            for (int i = 0; i < _b.Length; i++)
            {
                unsafe
                {
                    fixed (char* ptr = &_CharData[0])
                        _b[i] = ((Byte*)ptr)[i];
                }
            }

            Byte[]  DestB;
            RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider();
            DestB = _md5.ComputeHash(_b);
            // Only the positions named by RegByte carry the hash and the other bytes stay random,
            // so RegByte needs at least 16 entries, each below 256.
            rng.GetBytes(_B2);
            for (int i = 0; i < DestB.Length; i++)
                _B2[cConst.RegByte[i]] = DestB[i];

            // FileMode.Create replaces any existing file of that name.
            FileStream fs = new FileStream("Registration.bin", FileMode.Create);

            fs.Write(_B2, 0, _B2.Length);
            fs.Close();
            return true;
        }

        /// <summary>
        /// Returns the MD5 of InputStr's UTF-16 chars as 32 uppercase hex digits, using the same
        /// byte layout as CreateSNFile and CheckSN.
        /// </summary>
        public static string CreateHashString(string InputStr)
        {
            MD5 _md5;
            string StrHash="";
            
            _md5 = MD5.Create();
            char[] _CharData =InputStr.ToCharArray();
            Byte[] _DataBytes = new Byte[_CharData.Length * sizeof(char)];
            for (int i = 0; i < _DataBytes.Length; i++)
            {
                unsafe
                {
                    fixed (char* ptr = &_CharData[0])
                        _DataBytes[i] = ((Byte*)ptr)[i];
                }
            }

            byte[] hash=_md5.ComputeHash(_DataBytes);
            for (int i = 0; i < hash.Length; i++)
                StrHash += String.Format("{0:X2}", hash[i]);

            return StrHash;
        }

        /// <summary>
        /// Checks a registration string against this device: the MD5 of the device ID is rehashed a
        /// number of times set by its own last byte, printed as hex and shortened before an exact,
        /// case-sensitive comparison with SN.
        /// </summary>
        public static Boolean CheckSN(string SN)
        {
            string StrHash="";
            int x;
            int y;
            Byte[]  DestB;
            Byte[] _HashBytes;
            MD5 _md5;
            Boolean RetVal;
            char[] _CharData;
            Byte[] _DataBytes;

            _md5 = MD5.Create();
            if (PLATFORM == 1)
                return true;    // при тестах на WIN всегда ок
            // The byte layout matches CreateSNFile, so the first hash here equals the one placed
            // in Registration.bin.
            _CharData = GetDeviceID().ToCharArray();
            _DataBytes = new Byte[_CharData.Length * sizeof(char)];
            for (int i = 0; i < _DataBytes.Length; i++)
            {
                unsafe
                {
                    fixed (char* ptr = &_CharData[0])
                        _DataBytes[i] = ((Byte*)ptr)[i];
                }
            }
            DestB = _md5.ComputeHash(_DataBytes);
            // The round count is the last byte of the first hash, from 1 to 255, with 0 mapped to
            // 120; for example, a last byte of 0x05 means five more MD5 passes over the 16 bytes.
            x = DestB[DestB.Length - 1];
            if (x == 0)
                x = 120;
            for (int i = 0; i <x; i++)
            {
                // Each pass hashes the current 16 bytes and copies the result back into DestB,
                // chaining x hashes after the first.
                _HashBytes = _md5.ComputeHash(DestB);
                for (y = 0; y < _HashBytes.Length; y++)
                    DestB[y] = _HashBytes[y];
            }

            for (int i = 0; i < DestB.Length; i++)
                StrHash += String.Format("{0:X2}", DestB[i]);

            // The 32-character hex string loses characters 12 to 23, which leaves 20: the first 12
            // and the last 8 hex digits, and SN must match them exactly, uppercase included.
            StrHash = StrHash.Remove(12,12);
            _md5.Clear();
            // теперь сравниваем этот что нагенерировали и то что написали в регистрации. Если совпадают, то лицензия есть
            RetVal = false;
            if (StrHash == SN)
                RetVal = true;            

            return RetVal;
        }

        /// <summary>
        /// Reports an exchange error for the current device and returns whether the caller should
        /// go on, with Yes meaning continue.
        /// </summary>
        public static DialogResult ShowExchangeErrorDlg(string ErrDesc, Boolean ContinueQuestion)
        {
            // In master mode with error display off, no box is shown and Yes lets the run continue
            // silently.
            if ((MasterWork == true) && (MasterWorkShowErrors ==false))
                return DialogResult.Yes;
            DialogResult dr;

            string StrMessage = "";

            // The message reads ObjectName\DeviceName - ErrDesc, and the continue question is
            // appended when asked for.
            StrMessage = DeviceDesc.ObjectName + @"\" + DeviceDesc.DeviceName + @" - " + ErrDesc;

            if (ContinueQuestion == true)
            {
                StrMessage = StrMessage + @". " + cConst.CONTINUE_CAPTION;
                dr = MessageBox.Show(StrMessage, cConst.ERROR_CAPTION,
                                   MessageBoxButtons.YesNo, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }
            else
            {
                // With only OK offered, Yes is returned, so the caller continues after the user
                // has seen the error.
                MessageBox.Show(StrMessage, cConst.ERROR_CAPTION,
                                   MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                dr = DialogResult.Yes;
            }
            return dr;
        }

        /// <summary>
        /// Parses a selection such as "1-3,5" into SelValue and returns how many values it wrote,
        /// or 0 when the text is empty or invalid. A ',' separates single values, a '-' gives an
        /// inclusive range in either direction, and a ':' gives a start and a count; at most
        /// MaxItemCount values are kept.
        /// </summary>
        public static int CheckSelValues(string ItemStr, int MaxItemCount, long MinValue, long MaxValue)
        {
            bool Invalid = false;


            string part = "";
            int NumCount = 0;
            int FillCount = 0;

            // NumBuf holds the numbers with a separator code after each one: -1 for '-', -2 for
            // ',' and -3 for ':'. "1-3,5" becomes 1,-1,3,-2,5 with NumCount 5. An empty part such
            // as the one in "1,,2" throws in long.Parse and marks the text invalid.
            long[] NumBuf = new long[ItemStr.Length];

            int i;

            long ij = 0;

            
            // SelValue is shared between calls and is resized only when MaxItemCount changes; it
            // is zeroed so that unused slots read 0.
            if (SelValue.Length != MaxItemCount)
                SelValue = new long[MaxItemCount];
            for (i = 0; i < NumBuf.Length; i++)
                NumBuf[i] = 0;
            for (i = 0; i < SelValue.Length; i++)
                SelValue[i] = 0;

            if (ItemStr != "")
            {
                for (i = 0; i < ItemStr.Length; i++)
                {
                    try
                    {
                        // Characters gather into part until a separator or the last character ends
                        // a number.
                        if ((ItemStr[i] != ',') &&
                            (ItemStr[i] != '-') &&
                            (ItemStr[i] != ':') &&
                            (i != ItemStr.Length - 1))
                            part = part + ItemStr[i].ToString();
                        else
                        {
                            if ((ItemStr[i] != ',') &&
                                (ItemStr[i] != '-') &&
                                (ItemStr[i] != ':'))
                            {
                                // A last character that is not a separator closes the final
                                // number.
                                part = part + ItemStr[i].ToString();
                                NumBuf[NumCount] = long.Parse(part);
                                NumCount++;
                            }
                            else
                            {
                                // A separator stores the number before it and then its own code,
                                // which is why NumCount advances by two.
                                NumBuf[NumCount] = long.Parse(part);
                                if (ItemStr[i] == ':')
                                    NumBuf[NumCount + 1] = -3;
                                if (ItemStr[i] == ',')
                                    NumBuf[NumCount + 1] = -2;
                                if (ItemStr[i] == '-')
                                    NumBuf[NumCount + 1] = -1;
                                NumCount = NumCount + 2;
                            }
                            part = "";
                        }
                    }
                    catch (Exception)
                    {
                        // Any parse failure, such as a letter or an empty part, makes the whole
                        // selection invalid, and the method returns 0.
                        Invalid = true;
                        break;
                    }
                }


                if (!Invalid)
                {
                    for (i = 0; i < NumCount; i++)
                    {
                        // A trailing separator, as in "1-", has no right-hand number and is
                        // rejected.
                        if (((NumBuf[i] == -1) || (NumBuf[i] == -2) || (NumBuf[i] == -3)) && (i == NumCount - 1))
                        {
                            Invalid = true;
                            break;
                        }
                        // Zero and any typed number above MaxValue are rejected; values that a ':'
                        // count produces are not checked here.
                        if ((NumBuf[i] == 0) || (NumBuf[i] > MaxValue))
                        {
                            Invalid = true;
                            break;
                        }
                    }
                }

                if (!Invalid)
                {
                    // Expansion walks NumBuf. A number is emitted by the separator next to it, and
                    // a number that nothing has consumed is emitted only when it is the last
                    // entry.
                    i = 0;
                    while ((i < NumCount)  && (FillCount < SelValue.Length))
                    {
                        switch (NumBuf[i])
                        {
                            case -3:
                                // A ':' emits NumBuf[i+1] consecutive values starting at
                                // NumBuf[i-1], so "3:4" gives 3,4,5,6, and i then jumps past the
                                // count.
                                ij = NumBuf[i - 1];
                                while ((ij < NumBuf[i - 1]  + NumBuf[i + 1]) && (FillCount < SelValue.Length))
                                {
                                    SelValue[FillCount] = ij;
                                    FillCount++;
                                    ij++;
                                }
                                i = i + 2;
                                break;
                            // A ',' emits the number before it. Unless only the final number
                            // follows, i skips the next number so that the next pass lands on the
                            // separator after it, which uses that number as its left end; "1,2-4"
                            // gives 1,2,3,4.
                            case -2:
                                SelValue[FillCount] = NumBuf[i - 1];
                                FillCount++;
                                if (i != NumCount - 2)
                                    i = i + 1;
                                break;
                            case -1:
                                // A '-' emits every value from the left end to the right end
                                // inclusive, counting down when the left end is larger: "1-3"
                                // gives 1,2,3 and "5-3" gives 5,4,3.
                                if (NumBuf[i - 1] < NumBuf[i + 1])
                                {
                                    ij = NumBuf[i - 1];
                                    while ((ij <= NumBuf[i + 1]) && (FillCount < SelValue.Length))
                                    {
                                        SelValue[FillCount] = ij;
                                        FillCount++;
                                        ij++;
                                    }
                                }
                                else
                                {
                                    ij = NumBuf[i - 1];
                                    while ((ij >= NumBuf[i + 1]) && (FillCount < SelValue.Length))
                                    {
                                        SelValue[FillCount] = ij;
                                        FillCount++;
                                        ij--;
                                    }
                                }
                                i = i + 2;
                                break;
                        }

                        // The final number is emitted here when no separator consumed it, such as
                        // the 5 in "1-3,5", which ends with SelValue 1,2,3,5 and a return of 4.
                        if (i == NumCount - 1)
                        {
                            SelValue[FillCount] = NumBuf[i];
                            FillCount++;
                        }


                        i++;
                   }
                }
            }
            return FillCount;
        }

        /// <summary>
        /// Turns a selection string into SelItem flags for items 1..MaxItemCount, with the flag
        /// index being the value minus one. On null, empty or invalid text, or on a value above
        /// MaxItemCount, it shows an error box and returns false.
        /// </summary>
        public static Boolean CheckSelItems(string ItemStr, int MaxItemCount)
        {
            int i;
            int ResCount = 0;
            Boolean Res = true;

            if (ItemStr == null)
            {
                MessageBox.Show(cConst.NUMBER_ERR_CAP, cConst.ERROR_SET_CAPTION, MessageBoxButtons.OK,
                            MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                return false;
            }

            if (SelItem.Length != MaxItemCount)
                SelItem = new Boolean[MaxItemCount];
            for (i = 0; i < SelItem.Length; i++)
                SelItem[i] = false;

            // MaxValue is MaxItemCount, so typed numbers are already in range, but a ':' count can
            // still run past it. With 10 items, "9:3" yields 9,10,11 and fails on 11, leaving the
            // flags for 9 and 10 set.
            ResCount = CheckSelValues(ItemStr, MaxItemCount, 0, MaxItemCount);
            if (ResCount > 0)
            {
                for (i = 0; i < ResCount; i++)
                {
                    if (SelValue[i] <= MaxItemCount)
                        SelItem[SelValue[i] - 1] = true;
                    else
                    {
                        Res = false;
                        break;
                    }
                }
            }
            else
                Res = false;

            if (!Res)
            {
                MessageBox.Show(cConst.NUMBER_ERR_CAP, cConst.ERROR_SET_CAPTION, MessageBoxButtons.OK,
                            MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }

            return Res;
        }

        /// <summary>
        /// Compares two times field by field down to the millisecond, so ticks below a millisecond
        /// and DateTimeKind are ignored, unlike DateTime equality.
        /// </summary>
        public static Boolean CheckEqualDT(DateTime DT1, DateTime DT2)
        {
            if ((DT1.Year == DT2.Year) && (DT1.Month == DT2.Month) && (DT1.Day == DT2.Day) &&
                (DT1.Hour == DT2.Hour) && (DT1.Minute == DT2.Minute) && (DT1.Second == DT2.Second) &&
                (DT1.Millisecond == DT2.Millisecond))
                return true;
            else
                return false;
        }
        /// <summary>
        /// Counts how many periods of PeriodCount units fit between Start, rounded down to a period
        /// boundary, and Finish. It returns 0 for an empty or reversed span or for a PeriodCount of
        /// 0, except for PER_ALL, which always gives 1.
        /// </summary>
        public static int CountDataPeriods(DateTime Start, DateTime Finish, Byte PeriodType, UInt16 PeriodCount)
        {
            int DataCount;
            int CurrSecond;
            int CurrMinute;

            if (PeriodType != cConst.PER_ALL)
            {
                if (DateTime.Compare(Start, Finish) >= 0)
                    return 0;

                if (PeriodCount <= 0)
                    return 0;               
            }

            // For every type except seconds, Finish is pushed 3 seconds later, so a finish up to 3
            // seconds short of a boundary still counts that period. With hourly periods, Start
            // 10:25:40 and Finish 12:59:58 become 10:00:00 and 13:00:01, giving 3.
            if (PeriodType != cConst.PER_SECOND)
                Finish = Finish.AddSeconds(3);

            switch (PeriodType)
            {
                // Start drops its milliseconds and is floored to a multiple of PeriodCount seconds
                // within its minute: 10:00:07.5 with PeriodCount 5 becomes 10:00:05, and a Finish
                // of 10:00:30 then gives 25 / 5 = 5 periods.
                case cConst.PER_SECOND:
                    Start = Start.AddMilliseconds(-Start.Millisecond);
                    CurrSecond = Start.Second;
                    Start = Start.AddSeconds(-CurrSecond);
                    CurrSecond = (CurrSecond / PeriodCount) * PeriodCount;
                    Start = Start.AddSeconds(CurrSecond);
                    DataCount = (int)(((Finish.ToOADate() - Start.ToOADate()) * 24 * 60 * 60) / PeriodCount);
                    break;
                // Minutes get the same flooring within the hour; the span is an OADate difference
                // in days, scaled to minutes.
                case cConst.PER_MINUTE:
                    Start = Start.AddMilliseconds(-Start.Millisecond);
                    Start = Start.AddSeconds(-Start.Second);
                    CurrMinute = Start.Minute;
                    Start = Start.AddMinutes(-CurrMinute);
                    CurrMinute = (CurrMinute / PeriodCount) * PeriodCount;
                    Start = Start.AddMinutes(CurrMinute);
                    DataCount = (int)(((Finish.ToOADate() - Start.ToOADate()) * 24 * 60) / PeriodCount);
                    break;
                // Hours and days are only truncated to the full hour or to midnight, not aligned
                // to multiples of PeriodCount.
                case cConst.PER_HOUR:
                    Start = Start.AddMilliseconds(-Start.Millisecond);
                    Start = Start.AddSeconds(-Start.Second);
                    Start = Start.AddMinutes(-Start.Minute);
                    DataCount = (int)(((Finish.ToOADate() - Start.ToOADate()) * 24) / PeriodCount);
                    break;
                case cConst.PER_DAY:
                    Start = Start.AddMilliseconds(-Start.Millisecond);
                    Start = Start.AddSeconds(-Start.Second);
                    Start = Start.AddMinutes(-Start.Minute);
                    Start = Start.AddHours(-Start.Hour);
                    DataCount = (int)((Finish.ToOADate() - Start.ToOADate()) / PeriodCount);
                    break;
                // Finish is moved back by Start's year minus one and Start's month minus one,
                // which turns it into a month offset from Start. Start March 2020 and Finish 10
                // June 2020 give June and then April of year 1, so (1 - 1) * 12 + 4 - 1 = 3
                // months.
                case cConst.PER_MONTH:
                    Start = Start.AddMilliseconds(-Start.Millisecond);
                    Start = Start.AddMinutes(-Start.Minute);
                    Start = Start.AddHours(-Start.Hour);
                    Start = Start.AddDays(-Start.Day + 1);
                    Finish = Finish.AddYears(-Start.Year + 1);
                    Finish = Finish.AddMonths(-Start.Month + 1);
                    DataCount = (int)(((Finish.Year - 1) * 12 + Finish.Month - 1) / PeriodCount);
                    break;
                // Years are a plain difference of year numbers divided by PeriodCount.
                case cConst.PER_YEAR:
                    DataCount = (int)((Finish.Year - Start.Year) / PeriodCount);
                    break;
                case cConst.PER_ALL:
                    DataCount = 1;
                    break;
                default:
                    DataCount = 0;
                    break;
            }
            return DataCount;
        }

        /// <summary>
        /// Two editors match only when the type, the format, both limits and every item's caption
        /// ID and value agree. Strings compare ordinally, and both Item arrays must be non-null.
        /// </summary>
        public static Boolean CheckEditor(EDITOR SourceEditor, EDITOR DestEditor)
        {
            Boolean RetVal = true;
            int i;

            RetVal = SourceEditor.EditorType == DestEditor.EditorType;
            if (RetVal == true)
                RetVal = SourceEditor.Format == DestEditor.Format;
            if (RetVal == true)
                RetVal = SourceEditor.MinLimit == DestEditor.MinLimit;
            if (RetVal == true)
                RetVal = SourceEditor.MaxLimit == DestEditor.MaxLimit;
            if (RetVal == true)
                RetVal = SourceEditor.Item.Length == DestEditor.Item.Length;
            if (RetVal == true)
            {
                for (i = 0; i < SourceEditor.Item.Length; i++)
                {
                    RetVal = SourceEditor.Item[i].CaptionID == DestEditor.Item[i].CaptionID;
                    if (RetVal == true)
                        RetVal = SourceEditor.Item[i].Value == DestEditor.Item[i].Value;
                    if (RetVal == false)
                        break;
                }
            }

            return RetVal;
        }

        /// <summary>
        /// Shows a progress panel centred on ParentControl and disables the parent's existing
        /// children. The panel is added after the disabling, so it stays usable and its Stop button
        /// gets the focus; without a ParentControl nothing happens.
        /// </summary>
        public static void CreateProgressDlg(double MaxAllProgress, double MaxDevProgress)
        {
            if (ParentControl == null)
                return;
            SetParentControlEnabled(false);
            // The desktop uses ucProgress, centred by the stored ParentControlWidth and
            // ParentControlHeight; Windows CE uses ucProgress_m, centred by the parent's client
            // size.
            if (PLATFORM == 1)
            {
                cProgress = new ucProgress();
                cProgress.Parent = ParentControl;
                cProgress.Left = (ParentControlWidth / 2) - (cProgress.Width / 2);
                cProgress.Top = (ParentControlHeight / 2) - (cProgress.Height / 2);
                cProgress.SetProgress(0, 0, MaxAllProgress, MaxDevProgress);
                cProgress.BringToFront();
                cProgress.Show();
                cProgress.btnStop.Focus();
            }
            if (PLATFORM == 0)
            {
                cProgress_m = new ucProgress_m();
                cProgress_m.Parent = ParentControl;
                cProgress_m.Left = (ParentControl.ClientSize.Width / 2) - (cProgress_m.Width / 2);
                cProgress_m.Top = (ParentControl.ClientSize.Height / 2) - (cProgress_m.Height / 2);
                cProgress_m.SetProgress(0, 0, MaxAllProgress, MaxDevProgress);
                cProgress_m.BringToFront();
                cProgress_m.Show();
                cProgress_m.btnStop.Focus();
            }
        }

        /// <summary>
        /// Disposes whichever panel exists and re-enables every child of ParentControl, including
        /// any that were disabled before the panel opened.
        /// </summary>
        public static void CloseProgressDlg()
        {
            if (cProgress != null)
            {
                cProgress.Dispose();
                cProgress = null;
            }

            if (cProgress_m != null)
            {
                cProgress_m.Dispose();
                cProgress_m = null;
            }

            if (ParentControl != null)
            {
                if (ParentControl != null)
                    SetParentControlEnabled(true);
            }
        }

        /// <summary>
        /// Sets Enabled on every direct child of ParentControl, which must not be null.
        /// </summary>
        public static void SetParentControlEnabled(Boolean enabledFl)
        {
            int i;
            for (i = 0; i < ParentControl.Controls.Count; i++)
                ParentControl.Controls[i].Enabled = enabledFl;
        }

        /// <summary>
        /// Checks only the panel that matches PLATFORM; any other PLATFORM value gives false.
        /// </summary>
        public static Boolean IsProgressDlgExists()
        {
            if (PLATFORM == 1)
                return cProgress != null;
            else
                if (PLATFORM == 0)
                    return cProgress_m != null;

            return false;
        }

        /// <summary>
        /// Restarts both bars at zero with new maxima on whichever panel exists.
        /// </summary>
        public static void ResetProgressDlg(double MaxAllProgress, double MaxDevProgress)
        {
            if (cProgress != null)
            {
                cProgress.SetProgress(0, 0, MaxAllProgress, MaxDevProgress);                
                cProgress.AddToProgress(0, false);
            }

            if (cProgress_m != null)
            {
                cProgress_m.SetProgress(0, 0, MaxAllProgress, MaxDevProgress);
                cProgress_m.AddToProgress(0, false);
            }
        }

        /// <summary>
        /// Advances the progress by Count and passes it, rounded to an int by Convert.ToInt32 with
        /// halves going to even, to the network report callback when one is set.
        /// </summary>
        public static void AddToProgressDlg(double Count, Boolean NewDevice=false)
        {
            if (fnNetReportProgresAddValue != null)
            {
                fnNetReportProgresAddValue(Convert.ToInt32(Count));
            }

            if (cProgress != null)
                cProgress.AddToProgress(Count, NewDevice);
            if (cProgress_m != null)
                cProgress_m.AddToProgress(Count, NewDevice);

            // сбрасыват AutoSwitch
            if (PLATFORM == 0)
                SetSystemPowerState(IntPtr.Zero, 0x00010000, 0x00001000); // POWER_FORCE, POWER_STATE_RESET

            // DoEvents processes pending window messages, so the panel repaints and a Stop click
            // can set StopFl between steps; other queued UI handlers can also run at this point.
            Application.DoEvents();
        }

        /// <summary>
        /// Raises the panel's maximum by Count and pumps messages the same way AddToProgressDlg
        /// does.
        /// </summary>
        public static void AddToProgressMaxValue(double Count)
        {
            if (cProgress != null)
                cProgress.AddToProgressMaxValue(Count);
            if (cProgress_m != null)
                cProgress_m.AddToProgressMaxValue(Count);

            Application.DoEvents();
        }

        /// <summary>
        /// Returns the desktop panel when it exists, otherwise the Windows CE panel, otherwise
        /// null.
        /// </summary>
        public static Control GetProgressControl()
        {
            if (cProgress != null)
                return cProgress;
            else
                if (cProgress_m != null)
                    return cProgress_m;

            return null;
        }

        /// <summary>
        /// Only the desktop panel shows an action caption.
        /// </summary>
        public static void SetProgressActionCaption(string cap)
        {
            if (cProgress != null)
                cProgress.SetActionCaption(cap);
        }

        /// <summary>
        /// Reads the Stop flag of whichever panel exists; with no panel open it gives false, so
        /// loops that poll it run to the end.
        /// </summary>
        public static Boolean GetProgressStop()
        {
            if (cProgress != null)
                return cProgress.StopFl;
            else
                if (cProgress_m != null)
                    return cProgress_m.StopFl;

            return false;
        }

        /// <summary>
        /// Writes one audit record for the current device, user and page and saves it immediately.
        /// </summary>
        public static void AddAuditEvent(int Result, string ErrorDesc, int ReqType)
        {
            audit.AUDIT_EVENT _Event = new AUDIT_EVENT();

            // Actions in the USB reader section are logged under section 0.
            if (cMain.SectionID == cConst.SECT_USBREADER)
                _Event.SectionID = 0;
            else
                _Event.SectionID = cMain.SectionID;
            _Event.PageID = cMain.PageID;
            _Event.ObjectAddress = cMain.DeviceDesc.dObjAddress;
            _Event.DeviceAddress = cMain.DeviceDesc.dAddress;
            _Event.DeviceIdentifier = cMain.DeviceDesc.Identifier;
            _Event.DT = DateTime.Now;
            // Success or a cancelled request is logged as event type 0, and anything else as type
            // 2.
            if ((Result == 0) || (cMain.RequestType == (int)cConst.RequestType.Cancel))
                _Event.EventType = 0;
            else
                _Event.EventType = 2;
            _Event.UserType = cMain.User.Type;
            _Event.UserName = cMain.User.Name;
            // ReqType is a 1-based index into REQUEST_DESC, so 0, negative values and values past
            // the end leave the description empty.
            if ((ReqType > 0) && (ReqType <= cConst.REQUEST_DESC.Length))
                _Event.ActionDesc = cConst.REQUEST_DESC[ReqType - 1];
            else
                _Event.ActionDesc = "";
            _Event.ResultDesc = ErrorDesc;
            
            cMain.Audit.SaveEvents(_Event);
        }

        /// <summary>
        /// Truncates SourceDT to the start of its period unit and adds PeriodCount units:
        /// 14:37:25.3 with PER_HOUR and 2 gives 16:00:00, and 15 March with PER_MONTH and 1 gives 1
        /// April at midnight. For seconds only the milliseconds are dropped, and unknown types
        /// return the current time.
        /// </summary>
        public static DateTime RaundDTAndAddPeriod(DateTime SourceDT, Byte PeriodType, UInt16 PeriodCount)
        {
            DateTime ResultDT = SourceDT;
            switch (PeriodType)
            {
                case cConst.PER_SECOND:
                    ResultDT = ResultDT.AddMilliseconds(-ResultDT.Millisecond);
                    ResultDT = ResultDT.AddSeconds((int)PeriodCount);
                    break;
                case cConst.PER_MINUTE:
                    ResultDT = ResultDT.AddMilliseconds(-ResultDT.Millisecond);
                    ResultDT = ResultDT.AddSeconds(-ResultDT.Second);
                    ResultDT = ResultDT.AddMinutes((int)PeriodCount);
                    break;
                case cConst.PER_HOUR:
                    ResultDT = ResultDT.AddMilliseconds(-ResultDT.Millisecond);
                    ResultDT = ResultDT.AddSeconds(-ResultDT.Second);
                    ResultDT = ResultDT.AddMinutes(-ResultDT.Minute);
                    ResultDT = ResultDT.AddHours((int)PeriodCount);
                    break;
                case cConst.PER_DAY:
                    ResultDT = ResultDT.AddMilliseconds(-ResultDT.Millisecond);
                    ResultDT = ResultDT.AddSeconds(-ResultDT.Second);
                    ResultDT = ResultDT.AddMinutes(-ResultDT.Minute);
                    ResultDT = ResultDT.AddHours(-ResultDT.Hour);
                    ResultDT = ResultDT.AddDays((int)PeriodCount);
                    break;
                case cConst.PER_MONTH:
                    ResultDT = ResultDT.AddMilliseconds(-ResultDT.Millisecond);
                    ResultDT = ResultDT.AddSeconds(-ResultDT.Second);
                    ResultDT = ResultDT.AddMinutes(-ResultDT.Minute);
                    ResultDT = ResultDT.AddHours(-ResultDT.Hour);
                    ResultDT = ResultDT.AddDays(-ResultDT.Day + 1);
                    ResultDT = ResultDT.AddMonths((int)PeriodCount);
                    break;
                case cConst.PER_YEAR:
                    ResultDT = ResultDT.AddMilliseconds(-ResultDT.Millisecond);
                    ResultDT = ResultDT.AddSeconds(-ResultDT.Second);
                    ResultDT = ResultDT.AddMinutes(-ResultDT.Minute);
                    ResultDT = ResultDT.AddHours(-ResultDT.Hour);
                    ResultDT = ResultDT.AddDays(-ResultDT.Day + 1);
                    ResultDT = ResultDT.AddMonths(-ResultDT.Month + 1);
                    ResultDT = ResultDT.AddYears((int)PeriodCount);
                    break;
                default:
                    ResultDT = DateTime.Now;
                    break;
            }
            return ResultDT;
        }

        /// <summary>
        /// Formats a period's end time as a label. Day, month and year stamps are first moved back
        /// one day, so a boundary names the period that ends there: 01.03.2020 00:00 with PER_MONTH
        /// prints "02.2020".
        /// </summary>
        public static string GetDateTimeString(DateTime SourceDT, Byte PeriodType)
        {
            string DTStr = "";
            switch (PeriodType)
            {
                case cConst.PER_SECOND:
                    DTStr = SourceDT.ToString("dd.MM.yyyy HH:mm:ss");
                    break;
                case cConst.PER_MINUTE:
                    DTStr = SourceDT.ToString("dd.MM.yyyy HH:mm");
                    break;
                case cConst.PER_HOUR:
                    DTStr = SourceDT.ToString("dd.MM.yyyy HH:mm");
                    break;
                case cConst.PER_DAY:
                    DTStr = SourceDT.AddDays(-1).ToString("dd.MM.yyyy");
                    break;
                case cConst.PER_MONTH:
                    DTStr = SourceDT.AddDays(-1).ToString("MM.yyyy");
                    break;
                case cConst.PER_YEAR:
                    DTStr = SourceDT.AddDays(-1).ToString("yyyy");
                    break;
                default:
                    DTStr = SourceDT.ToString("dd.MM.yyyy HH:mm:ss");
                    break;
            }
            return DTStr;
        }

        /// <summary>
        /// Returns the format string that matches GetDateTimeString for the current Data, without
        /// the one-day shift; parameter values use type 6, which goes through the same switch.
        /// </summary>
        public static string GetDateTimeStringFromat()
        {
            string DTStr = "";
            Byte PeriodType;
            if (Data.ValType == cConst.VAL_PARAM)
                PeriodType = 6;
            else
                PeriodType = Data.PeriodType;
            switch (PeriodType)
            {
                case cConst.PER_SECOND:
                    DTStr = "dd.MM.yyyy HH:mm:ss";
                    break;
                case cConst.PER_MINUTE:
                    DTStr = "dd.MM.yyyy HH:mm";
                    break;
                case cConst.PER_HOUR:
                    DTStr = "dd.MM.yyyy HH:mm";
                    break;
                case cConst.PER_DAY:
                    DTStr = "dd.MM.yyyy";
                    break;
                case cConst.PER_MONTH:
                    DTStr = "MM.yyyy";
                    break;
                case cConst.PER_YEAR:
                    DTStr = "yyyy";
                    break;
                default:
                    DTStr = "dd.MM.yyyy HH:mm:ss";
                    break;
            }
            return DTStr;
        }

        /// <summary>
        /// Stores the active module's protocol, channel and storage IDs, indexes, addresses,
        /// credentials and Show flags through cGroup under its module name. VersionIdx and
        /// SettingSet are not stored, and nothing is stored when no module is active.
        /// </summary>
        public static void SaveDeviceParameters()
        {
            if (cGroup.ActiveModule.ModuleIdx >= 0)
            {
                cGroup.DEVICE_SETTING _Setting = new cGroup.DEVICE_SETTING();
                _Setting.ModuleDesc = cGroup.ActiveModule.ModuleName;
                _Setting.ProtocolID = cGroup.ActiveModule.ProtocolID;
                _Setting.CommChanID = cGroup.ActiveModule.CommChanID;
                _Setting.StorageID = cGroup.ActiveModule.StorageID;
                _Setting.ObjectIndex = cGroup.ActiveModule.ObjectIndex;
                _Setting.DeviceIndex = cGroup.ActiveModule.DeviceIndex;
                _Setting.ObjectAddress = cGroup.ActiveModule.ObjectAddress;
                _Setting.ObjectIdentifier = cGroup.ActiveModule.ObjectIdentifier;
                _Setting.ComputerAddress = cGroup.ActiveModule.ComputerAddress;
                _Setting.DeviceAddress = cGroup.ActiveModule.DeviceAddress;
                _Setting.DeviceIdentifier = cGroup.ActiveModule.DeviceIdentifier;
                _Setting.UserName = cGroup.ActiveModule.UserName;
                _Setting.UserPass = cGroup.ActiveModule.UserPass;
                _Setting.SessionTimeOut = cGroup.ActiveModule.SessionTimeOut;
                _Setting.ShowObjAddress = cGroup.ActiveModule.ShowObjAddress;
                _Setting.ShowObjIdentifier = cGroup.ActiveModule.ShowObjIdentifier;
                _Setting.ShowCompAddress = cGroup.ActiveModule.ShowCompAddress;
                _Setting.ShowDevAddress = cGroup.ActiveModule.ShowDevAddress;
                _Setting.ShowDevIdentifier = cGroup.ActiveModule.ShowDevIdentifier;
                _Setting.ShowUserName = cGroup.ActiveModule.ShowUserName;
                _Setting.ShowUserPass = cGroup.ActiveModule.ShowUserPass;
                _Setting.ShowSessionTimeOut = cGroup.ActiveModule.ShowSessionTimeOut;

                cGroup.SetDeviceModuleSetting(_Setting);
            }
        }

        /// <summary>
        /// Marks the active module as none, with an empty name and -1 for the indexes and IDs; the
        /// addresses and credentials keep their values.
        /// </summary>
        public static void ClearDeviceParameters()
        {
            cGroup.ActiveModule.ModuleName = "";
            cGroup.ActiveModule.ModuleIdx = -1;
            cGroup.ActiveModule.VersionIdx = -1;
            cGroup.ActiveModule.ProtocolID = -1;
            cGroup.ActiveModule.CommChanID = -1;
            cGroup.ActiveModule.StorageID = -1;
            cGroup.ActiveModule.ObjectIndex = -1;
            cGroup.ActiveModule.DeviceIndex = -1;
            cGroup.ActiveModule.SettingSet = false;

            AllStructInit();
        }

        /// <summary>
        /// Closes any open comm channel and storage connections, then unloads both slots of the
        /// device, protocol, comm channel and storage modules and clears their language texts.
        /// Exceptions while closing connections are ignored, so the unloading still happens.
        /// </summary>
        public static void FreeDeviceDll()
        {
            // освобождение dll устройства
            if (cGroup.ActiveModule.CommChanID >= 0)
            {
                try
                {
                    // The comm channel connection is closed even when no device module is active;
                    // the modules are freed only when one is.
                    if (cSetting.CheckConnection(cConst.COMMCHAN_DEVICE_ID) == 1)
                        cSetting.SetConnection(1, cConst.COMMCHAN_DEVICE_ID, false, true, (IntPtr)0);
                }
                catch { }
            }

            if (cGroup.ActiveModule.ModuleIdx >= 0)
            {
                if (cGroup.ActiveModule.StorageID >= 0)
                {
                    try
                    {
                        if (cSetting.CheckConnection(cConst.STORAGE_DEVICE_ID) == 1)
                            cSetting.SetConnection(1, cConst.STORAGE_DEVICE_ID, false, true, (IntPtr)0);
                    }
                    catch { }
                }   

                cSetting.FreeDll(cConst.SOURCE_DEVICE_ID, 0);
                cSetting.FreeDll(cConst.SOURCE_DEVICE_ID, 1);
                cSetting.FreeDll(cConst.PROTOCOL_ID, 0);
                cSetting.FreeDll(cConst.PROTOCOL_ID, 1);

                cSetting.FreeDll(cConst.COMMCHAN_DEVICE_ID, 0);
                cSetting.FreeDll(cConst.COMMCHAN_DEVICE_ID, 1);

                cSetting.FreeDll(cConst.STORAGE_DEVICE_ID, 0);
                cSetting.FreeDll(cConst.STORAGE_DEVICE_ID, 1);


                cSetting.LoadModuleLanguage(cConst.SOURCE_DEVICE_ID, "");
                cSetting.LoadModuleLanguage(cConst.PROTOCOL_ID, "");
                cSetting.LoadModuleLanguage(cConst.COMMCHAN_DEVICE_ID, "");
                cSetting.LoadModuleLanguage(cConst.STORAGE_DEVICE_ID, "");
            }
        }

        /// <summary>
        /// Makes NewModuleIdx the active device module and returns false, with all modules freed,
        /// when its language or DLL cannot be loaded. A negative index saves, unloads and clears
        /// the current device, and an index equal to CurrentModuleIdx changes nothing.
        /// </summary>
        public static Boolean ChangeActiveDevice(int NewModuleIdx, int CurrentModuleIdx)
        {
            if (NewModuleIdx >= 0)
            {
                if (NewModuleIdx != CurrentModuleIdx)
                {
                    // сохранение настроки протокола и канала
                    SaveDeviceParameters();
                
                    // установка нового устройства
                    String _NewModuleName;
                    IntPtr _Ptr;

                    // Saving has to happen before ClearDeviceParameters wipes ActiveModule. The
                    // old IDs are kept so that the protocol, channel and storage changes below can
                    // compare against what is loaded and skip reloading an unchanged module.
                    int _HelpProtocolID = cGroup.ActiveModule.ProtocolID;
                    int _HelpCommChanID = cGroup.ActiveModule.CommChanID;
                    int _HelpStorageID = cGroup.ActiveModule.StorageID;

                    ClearDeviceParameters();

                    _NewModuleName = cSetting.DeviceDllList[NewModuleIdx].ModuleName;
                    // The module's language must load before its DLL; if it does not, the DLL is
                    // never loaded and an error box is shown.
                    if (cSetting.LoadModuleLanguage(cConst.SOURCE_DEVICE_ID, _NewModuleName) == true)
                    {
                        _Ptr = Marshal.StringToBSTR(cSetting.DeviceDllList[NewModuleIdx].ModulePath);
                        // The path goes in as a BSTR that is freed right after the call; a result
                        // of 0 means the DLL loaded.
                        int Result = cSetting.LoadDll(cConst.SOURCE_DEVICE_ID, 0, _Ptr);
                        Marshal.FreeBSTR(_Ptr);
                        if (Result == 0)
                        {
                            // the module's captions come from the host's language files; the setting
                            // layer hands the callback on as a function pointer or as a delegate
                            // without pointer arguments, and refuses others
                            try
                            {
                                cSetting.SetSettingLanguage(fGetCaptionText);
                            }
                            catch (ArgumentException)
                            {
                            }
                            // The new module becomes active only once its DLL has loaded.
                            // GetDeviceModuleSetting then runs, and the IDs read from ActiveModule
                            // below are the ones that call leaves there.
                            cGroup.ActiveModule.ModuleName = _NewModuleName;
                            cGroup.ActiveModule.ModuleIdx = NewModuleIdx;
                            cGroup.ActiveModule.VersionIdx = -1;
                            // в кофигурации узла
                            cGroup.GetDeviceModuleSetting(_NewModuleName);

                            // изменение протокола
                            if (ChangeActiveProtocol(cGroup.ActiveModule.ProtocolID, _HelpProtocolID).Code != 0)
                                cGroup.ActiveModule.ProtocolID = -1;
                            // A channel or storage that fails to change is marked -1, as the
                            // protocol is, instead of failing the whole device switch.
                            if (ChangeActiveCommChan(cGroup.ActiveModule.CommChanID, _HelpCommChanID).Code != 0)
                                cGroup.ActiveModule.CommChanID = -1;
                            if (ChangeActiveStorage(cGroup.ActiveModule.StorageID, _HelpStorageID).Code != 0)
                                cGroup.ActiveModule.StorageID = -1;
                        }
                        else
                        {
                            // A failed load frees all modules without a message and leaves no
                            // active device, because the parameters were already cleared.
                            FreeDeviceDll();
                            return false;
                        }
                    }
                    else
                    {
                        FreeDeviceDll();
                        MessageBox.Show(cConst.LANGUAGE_LOAD_ERR_CAP, cConst.ERROR_CAPTION,
                                       MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                        return false;
                    }
                }

            }
            else
            {
                SaveDeviceParameters();
                FreeDeviceDll();

                ClearDeviceParameters();
            }
            return true;
        }

        /// <summary>
        /// Switches the protocol module to NewProtocolID and applies its network settings. It
        /// returns RES_ERROR with a description when the ID is negative or the DLL fails to load.
        /// </summary>
        public static RESULT ChangeActiveProtocol(int NewProtocolID, int CurrentProtocolID)
        {
            string NewProtocolDesc, CurrentProtocolDesc;
            RESULT Result = new RESULT();

            Result.Code = cConst.RES_OK;
            Result.Description = "";


            // Even when the ID is unchanged, this branch ends by handing the comm channel the
            // protocol's 7E1 report.
            if (NewProtocolID >= 0)
            {
                if (NewProtocolID != CurrentProtocolID)
                {
                    // IDs are compared by their module description. Two IDs that name the same
                    // module keep the loaded DLL and take only the new ID's settings, while a
                    // different module frees the old DLL and loads the new one.
                    NewProtocolDesc = cGroup.GetTypeDesctiptionByID(cGroup.Network.Protocol, NewProtocolID);
                    CurrentProtocolDesc = cGroup.GetTypeDesctiptionByID(cGroup.Network.Protocol, CurrentProtocolID);

                    if (NewProtocolDesc != CurrentProtocolDesc)
                    {
                        // если такой же протокол, то перезагрузка не нужна
                        cGroup.ActiveModule.SettingSet = false;

                        if(CurrentProtocolID >=0)
                            cSetting.FreeDll(cConst.PROTOCOL_ID, 0);

                        // The new ID's network settings are applied only when the network holds
                        // some, and ProtocolGetDllInfo refreshes ProtocolUse7E1 for
                        // CommChan_SetSpecSettings, which runs at the end of this branch.
                        if (cSetting.LoadActiveDll(cConst.PROTOCOL_ID, GetDllPathByName(cConst.PROTOCOL_ID, NewProtocolDesc), false) == true)
                        {
                            if (LoadDllSettingFromNetwork(cConst.PROTOCOL_ID, 0, NewProtocolID) == true)
                                cSetting.SetDllSetting(cConst.PROTOCOL_ID, 0);

                            // получение информации о Dll
                            ProtocolGetDllInfo();
                        }
                        else
                        {
                            Result.Code = cConst.RES_ERROR;
                            Result.Description = cConst.PROTOCOL_DLL_LOAD_ERR_CAP;
                            // After a failed load the protocol slot is freed again and an error is
                            // returned.
                            cSetting.FreeDll(cConst.PROTOCOL_ID, 0);
                        }
                    }
                    else
                    {
                        // For the same module only the new ID's settings are applied, and
                        // ProtocolUse7E1 keeps the value from when the module was loaded.
                        if (LoadDllSettingFromNetwork(cConst.PROTOCOL_ID, 0, NewProtocolID) == true)
                            cSetting.SetDllSetting(cConst.PROTOCOL_ID, 0);
                    }
                }

                // получение и установка настроек канала связи, если установлены соответствующие функции в протоколе
                CommChan_SetSpecSettings();
            }
            else
            {
                // A negative ID unloads any current protocol and reports PROTOCOL_DLL_NOT_SET,
                // which makes ChangeActiveDevice mark the protocol as -1.
                cGroup.ActiveModule.SettingSet = false;

                if (CurrentProtocolID >= 0)
                    cSetting.FreeDll(cConst.PROTOCOL_ID, 0);

                Result.Code = cConst.RES_ERROR;
                Result.Description = cConst.PROTOCOL_DLL_NOT_SET;
            }

            return Result;
        }
    }
}
