using System;
using System.Collections.Generic;

namespace dlms_vers_x07
{   
    partial class InfoSpodesx07 : Zaltetra.Information.InfoItem
    {
        /// <summary>
        /// The read value is always shown through the attached converter. With no converter the
        /// text is empty.
        /// </summary>
        unsafe public override void GetInfo(SESSION session, char* pDesc)
        {
            string valueStr = null;
            dlms_vers.VARVALUE_CS readValue = ReadInfoObis(session);

            valueStr = "";
            ConvertDataInfoEventHandler OnConvertDataInfoLocEvent = this.ConvertDataInfoEvent;
            if (OnConvertDataInfoLocEvent != null) OnConvertDataInfoLocEvent(readValue, ref valueStr);

            Zaltetra.Tools.StrToWchar(valueStr, pDesc);
        }

        /// <summary>
        /// Only Data (IC 1) and Register (IC 3) objects are accepted. Any other class throws here.
        /// </summary>
        protected void Init(int captionID, CosemConst.CosemObjectM obj)
        {
            this.captionID = captionID;
            this.Obj = obj;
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

        /// <summary>
        /// Add and remove are synchronized, so handlers can be attached from other threads without
        /// losing one.
        /// </summary>
        protected event ConvertDataInfoEventHandler OnConvertDataInfo
        {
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
        unsafe public override void GetInfo(SESSION session, char* pDesc)
        {
            Zaltetra.Tools.StrToWchar(dlms_vers.Prot.dll.GetSkop(session).ToString(), pDesc);
        }
    }

    class Infox07_DateNext : InfoSpodesx07
    {
        static int AddYear = 0;
    }

    class Infox07_Hex : InfoSpodesx07
    {
        /// <summary>
        /// Shows the integer value in uppercase hex without a prefix. For example, 255 gives "FF".
        /// </summary>
        private static void OnOnConvertDataInfo(dlms_vers.VARVALUE_CS readValue, ref string showValue)
        {
            long valueH = readValue.IntValue;
            showValue = valueH.ToString("X");
        }
    }

    class Infox07_SerialNumber : InfoSpodesx07
    {
        private static void OnOnConvertDataInfo(dlms_vers.VARVALUE_CS readValue, ref string showValue)
        {
            string valueStr = readValue.Display(true);
            showValue = Zaltetra.Tools.GetSnumbPart(valueStr);
        }
    }

    class Infox07_TextType : InfoSpodesx07
    {
        /// <summary>
        /// Always shows the fixed text and ignores the read value.
        /// </summary>
        private static void OnOnConvertDataInfo(dlms_vers.VARVALUE_CS readValue, ref string showValue)
        {
            showValue = "ATOM 3";
        }
    }

    class Infox07_FullSerialNumber : InfoSpodesx07
    {
        private static void OnOnConvertDataInfo(dlms_vers.VARVALUE_CS readValue, ref string showValue)
        {
            string valueStr = readValue.Display(true);
            showValue = Zaltetra.Tools.GetTechnol(valueStr);
        }
    }

    class Infox07_Text : Zaltetra.Information.InfoItem
    {
        private string Text;
        unsafe public override void GetInfo(SESSION session, char* pDesc)
        {
            Zaltetra.Tools.StrToWchar(Text, pDesc);
        }
    }
}
