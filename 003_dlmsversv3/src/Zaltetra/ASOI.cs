/*
 * Keeps a meter's catalogue of items in five sections (command, config, state, data and journal)
 * plus a flat function list, and answers a host's count and description queries by section type.
 * Each AddItem stores an item twice: in the section object that holds the item, and in a parallel
 * tree Section that answers GetItemsCount and GetItemDescription. Entries in the function list
 * point either at a node in FuncSection or at an item in one of the section objects. Description
 * lookups for the function list resolve that pointer, then overwrite the parent index and
 * visibility with the entry's own values. A small clock class reports the local computer's date,
 * time, zone and daylight-saving flag.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Zaltetra
{
    /// <summary>
    /// Time source with no members of its own beyond the interface: the computer's clock, which
    /// the meter's own time source replaces; it has nothing to set.
    /// </summary>
    class TimeSimple : ITPO_Time
    {
        public TimeSimple()
        {
        }

        /// <summary>
        /// Takes one reading of DateTime.Now, so the GMT and local values describe the same
        /// instant. Zone is the whole-hour part of the UTC offset, so +5:30 gives 5. A negative
        /// offset wraps when cast to byte in the default unchecked context: -5 becomes 251. pDst is
        /// 1 during daylight saving and 0 otherwise.
        /// </summary>
        public void GetDateTime(SESSION Session, ref DT pGMT, ref DT pLocal, out byte pZone, out byte pDst)
        {
            DateTime local = DateTime.Now;
            pGMT = ToDT(local.ToUniversalTime());
            pLocal = ToDT(local);
            pZone = (byte)TimeZone.CurrentTimeZone.GetUtcOffset(local).Hours;
            pDst = (byte)(TimeZone.CurrentTimeZone.IsDaylightSavingTime(local) ? 1 : 0);
        }

        /// <summary>
        /// Both this method and TimeCorrection have empty bodies, so a set or correction request
        /// from the host returns with no effect.
        /// </summary>
        public void SetDateTime(SESSION Session, DATETIME GMT, DATETIME Local)
        {
        }

        public void TimeCorrection(SESSION Session, ref CORRECTION Сorrection)
        {
        }

        /// <summary>
        /// Copies each field unchanged into a DT, so Month runs from 1 to 12 and MSec from 0 to
        /// 999. DayOfWeek keeps the .NET numbering: Sunday is 0 and Saturday is 6.
        /// </summary>
        static DT ToDT(DateTime dt)
        {
            DT result = new DT();
            result.Year = (UInt16)dt.Year;
            result.Month = (UInt16)dt.Month;
            result.Day = (UInt16)dt.Day;
            result.Hour = (UInt16)dt.Hour;
            result.Min = (UInt16)dt.Minute;
            result.Sec = (UInt16)dt.Second;
            result.MSec = (UInt16)dt.Millisecond;
            result.DayOfWeek = (UInt16)dt.DayOfWeek;
            return result;
        }
    }

    /// <summary>
    /// Holds one entry of the function list: the section type and item ID it refers to, its parent
    /// tree index, its visibility, and whether it is a node in FuncSection rather than an item of a
    /// section object. Constructors with fewer arguments default to parent -1 (the root), visible,
    /// and not a tree node.
    /// </summary>
    class FuncItem
    {
        private Byte _sectionType;
        private Int32 _itemID;
        private Int32 _parentTreeIndex;
        private Boolean _visible;
        private Boolean _isTree;
        public FuncItem(Byte sectionType, Int32 itemID, Int32 parentTreeIndex, Boolean visible, Boolean isTree)
        {
            _sectionType = sectionType;
            _itemID = itemID;
            _parentTreeIndex = parentTreeIndex;
            _visible = visible;
            _isTree = isTree;
        }
        public FuncItem(Byte sectionType, Int32 itemID, Int32 parentTreeIndex, Boolean visible)
        {
            _sectionType = sectionType;
            _itemID = itemID;
            _parentTreeIndex = parentTreeIndex;
            _visible = visible;
            _isTree = false;
        }
        public FuncItem(Byte sectionType, Int32 itemID, Int32 parentTreeIndex)
        {
            _sectionType = sectionType;
            _itemID = itemID;
            _parentTreeIndex = parentTreeIndex;
            _visible = true;
            _isTree = false;
        }
        public FuncItem(Byte sectionType, Int32 itemID )
        {
            _sectionType = sectionType;
            _itemID = itemID;
            _parentTreeIndex = -1;
            _visible = true;
            _isTree = false;
        }
        public FuncItem()
        {
            _sectionType = 0;
            _itemID = 0;
            _parentTreeIndex = -1;
            _visible = true;
            _isTree = false;
        }
        public Byte SectionType { get { return _sectionType; } set { _sectionType = value; } }
        public Int32 ItemID { get { return _itemID; } set { _itemID = value; } }
        public Int32 ParentTreeIndex { get { return _parentTreeIndex; } set { _parentTreeIndex = value; } }
        public Boolean Visible { get { return _visible; } set { _visible = value; } }
        public Boolean IsTree { get { return _isTree; } set { _isTree = value; } }
    }

    /// <summary>
    /// Sorts every registration and query by section type. Each section has two parts: a section
    /// object (Config, Data and the rest) and a private tree that is used for counts and
    /// descriptions. The FUNCTION section is different: it is FuncItemsList together with
    /// FuncSection, and each list entry refers back into the other sections.
    /// </summary>
    unsafe class ZALTETRA_Meter
    {
        Section configTree, journalTree, dataTree, commandTree, stateTree;
        public Journal.JournalSection Journal;
        public Config.ConfigSection Config;
        public Data.DataSection Data;
        public Information.Info Info;
        public Command.CommandSection Command;
        public State.StateSection State;
        public ITPO_Time Time;
        /// <summary>
        /// A host addresses FUNCTION items by their index in this list. The AddFunc methods return
        /// that index.
        /// </summary>
        public List<FuncItem> FuncItemsList;
        public Section FuncSection;
        public int passwWriteMinLength;
 
        public ZALTETRA_Meter()
        {
            FuncSection = new Section();
            Info = new Information.Info();
            State = new State.StateSection();
            Config = new Config.ConfigSection();
            Data = new Data.DataSection();
            Journal = new Journal.JournalSection();
            Command = new Command.CommandSection();
            Time = new TimeSimple();
            commandTree = new Section();
            stateTree = new Section();
            configTree = new Section();
            dataTree = new Section();
            journalTree = new Section();
 
            // The capacity of 100 only reserves space. The list grows past it as entries are
            // added.
            FuncItemsList = new List<FuncItem>(100);

        }

        /// <summary>
        /// Writes the count through the pointer. For a section type that is not listed, the pointee
        /// is left as it was, so the caller's initial value comes back.
        /// </summary>
        public void GetItemsCount(Byte sectionType, Int32 *itemsCount)
        {
            switch (sectionType)
            {
                case (Byte)SectionType.COMMAND:
                    commandTree.GetItemCount(itemsCount);
                    break;
                case (Byte)SectionType.CONFIG:
                    configTree.GetItemCount(itemsCount);
                    break;
                case (Byte)SectionType.STATE:
                    stateTree.GetItemCount(itemsCount);
                    break;
                case (Byte)SectionType.DATA:
                    dataTree.GetItemCount(itemsCount);
                    break;
                case (Byte)SectionType.JOURNAL:
                    journalTree.GetItemCount(itemsCount);
                    break;
                // The FUNCTION count is the length of the function list. It is not a count from
                // FuncSection, so tree nodes added through AddTreeItem alone are not counted.
                case (Byte)SectionType.FUNCTION:
                    *itemsCount = FuncItemsList.Count;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// For the five ordinary sections, the description comes from the matching tree. FUNCTION
        /// goes through GetItemDescriptionFromFunc, where itemID is an index into FuncItemsList. An
        /// unknown type leaves *itemDesc untouched.
        /// </summary>
        public void GetItemDescription(Byte sectionType, Int32 itemID, Zaltetra.ITEM_DESC *itemDesc)
        {
            switch (sectionType)
            {
                case (Byte)SectionType.COMMAND:
                    commandTree.GetItemDescription(itemID, itemDesc);
                    break;
                case (Byte)SectionType.CONFIG:
                    configTree.GetItemDescription(itemID, itemDesc);
                    break;
                case (Byte)SectionType.STATE:
                    stateTree.GetItemDescription(itemID, itemDesc);
                    break;
                case (Byte)SectionType.DATA:
                    dataTree.GetItemDescription(itemID, itemDesc);
                    break;
                case (Byte)SectionType.JOURNAL:
                    journalTree.GetItemDescription(itemID, itemDesc);
                    break;
                case (Byte)SectionType.FUNCTION:
                    GetItemDescriptionFromFunc(itemID, itemDesc);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Same dispatch as GetItemDescription, for the ITEM_DESC40 layout.
        /// </summary>
        public void GetItemDescription40(Byte SsectionType, Int32 itemID, Zaltetra.ITEM_DESC40 *itemDesc)
        {
            switch (SsectionType)
            {
                case (Byte)SectionType.COMMAND:
                    commandTree.GetItemDescription40(itemID, itemDesc);
                    break;
                case (Byte)SectionType.CONFIG:
                    configTree.GetItemDescription40(itemID, itemDesc);
                    break;
                case (Byte)SectionType.STATE:
                    stateTree.GetItemDescription40(itemID, itemDesc);
                    break;
                case (Byte)SectionType.DATA:
                    dataTree.GetItemDescription40(itemID, itemDesc);
                    break;
                case (Byte)SectionType.JOURNAL:
                    journalTree.GetItemDescription40(itemID, itemDesc);
                    break;
                case (Byte)SectionType.FUNCTION:
                    GetItemDescription40FromFunc(itemID, itemDesc);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Both steps are needed. The section object keeps the item for that section's own calls,
        /// while the tree answers GetItemsCount and GetItemDescription; an item added to only one
        /// of them would be missing from the other's answers.
        /// </summary>
        public void AddItem(State.StateItem item, Int32 parentIndex)
        {
            State.AddItem(item);
            stateTree.AddItem(item, parentIndex);
        }

        public void AddItem(Data.DataItem item, Int32 parentIndex)
        {
            Data.AddItem(item);
            dataTree.AddItem(item, parentIndex);
        }
        public void AddItem(Config.ConfigItem item, Int32 parentIndex)
        {
            Config.AddItem(item);
            configTree.AddItem(item, parentIndex);
        }
        /// <summary>
        /// Sets Visible after both adds. The section object and the tree hold the same ConfigItem
        /// instance, so both see the new value.
        /// </summary>
        public void AddItem(Config.ConfigItem item, Int32 parentIndex, Boolean visible)
        {
            Config.AddItem(item);
            configTree.AddItem(item, parentIndex);
            item.Visible = visible;
        }
        public void AddItem(Journal.JJournal item, Int32 parentIndex)
        {
            Journal.AddItem(item);
            journalTree.AddItem(item, parentIndex);
        }
        public void AddItem(Command.CommandItem item, Int32 parentIndex)
        {
            Command.AddItem(item);
            commandTree.AddItem(item, parentIndex); 
        }

        /// <summary>
        /// The one-argument forms put the item at the root of its tree.
        /// </summary>
        public void AddItem(State.StateItem item) { AddItem(item, -1); }
        public void AddItem(Data.DataItem item) { AddItem(item, -1); }
        public void AddItem(Config.ConfigItem item) { AddItem(item, -1); }
        public void AddItem(Journal.JJournal item) { AddItem(item, -1); }
        public void AddItem(Command.CommandItem item) { AddItem(item, -1); }

        /// <summary>
        /// Returns whatever index the chosen tree reports for the new node, or -1 for a section
        /// type with no case. Each case passes its own SectionType constant, so the stored type
        /// always matches the tree the node was added to.
        /// </summary>
        public int AddTreeItem(Int32 id, Int32 CaptionID, Boolean Visible, Int32 parentTreeIndex, SectionType sectionType)
        {
            switch (sectionType)
            {
                case SectionType.COMMAND:
                    return commandTree.AddTreeItem(id, CaptionID, Visible, parentTreeIndex, SectionType.COMMAND);
                case SectionType.CONFIG:
                    return configTree.AddTreeItem(id, CaptionID, Visible, parentTreeIndex, SectionType.CONFIG);
                case SectionType.STATE:
                    return stateTree.AddTreeItem(id, CaptionID, Visible, parentTreeIndex, SectionType.STATE);
                case SectionType.DATA:
                    return dataTree.AddTreeItem(id, CaptionID, Visible, parentTreeIndex, SectionType.DATA);
                case SectionType.JOURNAL:
                    return journalTree.AddTreeItem(id, CaptionID, Visible, parentTreeIndex, SectionType.JOURNAL);
                 case SectionType.FUNCTION:
                    return FuncSection.AddTreeItem(id, CaptionID, Visible, parentTreeIndex, SectionType.FUNCTION);                   
                default:
                    return -1;
            }
        }

        /// <summary>
        /// Same as the overload above, but without an explicit id; the tree itself decides how to
        /// identify the node.
        /// </summary>
        public int AddTreeItem(Int32 CaptionID, Boolean Visible, Int32 parentTreeIndex, SectionType sectionType)
        {
            switch (sectionType)
            {
                case SectionType.COMMAND:
                    return commandTree.AddTreeItem(CaptionID, Visible, parentTreeIndex, SectionType.COMMAND);
                case SectionType.CONFIG:
                    return configTree.AddTreeItem(CaptionID, Visible, parentTreeIndex, SectionType.CONFIG);
                case SectionType.STATE:
                    return stateTree.AddTreeItem(CaptionID, Visible, parentTreeIndex, SectionType.STATE);
                case SectionType.DATA:
                    return dataTree.AddTreeItem(CaptionID, Visible, parentTreeIndex, SectionType.DATA);
                case SectionType.JOURNAL:
                    return journalTree.AddTreeItem(CaptionID, Visible, parentTreeIndex, SectionType.JOURNAL);
                case SectionType.FUNCTION:
                    return FuncSection.AddTreeItem(CaptionID, Visible, parentTreeIndex, SectionType.FUNCTION);
                default:
                    return -1;
            }
        }

        /// <summary>
        /// Adds a node to FuncSection and also lists it as a function entry with IsTree true, so
        /// description lookups go to FuncSection. The return value is the function-list index, not
        /// FuncSection's own index: with three entries already listed, it returns 3.
        /// </summary>
        public int AddFUncSectTreeItem(Int32 id, Int32 CaptionID, Boolean Visible, Int32 parentTreeIndex, SectionType sectionType)
        {
           
            FuncSection.AddTreeItem(id, CaptionID, Visible, parentTreeIndex, sectionType);
            FuncItemsList.Add(new FuncItem((Byte)sectionType, id, parentTreeIndex, true, true));
            return FuncItemsList.Count - 1;
        }

        /// <summary>
        /// Lists an item of another section under the function list, with IsTree false. The return
        /// value is its function-list index, which is Count - 1 after the add.
        /// </summary>
        public int AddFuncItem(SectionType sectionType, Int32 id, Int32 parentTreeIndex, Boolean visible)
        {
            FuncItemsList.Add(new FuncItem((Byte)sectionType, id, parentTreeIndex, visible));
             return FuncItemsList.Count - 1;
        }
        /// <summary>
        /// Treats parentid as the parent tree index and makes the entry visible.
        /// </summary>
        public int AddFuncItem(SectionType sectionType, Int32 id, Int32 parentid)
        {
            FuncItemsList.Add(new FuncItem((Byte)sectionType, id, parentid));
            return FuncItemsList.Count - 1;
        }

        /// <summary>
        /// ItemID is a function-list index, and an index outside the list makes List throw. Tree
        /// entries are described by FuncSection using the stored item ID. Other entries are
        /// described by the section object named by SectionType. An unknown type writes nothing
        /// there.
        /// </summary>
        void GetItemDescription40FromFunc(Int32 ItemID, Zaltetra.ITEM_DESC40 *ItemDesc)
        {
            SectionType sectionType;
            sectionType = (SectionType)FuncItemsList[ItemID].SectionType;
            if (FuncItemsList[ItemID].IsTree)
                FuncSection.GetItemDescription40ByItemID(FuncItemsList[ItemID].ItemID, ItemDesc);
            else
            {
                switch (sectionType)
                {
                    case SectionType.COMMAND:
                        Command.GetItemDescription40(FuncItemsList[ItemID].ItemID, ItemDesc);
                        break;
                    case SectionType.CONFIG:
                        Config.GetItemDescription40(FuncItemsList[ItemID].ItemID, ItemDesc);
                        break;
                    case SectionType.STATE:
                        State.GetItemDescription40(FuncItemsList[ItemID].ItemID, ItemDesc);
                        break;
                    case SectionType.DATA:
                        Data.GetItemDescription40(FuncItemsList[ItemID].ItemID, ItemDesc);
                        break;
                    case SectionType.JOURNAL:
                        Journal.GetItemDescription40(FuncItemsList[ItemID].ItemID, ItemDesc);
                        break;
                   
                    default:
                        break;
                }
            }
            // Replaces whatever parent and visibility the lookup wrote, so an item is placed in
            // the function tree by its entry here, not by its position in its own section.
            ItemDesc->ParentTreeIndex = FuncItemsList[ItemID].ParentTreeIndex;
            ItemDesc->Visible = FuncItemsList[ItemID].Visible;
        }
        /// <summary>
        /// Same resolution as GetItemDescription40FromFunc, for the ITEM_DESC layout.
        /// </summary>
        void GetItemDescriptionFromFunc(Int32 ItemID, Zaltetra.ITEM_DESC *ItemDesc)
        {
            SectionType sectionType;
            sectionType = (SectionType)FuncItemsList[ItemID].SectionType;
            if (FuncItemsList[ItemID].IsTree)
                FuncSection.GetItemDescriptionByItemID(FuncItemsList[ItemID].ItemID, ItemDesc);
            else
            {
                switch (sectionType)
                {
                    case SectionType.COMMAND:
                        Command.GetItemDescription(FuncItemsList[ItemID].ItemID, ItemDesc);
                        break;
                    case SectionType.CONFIG:
                        Config.GetItemDescription(FuncItemsList[ItemID].ItemID, ItemDesc);
                        break;
                    case SectionType.STATE:
                        State.GetItemDescription(FuncItemsList[ItemID].ItemID, ItemDesc);
                        break;
                    case SectionType.DATA:
                        Data.GetItemDescription(FuncItemsList[ItemID].ItemID, ItemDesc);
                        break;
                    case SectionType.JOURNAL:
                        Journal.GetItemDescription(FuncItemsList[ItemID].ItemID, ItemDesc);
                        break;

                    default:
                        break;
                }
            }
            ItemDesc->ParentTreeIndex = FuncItemsList[ItemID].ParentTreeIndex;
            ItemDesc->Visible = FuncItemsList[ItemID].Visible;
        }
    }
}
