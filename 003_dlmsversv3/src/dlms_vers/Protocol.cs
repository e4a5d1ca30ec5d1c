/*
 * Protocol wraps a native DLMS library through a module handle and function-pointer fields. Those
 * fields are nulled in the constructor and again in Clear, which frees the library if it was
 * loaded. The typed read helpers call dlms_GetData with an OBIS code, an interface class and an
 * attribute index, then convert the returned VARVALUE_CS to text, double or float. Several helpers
 * store the meter's CSSD in Prot.dll.Info, the shared instance, rather than in this object.
 */
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;

namespace dlms_vers
{
    public partial class Protocol : IDisposable
    {
        public static bool CloseByError = true;
        public MeterInfo Info;
        public List<string> commandArr;
        public List<string> valuesArr;
        public Dictionary<string, string[]> groupValues;

     
        /// <summary>
        /// The handle is static, so a Clear on any instance frees the library for every instance.
        /// </summary>
        private unsafe static HINSTANCE__* hProt = null;

        public unsafe Protocol()
        {

            GetErrorDescription = null;
            SetCommunications = null;
            GetSetting = null;


            fGetErrorDescription = null;
            fDLMS_OpenSession = null;
            fDLMS_CloseSession = null;
            fDLMS_SendGetData = null;
            fDLMS_GetData = null;
            fDLMS_SetData = null;
            fDLMS_ExecuteAction = null;
            fDLMS_SetPreEstablishedAssociation = null;
            fDLMS_CheckPasswordForWrite = null;
            fDLMS_GetClientId = null;
            fDLMS_CheckPush = null;
            fDLMS_ClearPush = null;
            fDLMS_GetLora = null;


            hProt = null;

            commandArr = new List<string>();
            valuesArr = new List<string>();
            Info = new MeterInfo();
            groupValues = new Dictionary<string, string[]>();
        }

        void Release()
        {
            Clear();
        }


        unsafe void Clear()
        {
            // FreeLibrary runs only on a loaded handle, and the handle is nulled afterwards, so a
            // second Clear does nothing to the library.
            if (hProt != null)
            {
                Module1.FreeLibrary(hProt);
            }

            hProt = null;

            GetErrorDescription = null;
            SetCommunications = null;
            GetSetting = null;


            fGetErrorDescription = null;
            fDLMS_OpenSession = null;
            fDLMS_CloseSession = null;
            fDLMS_SendGetData = null;
            fDLMS_GetData = null;
            fDLMS_SetData = null;
            fDLMS_ExecuteAction = null;
            fDLMS_SetPreEstablishedAssociation = null;
            fDLMS_CheckPasswordForWrite = null;
            fDLMS_GetClientId = null;
            fDLMS_CheckPush = null;
            fDLMS_ClearPush = null;
            fDLMS_GetLora = null;

        }

        public CSSD GetSkop(SESSION Session)
        {
            // Attribute 2 of this interface class 1 object is read as text and kept in the shared
            // instance's Info.
            CSSD Skop = new CSSD(Prot.dll.dlms_ReaIC1_Str(Session, "0.0.96.1.8.255"));
            Prot.dll.Info.Skop = Skop;

            return Skop;
        }


        public unsafe int GetSpdsVers(SESSION Session)
        {
            // The version text decides the result. Fewer than six dot-separated parts returns the
            // first part as an int, for example "3.1" gives 3, while six or more parts give 1. A
            // non-numeric first part makes int.Parse throw.
            string Vers = ((VARVALUE_CS)dlms_GetData(Session, "0.0.96.1.6.255", 0x01, 0x02)->GetValue()).Display(true);
            int WorkVers = 0;
            string[] nums = Vers.Split('.');
            int l = nums.Length;
            if (l < 6)
            {
                if (l > 0)
                {
                    WorkVers = int.Parse(nums[0]);
                }
                else
                {
                    WorkVers = 0;
                }
            }
            else
                WorkVers = 1;
            return WorkVers;
        }


        public unsafe string dlms_ReaIC1_Str(SESSION Session, string obis)
        {
            return ((VARVALUE_CS)dlms_GetData(Session, obis, 0x01, 0x02)->GetValue()).Display(true);
        }

        public unsafe double dlms_ReaIC3(SESSION Session, string obis)
        {
            return ((VARVALUE_CS)dlms_GetData(Session, obis, 0x03, 0x02)->GetValue()).DoubleValue;
        }

        public void ClearPush()
        {
        }

        public unsafe void dlms_Write(SESSION Session, string obis, byte ic, byte attrIndex, DLMSClasses* dlms_un)
        {
            // The shorter overload passes 0 for the extra argument of the five-argument form.
            dlms_Write(Session, obis, ic, attrIndex, 0, dlms_un);
        }

        public unsafe float dlms_ReaIC3_Float(SESSION Session, string obis)
        {
            return ((VARVALUE_CS)dlms_GetData(Session, obis, 0x03, 0x02)->GetValue()).FloatValue;
        }

        public unsafe double dlms_ReaIC3WithScale(SESSION Session, string obis)
        {
            sbyte Scaler;
            double RetVal;
            // The raw value and the scaler come from two separate requests, attribute 2 and
            // attribute 3 of the same object.
            double Value = ((VARVALUE_CS)dlms_GetData(Session, obis, 0x03, 0x02)->GetValue()).DoubleValue;
            DLMSClasses* mDLMS = dlms_GetData(Session, obis, 0x03, 0x03);

            RetVal = 1;
            Scaler = mDLMS->dlms_un.dlms_value.scalerunits.scaler;
            // The value is multiplied by ten to the scaler. For example, 1234 with scaler -2 gives
            // 12.34, and scaler 0 leaves the value unchanged.
            if (Scaler != 0)
            {
                RetVal = Math.Pow(10, Scaler);
            }
            return RetVal * Value;
        }

        public CSSD GetSkopSpds(SESSION Session)
        {
            Prot.dll.Info.Skop = new CSSD(Prot.dll.dlms_ReaIC1_Str(Session, "0.0.96.1.8.255"));
            return Prot.dll.Info.Skop;
        }

        public int IsPasswordLengthValid(SESSION Session)
        {
            return 2;
        }

        public CSSD GetFastSkop(SESSION Session)
        {
            CSSD Skop = new CSSD(Prot.dll.dlms_ReaIC1_Str(Session, "0.0.96.1.8.255"));
            Prot.dll.Info.Skop = Skop;

            return Skop;
        }


        public PushValue CheckPush(SESSION Session)
        {
            return null;
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            // Clear runs whether or not disposing is set.
            Clear();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

    }
}
