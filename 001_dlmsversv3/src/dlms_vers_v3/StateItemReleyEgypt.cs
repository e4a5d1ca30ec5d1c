/*
 * Builds a relay state item and reads relay state from a DLMS session for up to four relays.
 * GetItem picks one of four thin handlers by relay number, and each handler forwards to
 * GetReleState with its fixed index 0..3. ReadOutputState reads the relay's mode object and then
 * either reads further device objects or uses preset codes, writing mode, control and output codes
 * through pointers. The Set*Value helpers mark flags in a byte buffer supplied by the caller.
 */
using System;
using Phanteon;
using Zaltetra.State;
using Zaltetra.Config;
using System.Collections.Generic;
using Zaltetra.XmlReader;
using Zaltetra.UserOptions;
using Zaltetra.MultiVers;
using Zaltetra.Protocol;
using Zaltetra.State.Archive;
using Zaltetra.Calculations;
using CeX07 = CeX07_Obises.CeX07;

namespace dlms_vers_v3
{
  partial class StateItemReleyEgypt
  {
    /// <summary>
    /// relayNumber 0..3 picks the value handler; any other value leaves the group with none. captID
    /// serves as the caption for both the item and the group.
    /// </summary>
    public static StateItem GetItem(int idItem, int captID, int relayNumber, bool visible)
    {
      StateItem result = new StateItem(idItem, captID, visible);      

      StateGroup fixcadrGroup = new StateGroup(captID);
      fixcadrGroup.AddValue(Items.B6002);
      result.AddGroup(fixcadrGroup);

      switch (relayNumber)
      {
        case 0:
          fixcadrGroup.OnGetGroupValue += new StateGroup.GetGroupValueExecute(GetReleState_1);
          break;
        case 1:
          fixcadrGroup.OnGetGroupValue += new StateGroup.GetGroupValueExecute(GetReleState_2);
          break;
        case 2:
          fixcadrGroup.OnGetGroupValue += new StateGroup.GetGroupValueExecute(GetReleState_3);
          break;
        case 3:
          fixcadrGroup.OnGetGroupValue += new StateGroup.GetGroupValueExecute(GetReleState_4);
          break;
        default:
          break;
      }

      ConfigEnums cdLRE = new ConfigEnums();
      {
        cdLRE.AddItem(23217, 0);
        cdLRE.AddItem(23218, 0);
        cdLRE.AddItem(23219, 0);
        cdLRE.AddItem(23280, 0);
        cdLRE.AddItem(23281, 0);
      }
      // Four viewers are registered in turn, and their returned masks tie each parameter below to
      // one of them. The last parameter gets a fifth viewer, an IndicatorDispatcher.
      int maskLRE = result.AddViewer(cdLRE);

      ConfigEnums cdM = new ConfigEnums();
      {
        cdM.AddItem(20442, 0);
        cdM.AddItem(20443, 1);
        cdM.AddItem(23243, 3);
      }
      int maskM = result.AddViewer(cdM);

      ConfigEnums cdE = new ConfigEnums();
      {
        cdE.AddItem(23234, 0);
        cdE.AddItem(23235, 1);
        cdE.AddItem(23237, 1);
        cdE.AddItem(23243, 3);
      }
      int maskE = result.AddViewer(cdE);

      ConfigDate cdMKU = new ConfigDate();
      for (int i = 0; i < 3; i++)
      {
        cdMKU.AddItem(23173 + i, 1);
      }
      int maskMKU = result.AddViewer(cdMKU);


      StateParametr paramMS = new StateParametr(23216, 0);
      paramMS.AddViewer(maskLRE);
      fixcadrGroup.AddParametr(paramMS);

      StateParametr paramES = new StateParametr(23239, 0);
      paramES.AddViewer(maskE);
      fixcadrGroup.AddParametr(paramES);

      StateParametr paramMKS = new StateParametr(23238, 0);
      paramMKS.AddViewer(maskM);
      fixcadrGroup.AddParametr(paramMKS);

      StateParametr paramSoP = new StateParametr(23247, -1);
      paramSoP.AddViewer(maskMKU);
      fixcadrGroup.AddParametr(paramSoP);

      var maskTeg = result.AddViewer(new IndicatorDispatcher(0, 50));

      StateParametr paramTag = new StateParametr(23303, -1);
      paramTag.AddViewer(maskTeg);
      fixcadrGroup.AddParametr(paramTag);

      return result;
    }

