/*
 * Configuration section: each config item (a page) owns an ordered list of groups and editors.
 * Host queries arrive as config ID, group index, parameter and value, and are passed down to the
 * matching group or editor. For a batch of VALUE records, ConfigSection builds a dictionary that
 * maps each "config,group,parameter,value" key to a pointer to its record. The batch goes to each
 * config item that has a key, and from there to each group that has one. The whole dictionary is
 * passed along, so lower levels fetch their own records through GetValueFomDict. The dictionary is
 * rebuilt at the start of each batch call and cleared at its end.
 */
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;

namespace Zaltetra
{
namespace Config
{
    unsafe partial class ConfigItem : TreeItem, IDisposable
    {
        /// <summary>
        /// A group's GroupID is its position in this list, so the order of AddGroup calls fixes the
        /// IDs.
        /// </summary>
        protected List<ConfigGroup> groupList;
        protected List<ConfigEditor> editorList;
        public ConfigItem(Int32 ID,Int32 CaptionID,Boolean visible)
        {
            Init(ID, CaptionID, visible, TreeItem.ItemType.PAGE,SectionType.CONFIG);
            groupList = new List<ConfigGroup>();
            editorList = new List<ConfigEditor>();
        }
        /// <summary>
        /// Leaves the TreeItem fields at their defaults. Init(itemID, captionID, visible) later
        /// sets them up as a PAGE in the CONFIG section.
        /// </summary>
        public ConfigItem()
        {
            groupList = new List<ConfigGroup>();
            editorList = new List<ConfigEditor>();
        }
        
        /// <summary>
        /// Passes the byte-typed visibility, parent, item type and section type to the matching
        /// TreeItem Init.
        /// </summary>
        public ConfigItem(int ID, int CaptionID, byte Visible, int ParentID, byte ItemType,byte sectionType) 
        {
            Init(ID, CaptionID, Visible, ParentID, ItemType, sectionType);

            groupList = new List<ConfigGroup>();

            editorList = new List<ConfigEditor>();
        }
        
        public void Init(Int32 itemID,Int32 captionID, Boolean visible)
        {
            Init(itemID, captionID, visible, ItemType.PAGE, SectionType.CONFIG);
        }
        /// <summary>
        /// The value of the batch with these four IDs, as ConfigSection gives it.
        /// </summary>
        protected static VALUE* GetValueFomDict(Dictionary<String, IntPtr> values, Int32 ConfigID, Int32 GroupID, Int32 ParameterID, Int32 ValueID)
        {
            return ConfigSection.GetValueFomDict(values, ConfigID, GroupID, ParameterID, ValueID);
        }
        public void SetParentId(int ParentID)
        {
            this.parentID = ParentID;
        }
        /// <summary>
        /// Groups are addressed by their position in groupList.
        /// </summary>
        public ConfigGroup GetGroup(Int32 GroupID)
        {
            return groupList[GroupID];
        }
        public void GetEditorDesc(Int32 EditorID, EDITOR_DESC* pDesc)
        {
            // EditorID is the index that AddEditor returned. An out-of-range ID makes List throw.
            editorList[EditorID].GetEditorDesc(pDesc);
        }
        public void GetEditorItemDesc(Int32 EditorID, Int32 ItemID, EDITOR_ITEM_DESC* pDesc)
        {
            editorList[EditorID].GetEditorItemDesc(ItemID, pDesc);
        }
        public void GetParameterSubGroupIndex(Int32 GroupID, Int32 ParameterID,Int32 *pSubGroupIndex)
        {
            GetGroup(GroupID).GetParameterSubGroupIndex(ParameterID, pSubGroupIndex);
        }
        public void GetConfigDesc(Zaltetra.CONFIG_DESC* pDesc)
        {
            // Fills only GroupsCount, from the number of groups added.
            pDesc->GroupsCount = groupList.Count;
        }
        public void GetGroupDesc(Int32 GroupID, Zaltetra.GROUP_DESC* pDesc)
        {
             GetGroup(GroupID).GetGroupDesc(pDesc);
        }
        public void GetParameterDesc(Int32 GroupID, Int32 ParameterID, Zaltetra.PARAMETER_DESC* pDesc)
        {
            GetGroup(GroupID).GetParameterDesc(ParameterID, pDesc);
        }
        public void GetGroupDesc40(Int32 GroupID, Zaltetra.GROUP_DESC40* pDesc)
        {
            GetGroup(GroupID).GetGroupDesc40(pDesc);
        }
        public void GetParameterDesc40(Int32 GroupID, Int32 ParameterID, Zaltetra.PARAMETER_DESC40* pDesc)
        {
            GetGroup(GroupID).GetParameterDesc40(ParameterID, pDesc);
        }
        public void GetValueDesc(Int32 GroupID, Int32 ValueID, Int32 *pCaptionID)
        {
            GetGroup(GroupID).GetValueDesc(ValueID, pCaptionID);
        }
        public void GetValueEditor(Int32 GroupID, Int32 ParameterID, Int32 ValueID, Int32 *pEditorID)
        {
            GetGroup(GroupID).GetValueEditor(ParameterID, ValueID, pEditorID);
        }
        public void AddGroup(ConfigGroup group)
        {
            groupList.Add(group); 
        }
        /// <summary>
        /// Returns the new editor's position, which is the EditorID used by GetEditorDesc and
        /// GetEditorItemDesc.
        /// </summary>
        public Int32 AddEditor(ConfigEditor editor)
        {
            editorList.Add(editor);
            return editorList.Count - 1;
        }
        public void GetEditorCount(Int32 *pCount)
        {
            *pCount = editorList.Count;
        }
        
