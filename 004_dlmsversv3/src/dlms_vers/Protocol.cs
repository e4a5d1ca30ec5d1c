/*
 * Wraps a natively loaded DLMS library and reads meter identity and values through it. The
 * instance fields hold native function pointers that start null. The library handle hProt is
 * static, so it is shared by every Protocol instance and closing one closes it for all. The Skop
 * methods read text from interface class 1, attribute 2 objects and reduce it to a CSSD built from
 * a six-field comma string. The register readers use interface class 3: attribute 2 for the value
 * and attribute 3 for the scaler. Dispose and the finalizer both end in ProtClose, which frees the
 * library.
 */
using System;
using Zaltetra;
using Zaltetra.Information;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace dlms_vers
{
    public partial class Protocol  : IDisposable
    {    
        unsafe void* GetErrorDescription;
        unsafe void* SetCommunications;
        unsafe void* GetSetting;

        unsafe void* fGetErrorDescription;
        unsafe void* fDLMS_OpenSession;
        unsafe void* fDLMS_CloseSession;
        unsafe void* fDLMS_SendGetData;
        unsafe void* fDLMS_GetData;
        unsafe void* fDLMS_SetData;
        unsafe void* fDLMS_ExecuteAction;
        unsafe void* fDLMS_SetPreEstablishedAssociation;
        unsafe void* fDLMS_CheckPasswordForWrite;
        unsafe void* fDLMS_GetClientId;
        unsafe void* fDLMS_CheckPush;
        unsafe void* fDLMS_ClearPush;
        unsafe void* fDLMS_GetLora;
    
        /// <summary>
        /// Static, unlike the function pointers: one handle serves all instances, and the
        /// constructor sets it to null for each new instance.
        /// </summary>
        private static unsafe HINSTANCE__*  hProt = null;

        public  static bool     CloseByError = true;
        public  MeterInfo       Info;     
        public  List<string>    commandArr;
        public  List<string>    valuesArr;
        public Dictionary<string, string[]> groupValues;    

        public unsafe Protocol()
        {
            GetErrorDescription     = null;
            SetCommunications       = null;
            GetSetting              = null;

            fGetErrorDescription             = null;
            fDLMS_OpenSession                = null;
            fDLMS_CloseSession               = null;
            fDLMS_SendGetData                = null;
            fDLMS_GetData                    = null;
            fDLMS_SetData                    = null;
            fDLMS_ExecuteAction              = null;
            fDLMS_SetPreEstablishedAssociation = null;
            fDLMS_CheckPasswordForWrite        = null;
            fDLMS_GetClientId = null;
            fDLMS_CheckPush = null;
            fDLMS_ClearPush = null;
            fDLMS_GetLora = null;

            hProt = null;
            // The command, value and group collections start empty, and Info gets a fresh
            // MeterInfo.
            commandArr = new List<string>();
            valuesArr = new List<string>();
            Info = new MeterInfo();
            groupValues = new Dictionary<string, string[]>();
        }  

        /// <summary>
        /// Frees the native library when Dispose was never called, since Dispose suppresses
        /// finalization.
        /// </summary>
        ~Protocol()
        {
            Dispose(false);
        }

        private void OnDelete()
        {
            ProtClose();
        }

        /// <summary>
        /// Frees the library only when a handle is held, then nulls the handle and the pointers
        /// reset here, so a second call does nothing beyond the resets.
        /// </summary>
        private unsafe void ProtClose()
        {
            if (hProt != null)
            {
                Module1.FreeLibrary(hProt); 
            }

            hProt = null;

            GetErrorDescription     = null;
            SetCommunications       = null;
            GetSetting              = null;

            fGetErrorDescription             = null;
            fDLMS_OpenSession                = null;
            fDLMS_CloseSession               = null;
            fDLMS_SendGetData                = null;
            fDLMS_GetData                    = null;
            fDLMS_SetData                    = null;
            fDLMS_ExecuteAction              = null;
        }




        /// <summary>
        /// Tries three sources in order: known model numbers in the 0.0.96.1.2.255 text, then the
        /// 0.0.96.1.6.255 text, then parsing the 0.0.96.1.2.255 text itself. The number checks run
        /// in a fixed order and the first match wins, so text containing both 2085 and 3087 yields
        /// 2085. A match builds the string 0,0,number,0,1,0.
        /// </summary>
        public unsafe CSSD GetSkopFull(SESSION Session)
        {
            DLMSClasses*    dlms_un;            
            string          str; 
        
            dlms_un = dlms_GetData(Session, "0.0.96.1.2.255", 1, 2);

            VARVALUE_CS vc = new VARVALUE_CS(dlms_un->VarValue);
            str = vc.Display(true);

            if (str.Contains("2085"))
            {
                return new CSSD(string.Format("0,0,{0},0,{1},0", 2085, 1));
            }
            if (str.Contains("2084"))
            {
                return new CSSD(string.Format("0,0,{0},0,{1},0", 2084, 1));
            }
            if (str.Contains("3087"))
            {
                return new CSSD(string.Format("0,0,{0},0,{1},0", 3087, 1));
            }
            if (str.Contains("3089"))
            {
                return new CSSD(string.Format("0,0,{0},0,{1},0", 3089, 1));
            }
            if (str.Contains("3085"))
            {
                return new CSSD(string.Format("0,0,{0},0,{1},0", 3085, 1));
            }
            


            // A null result here selects the parsing fallback below; any other result ends the
            // method with a CSSD built from version text.
            dlms_un = dlms_GetDataWithoutErrOnNullData(Session, "0.0.96.1.6.255", 1, 2);
            if (dlms_un != null)
            {
                VARVALUE_CS value = new VARVALUE_CS(dlms_un->VarValue);
                string retVal = value.Display(true);

                // A value with fewer than six dot- or comma-separated parts is not a full version,
                // so 0.0.96.1.8.255 is read and shown instead when it holds data.
                if (retVal.Split('.', ',').Length < 6)
                {
                    // When 0.0.96.1.8.255 gives no data, the 0.0.96.1.6.255 value read above is
                    // still the one returned.
                    dlms_un = dlms_GetDataWithoutErrOnNullData(Session, "0.0.96.1.8.255", 1, 2);
                    if (dlms_un != null)
                        value = new VARVALUE_CS(dlms_un->VarValue);
                }
                return new CSSD(value.Display(true));
            }
               
            // Splits on ':', '-', '.' and ','; the first part, with every literal "CE" removed,
            // fills the third field and the second part fills the fifth. Example: "AB1-2" gives
            // 0,0,AB1,0,2,0, and text with no separator gives all zeros.
            string[] skop = str.Split(new[] { ':', '-', '.', ',' });

            if (skop.Length < 2)
            {
                return new CSSD("0,0,0,0,0,0");
            }
            return new CSSD(string.Format("0,0,{0},0,{1},0", skop[0].Replace("CE", ""), skop[1]));
        }

        
        /// <summary>
        /// Follows the same sequence as GetSkopFull with one more model check: text containing C2,
        /// checked after the five numbers, maps to 2083 with 6 in the fifth field instead of 1.
        /// </summary>
        public unsafe CSSD GetSkop(SESSION Session)
        {
            DLMSClasses* dlms_un;            
            string str; 
        
            dlms_un = dlms_GetData(Session, "0.0.96.1.2.255", 1, 2);

            VARVALUE_CS vc = new VARVALUE_CS(dlms_un->VarValue);
            str = vc.Display(true);

            if (str.Contains("2085"))
            {
                return new CSSD(string.Format("0,0,{0},0,{1},0", 2085, 1));
            }
            if (str.Contains("2084"))
            {
                return new CSSD(string.Format("0,0,{0},0,{1},0", 2084, 1));
            }
            if (str.Contains("3087"))
            {
                return new CSSD(string.Format("0,0,{0},0,{1},0", 3087, 1));
            }
            if (str.Contains("3089"))
            {
                return new CSSD(string.Format("0,0,{0},0,{1},0", 3089, 1));
            }
            if (str.Contains("3085"))
            {
                return new CSSD(string.Format("0,0,{0},0,{1},0", 3085, 1));
            }
            if (str.Contains("C2"))
            {
                return new CSSD(string.Format("0,0,{0},0,{1},0", 2083, 6));
            }


            dlms_un = dlms_GetDataWithoutErrOnNullData(Session, "0.0.96.1.6.255", 1, 2);
            if (dlms_un != null)
            {
                VARVALUE_CS value = new VARVALUE_CS(dlms_un->VarValue);
                string retVal = value.Display(true);

                if (retVal.Split('.', ',').Length < 6)
                {
                    dlms_un = dlms_GetDataWithoutErrOnNullData(Session, "0.0.96.1.8.255", 1, 2);
                    if (dlms_un != null)
                        value = new VARVALUE_CS(dlms_un->VarValue);
                }
                return new CSSD(value.Display(true));
            }
               
            string[] skop = str.Split(new[] { ':', '-', '.', ',' });

            if (skop.Length < 2)
            {
                return new CSSD("0,0,0,0,0,0");
            }
            return new CSSD(string.Format("0,0,{0},0,{1},0", skop[0].Replace("CE", ""), skop[1]));
        }

        /// <summary>
        /// Returns the first dot-separated part of the 0.0.96.1.6.255 text as an integer when the
        /// text has fewer than six parts, and 1 when it has six or more: "3.1" gives 3 and
        /// "1.2.3.4.5.6" gives 1. A first part that is not an integer makes int.Parse throw.
        /// </summary>
        public unsafe int GetSpdsVers(SESSION Session) 
        { 
            int retVal;           
            // The read goes through the shared Prot.dll instance, not through this one.
            string str = new VARVALUE_CS(Prot.dll.dlms_GetData(Session, "0.0.96.1.6.255", 1, 2)->VarValue).Display(true);
            string[] tmpsstr = str.Split('.');

            int size = tmpsstr.Length;
            
            if (size < 6)
            {
                if (size > 0)
                    retVal = int.Parse(tmpsstr[0]);
                else
                    retVal = 0;
            }
            else
                retVal = 1;

            return retVal;
        }

        /// <summary>
        /// Reads attribute 2 of an interface class 1 object and returns its display text.
        /// </summary>
        public unsafe string dlms_ReaIC1_Str(SESSION Session, string obis)
        {
            DLMSClasses* dlms_un = dlms_GetData(Session, obis, 1, 2);
            return new VARVALUE_CS(dlms_un->VarValue).Display(true);
        }

        public unsafe Double dlms_ReaIC3(SESSION Session, string obis)
        {
            DLMSClasses* dlms_un = dlms_GetData(Session, obis, 3, 2);
            return new VARVALUE_CS(dlms_un->VarValue).DoubleValue;
        }

        public void ClearPush()
        {
        }
        
        /// <summary>
        /// Passes 0 as the extra byte argument of the six-parameter overload.
        /// </summary>
        public unsafe void dlms_Write(SESSION Session, string obis, byte ic, byte attrIndex, DLMSClasses* dlms_un)
        {
            dlms_Write(Session, obis, ic, attrIndex, (byte)0, dlms_un);
        }

        public unsafe Single dlms_ReaIC3_Float(SESSION Session, string obis)
        {
            DLMSClasses* dlms_un = dlms_GetData(Session, obis, 3, 2);
            return new VARVALUE_CS(dlms_un->VarValue).FloatValue;
        }

        /// <summary>
        /// Reads the register value (attribute 2), then its scaler_unit (attribute 3), and returns
        /// the value times 10 to the power of the scaler: a value of 1234 with scaler -2 gives
        /// 12.34. A scaler of 0 keeps the multiplier at 1.
        /// </summary>
        public unsafe Double dlms_ReaIC3WithScale(SESSION Session, string obis)
        {
            double     retVal;
            int         scale;

            DLMSClasses* dlms_un = dlms_GetData(Session, obis, 3, 2);
            double res = new VARVALUE_CS(dlms_un->VarValue).DoubleValue;

            dlms_un = dlms_GetData(Session, obis, 3, 3);

            retVal = 1;

            scale = dlms_un->dlms_un.dlms_value.scalerunits.scaler;

            if (scale != 0)
            {
                retVal = Math.Pow(10, scale);
            }
            return retVal * res;
        }

        /// <summary>
        /// Only the version path of GetSkopFull, but here the 0.0.96.1.6.255 text is counted in
        /// parts split on '.' alone, so "1,2,3,4,5,6" is one part and triggers the 0.0.96.1.8.255
        /// read. No data at 0.0.96.1.6.255 gives all zeros.
        /// </summary>
        public unsafe CSSD GetSkopSpds(SESSION Session) 
        {
            DLMSClasses* dlms_un;
            dlms_un = dlms_GetDataWithoutErrOnNullData(Session, "0.0.96.1.6.255", 1, 2);
            if (dlms_un != null)
            {
                VARVALUE_CS value = new VARVALUE_CS(dlms_un->VarValue);
                string retVal = value.Display(true);

                if (retVal.Split('.').Length < 6)
                {
                    dlms_un = dlms_GetDataWithoutErrOnNullData(Session, "0.0.96.1.8.255", 1, 2);
                    if (dlms_un != null)
                        value = new VARVALUE_CS(dlms_un->VarValue);
                }
                return new CSSD(value.Display(true));
            }
            else
            {
                return new CSSD("0,0,0,0,0,0");
            }
        }

        /// <summary>
        /// Returns 2 whatever the session.
        /// </summary>
        public Int32 IsPasswordLengthValid(SESSION Session)
        {
            return 2;
        }
        
        /// <summary>
        /// Reads the manufacturer string 0.0.96.1.1.255 first. The model string 0.0.96.1.2.255 is
        /// read again only for "Oblatia" meters; otherwise the 0.0.96.1.1.255 string itself is
        /// parsed.
        /// </summary>
        public unsafe CSSD GetFastSkop(SESSION Session)
        {
            DLMSClasses*    dlms_un;            
            string          str;

            // Both branches below share the parse at the end. Without the marker, only C2 is
            // checked before this 0.0.96.1.1.255 text is parsed. With the marker, a 0.0.96.1.2.255
            // text that matches none of the model checks is parsed instead.
            dlms_un = dlms_GetData(Session, "0.0.96.1.1.255", 1, 2);
            VARVALUE_CS vc = new VARVALUE_CS(dlms_un->VarValue);
            str = vc.Display(true);

            if (str.Contains("Oblatia"))
            {
                dlms_un = dlms_GetData(Session, "0.0.96.1.2.255", 1, 2);

                vc = new VARVALUE_CS(dlms_un->VarValue);
                str = vc.Display(true);
       
                if (str.Contains("2085"))
                {
                    return new CSSD(string.Format("0,0,{0},0,{1},0", 2085, 1));
                }
                if (str.Contains("2084"))
                {
                    return new CSSD(string.Format("0,0,{0},0,{1},0", 2084, 1));
                }
                if (str.Contains("3087"))
                {
                    return new CSSD(string.Format("0,0,{0},0,{1},0", 3087, 1));
                }
                if (str.Contains("3089"))
                {
                    return new CSSD(string.Format("0,0,{0},0,{1},0", 3089, 1));
                }
                if (str.Contains("3085"))
                {
                    return new CSSD(string.Format("0,0,{0},0,{1},0", 3085, 1));
                }
                if (str.Contains("C2"))
                {
                    return new CSSD(string.Format("0,0,{0},0,{1},0", 2083, 6));
                }
            }
            else if (str.Contains("C2"))
            {
                return new CSSD(string.Format("0,0,{0},0,{1},0", 2083, 6));
            }

            string[] skop = str.Split(new[] { ':', '-', '.', ',' });

            if (skop.Length < 2)
            {
                return new CSSD("0,0,0,0,0,0");
            }
            else
            {
                try
                {
                    return new CSSD(string.Format("0,0,{0},0,{1},0", skop[0].Replace("CE", ""), skop[1]));
                }
                catch (Exception)
                {
                    return new CSSD("0,0,0,0,0,0");
                }
            }
        }

        /// <summary>
        /// Returns no push value; Prot.CheckPush treats null as nothing to report.
        /// </summary>
        public PushValue CheckPush(SESSION Session) 
        {
            return null;
        }
        
        #region Освобождает неуправляемые ресурсы и при необходимости освобождает управляемые
        /// <summary>
        /// Both the finalizer's false and Dispose's true lead to ProtClose, because the disposing
        /// flag is not consulted.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            ProtClose();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
