/*
 * Builds two variants of a state item, one with ten value fields and one with forty-six, each
 * shown after a date/time field. Each GetItem creates the item and a group whose value request
 * goes to a variant-specific handler. That handler builds the matching COSEM object table and
 * passes it, with the session, value list and callback pointers, to FixCadrReadExecute. Entry 0 of
 * each table is the clock, and the remaining entries number exactly as many as the variant's value
 * fields. GetIndexInPrf finds an object's position in a capture list by comparing OBIS codes.
 */
using System;
using Zaltetra;
using Zaltetra.State;
using Zaltetra.Config;
using System.Collections.Generic;
using CeX07 = CeX07_Obises.CeX07;

namespace dlms_vers_v3
{
  partial class StateItemFixCadrEgypt
  {    
    /// <summary>
    /// 308 variant: a date/time field plus 46 value fields with ids 20613..20658 (20613 + 45 for
    /// the last), one for each object after the clock in the 47-entry table from CreatObises308.
    /// </summary>
    public static unsafe StateItem GetItem308(int idItem, int captID, bool visible)
    {
      StateItem result = new StateItem(idItem, captID, visible);
      result.AddViewer(new IndicatorDispatcher(0, 50));

      StateGroup fixcadrGroup = new StateGroup(20599);
      fixcadrGroup.AddValue(Items.B6002);
      // The group's values are not produced here; requests reach FixCadrEventExecute308, which
      // hands over the 47-entry object table.
      fixcadrGroup.OnGetGroupValue += new StateGroup.GetGroupValueExecute(FixCadrEventExecute308);
      result.AddGroup(fixcadrGroup);
    
     StateParametr paramDateTime = new StateParametr(Items.B412, 0);
     paramDateTime.AddViewer(0);
     fixcadrGroup.AddParametr(paramDateTime);

      // The count of 46 equals the number of entries after the clock in CreatObises308.
      for (int i = 0; i < 46; i++)
      {
        StateParametr param = new StateParametr(20613 + i, 0); 
        param.AddViewer(0);        
        fixcadrGroup.AddParametr(param);
      }

     return result;
    }

    /// <summary>
    /// 208 variant: a date/time field plus 10 value fields, matching the 10 objects that
    /// CreatObises208 defines after the clock.
    /// </summary>
    public static unsafe StateItem GetItem208(int idItem, int captID, bool visible)
    {
      StateItem result = new StateItem(idItem, captID, visible);
      result.AddViewer(new IndicatorDispatcher(0, 50));

      StateGroup fixcadrGroup = new StateGroup(20599);
      fixcadrGroup.AddValue(Items.B6002);
      // Same layout as the 308 variant, but requests go to FixCadrEventExecute208 and its 11-entry
      // table.
      fixcadrGroup.OnGetGroupValue += new StateGroup.GetGroupValueExecute(FixCadrEventExecute208);
      result.AddGroup(fixcadrGroup);


      // The date/time parameter is added before the loop, so it precedes all value fields in the
      // group.
      StateParametr paramDateTime = new StateParametr(Items.B412, 0);
      paramDateTime.AddViewer(0);
      fixcadrGroup.AddParametr(paramDateTime);


      // Parameter ids 20600..20609.
      for (int i = 0; i < 10; i++)
      {
        StateParametr param = new StateParametr(20600 + i, 0);
        param.AddViewer(0);  
        fixcadrGroup.AddParametr(param);
      }

      return result;
    }


    /// <summary>
    /// Builds a fresh 11-entry table on each call and forwards it with the caller's session, value
    /// list and callback pointers; sender is not passed on.
    /// </summary>
    private unsafe static void FixCadrEventExecute208(object sender, SESSION Session, List<IntPtr> values, void* pProcessCallBack, bool* IsOpenSes)
    {
      FixCadrReadExecute(CreatObises208(), Session, values, pProcessCallBack, IsOpenSes);
    }


    /// <summary>
    /// Same forwarding as the 208 handler, using the 47-entry table.
    /// </summary>
    private unsafe static void FixCadrEventExecute308(object sender, SESSION Session, List<IntPtr> values, void* pProcessCallBack, bool* IsOpenSes)
    {
      FixCadrReadExecute(CreatObises308(), Session, values, pProcessCallBack, IsOpenSes);
    }