        /// <summary>
        /// For each group index, scans the batch keys until one matches this config and group,
        /// calls that group once, and moves to the next group. Example with ConfigID 2 and keys
        /// "2,0,1,0", "2,0,3,0" and "2,1,0,0": group 0 is called once, group 1 once, and group 2
        /// not at all. Every group receives the full dictionary.
        /// </summary>
        public void BeforExecuteValue(SESSION Session, Byte Action, Int32 ConfigID, Dictionary<String, IntPtr> cValueList, void* pProcessCallBack)
        {
            for (int i = 0; i < groupList.Count; i++)
                foreach (KeyValuePair<String, IntPtr> keyValuePair in cValueList)
                {
                    if (!ConfigSection.IsKeyValueContane(keyValuePair.Key, ConfigID, i, -1, -1))
                        continue;
                    GetGroup(i).BeforExecuteValue(Session, Action, ConfigID, i, cValueList, pProcessCallBack);
                    break;
                }
        }
        /// <summary>
        /// Uses the same once-per-group selection. IsOpenSes points at one flag shared by every
        /// group. ConfigSection.ExecuteValue reads it after all items have run and closes the
        /// session if it is true.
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
        /// The same selection as ExecuteValue, and it also passes pView to each group.
        /// </summary>
        public void ExecuteValue40(SESSION Session, Byte Action, Int32 ConfigID, Dictionary<String, IntPtr> cValueList, void* pProcessCallBack, REFRESH_VIEW *pView, Boolean *IsOpenSes)
        {
            for (int i = 0; i < groupList.Count; i++)
                foreach (KeyValuePair<String, IntPtr> keyValuePair in cValueList)
                {
                    if (!ConfigSection.IsKeyValueContane(keyValuePair.Key, ConfigID, i, -1, -1))
                        continue;
                    GetGroup(i).ExecuteValue40(Session, Action, ConfigID, i, cValueList, pProcessCallBack, pView, IsOpenSes);
                    break;
                }
        }
        /// <summary>
        /// Each group with at least one value in the batch gets pView to refresh its view.
        /// </summary>
        public void ValuesStateUpdated(Int32 ConfigID, Dictionary<String, IntPtr> cValueList, REFRESH_VIEW* pView)
        {
            for (int i = 0; i < groupList.Count; i++)
                foreach (KeyValuePair<String, IntPtr> keyValuePair in cValueList)
                {
                    if (!ConfigSection.IsKeyValueContane(keyValuePair.Key, ConfigID, i, -1, -1))
                        continue;
                    GetGroup(i).ValuesStateUpdated(ConfigID, i, cValueList, pView);
                    break;
                }

        }
#region IDisposable Members
        /// <summary>
        /// Does nothing when disposing is false. Otherwise it clears the group list and disposes
        /// each editor that implements IDisposable.
        /// </summary>
        protected virtual void Dispose(Boolean disposing)
        {
            if (!disposing)
            {
                return;
            }
            this.groupList.Clear();
            for (int i = 0; i < editorList.Count; i++)
                if (editorList[i] is IDisposable)
                    ((IDisposable)editorList[i]).Dispose();

            if (this.editorList is IDisposable)
                ((IDisposable)editorList).Dispose();
            if (this.groupList is IDisposable)
                ((IDisposable)groupList).Dispose();
           
        }

        public void Dispose()
        {
            Dispose(true);
           GC.SuppressFinalize(this);
        }
#endregion

    }
   

    /// <summary>
    /// Config items stored in the SectionDict by config ID. It reaches each item through GetItem
    /// and holds the value dictionary for the batch in progress.
    /// </summary>
    unsafe class ConfigSection : SectionDict
    {
        /// <summary>
        /// Built by CreateValueList and emptied at the end of ValuesStateUpdated and ExecuteValue.
        /// Its pointers refer into the VALUE array passed to that call.
        /// </summary>
        Dictionary<String, IntPtr> cValueList;
        /// <summary>
        /// If Init throws, disposeNeeded stays false, and the finally block disposes the base
        /// before the exception propagates. On success nothing is disposed.
        /// </summary>
        public ConfigSection()
        {
            Boolean disposeNeeded = false;

            try
            {

                Init();
                disposeNeeded = true;
            }
            finally
            {
                if (!disposeNeeded)
                    base.Dispose(true);
            }
        }
       
