using System;
using System.Collections.Generic;
using System.Linq;



namespace Zaltetra
{
    /// <summary>
    /// Класс элементов дерева
    /// </summary>
    public class TreeItem
    {
        protected int itemID;
        protected int captionID;
        protected bool visible;
        protected int parentID;
        protected Zaltetra.ItemType itemType;
        protected SectionType sectionType;

        /// <summary>
        /// The item types as TreeItem.ItemType.PAGE and TreeItem.ItemType.TREE.
        /// </summary>
        public static class ItemType
        {
            public const Zaltetra.ItemType TREE = Zaltetra.ItemType.TREE;
            public const Zaltetra.ItemType PAGE = Zaltetra.ItemType.PAGE;
        }

        public TreeItem()
        {
            // -1 marks an item that has no id or caption yet; GetItem never finds it, since ids
            // are looked up by value.
            itemID = -1;
            captionID = -1;
            visible = false;
            itemType = ItemType.PAGE;
            sectionType = SectionType.CONFIG;
        }

        public void Init(int itemID, int captionID, bool visible,
                Zaltetra.ItemType itemType, SectionType sectionType)
        {
            this.itemID = itemID;
            this.captionID = captionID;
            this.visible = visible;
            this.itemType = itemType;
            this.sectionType = sectionType;
        }
        /// <summary>
        /// The 40 variant also fills the section field, which the plain ITEM_DESC has no room for.
        /// </summary>
        public unsafe void GetItemDescription40(ITEM_DESC40* itemDesc)
        {

            itemDesc->visible = this.visible;
            itemDesc->id = this.itemID;
            itemDesc->captionID = this.captionID;
            // The enums are narrowed to a byte, so their values must stay within 0..255.
            itemDesc->type = (byte)this.itemType;
            itemDesc->section = (byte)this.sectionType;
        }

        public unsafe void GetItemDescription(ITEM_DESC* itemDesc)
        {
            itemDesc->visible = this.visible;
            itemDesc->id = this.itemID;
            itemDesc->captionID = this.captionID;
            itemDesc->type = (byte)this.itemType;
        }
        /// <summary>
        /// The form the v1 items call: visibility, item type and section as bytes, and the parent.
        /// </summary>
        public void Init(int itemID, int captionID, byte visible, int parentID, byte itemType, byte sectionType)
        {
            Init(itemID, captionID, visible != 0, (Zaltetra.ItemType)itemType, (SectionType)sectionType);
            this.parentID = parentID;
        }
        public bool Visible { get { return visible; } set { visible = value; } }
        public int ItemID { get { return itemID; } set { itemID = value; } }
    };

    /// <summary>
    /// Класс секции дерева структуры
    /// </summary>
    public class Section : IDisposable
    {
        protected List<TreeItem> itemsList;
        protected List<int> parentList;