    /// <summary>
    /// Entry k passes k as its first argument, so the array index and that field agree. Every entry
    /// passes 0 and 2 as its second and fourth arguments. The last argument is 1 for entries 0..6
    /// and 1000 for entries 7..10.
    /// </summary>
    private static CosemConst.ItemWithCosemObj[] CreatObises208()
    {
      CosemConst.ItemWithCosemObj[] ObisArray = new CosemConst.ItemWithCosemObj[11];
      ObisArray[0] = new CosemConst.ItemWithCosemObj(0, 0, CeX07.CLOCK, 2, 1);
      ObisArray[1] = new CosemConst.ItemWithCosemObj(1, 0, CeX07.CURRENT_I_L1, 2, 1);
      ObisArray[2] = new CosemConst.ItemWithCosemObj(2, 0, CeX07.CURRENT_I_NEUTRAL, 2, 1);
      ObisArray[3] = new CosemConst.ItemWithCosemObj(3, 0, CeX07.CURRENT_I_DIFF, 2, 1);
      ObisArray[4] = new CosemConst.ItemWithCosemObj(4, 0, CeX07.CURRENT_U_L1, 2, 1);
      ObisArray[5] = new CosemConst.ItemWithCosemObj(5, 0, CeX07.CURRENT_COS_F, 2, 1);
      ObisArray[6] = new CosemConst.ItemWithCosemObj(6, 0, CeX07.CURRENT_F, 2, 1);
      ObisArray[7] = new CosemConst.ItemWithCosemObj(7, 0, CeX07.CURRENT_POWER_FULL, 2, 1000);
      ObisArray[8] = new CosemConst.ItemWithCosemObj(8, 0, CeX07.CURRENT_POWER_A_PLUS, 2, 1000);
      ObisArray[9] = new CosemConst.ItemWithCosemObj(9, 0, CeX07.CURRENT_POWER_A_PLUS, 2, 1000);
      ObisArray[10] = new CosemConst.ItemWithCosemObj(10, 0, CeX07.CURRENT_POWER_R_PLUS, 2, 1000);
      return ObisArray;
    }

