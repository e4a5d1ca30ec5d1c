/*
 * Models a configuration item as a list of groups and a list of editors, and a section that holds
 * such items by ID and routes calls to them. Descriptor requests pass from section to item to
 * group, and each level picks the next one by ID. Incoming values arrive as a raw array. They are
 * indexed into a dictionary keyed by the text "config,group,parameter,value". Each level hands the
 * whole dictionary only to children that at least one key names, and the dictionary is rebuilt for
 * each update and cleared after it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using ZALTETRA;
using CE901_TELTAVAN;
using Protocols;

namespace ZALTETRA.Config
{
    unsafe partial class ConfigItem : TreeItem, IDisposable
    {
        /// <summary>
        /// The execute and update loops below pass each group's list position as its group ID.
        /// </summary>
        protected List<ConfigGroup> groupList;
        /// <summary>
        /// An editor's ID is its position in this list, as returned by AddEditor.
        /// </summary>
        protected List<ConfigEditor> editorList;        

        protected int CaptionID;//заголовок
        protected byte Visible;
        protected int ParentID;
        protected byte ItemType;
        protected int ID;

        /// <summary>
        /// The lists are created after Init returns, so they are still null while Init runs.
        /// </summary>
        public ConfigItem(int ID, int CaptionID, byte Visible, int ParentID, byte ItemType,byte sectionType) 
        {
            Init(ID, CaptionID, Visible, ParentID, ItemType, sectionType);

            groupList = new List<ConfigGroup>();

            editorList = new List<ConfigEditor>();
        }

        /// <summary>
        /// Used by derived items that call Init themselves; the lists already exist when the
        /// derived constructor body runs.
        /// </summary>
        public ConfigItem()
        {
            groupList = new List<ConfigGroup>();

            editorList = new List<ConfigEditor>();
        }

        public void GetParameterSubGroupIndex(int GroupID, int ParameterID, int* pSubGroupIndex)
        {
            GetGroup(GroupID).GetParameterSubGroupIndex(ParameterID, pSubGroupIndex);
        }

        public void GetConfigDesc(CONFIG_DESC* pDesc)
        {
            // Only the group count is filled in; the descriptor's other fields keep whatever the
            // caller put there.
            pDesc->cCount = groupList.Count;
        }

        public void GetGroupDesc(int GroupID, GROUP_DESC* pDesc)
        {
            GetGroup(GroupID).GetGroupDesc(pDesc);
        }

        public void GetParameterDesc(int GroupID, int ParameterID, PARAMETER_DESC* pDesc)
        {
            GetGroup(GroupID).GetParameterDesc(ParameterID, pDesc);
        }

        public void GetGroupDesc40(int GroupID, GROUP_DESC40* pDesc)
        {
            GetGroup(GroupID).GetGroupDesc40(pDesc);
        }

        public void GetParameterDesc40(int GroupID, int ParameterID, PARAMETER_DESC40* pDesc)
        {
            GetGroup(GroupID).GetParameterDesc40(ParameterID, pDesc);
        }

        public void GetValueDesc(int GroupID, int ValueID, int* pCaptionID)
        {
            GetGroup(GroupID).GetValueDesc(ValueID, pCaptionID);
        }

        public void GetValueEditor(int GroupID, int ParameterID, int ValueID, int* pEditorID)
        {
            GetGroup(GroupID).GetValueEditor(ParameterID, ValueID, pEditorID);
        }

        public void AddGroup(ConfigGroup group)
        {
            groupList.Add(group);
        }

        public int AddEditor(ConfigEditor editor)
        {
            editorList.Add(editor);
            // The returned index is the editor ID that parameters refer to; for example, the first
            // editor added returns 0 and the third returns 2.
            return editorList.Count - 1;
        }
        public void SetParentId(int ParentID)
        {
            this.ParentID = ParentID;
        }
        public void GetEditorCount(int* pCount)
        {
            *pCount = editorList.Count;
        }

        /// <summary>
        /// Each group is called at most once. The inner loop stops at the first key that names this
        /// config and group, and that group then gets the whole dictionary, not only its own keys.
        /// Groups with no matching key are skipped. For example, with keys "0,2,5,1" and "0,2,6,1"
        /// and ConfigID 0, only group 2 is called, and only once.
        /// </summary>
        public void BeforExecuteValue(SESSION Session, byte Action, int ConfigID, Dictionary<String, IntPtr> cValueList, void* pProcessCallBack)
        {
            for (int gIndex = 0; gIndex < groupList.Count; gIndex++)
            {
                foreach (var item in cValueList)
                {
                    if (ConfigSection.IsKeyValueContane(item.Key, ConfigID,gIndex,-1,-1)) 
                    {
                        GetGroup(gIndex).BeforExecuteValue(Session, Action, ConfigID, gIndex, cValueList, pProcessCallBack);
                        break;
                    }
                }
            }
            return;
        }
        /// <summary>
        /// Routes values the same way as BeforExecuteValue; IsOpenSes is handed unchanged to every
        /// group that is called.
        /// </summary>
        public void ExecuteValue(SESSION Session, byte Action, int ConfigID, Dictionary<String, IntPtr> cValueList, void* pProcessCallBack, bool * IsOpenSes)
        {
            for (int gIndex = 0; gIndex < groupList.Count; gIndex++)
            {
                foreach (var item in cValueList)
                {
                    if (ConfigSection.IsKeyValueContane(item.Key, ConfigID,gIndex,-1,-1)) 
                    {
                        GetGroup(gIndex).ExecuteValue(Session, Action, ConfigID, gIndex, cValueList, pProcessCallBack, IsOpenSes);
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Routes values the same way, and also passes the view pointer to each group that receives
        /// values.
        /// </summary>
        public void ExecuteValue40(SESSION Session, byte Action, int ConfigID, Dictionary<String, IntPtr> cValueList, void* pProcessCallBack, REFRESH_VIEW* pView, bool * IsOpenSes)
        {
            for (int gIndex = 0; gIndex < groupList.Count; gIndex++)
            {
                foreach (var item in cValueList)
                {
                    if (ConfigSection.IsKeyValueContane(item.Key, ConfigID,gIndex,-1,-1)) 
                    {
                        GetGroup(gIndex).ExecuteValue40
                            (Session, Action, ConfigID, gIndex, cValueList, pProcessCallBack, pView, IsOpenSes);
                        break;
                    }
                }
            }            
        }
        public void ValuesStateUpdated(int ConfigID,Dictionary <String, IntPtr> cValueList,REFRESH_VIEW* pView)
        {
            for (int gIndex = 0; gIndex < groupList.Count; gIndex++)
            {
                foreach (var item in cValueList)
                {
                    if (ConfigSection.IsKeyValueContane(item.Key, ConfigID,gIndex,-1,-1)) 
                    {
                        GetGroup(gIndex).ValuesStateUpdated(ConfigID, gIndex, cValueList, pView);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Editors are disposed one by one where they implement IDisposable; groups are only
        /// removed from the list here.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                groupList.Clear();
                if (groupList is IDisposable) ((IDisposable)groupList).Dispose();
                for (int itemIndex = 0; itemIndex < editorList.Count; itemIndex++)
                {
                    if (editorList[itemIndex] is IDisposable) ((IDisposable)editorList[itemIndex]).Dispose();
                }
                if (editorList is IDisposable) ((IDisposable)editorList).Dispose();
            }
        }

        #region Освобождение управляемых ресурсов
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }

    unsafe partial class ConfigSection : Section
    {
        /// <summary>
        /// Built by CreateValueList for a single ValuesStateUpdated call. Its IntPtrs point into
        /// the caller's VALUE array and are not copies of the values.
        /// </summary>
        Dictionary<String, IntPtr> cValueList;

        /// <summary>
        /// If Init throws, the base part is disposed before the exception leaves the constructor.
        /// </summary>
        public ConfigSection()
        {
            Boolean bInitializingSuccessfully = false;
            try
            {
                Init();
                bInitializingSuccessfully = true;
            }
            finally
            {
                if (!bInitializingSuccessfully)
                    base.Dispose(true);
            }
        }

        public void GetParameterSubGroupIndex(int ConfigID, int GroupID, int ParameterID, int* pSubGroupIndex)
        {
            // The cast requires the stored item to be a ConfigItem; any other item type throws
            // InvalidCastException.
            ConfigItem _item = (ConfigItem)GetItem(ConfigID);
            _item.GetParameterSubGroupIndex(GroupID, ParameterID, pSubGroupIndex);
        }
        public void GetConfigDesc(int ConfigID, CONFIG_DESC* pDesc)
        {
            ConfigItem _item = (ConfigItem)GetItem(ConfigID);
            _item.GetConfigDesc(pDesc);
        }

        public void GetGroupDesc(int ConfigID, int GroupID, GROUP_DESC* pDesc)
        {
            ConfigItem _item = (ConfigItem)GetItem(ConfigID);
            _item.GetGroupDesc(GroupID, pDesc);
        }

        public void GetParameterDesc(int ConfigID, int GroupID, int ParameterID, PARAMETER_DESC* pDesc)
        {
            ConfigItem _item = (ConfigItem)GetItem(ConfigID);
            _item.GetParameterDesc(GroupID, ParameterID, pDesc);
        }

        public void GetValueDesc(int ConfigID, int GroupID, int ValueID, int* pCaptionID)
        {
            ConfigItem _item = (ConfigItem)GetItem(ConfigID);
            _item.GetValueDesc(GroupID, ValueID, pCaptionID);
        }

        public void GetValueEditor(int ConfigID, int GroupID, int ParameterID, int ValueID, int* pEditorID)
        {
            ConfigItem _item = (ConfigItem)GetItem(ConfigID);
            _item.GetValueEditor(GroupID, ParameterID, ValueID, pEditorID);
        }

        public void GetEditorCount(int ConfigID, int* pCount)
        {
            ConfigItem _item = (ConfigItem)GetItem(ConfigID);
            _item.GetEditorCount(pCount);
        }

        public void GetEditorDesc(int ConfigID, int EditorID, EDITOR_DESC* pDesc)
        {
            ConfigItem _item = (ConfigItem)GetItem(ConfigID);
            _item.GetEditorDesc(EditorID, pDesc);
        }

        public void GetEditorItemDesc(int ConfigID, int EditorID, int ItemID, EDITOR_ITEM_DESC* pDesc)
        {
            ConfigItem _item = (ConfigItem)GetItem(ConfigID);
            _item.GetEditorItemDesc(EditorID, ItemID, pDesc);
        }

        /// <summary>
        /// Builds the dictionary key. For example, (0, 2, 5, 1) gives "0,2,5,1", and a field of -1
        /// gives "-1". IsKeyValueContane parses this same comma layout.
        /// </summary>
        public static String MakeKeyValue(int ConfigID, int GroupID, int ParameterID, int ValueID)
        {
            return String.Format("{0:D},{1:D},{2:D},{3:D}", ConfigID, GroupID, ParameterID, ValueID);
            
        }

        /// <summary>
        /// A negative ID works as a wildcard and is not compared. For example, the key "0,2,5,1"
        /// matches (0, 2, -1, -1) but not (0, 3, -1, -1). A field that is not a number throws
        /// FormatException, and a key with too few fields throws IndexOutOfRangeException, but only
        /// when that field is actually compared.
        /// </summary>
        public static Boolean IsKeyValueContane(String str, int ConfigID, int GroupID, int ParameterID, int ValueID) 
        {
            
            String [] arr = str.Split(',');
            if (ConfigID >=0 && Int32.Parse(arr[0]) != ConfigID) 
            {
                return false;
            }
            if (GroupID >=0 && Int32.Parse(arr[1]) != GroupID) 
            {
                return false;
            }
            if (ParameterID >=0 && Int32.Parse(arr[2]) != ParameterID) 
            {
                return false;
            }
            if (ValueID >=0 && Int32.Parse(arr[3]) != ValueID) 
            {
                return false;
            }
            return true;
        }

        public static VALUE* GetValueFomDict(Dictionary<String, IntPtr> values, int ConfigID, int GroupID, int ParameterID, int ValueID)
        {
            IntPtr desc;
            String k = MakeKeyValue(ConfigID, GroupID, ParameterID, ValueID);            
            //если нет значений, то возвращаем null
            if (!values.TryGetValue(k, out desc)) return null;

            // This is the address CreateValueList stored, so writes through the pointer reach the
            // caller's array.
            return (VALUE*)desc.ToPointer();
        }

        public void ValuesStateUpdated(VALUE* pValue, uint Count, REFRESH_VIEW* pView)
        {
            // A repeated key in the incoming array makes Dictionary.Add throw ArgumentException
            // before any item is updated.
            CreateValueList(pValue, Count);
            foreach (KeyValuePair<int, TreeItem> item in itemsDict)
            {
                foreach (var arrayKeysValues in cValueList)
                {

                    // Each configuration that has at least one value is called once with the full
                    // dictionary; the break ends the search at the first matching key.
                    if (IsKeyValueContane(arrayKeysValues.Key, item.Key, -1, -1, -1))
                    {
                        int ConfigId = item.Key;
                           ((ConfigItem)GetItem(ConfigId)).ValuesStateUpdated(item.Key, cValueList, pView);
                        break;
                    }
                }
            }
            // Clearing the dictionary means no pointer into the caller's array stays reachable
            // after the call returns.
            cValueList.Clear();
            
        }

        public void GetGroupDesc40(int ConfigID, int GroupID, GROUP_DESC40* pDesc)
        {

            ConfigItem _item = (ConfigItem)GetItem(ConfigID);
            _item.GetGroupDesc40(GroupID, pDesc);
        }

        public void GetParameterDesc40(int ConfigID, int GroupID, int ParameterID, PARAMETER_DESC40* pDesc)
        {
            ConfigItem _item = (ConfigItem)GetItem(ConfigID);
            _item.GetParameterDesc40(GroupID, ParameterID, pDesc);
        }

        private void CreateValueList(VALUE* pValue, uint Count)
        {
            // 500 is only the starting capacity; the dictionary grows beyond it when needed.
            cValueList = new Dictionary<string, IntPtr>(500);
            if (Count > 0) 
            {
                // Records are read 32 bytes apart, so record i starts at pValue + 32 * i; for
                // example, the third record starts at byte 64. Val runs 8 bytes ahead and is moved
                // back 8 bytes before each use.
                byte* Val = (byte*)pValue + 8;
                for (int i = 0; i < Count; i++) 
                {
                    VALUE* t = (VALUE*)(Val - 8);

                    IntPtr desc = new IntPtr(t);
 
                    cValueList.Add(MakeKeyValue(t->ConfigID, t->GroupID, t->ParameterID, t->ValueID), desc);
                    Val = Val + 32;
                }
            }
        }

        ConfigItem GetConfig(int ConfigID)
        {
            return (ConfigItem)GetItem(ConfigID);
        }

         /// <summary>
         /// OnDelete runs only on explicit disposal, and base.Dispose(true) still runs in the
         /// finally block if OnDelete throws. The finalizer path only calls base.Dispose(false).
         /// </summary>
         [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)]bool disposing)
        {
            
            if (disposing)
            {
                try
                {
                    this.OnDelete();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                #region В финализаторе должен находиться только код по освобождению неуправляемых ресурсов
                base.Dispose(false);
                #endregion
            }

        }
    }

}
