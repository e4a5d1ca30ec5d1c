/*
 * Routes the host's data requests to the DataItem for each DataID. The per-item methods look the
 * item up by ID through the base dictionary. The batch methods walk itemsList and give each item
 * the entries of the host's array that carry its ID, so an entry whose DataID matches no item is
 * passed to none.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;


using Microsoft.Win32;


namespace Zaltetra.Data
{
    public class DataSection: SectionDict
    {
        public static bool readMC = false;


        public unsafe void GetDataDesc(int DataID, DATA_DESC* pDesc)
        {
            readMC = false;
            this.GetItem(DataID).GetDataDesc(pDesc);
        }
        public unsafe void GetMCDesc(int DataID, int Index, MC_DESC* pDesc)
        {
            this.GetItem(DataID).GetMCDesc(Index, pDesc);
        }
        public unsafe void GetTariffDesc(int DataID, int Index, TARIFF_DESC* pDesc)
        {
            this.GetItem(DataID).GetTariffDesc(Index, pDesc);
        }
        /// <summary>
        /// Each item scans the whole array itself and fills only the first entry with its ID.
        /// </summary>
        public unsafe void GetDataInfo(SESSION Session, DATA_INFO* pDataInfo, uint Count, bool* isOpenses)
        {
            readMC = false;
            int i = 0;
            if (0 < itemsList.Count)
            {
                do
                {
                    DataItem dataItem = (DataItem)itemsList[i];
                    dataItem.GetDataInfo(Session, pDataInfo, Count, isOpenses);
                    i++;
                } while (i < itemsList.Count);
            }
        }
        public unsafe void GetMCInfo(SESSION Session, MC_INFO* pMCInfo, uint Count, void* pProcessCallBack, bool* isOpenses)
        {

            // Example: four MC_INFO entries with DataIDs 3, 5, 3, 9 give item 3 pointers to
            // entries 0 and 2 and item 5 entry 1. An item with no entry gets no call.
            int d = 0;
            if (0 < itemsList.Count)
            {
                do
                {
                    int dataID = itemsList[d].ItemID;
                    List<IntPtr> mcInfos = new List<IntPtr>();
                    mcInfos.Clear();

                    if (0 < Count)
                    {
                        MC_INFO* pMCInfoCur = pMCInfo;
                        uint count = Count;
                        do
                        {
                          if (pMCInfoCur->DataID == dataID)
                            {
                                // The IntPtr points into the caller's array, so the list is only
                                // meaningful while this call runs.
                                IntPtr pmcInfoCur = new IntPtr(pMCInfoCur);
                                mcInfos.Add(pmcInfoCur);
                            }
                            pMCInfoCur++;
                        } while (--count > 0);
                    }
                    if (mcInfos.Count > 0)
                    {
                        DataItem dataItem = (DataItem)itemsList[d];
                        dataItem.GetMCInfo(Session, mcInfos, pProcessCallBack, isOpenses);
                    }
                    mcInfos.Clear();
                    d++;
                } while (d < itemsList.Count);
            }
        }

        /// <summary>
        /// Hides the base lookup behind a cast; an item that is not a DataItem throws
        /// InvalidCastException.
        /// </summary>
        public new DataItem GetItem(int DataID)
        {
            return (DataItem)base.GetItem(DataID);
        }

        /// <summary>
        /// Hands each data item the values of the host's batch that carry its DataID.
        /// </summary>
        public unsafe void GetData(SESSION Session, DATA* pData, uint Count, void* pProcessCallBack, bool* isOpenses)
        {
            for (int d = 0; d < itemsList.Count; d++)
            {
                List<CData> datas = new List<CData>();
                // Each matching entry is wrapped in a CData built from its address, and items with
                // no entries are skipped.
                for (uint i = 0; i < Count; i++)
                {
                    if (pData[i].DataID == itemsList[d].ItemID)
                        datas.Add(new CData(pData + i));
                }
                if (datas.Count > 0)
                    ((DataItem)itemsList[d]).GetData(Session, datas, pProcessCallBack, isOpenses);
            }
        }
        /// <summary>
        /// Same grouping over DATA_EX entries, wrapped as CData40 and passed to each item's
        /// GetData40.
        /// </summary>
        public unsafe void GetData40(SESSION Session, DATA_EX* pData, uint Count, void* pProcessCallBack, bool* isOpenses)
        {
            for (int d = 0; d < itemsList.Count; d++)
            {
                List<CData40> datas = new List<CData40>();
                for (uint i = 0; i < Count; i++)
                {
                    if (pData[i].DataID == itemsList[d].ItemID)
                        datas.Add(new CData40(pData + i));
                }
                if (datas.Count > 0)
                    ((DataItem)itemsList[d]).GetData40(Session, datas, pProcessCallBack, isOpenses);
            }
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsItem(int DataID)
        {
            return this.itemsDict.ContainsKey(DataID);
        }

        /// <summary>
        /// CommandID is used as the DataID for the lookup.
        /// </summary>
        public unsafe void GetItemDescription(int CommandID,ITEM_DESC* ItemDesc)
        {
            this.GetItem(CommandID).GetItemDescription(ItemDesc);
        }
        public unsafe void GetItemDescription40(int CommandID, ITEM_DESC40* ItemDesc)
        {
            this.GetItem(CommandID).GetItemDescription40(ItemDesc);
        }
    }
}
