/*
 * Runs one saved task against every device currently selected in the network tree. It loads the
 * task into ActiveTask, checks it, and sizes a progress dialog. For each selected device it then
 * picks the protocol, channel and storage, opens the session and information connections, and
 * walks ActionQueue in order. Each queued action is sent to cMain.ExecuteDeviceRequest according
 * to its group and execute type, with an optional timed pause after it. Requests are steered
 * through shared static state in cMain, cGroup, cSetting and cConst (section, page, caption,
 * request type and device description); this code sets that state before each request and puts the
 * saved values back at the end. The nested structs describe the loaded task that the dispatch
 * reads.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Threading;
using System.IO;
using System.Collections;
using System.Runtime.InteropServices;

namespace AdminTools
{
   public partial class cTask
   {
      /// <summary>
      /// One step of the active task's queue; ExecuteTask runs the entries in array order and stops
      /// at the first step that returns a nonzero code.
      /// </summary>
      public struct QUEUE_ACTION_DESC
      {
         /// <summary>
         /// Selects the group in ExecuteTask's outer switch: 1 session, 2 DT, 3 info, 4 command, 5
         /// config, 6 state, 7 data, 8 journal. Any other value sends no request, but the pause
         /// after the step still runs.
         /// </summary>
         public byte ActionType;
         /// <summary>
         /// Position in the ActiveTask.Actions array that matches ActionType; for example
         /// ActionType 5 with ActionIndex 2 reads ActiveTask.Actions.Config[2].
         /// </summary>
         public Int32 ActionIndex;
         /// <summary>
         /// Used as a pause length in seconds after the step, counted down in ten 100 ms sleeps per
         /// second; 0 means no pause.
         /// </summary>
         public UInt32 Reserved;
      };

      /// <summary>
      /// Header of a loaded task. Of its fields, ExecuteTask reads only ShowMessages.
      /// </summary>
      public struct TASK_DESC
      {
         public String   FileName;
         public UInt32   ID;
         public String   Caption;
         public String   Description;       
         public Byte     RequestType;
         public UInt32   Queue;
         public Byte     Priority;
         public Byte     StartPoint;
         public Byte     PeriodType;
         public UInt16   PeriodCount;
         public Int32    SessionActionCount;
         public Int32    DTActionCount;
         public Int32    InfoActionCount;
         public Int32    CommandActionCount;
         public Int32    ConfigActionCount;
         public Int32    StateActionCount;
         public Int32    DataActionCount;
         public Int32    JournalActionCount;
         /// <summary>
         /// 1 switches cMain.MasterWorkShowErrors off for the run. 0 switches it on and also makes
         /// a failed device raise the exchange error dialog. Any other value leaves the global flag
         /// unchanged.
         /// </summary>
         public Byte     ShowMessages;
      };

      /// <summary>
      /// Part shared by every action kind. ExecuteTask reads Caption and ExecuteType from it.
      /// </summary>
      public struct TASK_ACTION_DESC
      {
         /// <summary>
         /// Shown while the action runs: ExecuteTask writes Caption followed by
         /// cConst.ACTION_PATH_SEPARATOR into cMain.TaskActionCaption.
         /// </summary>
         public String   Caption;         
         public UInt32   Queue;
         public String   Path;
         /// <summary>
         /// Chooses the variant inside the group's inner switch; for config, 1 reads, 2 writes, 3
         /// reads then writes, 4 writes then reads. An unmatched value sends no request and leaves
         /// the step's code at 0.
         /// </summary>
         public Byte     ExecuteType;
         public UInt32   WaitTimer;
      };

      /// <summary>
      /// One array per action group. A queue entry's ActionIndex must fall inside the array named
      /// by its ActionType, because ExecuteTask indexes it without a bounds check.
      /// </summary>
      public struct TASK_ACTIONS
      {
         public TASK_SESSION_ACTION[]  Session;
         public TASK_DT_ACTION[]       DT;
         public TASK_INFO_ACTION[]     Info;
         public TASK_COMMAND_ACTION[]  Command;
         public TASK_CONFIG_ACTION[]   Config;
         public TASK_STATE_ACTION[]    State;
         public TASK_DATA_ACTION[]     Data;
         public TASK_JOURNAL_ACTION[]  Journal;
      };

      /// <summary>
      /// DT actions carry only the shared descriptor; a DT step sets no page, and PageID stays
      /// UNDEFINED.
      /// </summary>
      public struct TASK_DT_ACTION
      {
         public TASK_ACTION_DESC ActionDesc;
      };

      public struct TASK_COMMAND_VALUE
      {
         public Int32   CaptionID;
         public Int32   EditorID;
         public String  Value;
      };

      /// <summary>
      /// Command description. Its ID becomes cMain.PageID while a command action runs.
      /// </summary>
      public struct TASK_COMMAND
      {
         public Int32                  ID;
         public cMain.EDITOR[]         Editor;
         public TASK_COMMAND_VALUE[]   Value;
      };

      public struct TASK_COMMAND_ACTION
      {
         public TASK_ACTION_DESC ActionDesc;
         public TASK_COMMAND     Desc;
      };

      public struct TASK_CONFIG_VALUE
      {         
         public Int32    EditorID;
         public String   Value;
      };

      /// <summary>
      /// One configuration parameter within a group; ExecuteTask does not read it.
      /// </summary>
      public struct TASK_CONFIG_PARAM
      {
         public Int32                  CaptionID;
         public Int32                  SubGroup;
         public Byte                   ParamType;
         public Byte                   State;
         public TASK_CONFIG_VALUE[]    Value;         
      };

      public struct TASK_CONFIG_GROUP
      {
         public Int32                  CaptionID;
         public Boolean                ParamNumChecked;
         public String                 ParamNum;
         public TASK_CONFIG_PARAM[]    Parameter;
         public Int32[]                ValueCaptionID;         
      };

      /// <summary>
      /// Configuration description. Its ID becomes cMain.PageID while a config action runs.
      /// </summary>
      public struct TASK_CONFIG
      {
         public Int32                  ID;
         public cMain.EDITOR[]         Editor;
         public Int32                  ActiveGroup;
         public UInt64                 ValueCount;
         public TASK_CONFIG_GROUP[]    Group;
      };

      public struct TASK_CONFIG_ACTION
      {
         public TASK_ACTION_DESC ActionDesc;
         public TASK_CONFIG      Desc;
      };

      public struct TASK_DATA_ITEM
      {         
         public Boolean   Checked;
         public Int32     CaptionID;
         public Int32     ID;
      };

      /// <summary>
      /// Data action description. Its ID becomes cMain.PageID, and ExecuteSetting decides whether a
      /// setting request comes first.
      /// </summary>
      public struct TASK_DATA
      {
         public Int32           ID;
         public Boolean         FixedTypes;
         public Byte            ValType;
         public Byte            PeriodType;
         public UInt16          PeriodCount;
         public Byte            DeepPeriodType;
         public UInt16          DeepPeriodCount;
         /// <summary>
         /// When true, every data execute type first sends REQ_DATA_SETTING. The value requests
         /// after it run only if that setting request succeeded.
         /// </summary>
         public Boolean         ExecuteSetting;
         public TASK_DATA_ITEM  [] AP;
         public TASK_DATA_ITEM  [] MC;
         public TASK_DATA_ITEM  [] Tariff;         
      };

      public struct TASK_DATA_ACTION
      {
         public TASK_ACTION_DESC ActionDesc;
         public TASK_DATA       Desc;
      };
            
      /// <summary>
      /// A whole task: header plus action arrays. ActiveTask holds the task being executed.
      /// </summary>
      public struct TASK
      {
         public TASK_DESC     Desc;
         public TASK_ACTIONS  Actions;
      };

      /// <summary>
      /// Starts as an empty array rather than null, so the action loop simply runs zero times until
      /// entries are present. ExecuteTask only reads it.
      /// </summary>
      private static QUEUE_ACTION_DESC[]  ActionQueue = new QUEUE_ACTION_DESC[0];

      /// <summary>
      /// Starts as an empty array rather than null, so its Length is 0 before anything is loaded.
      /// </summary>
      public static TASK_DESC[] Tasks = new TASK_DESC[0];
      /// <summary>
      /// ExecuteTask reads this only after LoadTaskSettingFromFile has returned true.
      /// </summary>
      public static TASK ActiveTask = new TASK();

      /// <summary>
      /// Every member shown is static, and the private constructor keeps callers outside the class
      /// from creating instances.
      /// </summary>
      private cTask()
      {
      }

      /// <summary>
      /// Runs task number Index for the device type DevTypeDesc on all selected devices; ShowError
      /// is passed through to every device request. Returns 0 on success, or the code of the last
      /// failed step. Returns cConst.CHECK_ERROR when the task cannot be loaded or fails
      /// CheckActiveTask. Returns 0 without doing anything when no device is selected or no
      /// requests are counted.
      /// </summary>
      public static Int32 ExecuteTask(String DevTypeDesc, Int32 Index, Boolean ShowError)
      {
         int i, j, k, prtIdx, chanIdx, stgIdx, newPrtIdx, newChanIdx, newStgIdx;
         uint waitTimer;
         Int32 Ret = 0;
         double ProgressLength;
         cGroup.SELECTED_DEVICE Device = new cGroup.SELECTED_DEVICE();
         cSetting.SESSION objSess = new cSetting.SESSION();
         Byte CommCnct;
         String Msg = "";
         cMain.RESULT Result;
         String UserName, UserPass;
         UserName = UserPass = "";
         UInt32 TimeOut = 100;
         // Each action overwrites SectionID and PageID to steer its request, so the caller's
         // values are kept here and written back before returning.
         Int32 oldSection = cMain.SectionID;
         Int32 oldPage = cMain.PageID;
         // Kept so the finally block can undo the ShowMessages override even if a request throws.
         Boolean oldShowError = cMain.MasterWorkShowErrors;
         try
         {
            // A load failure skips all device work and shows the task structure error. A
            // successful load fills ActiveTask, which everything below reads.
            if (LoadTaskSettingFromFile(DevTypeDesc, Index, false, ""))
            {
               if (ActiveTask.Desc.ShowMessages == 1)
                  cMain.MasterWorkShowErrors = false;
               else if (ActiveTask.Desc.ShowMessages == 0)
                  cMain.MasterWorkShowErrors = true;

               // Both counters are zeroed here. RequestCount is tested only after CheckActiveTask;
               // if it is still 0 there, nothing is executed and Ret stays 0.
               cMain.RequestCount = 0;
               cMain.CheckCount = 0;
               // The selected device count comes from the active object and device when both
               // indices are set. Otherwise it comes from the module and version pair, but only
               // when both indices are in range of DeviceDllList. If neither applies, CheckCount
               // stays 0 and the no-device message is shown.
               if (cGroup.ActiveModule.ObjectIndex >= 0 && cGroup.ActiveModule.DeviceIndex >= 0)               
                  cMain.CheckCount = cGroup.GetSelectedDeviceCount(cGroup.Network.Objects[cGroup.ActiveModule.ObjectIndex].Devices[cGroup.ActiveModule.DeviceIndex].ModuleDesc, cGroup.Network.Objects[cGroup.ActiveModule.ObjectIndex].Devices[cGroup.ActiveModule.DeviceIndex].VersionDesc);
               else if (cGroup.ActiveModule.ModuleIdx >= 0 && cGroup.ActiveModule.ModuleIdx < cSetting.DeviceDllList.Length &&
                        cGroup.ActiveModule.VersionIdx >= 0 && cGroup.ActiveModule.VersionIdx < cSetting.DeviceDllList[cGroup.ActiveModule.ModuleIdx].Device.Length)                                 
                  cMain.CheckCount = cGroup.GetSelectedDeviceCount(cGroup.ActiveModule.ModuleName, cSetting.DeviceDllList[cGroup.ActiveModule.ModuleIdx].Device[cGroup.ActiveModule.VersionIdx].Desc);

               // With no selected device, a message is shown and Ret stays 0, so the caller gets a
               // success code.
               if (cMain.CheckCount != 0)
               {
                  // Device type ID of the active module and version. It is passed to
                  // CheckActiveTask and to FillMainStruct for every queued action.
                  Int32 ID = cSetting.DeviceDllList[cGroup.ActiveModule.ModuleIdx].Device[cGroup.ActiveModule.VersionIdx].ID;
                  // A failed check shows the task structure error and returns cConst.CHECK_ERROR.
                  if (CheckActiveTask(ID))
                  {
                     if (cMain.RequestCount > 0)
                     {
                        cMain.AllStructInit();
                        // Total progress covers every request on every device. For example, 4
                        // devices with 5 requests each give 20 steps; a non-positive CheckCount
                        // falls back to RequestCount alone.
                        if (cMain.CheckCount > 0)
                           ProgressLength = (double)cMain.CheckCount * cMain.RequestCount;
                        else
                           ProgressLength = cMain.RequestCount;

                        // The wait request type, TaskExecute and the wait caption must be set
                        // before the progress dialog is created.
                        cMain.RequestType = cConst.REQ_WAIT;
                        cMain.TaskExecute = true;
                        cMain.TaskActionCaption = cConst.REQ_WAIT_TIMER_DESC;
                        cMain.CreateProgressDlg(ProgressLength, cMain.RequestCount);
                        
                        // These hold the currently active indices. Each device passes them to the
                        // Change calls as the previous value and updates them after each
                        // successful switch.
                        prtIdx = cGroup.ActiveModule.ProtocolID;
                        chanIdx = cGroup.ActiveModule.CommChanID;
                        stgIdx = cGroup.ActiveModule.StorageID;
                        // Message state is reset once per run. FirstTimeFl is cleared from the
                        // second device onwards, and ActiveIndex is zeroed for every device.
                        cMain.ConfigMessagesObj.Reset();
                        // Cancel is checked before each device, so a cancel raised during one
                        // device stops the loop before the next.
                        for (i = 0; (i < cMain.CheckCount) && (cMain.RequestType != (int)cConst.RequestType.Cancel); i++)
                        {
                           if (i == 1)
                              cMain.ConfigMessagesObj.FirstTimeFl = false;

                           cMain.ConfigMessagesObj.ActiveIndex = 0;

                           // A device whose lookup reports Result false is skipped without any
                           // message and adds no progress.
                           Device = cGroup.GetSelectedDevice(i);
                           if (Device.Result)
                           {
                              // Copies the device and its object into cMain.DeviceDesc for the
                              // request code; both the source and destination object address take
                              // the object's single Address.
                              cMain.DeviceDesc.UniqueKey = cGroup.Network.Objects[Device.ObjIdx].Devices[Device.DevIdx].UniqueKey;
                              cMain.DeviceDesc.ObjectName = cGroup.Network.Objects[Device.ObjIdx].Caption;
                              cMain.DeviceDesc.DeviceName = cGroup.Network.Objects[Device.ObjIdx].Devices[Device.DevIdx].Caption;
                              cMain.DeviceDesc.sObjAddress = cGroup.Network.Objects[Device.ObjIdx].Address;
                              cMain.DeviceDesc.dObjAddress = cGroup.Network.Objects[Device.ObjIdx].Address;
                              cMain.DeviceDesc.sAddress = cGroup.Network.Objects[Device.ObjIdx].ComputerAddress;
                              cMain.DeviceDesc.dAddress = cGroup.Network.Objects[Device.ObjIdx].Devices[Device.DevIdx].Address;
                              cMain.DeviceDesc.Identifier = cGroup.Network.Objects[Device.ObjIdx].Devices[Device.DevIdx].Identifier;
                              cMain.DeviceDesc.SerialNumber = cGroup.Network.Objects[Device.ObjIdx].Devices[Device.DevIdx].SerialNumber;
                              cMain.DeviceDesc.VersionDesc = cGroup.Network.Objects[Device.ObjIdx].Devices[Device.DevIdx].VersionDesc;
                              cMain.DeviceDesc.SessionState = cGroup.Network.Objects[Device.ObjIdx].Devices[Device.DevIdx].SessionState;
                              cMain.DeviceDesc.State = cGroup.Network.Objects[Device.ObjIdx].Devices[Device.DevIdx].ExchangeState;
                              cMain.DeviceDesc.ErrorDescription = cGroup.Network.Objects[Device.ObjIdx].Devices[Device.DevIdx].ErrorDescription;
                              // A device with its own session parameters supplies its user,
                              // password and timeout. Otherwise the shared session parameters are
                              // reinitialised and used.
                              if (cGroup.Network.Objects[Device.ObjIdx].Devices[Device.DevIdx].UseSessionParam)
                              {
                                 UserName = cGroup.Network.Objects[Device.ObjIdx].Devices[Device.DevIdx].UserName;
                                 UserPass = cGroup.Network.Objects[Device.ObjIdx].Devices[Device.DevIdx].UserPass;
                                 TimeOut = cGroup.Network.Objects[Device.ObjIdx].Devices[Device.DevIdx].SessionTimeOut;
                              }
                              else
                              {
                                 cMain.SessionStructInit();
                                 UserName = cMain.SessionParam.UserName;
                                 UserPass = cMain.SessionParam.UserPass;
                                 TimeOut = cMain.SessionParam.TimeOut;
                              }

                              objSess.sNetAddress = cMain.DeviceDesc.sObjAddress;
                              objSess.sAddress = cMain.DeviceDesc.sAddress;
                              objSess.dNetAddress = cMain.DeviceDesc.dObjAddress;
                              objSess.dAddress = cMain.DeviceDesc.dAddress;
                              objSess.Identifier = Marshal.StringToBSTR(cMain.DeviceDesc.Identifier);
                              objSess.UserType = cMain.User.Type;
                              objSess.UserName = Marshal.StringToBSTR(UserName);
                              objSess.UserPass = Marshal.StringToBSTR(UserPass);
                              objSess.TimeOut = TimeOut;

                              // Each device starts with the wait request type and caption, and the
                              // progress dialog is refreshed without advancing.
                              cMain.RequestType = cConst.REQ_WAIT;
                              cMain.TaskActionCaption = cConst.REQ_WAIT_TIMER_DESC;
                              cMain.AddToProgressDlg(0, true);

                              // Ret and CommCnct are reset per device; CommCnct later decides
                              // whether this device's link is closed.
                              Ret = 0;
                              CommCnct = cConst.NO;
                              // Protocol comes from the device when its ProtocolID is 0 or more,
                              // otherwise from the active module.
                              if (cGroup.Network.Objects[Device.ObjIdx].Devices[Device.DevIdx].ProtocolID >= 0)
                                 newPrtIdx = cGroup.Network.Objects[Device.ObjIdx].Devices[Device.DevIdx].ProtocolID;
                              else
                                 newPrtIdx = cGroup.ActiveModule.ProtocolID;

                              // Channel falls back from device to object to module. For example, a
                              // device CommChanID of -1 and an object CommChanID of 2 give
                              // newChanIdx 2.
                              if (cGroup.Network.Objects[Device.ObjIdx].Devices[Device.DevIdx].CommChanID >= 0)
                                 newChanIdx = cGroup.Network.Objects[Device.ObjIdx].Devices[Device.DevIdx].CommChanID;
                              else if (cGroup.Network.Objects[Device.ObjIdx].CommChanID >= 0)                              
                                 newChanIdx = cGroup.Network.Objects[Device.ObjIdx].CommChanID;
                              else
                                 newChanIdx = cGroup.ActiveModule.CommChanID;

                              // Storage uses the same device, object, module fallback as the
                              // channel.
                              if (cGroup.Network.Objects[Device.ObjIdx].Devices[Device.DevIdx].StorageID >= 0)
                                 newStgIdx = cGroup.Network.Objects[Device.ObjIdx].Devices[Device.DevIdx].StorageID;
                              else if (cGroup.Network.Objects[Device.ObjIdx].StorageID >= 0)
                                 newStgIdx = cGroup.Network.Objects[Device.ObjIdx].StorageID;
                              else
                                 newStgIdx = cGroup.ActiveModule.StorageID;

                              // Protocol, channel and storage are switched in that order, each
                              // only if the one before succeeded. A failed switch marks its index
                              // UNDEFINED. For example, if the protocol succeeds and the channel
                              // fails, chanIdx becomes UNDEFINED, storage is not tried, and Ret
                              // takes the channel's code.
                              Result=cMain.ChangeActiveProtocol(newPrtIdx, prtIdx);
                              if (Result.Code == 0)
                                 prtIdx = newPrtIdx;
                              else
                                 prtIdx = cConst.UNDEFINED;

                              if (Result.Code == 0)
                              {
                                 Result=cMain.ChangeActiveCommChan(newChanIdx, chanIdx);
                                 if (Result.Code == 0)
                                    chanIdx = newChanIdx;
                                 else
                                    chanIdx = cConst.UNDEFINED;
                              }

                              if (Result.Code == 0)
                              {
                                 Result=cMain.ChangeActiveStorage(newStgIdx, stgIdx);
                                 if (Result.Code == 0)
                                    stgIdx = newStgIdx;
                                 else
                                    stgIdx = cConst.UNDEFINED;
                              }

                              // Ret and Msg hold the result of the last switch that was attempted.
                              Ret = Result.Code;
                              Msg = Result.Description;

                              // SetProtocolAndCommChan runs only while ActiveModule.SettingSet is
                              // false. After it first succeeds the flag stays set, so later
                              // devices skip this call.
                              if (Ret == 0 && !cGroup.ActiveModule.SettingSet)
                              {
                                 Ret = cSetting.SetProtocolAndCommChan(prtIdx, chanIdx, false);
                                 if (Ret == 0)
                                    cGroup.ActiveModule.SettingSet = true;
                                 else
                                    Msg = cSetting.GetError(Ret);
                              }

                              // The session connection is set up only when CheckConnection does
                              // not report 1. When it is already up, Ret stays 0 and the device
                              // connect runs directly.
                              if (Ret == 0)
                              {
                                 if (cSetting.CheckConnection(cConst.SESSION_CONNECT) != 1)
                                    Ret = cSetting.SetConnection(cConst.SETTING_CONNECT_LAN_P2P_INTERFACE, cConst.SESSION_CONNECT, false, false, cMain.ParentControl.Handle);                                 
                                 if (Ret == 0)
                                 {
                                    Ret = cSetting.CommConnectToDevice(1, objSess, cMain.ParentControl.Handle);
                                    if (Ret == 0)                                    
                                       CommCnct = cConst.YES;                                    
                                    else
                                       Msg = cSetting.GetError(Ret);
                                 }
                                 else
                                    Msg = cSetting.GetError(Ret);
                              }

                              // The information connection follows the same check-then-set
                              // pattern, and only after the device connect succeeded.
                              if (Ret == 0)
                              {
                                 if (cSetting.CheckConnection(cConst.INFORMATION_CONNECT) != 1)                                                                    
                                    Ret = cSetting.SetConnection(cConst.SETTING_CONNECT_LAN_P2P_INTERFACE, cConst.INFORMATION_CONNECT, false, false, cMain.ParentControl.Handle);                                                                  
                                 if (Ret != 0)
                                    Msg = cSetting.GetError(Ret);
                              }

                              // Выполнение действий

                              if (Ret == 0)
                              {
                                 // Ret is 0 when this loop starts. The loop ends at the first
                                 // action that returns a nonzero code, at cancel, or at the end of
                                 // the queue.
                                 for (j = 0; j < ActionQueue.Length && cMain.RequestType != (int)cConst.RequestType.Cancel && Ret == 0; j++)
                                 {
                                    // When FillMainStruct returns false, the action and its pause
                                    // are skipped; Ret is unchanged, so the loop moves to the next
                                    // entry.
                                    if (FillMainStruct(ID, ActionQueue[j].ActionType, ActionQueue[j].ActionIndex))
                                    {
                                       // Every branch first sets SectionID, PageID and
                                       // TaskActionCaption, then sends one or more requests. A
                                       // later request in a branch runs only if the earlier one
                                       // returned 0 and no cancel was raised.
                                       switch (ActionQueue[j].ActionType)                                       
                                       {
                                          // Сессия
                                          case 1:                                             
                                             // Session actions use section 0 and no page.
                                             cMain.SectionID = 0;
                                             cMain.PageID = cConst.UNDEFINED;
                                             cMain.TaskActionCaption = ActiveTask.Actions.Session[ActionQueue[j].ActionIndex].ActionDesc.Caption + cConst.ACTION_PATH_SEPARATOR;
                                             switch (ActiveTask.Actions.Session[ActionQueue[j].ActionIndex].ActionDesc.ExecuteType)
                                             {
                                                // Установление сессии
                                                case 1:                                                   
                                                   
                                                   // Если используется общие параметры для сессии
                                                   if (!cGroup.Network.Objects[Device.ObjIdx].Devices[Device.DevIdx].UseSessionParam)
                                                   {
                                                      // Replaces the user name and password strings with
                                                      // the shared session parameters. The old BSTRs are
                                                      // freed first so they are not lost; the FreeBSTR
                                                      // calls after the loop then release these
                                                      // replacements.
                                                      Marshal.FreeBSTR(objSess.UserName);
                                                      Marshal.FreeBSTR(objSess.UserPass);                                                      
                                                      objSess.UserName = Marshal.StringToBSTR(cMain.SessionParam.UserName);
                                                      objSess.UserPass = Marshal.StringToBSTR(cMain.SessionParam.UserPass);
                                                      objSess.TimeOut = cMain.SessionParam.TimeOut;
                                                   }

                                                   // The last argument is true only on the last
                                                   // selected device; every request in this method
                                                   // passes it the same way.
                                                   Ret = cMain.ExecuteDeviceRequest(cConst.REQ_SESS_START, objSess, Device.ObjIdx, Device.DevIdx, (i == (cMain.CheckCount-1)), ShowError);
                                                   if (Ret == 0)
                                                   {
                                                      // After a successful session start, the device's
                                                      // session and exchange state and error text are
                                                      // copied back into DeviceDesc, so later actions see
                                                      // the new session.
                                                      cMain.DeviceDesc.SessionState = cGroup.Network.Objects[Device.ObjIdx].Devices[Device.DevIdx].SessionState;
                                                      cMain.DeviceDesc.State = cGroup.Network.Objects[Device.ObjIdx].Devices[Device.DevIdx].ExchangeState;
                                                      cMain.DeviceDesc.ErrorDescription = cGroup.Network.Objects[Device.ObjIdx].Devices[Device.DevIdx].ErrorDescription;
                                                   }
                                                   break;

                                                // Завершение сессии
                                                case 2:                                                   
                                                   Ret = cMain.ExecuteDeviceRequest(cConst.REQ_SESS_CLOSE, objSess, Device.ObjIdx, Device.DevIdx, (i == (cMain.CheckCount - 1)), ShowError);
                                                   break;

                                                // Поддержание сессии
                                                case 3:                                                   
                                                   Ret = cMain.ExecuteDeviceRequest(cConst.REQ_SESS_KEEP_ALIVE, objSess, Device.ObjIdx, Device.DevIdx, (i == (cMain.CheckCount - 1)), ShowError);
                                                   break;
                                                default:
                                                   break;
                                             }
                                             break;

                                          // Актуальные данные
                                          case 2:
                                             // DT actions keep PageID UNDEFINED, and each execute
                                             // type maps directly to one request with no
                                             // pre-check.
                                             cMain.SectionID = cConst.SECTION_DT;
                                             cMain.PageID = cConst.UNDEFINED;
                                             cMain.TaskActionCaption = ActiveTask.Actions.DT[ActionQueue[j].ActionIndex].ActionDesc.Caption + cConst.ACTION_PATH_SEPARATOR;
                                             switch (ActiveTask.Actions.DT[ActionQueue[j].ActionIndex].ActionDesc.ExecuteType)
                                             {
                                                // Общий
                                                case 1:                                                   
                                                   Ret = cMain.ExecuteDeviceRequest(cConst.REQ_VALS, objSess, Device.ObjIdx, Device.DevIdx, (i == (cMain.CheckCount - 1)), ShowError);
                                                   break;

                                                // Действующая фаза
                                                case 2:                                                   
                                                   Ret = cMain.ExecuteDeviceRequest(cConst.REQ_CURRENT_PHASE, objSess, Device.ObjIdx, Device.DevIdx, (i == (cMain.CheckCount - 1)), ShowError);
                                                   break;

                                                // Тариф энергии
                                                case 3:                                                   
                                                   Ret = cMain.ExecuteDeviceRequest(cConst.REQ_ENERGY_TARIFF, objSess, Device.ObjIdx, Device.DevIdx, (i == (cMain.CheckCount - 1)), ShowError);
                                                   break;
                                                default:
                                                   break;
                                             }
                                             break;

                                            // Информация
                                            case 3:
                                             // Info requests are gated by CheckInformation with
                                             // INFORMATION_GET. A failed check sets
                                             // cConst.CHECK_ERROR and sends nothing, which also
                                             // ends the action loop for this device.
                                             cMain.SectionID = cConst.SECTION_INFO;
                                             cMain.PageID = cConst.UNDEFINED;
                                             cMain.TaskActionCaption = ActiveTask.Actions.Info[ActionQueue[j].ActionIndex].ActionDesc.Caption + cConst.ACTION_PATH_SEPARATOR;
                                             switch (ActiveTask.Actions.Info[ActionQueue[j].ActionIndex].ActionDesc.ExecuteType)
                                             {
                                                // Общая
                                                case 1:
                                                   if (cMain.CheckInformation(i, cConst.INFORMATION_GET))
                                                      Ret = cMain.ExecuteDeviceRequest(cConst.REQ_INFOS, objSess, Device.ObjIdx, Device.DevIdx, (i == (cMain.CheckCount - 1)), ShowError);
                                                   else
                                                      Ret = cConst.CHECK_ERROR;
                                                   break;

                                                // Параметры связи
                                                case 2:
                                                   // Sends the literal request code 27 first and then
                                                   // REQ_SET_COMM_PARAMS. Both are behind the same
                                                   // CheckInformation gate, and the second runs only if
                                                   // the first returned 0 and no cancel was raised.
                                                   if (cMain.CheckInformation(i, cConst.INFORMATION_GET))
                                                      Ret = cMain.ExecuteDeviceRequest(27, objSess, Device.ObjIdx, Device.DevIdx, (i == (cMain.CheckCount - 1)), ShowError);
                                                   else
                                                      Ret = cConst.CHECK_ERROR;
                                                   
                                                   if (Ret == 0 && cMain.RequestType != (int)cConst.RequestType.Cancel)
                                                   {
                                                      if (cMain.CheckInformation(i, cConst.INFORMATION_GET))
                                                         Ret = cMain.ExecuteDeviceRequest(cConst.REQ_SET_COMM_PARAMS, objSess, Device.ObjIdx, Device.DevIdx, (i == (cMain.CheckCount - 1)), ShowError);
                                                      else
                                                         Ret = cConst.CHECK_ERROR;
                                                   }
                                                   break;
                                                default:
                                                   break;
                                             }
                                             break;

                                            // Команда
                                            case 4:
                                             // Command actions take their page from the command
                                             // description ID.
                                             cMain.SectionID = cConst.SECTION_CMD;                                             
                                             cMain.PageID = ActiveTask.Actions.Command[ActionQueue[j].ActionIndex].Desc.ID;
                                             cMain.TaskActionCaption = ActiveTask.Actions.Command[ActionQueue[j].ActionIndex].ActionDesc.Caption + cConst.ACTION_PATH_SEPARATOR;
                                             switch (ActiveTask.Actions.Command[ActionQueue[j].ActionIndex].ActionDesc.ExecuteType)
                                             {
                                                // Выполнить
                                                case 1:
                                                   // Runs the command only if CheckCommand with
                                                   // CMD_EXEC passes for device i; otherwise the step
                                                   // fails with cConst.CHECK_ERROR.
                                                   if (cMain.CheckCommand(i, cConst.CMD_EXEC))
                                                      Ret = cMain.ExecuteDeviceRequest(cConst.REQ_CMD_EXEC, objSess, Device.ObjIdx, Device.DevIdx, (i == (cMain.CheckCount - 1)), ShowError);
                                                   else
                                                      Ret = cConst.CHECK_ERROR;                                                   
                                                   break;
                                                default:
                                                   break;
                                             }
                                             break;

                                            // Параметры
                                            case 5:
                                             // Config actions take their page from the config
                                             // description ID. Every variant checks
                                             // CheckConfiguration for device i before each
                                             // request.
                                             cMain.SectionID = cConst.SECTION_CONFIG;                                             
                                             cMain.PageID = ActiveTask.Actions.Config[ActionQueue[j].ActionIndex].Desc.ID;
                                             cMain.TaskActionCaption = ActiveTask.Actions.Config[ActionQueue[j].ActionIndex].ActionDesc.Caption + cConst.ACTION_PATH_SEPARATOR;
                                             switch (ActiveTask.Actions.Config[ActionQueue[j].ActionIndex].ActionDesc.ExecuteType)
                                             {
                                                // Запросить
                                                case 1:
                                                   // Read only, gated by CheckConfiguration with
                                                   // CFG_USER and CFG_ACT.
                                                   if (cMain.CheckConfiguration(cConst.CFG_USER, cConst.CFG_ACT, i, cConst.CFG_GET))
                                                      Ret = cMain.ExecuteDeviceRequest(cConst.REQ_CFGS, objSess, Device.ObjIdx, Device.DevIdx, (i == (cMain.CheckCount - 1)), ShowError);
                                                   else
                                                      Ret = cConst.CHECK_ERROR;                                                   
                                                   break;

                                                // Установить
                                                case 2:
                                                   // Write only, gated by CheckConfiguration with
                                                   // CFG_SET and CFG_ACT.
                                                   if (cMain.CheckConfiguration(cConst.CFG_SET, cConst.CFG_ACT, i, cConst.CFG_GET))
                                                      Ret = cMain.ExecuteDeviceRequest(cConst.REQ_SET_CFGS, objSess, Device.ObjIdx, Device.DevIdx, (i == (cMain.CheckCount - 1)), ShowError);
                                                   else
                                                      Ret = cConst.CHECK_ERROR;                                                   
                                                   break;

                                                // Запросить -> Установить
                                                case 3:
                                                   // Reads the configuration first. Only if the read
                                                   // succeeds is SetConfigCalc sent, behind a CFG_SET
                                                   // check that passes 1 in place of CFG_ACT.
                                                   if (cMain.CheckConfiguration(cConst.CFG_USER, cConst.CFG_ACT, i, cConst.CFG_GET))
                                                      Ret = cMain.ExecuteDeviceRequest(cConst.REQ_CFGS, objSess, Device.ObjIdx, Device.DevIdx, (i == (cMain.CheckCount - 1)), ShowError);
                                                   else
                                                      Ret = cConst.CHECK_ERROR;

                                                   if (Ret == 0 && cMain.RequestType != (int)cConst.RequestType.Cancel)
                                                   {
                                                      if (cMain.CheckConfiguration(cConst.CFG_SET, 1, i, cConst.CFG_GET))
                                                         Ret = cMain.ExecuteDeviceRequest((int)cConst.RequestType.SetConfigCalc, objSess, Device.ObjIdx, Device.DevIdx, (i == (cMain.CheckCount - 1)), ShowError);
                                                      else
                                                         Ret = cConst.CHECK_ERROR;                                                      
                                                   }
                                                   break;

                                                // Установить -> Запросить
                                                case 4:
                                                   // Sends REQ_SET_CFGS behind a CFG_SET check that
                                                   // passes 1 in place of CFG_ACT.
                                                   if (cMain.CheckConfiguration(cConst.CFG_SET, 1, i, cConst.CFG_GET))
                                                      Ret = cMain.ExecuteDeviceRequest(cConst.REQ_SET_CFGS, objSess, Device.ObjIdx, Device.DevIdx, (i == (cMain.CheckCount - 1)), ShowError);
                                                   else
                                                      Ret = cConst.CHECK_ERROR;

                                                   // This branch runs the request second, and only if
                                                   // the set succeeded.
                                                   if (Ret == 0 && cMain.RequestType != (int)cConst.RequestType.Cancel)
                                                   {
                                                      // The follow-up read uses the UpdateConfigUSO
                                                      // request type, not REQ_CFGS as execute types 1 and
                                                      // 3 do.
                                                      if (cMain.CheckConfiguration(cConst.CFG_USER, 1, i, cConst.CFG_GET))
                                                         Ret = cMain.ExecuteDeviceRequest((int)cConst.RequestType.UpdateConfigUSO, objSess, Device.ObjIdx, Device.DevIdx, (i == (cMain.CheckCount - 1)), ShowError);
                                                      else
                                                         Ret = cConst.CHECK_ERROR;                                                      
                                                   }
                                                   break;
                                                default:
                                                   break;
                                             }
                                             break;

                                            // Состояния
                                            case 6:
                                             // State actions take their page from the state
                                             // description ID.
                                             cMain.SectionID = cConst.SECTION_STATE;                                             
                                             cMain.PageID = ActiveTask.Actions.State[ActionQueue[j].ActionIndex].Desc.ID;
                                             cMain.TaskActionCaption = ActiveTask.Actions.State[ActionQueue[j].ActionIndex].ActionDesc.Caption + cConst.ACTION_PATH_SEPARATOR;
                                             switch (ActiveTask.Actions.State[ActionQueue[j].ActionIndex].ActionDesc.ExecuteType)
                                             {
                                                // Запросить
                                                case 1:
                                                   // Read only: one REQ_STATE request behind CheckState
                                                   // with CFG_USER and CFG_ACT.
                                                   if (cMain.CheckState(cConst.CFG_USER, cConst.CFG_ACT, i, cConst.CFG_GET))
                                                      Ret = cMain.ExecuteDeviceRequest(cConst.REQ_STATE, objSess, Device.ObjIdx, Device.DevIdx, (i == (cMain.CheckCount - 1)), ShowError);
                                                   else
                                                      Ret = cConst.CHECK_ERROR;                                                   
                                                   break;
                                                // Reads the state with REQ_STATE, then, if that
                                                // succeeded and no cancel was raised, sends
                                                // REQ_SET_STATE behind a CFG_SET check that passes
                                                // 1.
                                                case 2:
                                                   if (cMain.CheckState(cConst.CFG_USER, cConst.CFG_ACT, i, cConst.CFG_GET))
                                                      Ret = cMain.ExecuteDeviceRequest(cConst.REQ_STATE, objSess, Device.ObjIdx, Device.DevIdx, (i == (cMain.CheckCount - 1)), ShowError);
                                                   else
                                                      Ret = cConst.CHECK_ERROR;                                                   

                                                   if (Ret == 0 && cMain.RequestType != (int)cConst.RequestType.Cancel)
                                                   {
                                                      if (cMain.CheckState(cConst.CFG_SET, 1, i, cConst.CFG_GET))
                                                         Ret = cMain.ExecuteDeviceRequest(cConst.REQ_SET_STATE, objSess, Device.ObjIdx, Device.DevIdx, (i == (cMain.CheckCount - 1)), ShowError);
                                                      else
                                                         Ret = cConst.CHECK_ERROR;                                                      
                                                   }
                                                   break;
                                                default:
                                                   break;
                                             }
                                             break;

                                            // Данные
                                            case 7:
                                             // Data actions take their page from the data
                                             // description ID. The ExecuteSetting flag adds a
                                             // setting request ahead of the value requests.
                                             cMain.SectionID = cConst.SECTION_DATA;                                             
                                             cMain.PageID = ActiveTask.Actions.Data[ActionQueue[j].ActionIndex].Desc.ID;
                                             cMain.TaskActionCaption = ActiveTask.Actions.Data[ActionQueue[j].ActionIndex].ActionDesc.Caption + cConst.ACTION_PATH_SEPARATOR;
                                             switch (ActiveTask.Actions.Data[ActionQueue[j].ActionIndex].ActionDesc.ExecuteType)
                                             {
                                                // Запросить показания
                                                case 1:
                                                   // With ExecuteSetting false no setting request is
                                                   // sent, and Ret is still 0 from the loop start, so
                                                   // the value request below runs.
                                                   if (ActiveTask.Actions.Data[ActionQueue[j].ActionIndex].Desc.ExecuteSetting)
                                                   {
                                                      if (cMain.CheckDataSetting(cConst.CFG_SET, i, cConst.CFG_GET))                                                         
                                                         Ret = cMain.ExecuteDeviceRequest(cConst.REQ_DATA_SETTING, objSess, Device.ObjIdx, Device.DevIdx, (i == (cMain.CheckCount - 1)), ShowError);
                                                      else
                                                         Ret = cConst.CHECK_ERROR;                                                                                                            
                                                   }

                                                   // Value read, gated by CheckData with DATA_VAL; it
                                                   // is skipped if the setting request failed or a
                                                   // cancel was raised.
                                                   if (Ret == 0 && cMain.RequestType != (int)cConst.RequestType.Cancel)
                                                   {                                                      
                                                      if (cMain.CheckData(cConst.DATA_VAL, i, cConst.CFG_GET))
                                                         Ret = cMain.ExecuteDeviceRequest(cConst.REQ_DATA_VALS, objSess, Device.ObjIdx, Device.DevIdx, (i == (cMain.CheckCount - 1)), ShowError);
                                                      else
                                                         Ret = cConst.CHECK_ERROR;                                                      
                                                   }                                                   
                                                   break;

                                                // Запросить показания -> Установить показания
                                                case 2:
                                                   // Execute type 2 runs the optional setting request,
                                                   // then the value read, then a combined write of
                                                   // values and settings; each step needs the one
                                                   // before it to have returned 0.
                                                   if (ActiveTask.Actions.Data[ActionQueue[j].ActionIndex].Desc.ExecuteSetting)
                                                   {
                                                      if (cMain.CheckDataSetting(cConst.CFG_SET, i, cConst.CFG_GET))
                                                         Ret = cMain.ExecuteDeviceRequest(cConst.REQ_DATA_SETTING, objSess, Device.ObjIdx, Device.DevIdx, (i == (cMain.CheckCount - 1)), ShowError);
                                                      else
                                                         Ret = cConst.CHECK_ERROR;                                                      
                                                   }

                                                   if (Ret == 0 && cMain.RequestType != (int)cConst.RequestType.Cancel)
                                                   {
                                                      if (cMain.CheckData(cConst.DATA_VAL, i, cConst.CFG_GET))
                                                         Ret = cMain.ExecuteDeviceRequest(cConst.REQ_DATA_VALS, objSess, Device.ObjIdx, Device.DevIdx, (i == (cMain.CheckCount - 1)), ShowError);
                                                      else
                                                         Ret = cConst.CHECK_ERROR;                                                      
                                                   }
                                                                                                      
                                                   if (Ret == 0 && cMain.RequestType != (int)cConst.RequestType.Cancel)
                                                   {
                                                      // The combined write needs both CheckDataSetting and
                                                      // CheckData with CFG_SET to pass; if either fails,
                                                      // the step fails with cConst.CHECK_ERROR.
                                                      if (cMain.CheckDataSetting(cConst.CFG_SET, i, cConst.CFG_GET) && cMain.CheckData(cConst.CFG_SET, i, cConst.CFG_GET))
                                                         Ret = cMain.ExecuteDeviceRequest(cConst.REQ_DATA_VALS_AND_SETTINGS, objSess, Device.ObjIdx, Device.DevIdx, (i == (cMain.CheckCount - 1)), ShowError);
                                                      else
                                                         Ret = cConst.CHECK_ERROR;
                                                   }
                                                   break;

                                                // Установить показания
                                                case 3:
                                                   // Execute type 3 skips the value read and goes from
                                                   // the optional setting request straight to the
                                                   // combined write.
                                                   if (ActiveTask.Actions.Data[ActionQueue[j].ActionIndex].Desc.ExecuteSetting)
                                                   {
                                                      if (cMain.CheckDataSetting(cConst.CFG_SET, i, cConst.CFG_GET))
                                                         Ret = cMain.ExecuteDeviceRequest(cConst.REQ_DATA_SETTING, objSess, Device.ObjIdx, Device.DevIdx, (i == (cMain.CheckCount - 1)), ShowError);
                                                      else
                                                         Ret = cConst.CHECK_ERROR;                                                      
                                                   }

                                                   if (Ret == 0 && cMain.RequestType != (int)cConst.RequestType.Cancel)
                                                   {
                                                      if (cMain.CheckDataSetting(cConst.CFG_SET, i, cConst.CFG_GET) && cMain.CheckData(cConst.CFG_SET, i, cConst.CFG_GET))
                                                         Ret = cMain.ExecuteDeviceRequest(cConst.REQ_DATA_VALS_AND_SETTINGS, objSess, Device.ObjIdx, Device.DevIdx, (i == (cMain.CheckCount - 1)), ShowError);
                                                      else
                                                         Ret = cConst.CHECK_ERROR;
                                                   }
                                                   break;
                                                default:
                                                   break;
                                             }
                                             break;

                                            // Журнал
                                            case 8:
                                             // Journal actions take their page from the journal
                                             // description ID.
                                             cMain.SectionID = cConst.SECTION_JOURNAL;                                             
                                             cMain.PageID = ActiveTask.Actions.Journal[ActionQueue[j].ActionIndex].Desc.ID;
                                             cMain.TaskActionCaption = ActiveTask.Actions.Journal[ActionQueue[j].ActionIndex].ActionDesc.Caption + cConst.ACTION_PATH_SEPARATOR;
                                             switch (ActiveTask.Actions.Journal[ActionQueue[j].ActionIndex].ActionDesc.ExecuteType)
                                             {
                                                // Запросить
                                                case 1:
                                                   // Read only, gated by CheckJournal with JOURNAL_VAL.
                                                   if (cMain.CheckJournal(cConst.JOURNAL_VAL, i, cConst.CFG_GET))
                                                      Ret = cMain.ExecuteDeviceRequest(cConst.REQ_JOURNAL_VALS, objSess, Device.ObjIdx, Device.DevIdx, (i == (cMain.CheckCount - 1)), ShowError);
                                                   else
                                                      Ret = cConst.CHECK_ERROR;                                                      
                                                   break;

                                                // Запросить -> Очистить
                                                case 2:
                                                   // Reads the journal first, so a clear is never sent
                                                   // for a journal that was not read.
                                                   if (cMain.CheckJournal(cConst.JOURNAL_VAL, i, cConst.CFG_GET))
                                                      Ret = cMain.ExecuteDeviceRequest(cConst.REQ_JOURNAL_VALS, objSess, Device.ObjIdx, Device.DevIdx, (i == (cMain.CheckCount - 1)), ShowError);
                                                   else
                                                      Ret = cConst.CHECK_ERROR;
                                                   
                                                   if (Ret == 0 && cMain.RequestType != (int)cConst.RequestType.Cancel)
                                                   {
                                                      // The clear has its own gate, CheckJournal with
                                                      // JOURNAL_SET.
                                                      if (cMain.CheckJournal(cConst.JOURNAL_SET, i, cConst.CFG_GET))
                                                         Ret = cMain.ExecuteDeviceRequest(cConst.REQ_JOURNAL_CLEAR, objSess, Device.ObjIdx, Device.DevIdx, (i == (cMain.CheckCount - 1)), ShowError);
                                                      else
                                                         Ret = cConst.CHECK_ERROR;                                                      
                                                   }
                                                   break;
                                                default:
                                                   break;
                                             }
                                             break;
                                          default:
                                             break;
                                       }

                                       // Задержка
                                       if (ActionQueue[j].Reserved > 0 && Ret == 0 && cMain.RequestType != (int)cConst.RequestType.Cancel)
                                       {
                                          // The caption is cleared during the pause, and the wait
                                          // request type shows the countdown in the progress
                                          // dialog.
                                          cMain.TaskActionCaption = "";
                                          cMain.RequestType = cConst.REQ_WAIT;
                                          // Counts down in whole seconds, each made of ten 100 ms
                                          // sleeps that check cancel between them. For example,
                                          // Reserved 3 shows 3, 2 and 1 over about three seconds,
                                          // and a cancel ends it within about 100 ms.
                                          for (waitTimer = ActionQueue[j].Reserved; (waitTimer > 0) && cMain.RequestType != (int)cConst.RequestType.Cancel; waitTimer--)
                                          {
                                             // The countdown is shown by rewriting the shared wait
                                             // description in cConst.REQUEST_DESC and refreshing
                                             // the dialog without advancing it.
                                             cConst.REQUEST_DESC[cConst.REQ_WAIT - 1] = cConst.REQ_WAIT_TIMER_DESC + " (" + waitTimer.ToString() + " " + cConst.SECOND_DESC + ")";
                                             cMain.AddToProgressDlg(0, false);
                                             for (k = 1; (k <= 10) && cMain.RequestType != (int)cConst.RequestType.Cancel; k++)
                                                System.Threading.Thread.Sleep(100);
                                          }
                                          // Puts the plain wait description back so later waits do
                                          // not show a stale count.
                                          cConst.REQUEST_DESC[cConst.REQ_WAIT - 1] = cConst.REQ_WAIT_TIMER_DESC;
                                       }
                                    }
                                 }

                                 // The device link is closed only on the last selected device or
                                 // after a cancel. For earlier devices it is left open when the
                                 // loop moves on.
                                 if (CommCnct == cConst.YES)
                                 {
                                    if (i == (cMain.CheckCount-1) || cMain.RequestType == (int)cConst.RequestType.Cancel)                                    
                                       cSetting.CommConnectToDevice(0, objSess, cMain.ParentControl.Handle);
                                 }

                                 // Releases the unmanaged strings allocated for this device's
                                 // session block, including any replaced during a session start.
                                 Marshal.FreeBSTR(objSess.Identifier);
                                 Marshal.FreeBSTR(objSess.UserName);
                                 Marshal.FreeBSTR(objSess.UserPass);
                              }
                              else
                              {
                                 // Shown only when the task asks for messages. The second argument
                                 // is true while more devices remain, and a No answer writes 0
                                 // into RequestType.
                                 if (ActiveTask.Desc.ShowMessages == 0)
                                 {
                                    if (cMain.ShowExchangeErrorDlg(Msg, (i != (cMain.CheckCount-1))) == DialogResult.No)
                                       cMain.RequestType = 0;
                                 }

                                 // A device that failed before its actions moves the progress bar
                                 // by its full RequestCount, so the total CheckCount ×
                                 // RequestCount still comes out even.
                                 cMain.AddToProgressDlg(cMain.RequestCount, true);
                                 // The failure is recorded on the device itself, with the message
                                 // from whichever setup step failed.
                                 cGroup.SetExchangeState(Device.ObjIdx, Device.DevIdx, cConst.EXCHANGE_ERROR);
                                 cGroup.SetErrorDescription(Device.ObjIdx, Device.DevIdx, Msg);
                              }
                           }
                        }

                        // The shared structures, progress dialog, task flag and caption are
                        // cleared once after all devices, including after a cancel.
                        cMain.AllStructInit();
                        cMain.CloseProgressDlg();
                        cMain.TaskExecute = false;
                        cMain.TaskActionCaption = "";
                        // Restores defaults using the last indices reached, which can be UNDEFINED
                        // if a switch failed on the last device handled.
                        cMain.LoadDefaultSetting(prtIdx, chanIdx, stgIdx);                           
                     }
                  }
                  else
                  {
                     // CheckActiveTask rejected the loaded task for this device type.
                     Ret = cConst.CHECK_ERROR;
                     MessageBox.Show(cConst.TASK_STRUCT_ERROR, cConst.ERROR_SET_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                  }
               }
               else
               {
                  // Ret stays 0 here, so having no selected device is reported only through this
                  // message.
                  MessageBox.Show(cConst.NO_CHECK_DEVICE, cConst.ERROR_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
               }
            }
            else
            {
               // The task file could not be loaded.
               Ret = cConst.CHECK_ERROR;
               MessageBox.Show(cConst.TASK_STRUCT_ERROR, cConst.ERROR_SET_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }
         }
         finally
         {
            // Always undoes the ShowMessages override, even when a request throws.
            cMain.MasterWorkShowErrors = oldShowError;
         }

         // These lines run only when the try block finishes without an exception; they put back
         // the caller's section and page.
         cMain.SectionID = oldSection;
         cMain.PageID = oldPage;

         // 0, the last nonzero step or setup code, or cConst.CHECK_ERROR, as described above.
         return Ret;
      }
   }
}