        /// <summary>
        /// Контсруктор класса секции дерева
        /// </summary>
        public Section()
        {
            Init();
        }
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                Release();
            }
        }

        private void Release()
        {
            OnDelete();
        }

        /// <summary>
        /// Метод инициализации класса секции дерева параметров (очистка)
        /// </summary>
        public void Init()
        {
            // New lists replace the old ones without disposing their items, so calling Init on a
            // filled section drops them as they are.
            itemsList = new List<TreeItem>(100);
            parentList = new List<int>(100);
            itemsList.Clear();
            parentList.Clear();
        }

        /// <summary>
        /// Метод добавляющий новый элемент в список заглавных элементов дерева параметров.
        /// </summary>
        /// <param name="item"> Добавляемый элемент </param>
        /// <returns>
        /// Индекс добавленного элемента
        /// </returns>
        public int AddItem(TreeItem item, int parentIndex)
        {
            this.itemsList.Add(item);
            this.parentList.Add(parentIndex);
            // Returns a 1-based position, while AddTreeItem returns a 0-based one, so the two
            // return values cannot be mixed.
            return itemsList.Count;//индексы c 1 т.к. 0 это ошибка
        }

        /// <summary>
        /// Метод добавляющий новый элемент в список заглавных элементов дерева параметров.
        /// </summary>
        /// <returns>
        /// Индекс добавленного элемента
        /// </returns>
        public int AddTreeItem(int id, int CaptionID, bool Visible, int parentTreeIndex, SectionType sectionType)
        {
            TreeItem item = new TreeItem();
            item.Init(id, CaptionID, Visible, ItemType.TREE, sectionType);
            this.itemsList.Add(item);
            parentList.Add(parentTreeIndex);
            // Returns the 0-based index of the new item, which later items pass as their
            // parentTreeIndex.
            return itemsList.Count - 1;
        }

        public int AddTreeItem(int CaptionID, bool Visible, int parentTreeIndex, SectionType sectionType)
        {
            TreeItem item = new TreeItem();
            // Id -1 means this tree node cannot be found by the ID-based lookups.
            item.Init(-1, CaptionID, Visible, ItemType.TREE, sectionType);
            this.itemsList.Add(item);
            parentList.Add(parentTreeIndex);
            return itemsList.Count - 1;
        }

        /// <summary>
        /// Функция получения количества элементов в списке, принадлежащих данной секции
        /// </summary>
        public unsafe void GetItemCount(int* ItemsCount)
        {
            *ItemsCount = this.itemsList.Count;
        }

        /// <summary>
        /// Функция получения дескриптора элемента секции
        /// </summary>
        /// <param name="ItemID"> Индекс </param>
        /// <param name="ItemDesc"> Указатель на дескриптор элемента секции </param>
        public unsafe void GetItemDescription40(int ItemID, ITEM_DESC40* ItemDesc)
        {
            // ItemID is used as a list index here, not as an item id, and an out-of-range value
            // throws.
            itemsList[ItemID].GetItemDescription40(ItemDesc);

            ItemDesc->parentID = parentList[ItemID];
        }

        public unsafe void GetItemDescription(int ItemID, ITEM_DESC* ItemDesc)
        {
            itemsList[ItemID].GetItemDescription(ItemDesc);

            ItemDesc->parentID = parentList[ItemID];
        }

        /// <summary>
        /// Функция получения дескриптора элемента секции
        /// </summary>
        /// <param name="ItemIndex"> ID элемента </param>
        /// <param name="ItemDesc"> Указатель на дескриптор элемента секции </param>
        public unsafe void GetItemDescriptionByItemID(int ItemIndex, ITEM_DESC* ItemDesc)
        {
            // GetItem returns null for an unknown id, and the call then throws
            // NullReferenceException.
            GetItem(ItemIndex).GetItemDescription(ItemDesc);
        }

        public unsafe void GetItemDescription40ByItemID(int ItemID, ITEM_DESC40* ItemDesc)
        {
            GetItem(ItemID).GetItemDescription40(ItemDesc);
        }

        public int GetParentIDByItemID(TreeItem item)
        {
            // The index found here is discarded; the method always returns -1.
            int index;
            index = itemsList.IndexOf(item);
            return -1;
        }

        //уничтожает память при вызове деструктора
        protected void OnDelete()
        {
            // The do/while sits behind an if so that an empty list never reads element 0.
            int currentIndex = 0;
            if (currentIndex < itemsList.Count)
            {
                do
                {
                    if (itemsList[currentIndex] is IDisposable)
                    {
                        ((IDisposable)itemsList[currentIndex]).Dispose();
                    }
                    currentIndex++;
                }
                while (currentIndex < itemsList.Count);
            }
            itemsList.Clear();
            parentList.Clear();

            // List<T> does not implement IDisposable, so these checks never pass.
            if (parentList is IDisposable)
            {
                ((IDisposable)parentList).Dispose();
            }
            if (itemsList is IDisposable)
            {
                ((IDisposable)itemsList).Dispose();
            }
        }

        /// <summary>
        /// Внутренний метод для получения элемента по ID
        /// </summary>
        /// <param name="ID"> ID </param>
        /// <returns>
        /// null - элемент с заданным ID отсутствует
        /// </returns>
        private TreeItem GetItem(int ID)
        {
            // Linear search that returns the first item with a matching ItemID, so duplicate ids
            // shadow the later items.
            int currentIndex = 0;
            if (currentIndex < itemsList.Count)
            {
                do
                {
                    if (itemsList[currentIndex].ItemID == ID)
                    {
                        return itemsList[currentIndex];
                    }

                    currentIndex++;
                }
                while (currentIndex < itemsList.Count);
            }
            return null;
        }

        #region IDisposable Members
        ///<summary>
        ///Освобождает управляемые и неуправляемые ресурсы, занятые данным объектом.
        ///</summary>
        ///<remarks>
        ///Вызывающий метод должен гарантировать единственный вызов <see cref="Dispose"/>.
        ///Метод отвечает за освобождение ресурсов, которые занимает этот тип. 
        ///Каждый производный тип должен создавать свой собственный метод <see cref="Dispose"/> для освобождения ресурсов, 
        ///выделенных объявленными в этом типе полями. Если производный тип переопределяет базовый метод <see cref="Dispose"/>, 
        ///производный тип должен вызывать метод <see cref="Dispose"/> своего родительского типа.
        ///</remarks>

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion

    };

    public partial class SectionDict : IDisposable
    {
        protected Dictionary<int, TreeItem> itemsDict;
        protected List<TreeItem> itemsList;

        /// <summary>
        /// Контсруктор класса секции дерева
        /// </summary>
        public SectionDict()
        {
            Init();
        }

        private void Release()
        {
            OnDelete();
        }

        /// <summary>
        /// Метод инициализации класса секции дерева параметров (очистка)
        /// </summary>
        public void Init()
        {

            itemsDict = new Dictionary<int, TreeItem>(100);
            itemsList = new List<TreeItem>(100);
            itemsDict.Clear();
            itemsList.Clear();

        }

        /// <summary>
        /// Метод добавляющий новый элемент в список заглавных элементов дерева параметров.
        /// </summary>
        /// <param name="item"> Добавляемый элемент </param>
        public void AddItem(TreeItem item)
        {
            this.itemsList.Add(item);
            // Dictionary.Add throws on a duplicate ItemID, and by then the item has already been
            // appended to the list, leaving the two out of step.
            this.itemsDict.Add(item.ItemID, item);
        }

        /// <summary>
        /// The item with this ItemID; an unknown ID throws KeyNotFoundException.
        /// </summary>
        protected TreeItem GetItem(int ID)
        {
            return itemsDict[ID];
        }

        //уничтожает память при вызове деструктора
        protected void OnDelete()
        {

            this.itemsList.Clear();
            this.itemsDict.Clear();
            {
                if (itemsDict is IDisposable)
                {
                    ((IDisposable)itemsDict).Dispose();
                }
                if (itemsList is IDisposable)
                {
                    ((IDisposable)itemsList).Dispose();
                }
            }
        }

        #region IDisposable Members
        ///<summary>
        ///Освобождает управляемые и неуправляемые ресурсы, занятые данным объектом.
        ///</summary>
        ///<remarks>
        ///Вызывающий метод должен гарантировать единственный вызов <see cref="Dispose"/>.
        ///Метод отвечает за освобождение ресурсов, которые занимает этот тип. 
        ///Каждый производный тип должен создавать свой собственный метод <see cref="Dispose"/> для освобождения ресурсов, 
        ///выделенных объявленными в этом типе полями. Если производный тип переопределяет базовый метод <see cref="Dispose"/>, 
        ///производный тип должен вызывать метод <see cref="Dispose"/> своего родительского типа.
        ///</remarks>

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                Release();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion

    };
}