    /// <summary>
    /// Same pattern with 47 entries: the last argument is 1 for entries 0..11 and 26..28, and 1000
    /// for entries 12..25 and 29..46.
    /// </summary>
    private static CosemConst.ItemWithCosemObj[] CreatObises308()
    {
      CosemConst.ItemWithCosemObj[] ObisArray = new CosemConst.ItemWithCosemObj[47];
      ObisArray[0] = new CosemConst.ItemWithCosemObj(0, 0, CeX07.CLOCK, 2, 1);
      ObisArray[1] = new CosemConst.ItemWithCosemObj(1, 0, CeX07.CURRENT_I_L1, 2, 1);
      ObisArray[2] = new CosemConst.ItemWithCosemObj(2, 0, CeX07.CURRENT_I_L2, 2, 1);
      ObisArray[3] = new CosemConst.ItemWithCosemObj(3, 0, CeX07.CURRENT_I_L3, 2, 1);
      ObisArray[4] = new CosemConst.ItemWithCosemObj(4, 0, CeX07.CURRENT_U_L1, 2, 1);
      ObisArray[5] = new CosemConst.ItemWithCosemObj(5, 0, CeX07.CURRENT_U_L2, 2, 1);
      ObisArray[6] = new CosemConst.ItemWithCosemObj(6, 0, CeX07.CURRENT_U_L3, 2, 1);
      ObisArray[7] = new CosemConst.ItemWithCosemObj(7, 0, CeX07.CURRENT_COS_F, 2, 1);
      ObisArray[8] = new CosemConst.ItemWithCosemObj(8, 0, CeX07.CURRENT_COS_F_L1, 2, 1);
      ObisArray[9] = new CosemConst.ItemWithCosemObj(9, 0, CeX07.CURRENT_COS_F_L2, 2, 1);
      ObisArray[10] = new CosemConst.ItemWithCosemObj(10, 0, CeX07.CURRENT_COS_F_L3, 2, 1);
      ObisArray[11] = new CosemConst.ItemWithCosemObj(11, 0, CeX07.CURRENT_F, 2, 1);
      ObisArray[12] = new CosemConst.ItemWithCosemObj(12, 0, CeX07.CURRENT_POWER_FULL, 2, 1000);
      ObisArray[13] = new CosemConst.ItemWithCosemObj(13, 0, CeX07.CURRENT_POWER_FULL_L1, 2, 1000);
      ObisArray[14] = new CosemConst.ItemWithCosemObj(14, 0, CeX07.CURRENT_POWER_FULL_L2, 2, 1000);
      ObisArray[15] = new CosemConst.ItemWithCosemObj(15, 0, CeX07.CURRENT_POWER_FULL_L3, 2, 1000);
      ObisArray[16] = new CosemConst.ItemWithCosemObj(16, 0, CeX07.CURRENT_POWER_A_PLUS, 2, 1000);
      ObisArray[17] = new CosemConst.ItemWithCosemObj(17, 0, CeX07.CURRENT_POWER_A_PLUS_L1, 2, 1000);
      ObisArray[18] = new CosemConst.ItemWithCosemObj(18, 0, CeX07.CURRENT_POWER_A_PLUS_L2, 2, 1000);
      ObisArray[19] = new CosemConst.ItemWithCosemObj(19, 0, CeX07.CURRENT_POWER_A_PLUS_L3, 2, 1000);
      ObisArray[20] = new CosemConst.ItemWithCosemObj(20, 0, CeX07.CURRENT_POWER_R_PLUS, 2, 1000);
      ObisArray[21] = new CosemConst.ItemWithCosemObj(21, 0, CeX07.CURRENT_POWER_R_PLUS_L1, 2, 1000);
      ObisArray[22] = new CosemConst.ItemWithCosemObj(22, 0, CeX07.CURRENT_POWER_R_PLUS_L2, 2, 1000);
      ObisArray[23] = new CosemConst.ItemWithCosemObj(23, 0, CeX07.CURRENT_POWER_R_PLUS_L3, 2, 1000);
      ObisArray[24] = new CosemConst.ItemWithCosemObj(24, 0, CeX07.ENERGY_LEP_SUMM, 2, 1000);
      ObisArray[25] = new CosemConst.ItemWithCosemObj(25, 0, CeX07.ENERGY_TRANS_SUMM, 2, 1000);
      ObisArray[26] = new CosemConst.ItemWithCosemObj(26, 0, CeX07.CURRENT_U_LINE_L1, 2, 1);
      ObisArray[27] = new CosemConst.ItemWithCosemObj(27, 0, CeX07.CURRENT_U_LINE_L2, 2, 1);
      ObisArray[28] = new CosemConst.ItemWithCosemObj(28, 0, CeX07.CURRENT_U_LINE_L3, 2, 1);
      ObisArray[29] = new CosemConst.ItemWithCosemObj(29, 0, CeX07.POWEP_MAX_ON_DAY, 2, 1000);
      ObisArray[30] = new CosemConst.ItemWithCosemObj(30, 0, CeX07.POWEP_MAX_ON_HIGTH, 2, 1000);
      ObisArray[31] = new CosemConst.ItemWithCosemObj(31, 0, CeX07.ENERGY_A_PLUS_SUMM, 2, 1000);
      ObisArray[32] = new CosemConst.ItemWithCosemObj(32, 0, CeX07.ENERGY_A_MINUS_SUMM, 2, 1000);
      ObisArray[33] = new CosemConst.ItemWithCosemObj(33, 0, CeX07.ENERGY_R_PLUS_SUMM, 2, 1000);
      ObisArray[34] = new CosemConst.ItemWithCosemObj(34, 0, CeX07.ENERGY_R_MINUS_SUMM, 2, 1000);
      ObisArray[35] = new CosemConst.ItemWithCosemObj(35, 0, CeX07.ENERGY_A_PLUS_L1, 2, 1000);
      ObisArray[36] = new CosemConst.ItemWithCosemObj(36, 0, CeX07.ENERGY_A_PLUS_L2, 2, 1000);
      ObisArray[37] = new CosemConst.ItemWithCosemObj(37, 0, CeX07.ENERGY_A_PLUS_L3, 2, 1000);
      ObisArray[38] = new CosemConst.ItemWithCosemObj(38, 0, CeX07.ENERGY_A_MINUS_L1, 2, 1000);
      ObisArray[39] = new CosemConst.ItemWithCosemObj(39, 0, CeX07.ENERGY_A_MINUS_L2, 2, 1000);
      ObisArray[40] = new CosemConst.ItemWithCosemObj(40, 0, CeX07.ENERGY_A_MINUS_L3, 2, 1000);
      ObisArray[41] = new CosemConst.ItemWithCosemObj(41, 0, CeX07.ENERGY_R_PLUS_L1, 2, 1000);
      ObisArray[42] = new CosemConst.ItemWithCosemObj(42, 0, CeX07.ENERGY_R_PLUS_L2, 2, 1000);
      ObisArray[43] = new CosemConst.ItemWithCosemObj(43, 0, CeX07.ENERGY_R_PLUS_L3, 2, 1000);
      ObisArray[44] = new CosemConst.ItemWithCosemObj(44, 0, CeX07.ENERGY_R_MINUS_L1, 2, 1000);
      ObisArray[45] = new CosemConst.ItemWithCosemObj(45, 0, CeX07.ENERGY_R_MINUS_L2, 2, 1000);
      ObisArray[46] = new CosemConst.ItemWithCosemObj(46, 0, CeX07.ENERGY_R_MINUS_L3, 2, 1000);
      return ObisArray;
    }
    
    /// <summary>
    /// Returns the position of the first capture-list entry whose OBIS equals the item's, or -1
    /// when item is null or nothing matches. For example, if the item's OBIS sits third in
    /// captureList, the result is 2. With a non-null item, captureList must not be null, since its
    /// Count is read.
    /// </summary>
    private static int GetIndexInPrf(CosemConst.ItemWithCosemObj item, List<CosemConst.CaptureObject> captureList)
    {
      if (item == null)
      {
        return -1;
      }
      else
      {
        for (int i = 0; i < captureList.Count; i++)
        {
          // The first match wins, so a duplicate OBIS later in the list is never reported.
          if (captureList[i].CosemObject.Obis.IsEqual(item.CosemObj.Obis))
          {
            return i;
          }
        }
        return -1;
      }
    }
  }
}