        public void GetParameterSubGroupIndex(Int32 ConfigID, Int32 GroupID, Int32 ParameterID, Int32 *pSubGroupIndex)
        {
            ((ConfigItem)GetItem(ConfigID)).GetParameterSubGroupIndex(GroupID, ParameterID, pSubGroupIndex);
        }
        public void GetConfigDesc(Int32 ConfigID, Zaltetra.CONFIG_DESC* pDesc)
        {
            ((ConfigItem)GetItem(ConfigID)).GetConfigDesc(pDesc);
        }
        public void GetGroupDesc(Int32 ConfigID, Int32 GroupID, Zaltetra.GROUP_DESC* pDesc)
        {
            ((ConfigItem)GetItem(ConfigID)).GetGroupDesc(GroupID, pDesc);
        }
        public void GetParameterDesc(Int32 ConfigID, Int32 GroupID, Int32 ParameterID,  Zaltetra.PARAMETER_DESC* pDesc)
        {
            ((ConfigItem)GetItem(ConfigID)).GetParameterDesc(GroupID, ParameterID, pDesc);
        }
        public void GetValueDesc(Int32 ConfigID, Int32 GroupID, Int32 ValueID, Int32 *pCaptionID)
        {
            ((ConfigItem)GetItem(ConfigID)).GetValueDesc(GroupID,ValueID, pCaptionID);
        }
        public void GetValueEditor(Int32 ConfigID, Int32 GroupID, Int32 ParameterID, Int32 ValueID, Int32 *pEditorID)
        {
            ((ConfigItem)GetItem(ConfigID)).GetValueEditor(GroupID, ParameterID, ValueID, pEditorID);
        }
        public void GetEditorCount(Int32 ConfigID, Int32 *pCount)
        {
            ((ConfigItem)GetItem(ConfigID)).GetEditorCount(pCount);
        }

        public void GetEditorDesc(Int32 ConfigID, Int32 EditorID, EDITOR_DESC *pDesc)
        {
            ((ConfigItem)GetItem(ConfigID)).GetEditorDesc(EditorID, pDesc);
        }

        public void GetEditorItemDesc(Int32 ConfigID, Int32 EditorID, Int32 ItemID, EDITOR_ITEM_DESC *pDesc)
        {
            ((ConfigItem)GetItem(ConfigID)).GetEditorItemDesc(EditorID,ItemID, pDesc);
        }
        /// <summary>
        /// Joins the four IDs in decimal, separated by commas: config 3, group 1, parameter 4 and
        /// value 0 give "3,1,4,0", and -1 is written as "-1".
        /// </summary>
        public static String MakeKeyValue(Int32 ConfigID, Int32 GroupID, Int32 ParameterID, Int32 ValueID)
        {
             return String.Format("{0:D},{1:D},{2:D},{3:D}", ConfigID, GroupID, ParameterID, ValueID);
        }
        /// <summary>
        /// A negative ID acts as a wildcard. Only the non-negative ones are compared with the
        /// matching field of str. "3,1,4,0" matches (3, 1, -1, -1) but not (3, 2, -1, -1).
        /// Int32.Parse throws on a field that is not a number, and str needs as many fields as the
        /// highest ID that is checked.
        /// </summary>
        public static Boolean IsKeyValueContane(String str, Int32 ConfigID, Int32 GroupID, Int32 ParameterID, Int32 ValueID)
        {
            String[] values = str.Split(new char[] { ',' });
            if (ConfigID >= 0 && Int32.Parse(values[0]) != ConfigID)
                return false;
            if (GroupID >= 0 && Int32.Parse(values[1]) != GroupID)
                return false;
            if (ParameterID >= 0 && Int32.Parse(values[2]) != ParameterID)
                return false;
            if (ValueID >= 0 && Int32.Parse(values[3]) != ValueID)
                return false;
            return true;
        }

        /// <summary>
        /// Returns a pointer to the host's VALUE record with these IDs, or null if the batch has
        /// none.
        /// </summary>
        public static VALUE* GetValueFomDict(Dictionary<String, IntPtr> values, Int32 ConfigID, Int32 GroupID, Int32 ParameterID, Int32 ValueID)
        {
            IntPtr ptr = new IntPtr();
            bool value = values.TryGetValue(MakeKeyValue(ConfigID, GroupID, ParameterID, ValueID), out ptr);
            return value ? (VALUE*)((IntPtr)ptr).ToPointer() : null;
        
        }