    private unsafe static void GetReleState_1(object sender, SESSION Session, List<IntPtr> values, void* pProcessCallBack, bool* IsOpenSes)
    {
      GetReleState(sender, 0, Session, values, pProcessCallBack, IsOpenSes);
    }

    private unsafe static void GetReleState_2(object sender, SESSION Session, List<IntPtr> values, void* pProcessCallBack, bool* IsOpenSes)
    {
      GetReleState(sender, 1, Session, values, pProcessCallBack, IsOpenSes);
    }

    private unsafe static void GetReleState_3(object sender, SESSION Session, List<IntPtr> values, void* pProcessCallBack, bool* IsOpenSes)
    {
      GetReleState(sender, 2, Session, values, pProcessCallBack, IsOpenSes);
    }

    private unsafe static void GetReleState_4(object sender, SESSION Session, List<IntPtr> values, void* pProcessCallBack, bool* IsOpenSes)
    {
      GetReleState(sender, 3, Session, values, pProcessCallBack, IsOpenSes);
    }


    /// <summary>
    /// Writes all three outputs on every path. For modeTM, device mode 9 gives 2, mode 0 keeps 0,
    /// 255 gives 4, any other mode gives 1, and an unavailable relay gives 3. Outside modes 9 and
    /// 0, the other two outputs are fixed at 3 and 2. relayNumb indexes a four-entry table, so it
    /// must be 0..3 when the relay is available.
    /// </summary>
    private unsafe static void ReadOutputState(SESSION Session, int relayNumb, bool releAvailable, int* modeTM, int* controlState, int* outputState)
    {
      CosemConst.CosemObjectM[] disconnCtrlObises = new CosemConst.CosemObjectM[4];
      disconnCtrlObises[0] = CeX07.DISCONNECT_CTRL_REL_S1;
      disconnCtrlObises[1] = CeX07.DISCONNECT_CTRL_REL_S2;
      disconnCtrlObises[2] = CeX07.DISCONNECT_CTRL_REL_S3;
      disconnCtrlObises[3] = CeX07.DISCONNECT_CTRL_REL_S4;

      if (releAvailable) //если реле доступно
      {
        // The raw mode is stored into modeTM before branching, so the mode-0 branch, which leaves
        // it alone, reports 0.
        int mode = ReadModeTm(Session, relayNumb);

        *modeTM = mode;
        if (mode == 9)//режим тм
        {
          *modeTM = 2;

          ReadRelayStateInEventMode(Session, relayNumb, controlState, outputState);
        }
        else if (mode == 0)
        {
          //если режим выключен
          *controlState = 3;
          // Outside mode 9, this is the only path that reads the output state from the device:
          // attribute 2 of the relay's disconnect-control object.
          DLMSClasses* data = dlms_vers.Prot.dll.dlms_GetDataWithoutErrOnNullData(Session, disconnCtrlObises[relayNumb], 2);
          *outputState = data->Disconnect.OutputState;
        }
        else if (mode == 255)//неопределен
        {
          *modeTM = 4;
          *controlState = 3;
          *outputState = 2;
        }
        else//автоматический режим
        {
          *modeTM = 1;
          *controlState = 3;
          *outputState = 2;

        }
      }
      else
      {
        *modeTM = 3;
        *controlState = 3;
        *outputState = 2;
      }
    }

    /// <summary>
    /// Reads the mode object at OBIS 0.{relay}.96.4.2.255, so relay 2 reads 0.2.96.4.2.255. It
    /// takes the VarValue found 32 bytes past the returned pointer and returns its IntValue as an
    /// int.
    /// </summary>
    private unsafe static int ReadModeTm(SESSION Session, int relayNumb)
    {
      dlms_vers.VARVALUE_CS valModeTM = new dlms_vers.VARVALUE_CS(*(VarValue*)((byte*)dlms_vers.Prot.dll.dlms_GetData(Session, String.Format("0.{0}.96.4.2.255", relayNumb), (byte)OBJECT_TYPE.DATA, (byte)ATTRIBUTE_TYPE.VALUE) + 32));
      return (int)valModeTM.IntValue;
    }

