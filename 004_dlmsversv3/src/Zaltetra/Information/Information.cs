using System.Collections.Generic;
using Zaltetra;
using Zaltetra.Config;
using dlms_vers;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
namespace Zaltetra.Information
{
    public class InfoItem
    {
        public unsafe delegate void GetInfoValue(char* Ident, char* pDesc);
        public delegate void GetGroupInfoValue();


        // Fields
        private GetInfoValue OnGetInfoValueHandle = null;
        protected int captionID;


        // Methods
        public InfoItem(int captionID)
        {
            this.captionID = captionID;
        }

        public InfoItem()
        {

        }

        public int GetCaptionID()
        {
            return this.captionID;
        }

        // Events
        public event GetInfoValue OnGetInfoValue
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                OnGetInfoValueHandle =
                    (GetInfoValue)Delegate.Combine(OnGetInfoValueHandle, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                OnGetInfoValueHandle =
                    (GetInfoValue)Delegate.Remove(OnGetInfoValueHandle, value);
            }
        }


        /// <summary>
        /// Reads the handler into a local first, so a concurrent remove between the null check and
        /// the call cannot cause a null invocation.
        /// </summary>
        protected unsafe void raise_OnGetInfoValue(char* value0, char* value1)
        {
            GetInfoValue onGetInfoValueHandle = OnGetInfoValueHandle;
            if (onGetInfoValueHandle != null)
            {
                onGetInfoValueHandle(value0, value1);
            }
        }


        public virtual unsafe void GetReadParam(string* val)
        {
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual unsafe bool SetReadParam(char* pDesc)
        {
            return false;
        }

    }


    class Info : IDisposable
    {
        // Fields
        private GetInformationEventHandler OnGetGetInformationHandle = null;

        /// <summary>
        /// Keys are insertion indexes 0..Count-1, assigned by AddInfoItem. OnDelete's indexer loop
        /// depends on that and would throw if a key were skipped.
        /// </summary>
        private Dictionary<int, InfoItem> ConfigItemList = new Dictionary<int, InfoItem>(10);

     

        #region Конструктор и деструктор
        public Info()  
        { 
            
        }        
        #endregion

        // Methods
        private void OnDelete()
        {
            for (int i = 0; i < ConfigItemList.Count; i++)
            {
                IDisposable d = ConfigItemList[i] as IDisposable;
                if (d != null) d.Dispose();
            }
            ConfigItemList.Clear();
            IDisposable dd = ConfigItemList as IDisposable;
            if (dd != null) dd.Dispose();
        }

        public void AddInfoItem(InfoItem item)
        {
            // Using Count as the key keeps keys contiguous only while no items are removed.
            ConfigItemList.Add(ConfigItemList.Count, item);
        }

        public unsafe void GetInfoCount(int* pCount)
        {
            *pCount = ConfigItemList.Count;
        }

        // Events
        public event GetInformationEventHandler OnGetGetInformation
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                OnGetGetInformationHandle =
                    (GetInformationEventHandler)Delegate.Combine(OnGetGetInformationHandle, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                OnGetGetInformationHandle =
                    (GetInformationEventHandler)Delegate.Remove(OnGetGetInformationHandle, value);
            }
        }

        protected unsafe void raise_OnGetGetInformation(SESSION value0, INFO_DESC* value1, uint value2, void* value3)
        {
            GetInformationEventHandler onGetGetInformationHandle = OnGetGetInformationHandle;
            if (onGetGetInformationHandle != null)
            {
                onGetGetInformationHandle(value0, value1, value2, value3);
            }
        }
        
        
        #region Освобождает неуправляемые ресурсы и при необходимости освобождает управляемые
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
                OnDelete();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}

namespace dlms_vers_v1
{
    class InfoSnumb : Zaltetra.Information.InfoItem
    {
        string param;
        string obis;
        string testText;
        bool _isFull;

        public override unsafe void GetReadParam(string* val)
        {
            *val = param;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public override unsafe bool SetReadParam(char* pDesc)
        {
            string retVal;
            string[] tmpparam = null;

            // The key is param with "()" removed. With no such group value, false is returned and
            // pDesc is left untouched.
            if (!Prot.dll.groupValues.TryGetValue(param.Replace("()", ""), out tmpparam)) return false;

            // An empty value array yields an empty string, which is then passed to the formatting
            // helper.
            if (tmpparam.Length == 0)
                retVal = "";
            else
                retVal = tmpparam[0];

            string tmp;            

            if (_isFull)
                tmp = Zaltetra.Tools.GetTechnol(retVal);
            else
                tmp = Zaltetra.Tools.GetSnumbPart(retVal);

            Zaltetra.Tools.StrToWchar(tmp, pDesc);

            return true;
        }
    }
}