        /// <summary>
        /// Calls each config item that has at least one key in the batch exactly once. The break
        /// stops the key scan after the first match.
        /// </summary>
        public void ValuesStateUpdated(VALUE* pValue, uint Count, REFRESH_VIEW* pView)
        {
            Int32 ConfigID;
            CreateValueList(pValue, Count);
            foreach (KeyValuePair<int, TreeItem> keyValuePair in itemsDict)
            {
                foreach (KeyValuePair<String, IntPtr> keyValue in cValueList)
                {
                    if (!IsKeyValueContane(keyValue.Key, keyValuePair.Key, -1, -1, -1))
                        continue;
                    ConfigID = keyValuePair.Key;
                    ((ConfigItem)GetItem(ConfigID)).ValuesStateUpdated(keyValuePair.Key, cValueList, pView);
                    break;
                }
            }
            // Clearing drops the pointers into the caller's VALUE array once the call has
            // finished.
            cValueList.Clear();

        }

        /// <summary>
        /// The host's read (Action 0) or write of a batch of values: each config item that has a
        /// value in the batch executes its groups; the session opened on the way is closed at the
        /// end.
        /// </summary>
        public void ExecuteValue(SESSION Session, Byte Action, VALUE* pValue, uint Count, void* pProcessCallBack)
        {
            // The flag's address is passed down through every item and group, so all of them can
            // report an opened session.
            Boolean isOpenSes = false;
            CreateValueList(pValue, Count);
            foreach (KeyValuePair<int, TreeItem> keyValuePair in itemsDict)
            {
                // For a matching config item, BeforExecuteValue runs on all its groups before
                // ExecuteValue runs on any of them. The break then moves on to the next item.
                foreach (KeyValuePair<String, IntPtr> keyValue in cValueList)
                {
                    if (!IsKeyValueContane(keyValue.Key, keyValuePair.Key, -1, -1, -1))
                        continue;
                    ((ConfigItem)GetItem(keyValuePair.Key)).BeforExecuteValue(Session, Action, keyValuePair.Key, cValueList, pProcessCallBack);
                    ((ConfigItem)GetItem(keyValuePair.Key)).ExecuteValue(Session, Action, keyValuePair.Key, cValueList, pProcessCallBack, &isOpenSes);
                    break;
                }
            }
            // The session is closed once, after all items have run, rather than once per item.
            if (isOpenSes)
                ModuleSession.Close(Session);
            cValueList.Clear();
        }

        public void GetGroupDesc40(Int32 ConfigID, Int32 GroupID, Zaltetra.GROUP_DESC40* pDesc)
        {
            ((ConfigItem)GetItem(ConfigID)).GetGroupDesc40(GroupID, pDesc);
        }
        public void GetParameterDesc40(Int32 ConfigID, Int32 GroupID, Int32 ParameterID, Zaltetra.PARAMETER_DESC40* pDesc)
        {
            ((ConfigItem)GetItem(ConfigID)).GetParameterDesc40(GroupID, ParameterID, pDesc);
        }

        /// <summary>
        /// CommandID is used as a config ID here, and the description comes from that ConfigItem
        /// itself.
        /// </summary>
        public void GetItemDescription(Int32 CommandID, ITEM_DESC *ItemDesc)
        {
            GetConfig(CommandID).GetItemDescription(ItemDesc);
        }
        public void GetItemDescription40(Int32 CommandID, ITEM_DESC40 *ItemDesc)
        {
            GetConfig(CommandID).GetItemDescription40(ItemDesc);
        }

        /// <summary>
        /// The capacity of 500 only reserves space. Dictionary.Add throws ArgumentException if two
        /// records share all four IDs, which aborts the batch before anything runs.
        /// </summary>
        void CreateValueList(VALUE* pValue, uint Count)
        {
            this.cValueList = new Dictionary<String, IntPtr>(500);
            for (uint i = 0; i < Count; i++)
            {
                // The first four fields of each VALUE record are the config, group, parameter and
                // value IDs.
                VALUE* pItem = pValue + i;
                this.cValueList.Add(ConfigSection.MakeKeyValue(pItem->ConfigID, pItem->GroupID, pItem->ParameterID, pItem->ValueID), new IntPtr(pItem));
            }
        }
        ConfigItem GetConfig(Int32 ConfigID)
        {
            return (ConfigItem)GetItem(ConfigID);
        }

#region IDisposable Members

        /// <summary>
        /// The try/finally makes base.Dispose(true) run even if OnDelete throws. The attribute lets
        /// it run for corrupted-state exceptions too on .NET Framework.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(Boolean disposing)
        {
            if (!disposing)
                base.Dispose(false);
            else
            {
                try
                {
                    OnDelete();
                }
                finally
                {
                   base.Dispose(true);
                }
            }
           
        }
#endregion
    }
}

}
