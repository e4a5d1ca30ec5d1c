/*
 * Builds a flat list of tree and page entries that a native host reads as a configuration tree.
 * TreeItem holds one entry's ID, caption, visibility and kinds, and copies them into ITEM_DESC or
 * ITEM_DESC40 structs. Section keeps two lists in step, entries and their parent indexes, so
 * position i in one matches position i in the other. The host asks for the count and then reads
 * entries either by list position or by searching for an ItemID.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;

namespace Zaltetra
{
    public class TreeItem 
    {    
        protected int itemID;    
        
        protected int captionID;        
                
        protected bool visible;        
        
        protected int parentID;
    	
        protected ItemType itemType;
    	
        protected SectionType sectionType;
    	
        
        
        #region Конструктор и деструктор
        /// <summary>
        /// The defaults mark an entry with no ID or caption yet: -1 for both, hidden, and a PAGE of
        /// the CONFIG section. Init replaces all five of these values.
        /// </summary>
        public TreeItem()
        {
            itemID      = -1;
            captionID   = -1;
            visible     = false;
            itemType    = ItemType.PAGE;
            sectionType = SectionType.CONFIG;
        }        
        #endregion
        
        
        
        //Methods
        public void Init(int itemID, int captionID, [MarshalAs(UnmanagedType.U1)] bool visible, 
                                                    ItemType itemType, SectionType sectionType)
        {      
            this.itemID      = itemID;
            this.captionID   = captionID;
            this.visible     = visible;
            this.itemType    = itemType;
            this.sectionType = sectionType;
        }
        
        /// <summary>
        /// The 40 form adds the section type but leaves ParentItemID to the caller.
        /// Section.GetItemDescription40 fills it in; GetItemDescription40ByItemID does not.
        /// </summary>
        public unsafe void GetItemDescription40(ITEM_DESC40* itemDesc)
        {
            itemDesc->ItemID = this.itemID;
            itemDesc->CaptionID = this.captionID;
            itemDesc->Visible = this.visible;
            itemDesc->m_Type = (sbyte)this.itemType;
            itemDesc->Section_Type = (sbyte)this.sectionType;           
        }

        public unsafe void GetItemDescription(ITEM_DESC* itemDesc)
        {
            itemDesc->ItemID = this.itemID;
            itemDesc->CaptionID = this.captionID;
            itemDesc->Visible = this.visible;
            itemDesc->m_Type = (sbyte)this.itemType;
        }
        
        #region  Properties
        public bool Visible
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return visible;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                visible = value;
            }
        }
        
        public int ItemID
        {
            get
            {
                return itemID;
            }
            set
            {
                itemID = value;
            }
        }
        #endregion
    }


    public class Section : IDisposable
    {
                
        //Fields
        #region Protected
        protected List<TreeItem> itemsList;
        
        protected List<int> parentList;        
        #endregion


        #region Конструктор и деструктор
        public Section()
        {
            Init();
        }        
        #endregion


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
        
        
        
        //Methods
        public void Init()
        {
            // Replaces both lists with new empty ones of capacity 100, so calling Init again drops
            // every entry added before.
            this.itemsList      = new List<TreeItem>(100);
            this.parentList     = new List<int>(100);

            this.itemsList.Clear();
            this.parentList.Clear();
        }
        
        /// <summary>
        /// Returns the new count, a one-based position, whereas both AddTreeItem overloads return
        /// the zero-based index: after two entries, AddItem returns 3 for an entry whose index is
        /// 2.
        /// </summary>
        public int AddItem(TreeItem item, int parentIndex)
        {
            itemsList.Add(item);
            this.parentList.Add(parentIndex);
            return this.itemsList.Count;
        }
        
        /// <summary>
        /// The parent index is stored as given, without a check against the list, and
        /// GetItemDescription40 reports it as ParentItemID. The return value is the new entry's
        /// zero-based list index.
        /// </summary>
        public int AddTreeItem(int id, int CaptionID, [MarshalAs(UnmanagedType.U1)] bool Visible, 
                                                    int parentTreeIndex, SectionType sectionType)
        {
            TreeItem retVal = new TreeItem();
            
            retVal.Init(id, CaptionID, Visible, ItemType.TREE, sectionType);
            itemsList.Add(retVal);
            parentList.Add(parentTreeIndex);
            return this.itemsList.Count-1;
        }

        public int AddTreeItem(int CaptionID, [MarshalAs(UnmanagedType.U1)] bool Visible, 
                                                    int parentTreeIndex, SectionType sectionType)
        {
            TreeItem retVal = new TreeItem();

            // Entries made here get ItemID -1, so GetItem(-1) returns only the first of them and
            // the ByItemID lookups cannot tell them apart.
            retVal.Init(-1, CaptionID, Visible, ItemType.TREE, sectionType);
            itemsList.Add(retVal);
            parentList.Add(parentTreeIndex);
            return this.itemsList.Count - 1;
        }
        
        #region Загрузка дескриптора  секции конфигурации
        public unsafe void GetItemCount(int* ItemsCount)
        {
            *ItemsCount = itemsList.Count;
        }
        
        /// <summary>
        /// ItemID here is a list position, not a TreeItem ID. The parent comes from parentList at
        /// the same position, and a position outside the list throws.
        /// </summary>
        public unsafe void GetItemDescription40(int ItemID, ITEM_DESC40* ItemDesc)
        {
            itemsList[ItemID].GetItemDescription40(ItemDesc);
            ItemDesc->ParentItemID = parentList[ItemID];
        }        
        
        public unsafe void GetItemDescriptionByItemID(int ItemIndex, ITEM_DESC* ItemDesc)
        {
            // Looks up by TreeItem ID through GetItem; when no entry has that ID, GetItem returns
            // null and this call throws NullReferenceException.
            GetItem(ItemIndex).GetItemDescription(ItemDesc);
        }
                
        public unsafe void GetItemDescription40ByItemID(int ItemID, ITEM_DESC40* ItemDesc)
        {
            GetItem(ItemID).GetItemDescription40(ItemDesc);
        }
		#endregion

        public int GetParentIDByItemID(TreeItem item)
        {
            itemsList.IndexOf(item);
            return -1;
        }

        #region Удаление секции конфигурации и всех ее элементов
        protected void OnDelete()
        {
            for (int i = 0; i < itemsList.Count; i++)
            {
                IDisposable d = itemsList[i] as IDisposable;
                if (d != null) d.Dispose();
            }
            itemsList.Clear();
            parentList.Clear();
            IDisposable d1 = itemsList as IDisposable;
            if (d1 != null) d1.Dispose();
            IDisposable d2 = parentList as IDisposable;
            if (d2 != null) d2.Dispose();
        }
        #endregion

        /// <summary>
        /// A linear search that returns the first entry whose ItemID matches, or null when none
        /// does.
        /// </summary>
        private TreeItem GetItem(int ID)
        {
            for (int i = 0; i < itemsList.Count; i++)
            {
                if (itemsList[i].ItemID == ID)
                {
                    return itemsList[i];
                }
            }
            return null;
        }
    }
}
