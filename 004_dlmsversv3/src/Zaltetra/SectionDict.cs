/*
 * Registers configuration tree entries in two stores at once: a list that keeps insertion order
 * and a dictionary keyed by each entry's ItemID. Dispose clears both.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Zaltetra
{
    public class SectionDict : IDisposable
    {
                
        //Fields
        #region Protected
        protected Dictionary<int, TreeItem> itemsDict;        
        protected List<TreeItem> itemsList;
        #endregion


        #region Конструктор и деструктор
        public SectionDict()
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
            // Each call replaces both stores with new empty ones, dropping any earlier entries.
            this.itemsDict      = new Dictionary<int, TreeItem>(100);
            this.itemsList      = new List<TreeItem>(100);

            this.itemsDict.Clear();
            this.itemsList.Clear();
        }

        /// <summary>
        /// The list is updated before the dictionary. A duplicate ItemID therefore makes
        /// Dictionary.Add throw ArgumentException after the entry is already in the list, leaving
        /// the list one entry longer than the dictionary.
        /// </summary>
        public void AddItem(TreeItem item)
        {
            itemsList.Add(item);
            itemsDict.Add(item.ItemID, item);
        }


        #region Удаление секции конфигурации и всех ее элементов
        protected void OnDelete()
        {
            itemsList.Clear();
            itemsDict.Clear();
            IDisposable d1 = itemsList as IDisposable;
            if (d1 != null) d1.Dispose();
            IDisposable d2 = itemsDict as IDisposable;
            if (d2 != null) d2.Dispose();
        }
        #endregion
    }
}
