/*
 * Provides information items that each show one value read from the meter. InfoSpodesx07 opens a
 * session and reads attribute 2 of a class 1 or class 3 object. It passes the result to its
 * converter event, which sets the display string, and copies that string to pDesc with StrToWchar.
 * Each subclass registers one static converter in its constructor through Init, which also rejects
 * other classes. Infox07_Cssd and Infox07_Text derive from InfoItem directly and do not use this
 * path.
 */
using System;
using Zaltetra;
using System.Collections.Generic;

namespace dlms_vers_x07
{   
    partial class InfoSpodesx07 : Zaltetra.Information.InfoItem
    {
        public InfoSpodesx07(int captionID, CosemConst.CosemObjectM obj)
        {
            Init(captionID, obj, OnOnConvertDataInfoSimple);
        }

        /// <summary>
        /// Leaves captionID, Obj and the converter unset; subclasses call Init themselves.
        /// </summary>
        protected InfoSpodesx07()
        {
        }

        /// <summary>
        /// The object's value (attribute 2), read in a session of its own.
        /// </summary>
        protected unsafe dlms_vers.VARVALUE_CS ReadInfoObis(SESSION session)
        {
            // The session is closed in finally, also when the read throws. VarValue is wrapped in
            // VARVALUE_CS while the session is still open, since the return expression is
            // evaluated before finally runs.
            dlms_vers.Prot.dll.dlms_OpenSession(session);
            try
            {
                return new dlms_vers.VARVALUE_CS(dlms_vers.Prot.dll.dlms_GetData(session, Obj.Obis.ToString(), (byte)Obj.Ic, 2)->VarValue);
            }
            finally
            {
                dlms_vers.Prot.dll.dlms_CloseSession(session);
            }
        }

        unsafe public override void GetInfo(SESSION session, char* pDesc)
        {
            string valueStr = null;
            dlms_vers.VARVALUE_CS readValue = ReadInfoObis(session);

            // Starts as empty text, so an empty string is shown when no converter is registered.
            valueStr = "";
            // Copies the delegate to a local before the null check, so a concurrent remove cannot
            // turn the call into a null call; raise_OnConvertDataInfo does the same.
            ConvertDataInfoEventHandler OnConvertDataInfoLocEvent = this.ConvertDataInfoEvent;
            if (OnConvertDataInfoLocEvent != null) OnConvertDataInfoLocEvent(readValue, ref valueStr);

            Zaltetra.Tools.StrToWchar(valueStr, pDesc);
        }

        protected void Init(int captionID, CosemConst.CosemObjectM obj)
        {
            this.captionID = captionID;
            this.Obj = obj;
            // Only class 1 (Data) and class 3 (Register) objects pass; other classes throw, with
            // the object's OBIS and class in the message.
            if (obj.Ic != 01 && this.Obj.Ic != 03) throw new Exception(string.Format("{0} IC {1}: InfoSpodesx07 только для только для чтения данных классов Data (IC01) и регистр (IC03)", this.Obj.Obis, this.Obj.Ic));
        }

        protected void Init(int captionID, CosemConst.CosemObjectM obj, ConvertDataInfoEventHandler onEv)
        {
            this.captionID = captionID;
            this.Obj = obj;
            if (obj.Ic != 01 && this.Obj.Ic != 03 ) throw new Exception(string.Format("{0} IC {1}: InfoSpodesx07 только для только для чтения данных классов Data (IC01) и регистр (IC03)", this.Obj.Obis, this.Obj.Ic));
            this.OnConvertDataInfo += onEv;
        }

        ConvertDataInfoEventHandler ConvertDataInfoEvent;
        CosemConst.CosemObjectM Obj;

        protected event ConvertDataInfoEventHandler OnConvertDataInfo
        {
            // Synchronized locks the instance for both add and remove.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                ConvertDataInfoEvent = (ConvertDataInfoEventHandler)System.Delegate.Combine(ConvertDataInfoEvent, value);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                ConvertDataInfoEvent = (ConvertDataInfoEventHandler)System.Delegate.Remove(ConvertDataInfoEvent, value);
            }
        }
        protected void raise_OnConvertDataInfo(dlms_vers.VARVALUE_CS value0, ref string value1)
        {
            ConvertDataInfoEventHandler ev = ConvertDataInfoEvent;
            if (ev != null)
            {
                ev(value0, ref value1);
            }
        }