    private unsafe static void ReadRelayStateInEventMode(SESSION Session, int relayNumb, int* outputOn, int* controlState)
    {
      CosemConst.CosemObjectM[] disconnCtrlObises = new CosemConst.CosemObjectM[4];
      disconnCtrlObises[0] = CeX07.DISCONNECT_CTRL_REL_S1;
      disconnCtrlObises[1] = CeX07.DISCONNECT_CTRL_REL_S2;
      disconnCtrlObises[2] = CeX07.DISCONNECT_CTRL_REL_S3;
      disconnCtrlObises[3] = CeX07.DISCONNECT_CTRL_REL_S4;
      dlms_vers.VARVALUE_CS valPermitReleaseState = new dlms_vers.VARVALUE_CS(*(VarValue*)((byte*)dlms_vers.Prot.dll.dlms_GetData(Session, "0.0.96.4.4.255", (byte)OBJECT_TYPE.DATA, (byte)ATTRIBUTE_TYPE.VALUE) + 32));//пееменная, разрешающая изменение состояния реле
      // Takes bit relayNumb of the permit word. With word 5 (binary 101), relay 2 gives (5 >> 2) &
      // 1 = 1, and relay 1 gives 0.
      int state = ((int)valPermitReleaseState.IntValue >> relayNumb) & 1;  // 0i - разрешено, 1i - запрещено

      DLMSClasses* data = dlms_vers.Prot.dll.dlms_GetDataWithoutErrOnNullData(Session, disconnCtrlObises[relayNumb], 2);

      // controlState ends up equal to the permit bit when OutputState is 1 and to its inverse
      // otherwise; for example, bit 1 with OutputState not 1 yields 0.
      if (data->Disconnect.OutputState == 1)//реле включено
      {
        int virtualControlState = state == 1 ? 1 : 0;
        *controlState = virtualControlState;
      }
      else//реле отключено
      {
        int virtualControlState = state != 1 ? 1 : 0;//принудительное отключение
        *controlState = virtualControlState;
      }

      // A second read of the same object, attribute 3, supplies the value written through
      // outputOn.
      data = dlms_vers.Prot.dll.dlms_GetDataWithoutErrOnNullData(Session, disconnCtrlObises[relayNumb], 3);
      *outputOn = data->Disconnect.ControlState;
    }

    /// <summary>
    /// Copies bits 0, 1 and 2 of monitorValue into bytes 0, 1 and 2 of buffer as 0 or 1, so
    /// monitorValue 5 gives 1, 0, 1. Higher bits are ignored, and buffer needs at least three
    /// bytes.
    /// </summary>
    private unsafe static void SetMonitorValue(uint monitorValue, byte* buffer) 
    {
      byte counterOff = (monitorValue & 1) == 0 ? (byte)0 : (byte)1;
      *buffer = counterOff;
      byte counterON = (monitorValue & 2) == 0 ? (byte)0 : (byte)1;
      *(buffer + 1) = counterON;
      byte autoOFF = (monitorValue & 4) == 0 ? (byte)0 : (byte)1;//автоматическое отключение из-за отказа монитора
      *(buffer + 2) = autoOFF;

    }

    /// <summary>
    /// Sets only the byte at offset valueOutput to 1, so earlier flags stay set unless the buffer
    /// is cleared first. valueOutput must be non-negative and inside the buffer. SetLogicValue and
    /// SetControlStateValue work the same way.
    /// </summary>
    private unsafe static void SetOutputValue(int valueOutput, byte* buffer)
    {
      *((byte*)(valueOutput + buffer)) = 1;
    }

    private unsafe static void SetLogicValue(int valueLogic, byte* buffer)
    {
      *((byte*)(valueLogic + buffer)) = 1;
    }

    private unsafe static void SetControlStateValue(int valueControlState, byte* buffer)
    {
      *((byte*)(valueControlState + buffer)) = 1;
    }
  }
}
