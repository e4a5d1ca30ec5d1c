using System.Collections.Generic;
using Zaltetra;
using Zaltetra.Config;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
namespace Zaltetra.Information
{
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

        public unsafe void GetInfoDesc(int InfoID, int* pCaptionID)
        {
            *pCaptionID = ConfigItemList[InfoID].GetCaptionID();
        }

        /// <summary>
        /// The names the items read with one group request.
        /// </summary>
        public List<string> GetReadParams()
        {
            List<string> names = new List<string>();
            foreach (InfoItem item in ConfigItemList.Values)
            {
                string name = null;
                item.GetReadParam(ref name);
                if (name != null)
                    names.Add(name);
            }
            return names;
        }

        /// <summary>
        /// The meter's answer to a name an item reads (GetReadParams), which a module that reads
        /// the names as a group gives here.
        /// </summary>
        public Func<string, string> ReadValue;

        /// <summary>
        /// The host's request: the OnGetGetInformation handler runs first (a module that reads the
        /// items' names as a group does it there), then each entry gets its item's text, from the
        /// answer to its name where ReadValue gives one, and is marked as handled (State 1).
        /// </summary>
        public unsafe void GetInformation(SESSION Session, INFO_DESC* pInfo, uint Count, void* pProcessCallBack)
        {
            raise_OnGetGetInformation(Session, pInfo, Count, pProcessCallBack);
            for (uint i = 0; i < Count; i++)
            {
                InfoItem item = ConfigItemList[pInfo[i].InfoID];
                string name = null;
                item.GetReadParam(ref name);
                if (name != null && ReadValue != null)
                    item.SetReadValue(ReadValue(name), pInfo[i].Desc);
                else
                    item.GetInfo(Session, pInfo[i].Desc);
                pInfo[i].State = 1;
            }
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