        private static void OnOnConvertDataInfoSimple(dlms_vers.VARVALUE_CS readValue, ref string showValue)
        {
            showValue = readValue.Display(true);
        }
    }

    class Infox07_Cssd : Zaltetra.Information.InfoItem
    {
        public Infox07_Cssd(int captionID) : base(captionID)
        {
        }

        unsafe public override void GetInfo(SESSION session, char* pDesc)
        {
            dlms_vers.Prot.dll.dlms_OpenSession(session);
            try
            {
                // Shows GetSkop's result as text, inside a session of its own.
                Zaltetra.Tools.StrToWchar(dlms_vers.Prot.dll.GetSkop(session).ToString(), pDesc);
            }
            finally
            {
                dlms_vers.Prot.dll.dlms_CloseSession(session);
            }
        }
    }

    /// <summary>
    /// A date (a date or date-time octet string, or text) shown as dd.MM.yyyy.
    /// </summary>
    class Infox07_Date : InfoSpodesx07
    {
        public Infox07_Date(int captionID, CosemConst.CosemObjectM obj)
        {
            Init(captionID, obj, OnOnConvertDataInfo);
        }

        protected Infox07_Date()
        {
        }

        /// <summary>
        /// Handles a date octet string of 4 or more bytes: bytes 0-1 are the year (big-endian),
        /// byte 2 the month and byte 3 the day. Example: 07 E8 03 0F gives 15.03.2024. Other values
        /// are parsed from the Display text using the ru-RU culture.
        /// </summary>
        protected static DateTime ToDate(dlms_vers.VARVALUE_CS readValue)
        {
            byte[] b = readValue.Bytes;
            if (readValue.Type == dlms_vers.DLMS_TYPE.OctetString && b.Length >= 4)
            {
                return new DateTime(b[0] << 8 | b[1], b[2], b[3]);
            }
            return DateTime.Parse(readValue.Display(true), System.Globalization.CultureInfo.GetCultureInfo("ru-RU"));
        }

        private static void OnOnConvertDataInfo(dlms_vers.VARVALUE_CS readValue, ref string showValue)
        {
            showValue = ToDate(readValue).ToString("dd.MM.yyyy");
        }
    }

    /// <summary>
    /// The date read, some years on (e.g. the next verification after the release date).
    /// </summary>
    class Infox07_DateNext : Infox07_Date
    {
        /// <summary>
        /// Static, so shared by all instances: each constructor overwrites it, and the last addYear
        /// set applies to every Infox07_DateNext.
        /// </summary>
        static int AddYear = 0;

        public Infox07_DateNext(int captionID, CosemConst.CosemObjectM obj, int addYear)
        {
            AddYear = addYear;
            Init(captionID, obj, OnOnConvertDataInfo);
        }

        private static void OnOnConvertDataInfo(dlms_vers.VARVALUE_CS readValue, ref string showValue)
        {
            showValue = ToDate(readValue).AddYears(AddYear).ToString("dd.MM.yyyy");
        }
    }

    class Infox07_Hex : InfoSpodesx07
    {
        public Infox07_Hex(int captionID, CosemConst.CosemObjectM obj)
        {
            Init(captionID, obj, OnOnConvertDataInfo);
        }

        private static void OnOnConvertDataInfo(dlms_vers.VARVALUE_CS readValue, ref string showValue)
        {
            long valueH = readValue.IntValue;
            // Shows the integer in uppercase hex; for example, 255 gives "FF".
            showValue = valueH.ToString("X");
        }
    }

    class Infox07_SerialNumber : InfoSpodesx07
    {
        public Infox07_SerialNumber(int captionID, CosemConst.CosemObjectM obj)
        {
            Init(captionID, obj, OnOnConvertDataInfo);
        }

        private static void OnOnConvertDataInfo(dlms_vers.VARVALUE_CS readValue, ref string showValue)
        {
            string valueStr = readValue.Display(true);
            // The Display text is passed through Tools.GetSnumbPart.
            showValue = Zaltetra.Tools.GetSnumbPart(valueStr);
        }
    }

    class Infox07_TextType : InfoSpodesx07
    {
        public Infox07_TextType(int captionID, CosemConst.CosemObjectM obj)
        {
            Init(captionID, obj, OnOnConvertDataInfo);
        }

        private static void OnOnConvertDataInfo(dlms_vers.VARVALUE_CS readValue, ref string showValue)
        {
            // The read value is ignored and the same fixed text is always shown, though GetInfo
            // still performs the read.
            showValue = "ATOM 3";
        }
    }

    class Infox07_FullSerialNumber : InfoSpodesx07
    {
        public Infox07_FullSerialNumber(int captionID, CosemConst.CosemObjectM obj)
        {
            Init(captionID, obj, OnOnConvertDataInfo);
        }

        private static void OnOnConvertDataInfo(dlms_vers.VARVALUE_CS readValue, ref string showValue)
        {
            string valueStr = readValue.Display(true);
            // The Display text is passed through Tools.GetTechnol.
            showValue = Zaltetra.Tools.GetTechnol(valueStr);
        }
    }

    class Infox07_Text : Zaltetra.Information.InfoItem
    {
        private string Text;
        unsafe public override void GetInfo(SESSION session, char* pDesc)
        {
            // Copies Text as is, without opening a session.
            Zaltetra.Tools.StrToWchar(Text, pDesc);
        }
    }
}
