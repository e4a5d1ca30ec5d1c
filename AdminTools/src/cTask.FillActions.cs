/*
 * Copies task-action settings both ways between the shared cMain page structures and the stored
 * actions of ActiveTask, and checks a whole task before it runs. FillTaskAction saves the current
 * cMain state into one stored action, picked by type and index, through a per-type copier. The
 * FillMain*Struct methods go the other way for config, state, data and journal actions, after
 * reloading the page template named by the action's ID. CheckActiveTask walks every action type in
 * a fixed order; for each enabled action it checks the user's rights, loads the action through
 * FillMainStruct, lets the matching cMain check routine count its requests, and places the action
 * in ActionQueue at the action's own Queue position. On success the total request count is left in
 * cMain.RequestCount; on any failure the queue is emptied and the count is zeroed, and all of this
 * works on the shared static ActiveTask, ActionQueue and cMain state.
 */
using System;
using System.Windows.Forms;

namespace AdminTools
{
    public partial class cTask
    {
        // заполнение структуры конфигурирования основной программы
        private static bool FillMainConfigStruct(int Index)
        {
            // загрузка шаблона конфигурирования из файла
            cMain.LoadConfigPageFromFile(ActiveTask.Actions.Config[Index].Desc.ID);
            // заполнить структуру значений
            for (int iStr = 0; iStr < ActiveTask.Actions.Config[Index].Desc.Group.Length; iStr++)
            {
                // The loop bounds come from the stored action, but the same indices also address
                // cMain.Config. The template loaded above must therefore have at least as many
                // groups, parameters and values as the saved action, or the indexing throws
                // IndexOutOfRangeException.
                for (int byRow = 0; byRow < ActiveTask.Actions.Config[Index].Desc.Group[iStr].Parameter.Length; byRow++)
                {
                    // Only State and each Value entry are taken from the saved action.
                    // ActiveGroup, ParamNum and ParamNumChecked, which FillConfigTaskAction saves,
                    // are not copied back by this method, so cMain keeps its current values for
                    // them.
                    cMain.Config.Group[iStr].Parameter[byRow].State = ActiveTask.Actions.Config[Index].Desc.Group[iStr].Parameter[byRow].State;
                    // A parameter with an empty Value array copies only its State; one with three
                    // values copies Value[0], Value[1] and Value[2] in that order.
                    for (int iVal = 0; iVal < ActiveTask.Actions.Config[Index].Desc.Group[iStr].Parameter[byRow].Value.Length; iVal++)
                    {
                        cMain.Config.Group[iStr].Parameter[byRow].Value[iVal].Value = ActiveTask.Actions.Config[Index].Desc.Group[iStr].Parameter[byRow].Value[iVal].Value;
                    }
                }
            }
            // Returns true with no false path, so a caller checking the result sees either success
            // or an exception raised during the copy.
            return true;
        }
        
        // заполнение структуры состояния основной программы
        private static bool FillMainStateStruct(int Index)
        {
            // загрузка шаблона состояния из файла
            cMain.LoadStatePageFromFile(ActiveTask.Actions.State[Index].Desc.ID);
            // заполнить структуру значений
            for (int iStr = 0; iStr < ActiveTask.Actions.State[Index].Desc.Group.Length; iStr++)
            {
                // This is the same index-aligned copy as the config case. The stored group and
                // parameter counts drive the loops and must not exceed those of cMain.State after
                // the template load.
                for (int byRow = 0; byRow < ActiveTask.Actions.State[Index].Desc.Group[iStr].Parameter.Length; byRow++)
                {
                    // Only the Checked flag of each parameter is restored. The ActiveGroup and
                    // per-group counts saved by FillStateTaskAction are not written back here.
                    cMain.State.Group[iStr].Parameter[byRow].Checked = ActiveTask.Actions.State[Index].Desc.Group[iStr].Parameter[byRow].Checked;
                }
            }
            // Like the config loader, this method has no false path.
            return true;
        }
        
        // заполнение структуры чтения данных основной программы
        private static bool FillMainDataStruct(int Index)
        {
            // загрузка шаблона чтения данных из файла
            cMain.LoadDataPageFromFile(ActiveTask.Actions.Data[Index].Desc.ID);
            // заполнить тип глубины опроса
            cMain.Data.DeepPeriodType = ActiveTask.Actions.Data[Index].Desc.DeepPeriodType;
            // заполнить значение глубины опроса
            cMain.Data.DeepPeriodCount = ActiveTask.Actions.Data[Index].Desc.DeepPeriodCount;
            // выполнить установку параметров на НО
            cMain.Data.ExecuteSetting = ActiveTask.Actions.Data[Index].Desc.ExecuteSetting;
            // заполнить структуру параметров профиля входа
            for (int byPage = 0; byPage < ActiveTask.Actions.Data[Index].Desc.AP.Length; byPage++)
            {
                // AP, MC and Tariff are restored one after another. Each loop is bounded by the
                // stored array length and indexes cMain.Data at the same positions, so an empty
                // stored array leaves the matching cMain flags as they were.
                cMain.Data.AP[byPage].Checked = ActiveTask.Actions.Data[Index].Desc.AP[byPage].Checked;
            }
            // заполнить структуру параметров профилей мощности
            for (int byPage = 0; byPage < ActiveTask.Actions.Data[Index].Desc.MC.Length; byPage++)
            {
                // This uses the same position-by-position rule as AP: cMain.Data.MC must be at
                // least as long as the stored MC array.
                cMain.Data.MC[byPage].Checked = ActiveTask.Actions.Data[Index].Desc.MC[byPage].Checked;
            }
            // заполнить структуру параметров профилей потребления
            for (int byPage = 0; byPage < ActiveTask.Actions.Data[Index].Desc.Tariff.Length; byPage++)
            {
                // This uses the same rule for Tariff flags; the stored array length decides how
                // many cMain entries are overwritten.
                cMain.Data.Tariff[byPage].Checked = ActiveTask.Actions.Data[Index].Desc.Tariff[byPage].Checked;
            }
            // FixedTypes, ValType, PeriodType and PeriodCount, which FillDataTaskAction stores,
            // are not set here. cMain.Data keeps whatever values it holds for those fields.
            return true;
        }
        
        // заполнение структуры чтения журналов основной программы
        private static bool FillMainJournalStruct(int Index)
        {
            // загрузка шаблона чтения журналов из файла
            cMain.LoadJournalPageFromFile(ActiveTask.Actions.Journal[Index].Desc.ID);
            // заполнить тип глубины опроса
            cMain.Journal.DeepPeriodType = ActiveTask.Actions.Journal[Index].Desc.DeepPeriodType;
            // заполнить значение глубины опроса
            cMain.Journal.DeepPeriodCount = ActiveTask.Actions.Journal[Index].Desc.DeepPeriodCount;
            // заполнить список выбранных источников
            for (int by = 0; by < ActiveTask.Actions.Journal[Index].Desc.Source.Length; by++)
            {
                // Each source's Checked flag is restored by position. cMain.Journal.Source must be
                // at least as long as the stored Source array.
                cMain.Journal.Source[by].Checked = ActiveTask.Actions.Journal[Index].Desc.Source[by].Checked;
            }
            // Returns true with no false path, like the other FillMain*Struct methods.
            return true;
        }
        
        // заполнение структуры действия задания
        public static bool FillTaskAction(int DeviceID, byte ActionType, int Index)
        {
            // Stays false unless a per-type copier runs. A failed CheckTaskAction, an unknown
            // ActionType or an Index past the end of the matching array all give false, and the
            // stored actions are left unchanged.
            bool bAccess = false;
            // CheckTaskAction is passed false as its third argument and gates the whole copy. When
            // it returns false the cursor is not touched and nothing is copied.
            if (CheckTaskAction(ActionType, Index, false, DeviceID))
            {
                // The wait cursor covers only the copy step and is reset to Default after the
                // switch, whichever branch ran.
                Cursor.Current = Cursors.WaitCursor;
                // Each case casts its eTYPE_ACTION member to byte to match the byte ActionType
                // parameter.
                switch (ActionType)
                {
                    case (byte)cConst.eTYPE_ACTION.SESSION:
                        // Only the upper bound is tested. For example, with three session actions,
                        // Index 0 to 2 are copied, while Index 3 skips the copy and the method
                        // returns false.
                        if (Index < ActiveTask.Actions.Session.Length)
                            bAccess = FillSessionTaskAction(Index);
                        break;
                    case (byte)cConst.eTYPE_ACTION.DT:
                        // The DT copier changes nothing, so an in-range DT index that passes
                        // CheckTaskAction returns true without altering the stored action.
                        if (Index < ActiveTask.Actions.DT.Length)
                            bAccess = FillDTTaskAction(Index);
                        break;
                    case (byte)cConst.eTYPE_ACTION.INFO:
                        if (Index < ActiveTask.Actions.Info.Length)
                            bAccess = FillInfoTaskAction(Index);
                        break;
                    case (byte)cConst.eTYPE_ACTION.COMMAND:
                        if (Index < ActiveTask.Actions.Command.Length)
                            bAccess = FillCommandTaskAction(Index);
                        break;
                    case (byte)cConst.eTYPE_ACTION.CONFIG:
                        // Config and state copies read from two cMain sources each, the page
                        // object for layout counts and the data object for values, so both must be
                        // loaded for the same page.
                        if (Index < ActiveTask.Actions.Config.Length)
                            bAccess = FillConfigTaskAction(Index);
                        break;
                    case (byte)cConst.eTYPE_ACTION.STATE:
                        if (Index < ActiveTask.Actions.State.Length)
                            bAccess = FillStateTaskAction(Index);
                        break;
                    case (byte)cConst.eTYPE_ACTION.DATA:
                        // The data copier stores period bounds only when cMain.Data.FixedTypes is
                        // set and clears them otherwise.
                        if (Index < ActiveTask.Actions.Data.Length)
                            bAccess = FillDataTaskAction(Index);
                        break;
                    case (byte)cConst.eTYPE_ACTION.JOURNAL:
                        if (Index < ActiveTask.Actions.Journal.Length)
                            bAccess = FillJournalTaskAction(Index);
                        break;
                    // An ActionType outside the eight listed values leaves bAccess false, and the
                    // call reports failure after the cursor is reset.
                    default:
                        break;
                }
                Cursor.Current = Cursors.Default;
            }
            // True means the copier ran and reported success. The per-type copiers have no false
            // path, so false comes only from the gate, the type or the index.
            return bAccess;
        }

        // заполнение структуры действия задания - сессия
        private static bool FillSessionTaskAction(int Index)
        {
            // заполнить данные сессии
            ActiveTask.Actions.Session[Index].Desc.UserName = cMain.SessionParam.UserName;
            // The password is stored in the action the same way as the user name, with no change
            // made to it in this method.
            ActiveTask.Actions.Session[Index].Desc.UserPass = cMain.SessionParam.UserPass;
            // TimeOut is copied as is, with no range check here.
            ActiveTask.Actions.Session[Index].Desc.TimeOut = cMain.SessionParam.TimeOut;
            // Returns true with no false path; the three session fields are the only ones written.
            return true;
        }

        // заполнение структуры действия задания - тарифное расписание
        private static bool FillDTTaskAction(int Index)
        {
            // Reports success without writing any field of ActiveTask.Actions.DT[Index].
            return true;
        }

        // заполнение структуры действия задания - информация
        private static bool FillInfoTaskAction(int Index)
        {
            // заполнить порядковый номер счетчика
            ActiveTask.Actions.Info[Index].Desc.NumberCheck = cMain.InfoPage.NumberCheck;
            // заполнить номер счетчика
            ActiveTask.Actions.Info[Index].Desc.NumberStr = cMain.InfoPage.NumberStr;
            // заполнить массив выбранной информации
            for (int iStr = 0; iStr < ActiveTask.Actions.Info[ActiveTask.Actions.Info.Length-1].Desc.Items.Length; iStr++)
            {
                // Each item's State flag is copied from cMain.Info.Items at the same position.
                ActiveTask.Actions.Info[Index].Desc.Items[iStr].State = cMain.Info.Items[iStr].State;
            }
            // Returns true after the two number fields and the item flags have been written.
            return true;
        }

        // заполнение структуры действия задания - команды
        private static bool FillCommandTaskAction(int Index)
        {
            // заполнить все элементы
            for (int iStr = 0; iStr < ActiveTask.Actions.Command[Index].Desc.Value.Length; iStr++)
            {
                // Copies each command value by position; cMain.Command.Value must be at least as
                // long as the stored Value array. An empty stored array copies nothing.
                ActiveTask.Actions.Command[Index].Desc.Value[iStr].Value = cMain.Command.Value[iStr].Value;
            }
            // Returns true with no false path.
            return true;
        }

        // заполнение структуры действия задания - конфигурирование
        private static bool FillConfigTaskAction(int Index)
        {
            // заполнить позицию комбобокса страницы
            ActiveTask.Actions.Config[Index].Desc.ActiveGroup = cMain.ConfigPage.ActiveGroup;
            // заполнить все группы параметров и их параметры
            for (int iStr = 0; iStr < ActiveTask.Actions.Config[Index].Desc.Group.Length; iStr++)
            {
                // заполнить количество строк отображаемых на экране
                ActiveTask.Actions.Config[Index].Desc.Group[iStr].ParamNum = cMain.ConfigPage.Group[iStr].ParamNum;
                // заполнить количество строк отмеченных флагами
                ActiveTask.Actions.Config[Index].Desc.Group[iStr].ParamNumChecked = cMain.ConfigPage.Group[iStr].ParamNumChecked;
                // ParamNum and ParamNumChecked come from cMain.ConfigPage, while the parameter
                // states and values come from cMain.Config. Both must describe the same group
                // layout, because one iStr index addresses them all.
                for (int byRow = 0; byRow < ActiveTask.Actions.Config[Index].Desc.Group[iStr].Parameter.Length; byRow++)
                {
                    // This mirrors FillMainConfigStruct in the other direction: State first, then
                    // every Value entry of the same parameter.
                    ActiveTask.Actions.Config[Index].Desc.Group[iStr].Parameter[byRow].State = cMain.Config.Group[iStr].Parameter[byRow].State;
                    for (int iVal = 0; iVal < ActiveTask.Actions.Config[Index].Desc.Group[iStr].Parameter[byRow].Value.Length; iVal++)
                    {
                        // Example: group 1, parameter 2, value 0 of the stored action receives
                        // cMain.Config.Group[1].Parameter[2].Value[0].Value.
                        ActiveTask.Actions.Config[Index].Desc.Group[iStr].Parameter[byRow].Value[iVal].Value = cMain.Config.Group[iStr].Parameter[byRow].Value[iVal].Value;
                    }
                }
            }
            // Returns true once every group, parameter and value has been copied.
            return true;
        }
        
        // заполнение структуры действия задания - состояние
        private static bool FillStateTaskAction(int Index)
        {
            // заполнить позицию комбобокса страницы
            ActiveTask.Actions.State[Index].Desc.ActiveGroup = cMain.StatePage.ActiveGroup;
            // заполнить все группы параметров и их параметры
            for (int iStr = 0; iStr < ActiveTask.Actions.State[Index].Desc.Group.Length; iStr++)
            {
                // заполнить количество строк отображаемых на экране
                ActiveTask.Actions.State[Index].Desc.Group[iStr].ParamNum = cMain.StatePage.Group[iStr].ParamNum;
                // заполнить количество строк отмеченных флагами
                ActiveTask.Actions.State[Index].Desc.Group[iStr].ParamNumChecked = cMain.StatePage.Group[iStr].ParamNumChecked;
                // The counts are read from cMain.StatePage and the Checked flags from cMain.State,
                // at the same group index.
                for (int byRow = 0; byRow < ActiveTask.Actions.State[Index].Desc.Group[iStr].Parameter.Length; byRow++)
                {
                    // Only the Checked flag of each parameter is saved; state parameters carry no
                    // values in this copy.
                    ActiveTask.Actions.State[Index].Desc.Group[iStr].Parameter[byRow].Checked = cMain.State.Group[iStr].Parameter[byRow].Checked;
                }
            }
            // Returns true with no false path.
            return true;
        }
        
        // заполнение структуры действия задания - чтение данных
        private static bool FillDataTaskAction(int Index)
        {
            // заполнить выбор системной даты в конец самого рабочего периода
            ActiveTask.Actions.Data[Index].Desc.FixedTypes = cMain.Data.FixedTypes;
            // When FixedTypes is false, the three period fields are set to NONE_TYPE, NONE_TYPE
            // and 0 instead of being copied. For example, with FixedTypes true and PeriodCount 5
            // the action stores 5, but with FixedTypes false it stores 0 whatever
            // cMain.Data.PeriodCount holds.
            if (cMain.Data.FixedTypes)
            {
                // заполнить выбор режима устройства
                ActiveTask.Actions.Data[Index].Desc.ValType = cMain.Data.ValType;
                // заполнить выбор типа границ интервала опроса
                ActiveTask.Actions.Data[Index].Desc.PeriodType = cMain.Data.PeriodType;
                // заполнить значение границ интервала опроса
                ActiveTask.Actions.Data[Index].Desc.PeriodCount = cMain.Data.PeriodCount;
            }
            else
            {
                // заполнить выбор режима устройства
                ActiveTask.Actions.Data[Index].Desc.ValType = (byte)cConst.eGROUP_VAL_TYPE.NONE_TYPE;
                // заполнить выбор типа границ интервала опроса
                ActiveTask.Actions.Data[Index].Desc.PeriodType = (byte)cConst.ePERIOD_TYPE.NONE_TYPE;
                // заполнить значение границ интервала опроса
                ActiveTask.Actions.Data[Index].Desc.PeriodCount = 0;
            }
            // заполнить тип глубины опроса
            ActiveTask.Actions.Data[Index].Desc.DeepPeriodType = cMain.Data.DeepPeriodType;
            // заполнить значение глубины опроса
            ActiveTask.Actions.Data[Index].Desc.DeepPeriodCount = cMain.Data.DeepPeriodCount;
            // заполнить выбор выполнения установки параметров на НО
            ActiveTask.Actions.Data[Index].Desc.ExecuteSetting = cMain.Data.ExecuteSetting;
            // заполнить структуру выбора чтения параметров профиля входа
            for (int byPage = 0; byPage < ActiveTask.Actions.Data[Index].Desc.AP.Length; byPage++)
            {
                // The AP, MC and Tariff flags are saved by position. Each loop is bounded by the
                // stored array length, so cMain.Data's arrays must be at least that long.
                ActiveTask.Actions.Data[Index].Desc.AP[byPage].Checked = cMain.Data.AP[byPage].Checked;
            }
            // заполнить структуру выбора чтения параметров профилей мощности
            for (int byPage = 0; byPage < ActiveTask.Actions.Data[Index].Desc.MC.Length; byPage++)
            {
                // This uses the same rule for the MC flags.
                ActiveTask.Actions.Data[Index].Desc.MC[byPage].Checked = cMain.Data.MC[byPage].Checked;
            }
            // заполнить структуру выбора чтения параметров профилей потребления
            for (int byPage = 0; byPage < ActiveTask.Actions.Data[Index].Desc.Tariff.Length; byPage++)
            {
                // This uses the same rule for the Tariff flags.
                ActiveTask.Actions.Data[Index].Desc.Tariff[byPage].Checked = cMain.Data.Tariff[byPage].Checked;
            }
            // Returns true once the period fields, deep-period fields, ExecuteSetting and all
            // three flag arrays have been written.
            return true;
        }

        // заполнение структуры действия задания - чтение журналов
        private static bool FillJournalTaskAction(int Index)
        {
            // заполнить тип глубины опроса
            ActiveTask.Actions.Journal[Index].Desc.DeepPeriodType = cMain.Journal.DeepPeriodType;
            // заполнить значение глубины опроса
            ActiveTask.Actions.Journal[Index].Desc.DeepPeriodCount = cMain.Journal.DeepPeriodCount;
            // заполнить список выбранных источников
            for (int by = 0; by < ActiveTask.Actions.Journal[Index].Desc.Source.Length; by++)
            {
                // Saves each source's Checked flag by position from cMain.Journal.Source.
                ActiveTask.Actions.Journal[Index].Desc.Source[by].Checked = cMain.Journal.Source[by].Checked;
            }
            // Returns true with no false path.
            return true;
        }

        // проверка прав доступа к действию задания
        private static bool CheckTaskActionAccess(byte UserType, byte ActionType, byte ExecuteType)
        {
            // Assigned in every branch of the switch below, so no initial value is needed.
            bool bResult;

            // UserType picks one of four access tables. Each table is indexed [ActionType,
            // ExecuteType], so both values must lie inside that table's dimensions, or the lookup
            // throws IndexOutOfRangeException.
            switch (UserType)
            {
                // тип пользователя 0 - пользователь
                case 0:
                    // The table entry is the answer itself: true allows this action type with this
                    // execute type for the given user type.
                    bResult = cConst.TaskActionUserAccess[ActionType, ExecuteType];
                    break;
                // тип пользователя 1 - оператор
                case 1:
                    bResult = cConst.TaskActionOperatorAccess[ActionType, ExecuteType];
                    break;
                // тип пользователя 2 - администратор
                case 2:
                    bResult = cConst.TaskActionAdminAccess[ActionType, ExecuteType];
                    break;
                // тип пользователя 3 - суперадминистратор
                case 3:
                    bResult = cConst.TaskActionSAdminAccess[ActionType, ExecuteType];
                    break;
                // остальные типы отсутствуют
                default:
                    // Any UserType above 3 is denied without reading a table; for example, type 4
                    // gets false.
                    bResult = false;
                    break;
            }
            // False here makes CheckActiveTask show the access error and stop checking the task.
            return bResult;
        }

        // проверить конфигурацию структуры задания в устройстве
        private static bool CheckActiveTask(int DeviceID)
        {
            // Running sum of the request estimates for all enabled actions. It is written to
            // cMain.RequestCount only if every check passes.
            ulong RequestCount = 0;
            // bErr is true while every check passes. Each loop condition also tests it, so the
            // first failure ends the current loop and makes every later loop skip its body. The
            // queue above is sized for every action of every type, enabled or not.
            bool bErr = true;
            // определить размер массива - список очереди выполнения действий

            ActionQueue = new QUEUE_ACTION_DESC[ActiveTask.Actions.Session.Length +
                                                ActiveTask.Actions.DT.Length +
                                                ActiveTask.Actions.Info.Length +
                                                ActiveTask.Actions.Command.Length +
                                                ActiveTask.Actions.Config.Length +
                                                ActiveTask.Actions.State.Length +
                                                ActiveTask.Actions.Data.Length +
                                                ActiveTask.Actions.Journal.Length];
            
            // проверить действия задания - сессия
            for (int byAction = 0; byAction < ActiveTask.Actions.Session.Length && bErr; byAction++)
            {
                // Actions whose ExecuteType is at or below NOT_EXECUTE are skipped entirely: no
                // access check, no loading, no count and no queue slot written.
                if (ActiveTask.Actions.Session[byAction].ActionDesc.ExecuteType > (byte)cConst.eEXECUTE_ACTION.NOT_EXECUTE)
                {
                    // проверить права доступа к действию
                    bErr = CheckTaskActionAccess(cMain.User.Type, (byte)cConst.eTYPE_ACTION.SESSION, ActiveTask.Actions.Session[byAction].ActionDesc.ExecuteType);
                    // Session actions run no cMain check routine, so only the access check and
                    // FillMainStruct can fail here.
                    if (bErr)
                    {
                        // загрузить данные действия задания в основные структуры
                        bErr = FillMainStruct(DeviceID, (byte)cConst.eTYPE_ACTION.SESSION, byAction);
                        if (bErr)
                        {
                            // увеличить счетчик в зависимости от типа выполнения
                            switch (ActiveTask.Actions.Session[byAction].ActionDesc.ExecuteType)
                            {
                                // A session action counts one request only for START, OPEN and
                                // CLOSE. Any other execute type adds nothing, but the action is
                                // still queued.
                                case (byte)cConst.eEXECUTE_ACTION.START:
                                case (byte)cConst.eEXECUTE_ACTION.OPEN:
                                case (byte)cConst.eEXECUTE_ACTION.CLOSE:
                                    // действие старт/открытия/закрытия выполняется в 1 запрос
                                    RequestCount++;
                                    break;
                            }
                            // заполнить элемент очереди выполнения действий задания
                            ActionQueue[ActiveTask.Actions.Session[byAction].ActionDesc.Queue].ActionType = (byte)cConst.eTYPE_ACTION.SESSION;
                            // The slot is chosen by the action's own Queue value, not by loop
                            // order, so Queue sets the run order across all types. The value must
                            // be below the total action count, and a later action with the same
                            // Queue value overwrites the earlier slot.
                            ActionQueue[ActiveTask.Actions.Session[byAction].ActionDesc.Queue].ActionIndex = byAction;
                            // Reserved carries the action's WaitTimer into the queue entry.
                            ActionQueue[ActiveTask.Actions.Session[byAction].ActionDesc.Queue].Reserved = ActiveTask.Actions.Session[byAction].ActionDesc.WaitTimer;
                        }
                    }
                    else
                    {
                        // Denied access shows the error box, and bErr stays false, which ends this
                        // loop and every remaining one.
                        MessageBox.Show(cConst.ACCESS_ERR_CAP, cConst.ERROR_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                }
            }
            // проверить действия задания - тарифное расписание
            for (int byAction = 0; byAction < ActiveTask.Actions.DT.Length && bErr; byAction++)
            {
                // DT actions are also counted without any cMain check routine; the estimate is
                // fixed per execute type.
                if (ActiveTask.Actions.DT[byAction].ActionDesc.ExecuteType > (byte)cConst.eEXECUTE_ACTION.NOT_EXECUTE)
                {
                    // проверить права доступа к действию
                    bErr = CheckTaskActionAccess(cMain.User.Type, (byte)cConst.eTYPE_ACTION.DT, ActiveTask.Actions.DT[byAction].ActionDesc.ExecuteType);
                    if (bErr)
                    {
                        // загрузить данные действия задания в основные структуры
                        bErr = FillMainStruct(DeviceID, (byte)cConst.eTYPE_ACTION.DT, byAction);
                        if (bErr)
                        {
                            // увеличить счетчик в зависимости от типа выполнения
                            switch (ActiveTask.Actions.DT[byAction].ActionDesc.ExecuteType)
                            {
                                // Example: one DT WRITE action and one DT COMPARE action add 1 + 2
                                // = 3 requests to the total.
                                case (byte)cConst.eEXECUTE_ACTION.WRITE:
                                    // действие запись выполняется в 1 запрос
                                    RequestCount++;
                                    break;
                                // READ and COMPARE share the fixed estimate of two requests.
                                case (byte)cConst.eEXECUTE_ACTION.READ:
                                case (byte)cConst.eEXECUTE_ACTION.COMPARE:
                                    // действие чтение/сравнение выполняется в 2 запроса
                                    RequestCount += 2;
                                    break;
                            }
                            // заполнить элемент очереди выполнения действий задания
                            ActionQueue[ActiveTask.Actions.DT[byAction].ActionDesc.Queue].ActionType = (byte)cConst.eTYPE_ACTION.DT;
                            ActionQueue[ActiveTask.Actions.DT[byAction].ActionDesc.Queue].ActionIndex = byAction;
                            ActionQueue[ActiveTask.Actions.DT[byAction].ActionDesc.Queue].Reserved = ActiveTask.Actions.DT[byAction].ActionDesc.WaitTimer;
                        }
                    }
                    else
                    {
                        // The same access-failure handling applies to every action type below.
                        MessageBox.Show(cConst.ACCESS_ERR_CAP, cConst.ERROR_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                }
            }   
            // проверить действия задания - информация
            for (int byAction = 0; byAction < ActiveTask.Actions.Info.Length && bErr; byAction++)
            {
                if (ActiveTask.Actions.Info[byAction].ActionDesc.ExecuteType > (byte)cConst.eEXECUTE_ACTION.NOT_EXECUTE)
                {
                    // проверить права доступа к действию
                    bErr = CheckTaskActionAccess(cMain.User.Type, (byte)cConst.eTYPE_ACTION.INFO, ActiveTask.Actions.Info[byAction].ActionDesc.ExecuteType);
                    if (bErr)
                    {
                        // загрузить данные действия задания в основные структуры
                        bErr = FillMainStruct(DeviceID, (byte)cConst.eTYPE_ACTION.INFO, byAction);
                        // cMain.RequestCount is zeroed before the check, so the value read
                        // afterwards reflects only this action's check.
                        if (bErr)
                        {
                            // сбросить счетчик запросов
                            cMain.RequestCount = 0;
                            // проверить значения
                            bErr = cMain.CheckInformation(0, 0);
                            // If CheckInformation fails, no count is added and no slot is written,
                            // and the false bErr then ends all loops.
                            if (bErr)
                            {
                                // увеличить счетчик в зависимости от типа выполнения
                                switch (ActiveTask.Actions.Info[byAction].ActionDesc.ExecuteType)
                                {
                                    // Example: if the check leaves cMain.RequestCount at 4, READ
                                    // adds 4 and COMPARE adds 8.
                                    case (byte)cConst.eEXECUTE_ACTION.READ:
                                        // действие чтение выполняется в  x запросов
                                        RequestCount += cMain.RequestCount;
                                        break;
                                    case (byte)cConst.eEXECUTE_ACTION.COMPARE:
                                        // действие сравнение выполняется в  x * 2 запроса
                                        RequestCount += cMain.RequestCount * 2;
                                        break;
                                }
                                // заполнить элемент очереди выполнения действий задания
                                ActionQueue[ActiveTask.Actions.Info[byAction].ActionDesc.Queue].ActionType = (byte)cConst.eTYPE_ACTION.INFO;
                                ActionQueue[ActiveTask.Actions.Info[byAction].ActionDesc.Queue].ActionIndex = byAction;
                                ActionQueue[ActiveTask.Actions.Info[byAction].ActionDesc.Queue].Reserved = ActiveTask.Actions.Info[byAction].ActionDesc.WaitTimer;
                            }
                        }
                    }
                    else
                    {
                        // Same access-failure handling as for sessions.
                        MessageBox.Show(cConst.ACCESS_ERR_CAP, cConst.ERROR_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                }
            }
            // проверка действия задания - команды
            for (int byAction = 0; byAction < ActiveTask.Actions.Command.Length && bErr; byAction++)
            {
                if (ActiveTask.Actions.Command[byAction].ActionDesc.ExecuteType > (byte)cConst.eEXECUTE_ACTION.NOT_EXECUTE)
                {
                    // проверить права доступа к действию
                    bErr = CheckTaskActionAccess(cMain.User.Type, (byte)cConst.eTYPE_ACTION.COMMAND, ActiveTask.Actions.Command[byAction].ActionDesc.ExecuteType);
                    if (bErr)
                    {
                        // загрузить данные действия задания в основные структуры
                        bErr = FillMainStruct(DeviceID, (byte)cConst.eTYPE_ACTION.COMMAND, byAction);
                        // Command actions follow the same pattern of zeroing cMain.RequestCount,
                        // running a check and reading the count back.
                        if (bErr)
                        {
                            // сбросить счетчик запросов
                            cMain.RequestCount = 0;
                            // проверить значения
                            bErr = cMain.CheckCommand(0, 0);
                            if (bErr)
                            {
                                // увеличить счетчик в зависимости от типа выполнения
                                switch (ActiveTask.Actions.Command[byAction].ActionDesc.ExecuteType)
                                {
                                    // Only EXECUTE adds to the total. Other execute types that
                                    // pass the check are queued with no requests counted.
                                    case (byte)cConst.eEXECUTE_ACTION.EXECUTE:
                                        // действие выполнить выполняется в x * 1 запроса
                                        RequestCount += cMain.RequestCount;
                                        break;
                                }
                                // заполнить элемент очереди выполнения действий задания
                                ActionQueue[ActiveTask.Actions.Command[byAction].ActionDesc.Queue].ActionType = (byte)cConst.eTYPE_ACTION.COMMAND;
                                ActionQueue[ActiveTask.Actions.Command[byAction].ActionDesc.Queue].ActionIndex = byAction;
                                ActionQueue[ActiveTask.Actions.Command[byAction].ActionDesc.Queue].Reserved = ActiveTask.Actions.Command[byAction].ActionDesc.WaitTimer;
                            }
                        }
                    }
                    else
                    {
                        // Same access-failure handling as for sessions.
                        MessageBox.Show(cConst.ACCESS_ERR_CAP, cConst.ERROR_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                }
            } 
            // проверить действия задания - конфигурирование
            for (int byAction = 0; byAction < ActiveTask.Actions.Config.Length && bErr; byAction++)
            {
                if (ActiveTask.Actions.Config[byAction].ActionDesc.ExecuteType > (byte)cConst.eEXECUTE_ACTION.NOT_EXECUTE)
                {
                    // проверить права доступа к действию
                    bErr = CheckTaskActionAccess(cMain.User.Type, (byte)cConst.eTYPE_ACTION.CONFIG, ActiveTask.Actions.Config[byAction].ActionDesc.ExecuteType);
                    if (bErr)
                    {
                        // загрузить данные действия задания в основные структуры
                        bErr = FillMainStruct(DeviceID, (byte)cConst.eTYPE_ACTION.CONFIG, byAction);
                        if (bErr)
                        {
                            // сбросить счетчик запросов
                            cMain.RequestCount = 0;
                            // проверить значения
                            switch (ActiveTask.Actions.Config[byAction].ActionDesc.ExecuteType)
                            {
                                // Execute types not listed in this switch skip CheckConfiguration.
                                // For them bErr stays true from FillMainStruct, and the action is
                                // queued without adding requests.
                                case (byte)cConst.eEXECUTE_ACTION.WRITE:
                                case (byte)cConst.eEXECUTE_ACTION.READ:
                                case (byte)cConst.eEXECUTE_ACTION.COMPARE:
                                    // для действий запись/чтение/сравнение всегда проверяем данные только выбранной строки, т.к. сохранение производится в одну ссесию с чтением
                                    bErr = cMain.CheckConfiguration(0, 0, 0, 0);
                                    break;
                                // FACTORY_RESET differs from the other three only in the first
                                // argument, 1 instead of 0.
                                case (byte)cConst.eEXECUTE_ACTION.FACTORY_RESET:
                                    // для действия сброса по умолчанию всегда проверяем все данные, т.к. сохранение производится в одну ссесию с чтением
                                    bErr = cMain.CheckConfiguration(1, 0, 0, 0);
                                    break;
                            }
                            if (bErr)
                            {
                                // увеличить счетчик в зависимости от типа выполнения
                                switch (ActiveTask.Actions.Config[byAction].ActionDesc.ExecuteType)
                                {
                                    // Example: with cMain.RequestCount at 3 after the check, WRITE
                                    // or FACTORY_RESET adds 3, and READ or COMPARE adds 6.
                                    case (byte)cConst.eEXECUTE_ACTION.WRITE:
                                    case (byte)cConst.eEXECUTE_ACTION.FACTORY_RESET:
                                        // действия запись/сброса по умолчанию выполняются в x запросов
                                        RequestCount += cMain.RequestCount;
                                        break;
                                    case (byte)cConst.eEXECUTE_ACTION.READ:
                                    case (byte)cConst.eEXECUTE_ACTION.COMPARE:
                                        // действия чтение/сравнение выполняются в x * 2 запросов
                                        RequestCount += cMain.RequestCount * 2;
                                        break;
                                }
                                // заполнить элемент очереди выполнения действий задания
                                ActionQueue[ActiveTask.Actions.Config[byAction].ActionDesc.Queue].ActionType = (byte)cConst.eTYPE_ACTION.CONFIG;
                                ActionQueue[ActiveTask.Actions.Config[byAction].ActionDesc.Queue].ActionIndex = byAction;
                                ActionQueue[ActiveTask.Actions.Config[byAction].ActionDesc.Queue].Reserved = ActiveTask.Actions.Config[byAction].ActionDesc.WaitTimer;
                            }
                        }
                    }
                    else
                    {
                        // Same access-failure handling as for sessions.
                        MessageBox.Show(cConst.ACCESS_ERR_CAP, cConst.ERROR_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                }
            } 
            // проверить действия задания - состояние
            for (int byAction = 0; byAction < ActiveTask.Actions.State.Length && bErr; byAction++)
            {
                if (ActiveTask.Actions.State[byAction].ActionDesc.ExecuteType > (byte)cConst.eEXECUTE_ACTION.NOT_EXECUTE)
                {
                    // проверить права доступа к действию
                    bErr = CheckTaskActionAccess(cMain.User.Type, (byte)cConst.eTYPE_ACTION.STATE, ActiveTask.Actions.State[byAction].ActionDesc.ExecuteType);
                    if (bErr)
                    {
                        // загрузить данные действия задания в основные структуры
                        bErr = FillMainStruct(DeviceID, (byte)cConst.eTYPE_ACTION.STATE, byAction);
                        if (bErr)
                        {
                            // сбросить счетчик запросов
                            cMain.RequestCount = 0;
                            // проверить значения
                            bErr = cMain.CheckState(0, 0, 0, 0);
                            // State actions are counted like information actions: READ adds the
                            // count and COMPARE adds it twice; other execute types add nothing.
                            if (bErr)
                            {
                                // увеличить счетчик в зависимости от типа выполнения
                                switch (ActiveTask.Actions.State[byAction].ActionDesc.ExecuteType)
                                {
                                    case (byte)cConst.eEXECUTE_ACTION.READ:
                                        // действие чтение выполняется в x запросов
                                        RequestCount += cMain.RequestCount;
                                        break;
                                    case (byte)cConst.eEXECUTE_ACTION.COMPARE:
                                        // действие сравнение выполняется в x * 2 запроса
                                        RequestCount += cMain.RequestCount * 2;
                                        break;
                                }
                                // заполнить элемент очереди выполнения действий задания
                                ActionQueue[ActiveTask.Actions.State[byAction].ActionDesc.Queue].ActionType = (byte)cConst.eTYPE_ACTION.STATE;
                                ActionQueue[ActiveTask.Actions.State[byAction].ActionDesc.Queue].ActionIndex = byAction;
                                ActionQueue[ActiveTask.Actions.State[byAction].ActionDesc.Queue].Reserved = ActiveTask.Actions.State[byAction].ActionDesc.WaitTimer;
                            }
                        }
                    }
                    else
                    {
                        // Same access-failure handling as for sessions.
                        MessageBox.Show(cConst.ACCESS_ERR_CAP, cConst.ERROR_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                }
            } 
            // проверить действия задания - чтение данных
            for (int byAction = 0; byAction < ActiveTask.Actions.Data.Length && bErr; byAction++)
            {
                if (ActiveTask.Actions.Data[byAction].ActionDesc.ExecuteType > (byte)cConst.eEXECUTE_ACTION.NOT_EXECUTE)
                {
                    // проверить права доступа к действию
                    bErr = CheckTaskActionAccess(cMain.User.Type, (byte)cConst.eTYPE_ACTION.DATA, ActiveTask.Actions.Data[byAction].ActionDesc.ExecuteType);
                    if (bErr)
                    {
                        // загрузить данные действия задания в основные структуры
                        bErr = FillMainStruct(DeviceID, (byte)cConst.eTYPE_ACTION.DATA, byAction);
                        // A data action is counted in two stages, the setting stage and the data
                        // stage, and cMain.RequestCount is zeroed before each one.
                        if (bErr)
                        {
                            // сбросить счетчик запросов
                            cMain.RequestCount = 0;
                            // если выбрано выполнение установки параметров на НО
                            if (ActiveTask.Actions.Data[byAction].Desc.ExecuteSetting)
                            {
                                // определить продолжать ли проверку
                                bErr = cMain.CheckDataSetting(1, 0, 0);
                                // Setting requests are counted only when ExecuteSetting is on.
                                // CheckDataSetting gets 1 as its first argument here, unlike the 2
                                // that CheckData gets below.
                                if (bErr)
                                {
                                    // увеличить счетчик в зависимости от типа выполнения
                                    switch (ActiveTask.Actions.Data[byAction].ActionDesc.ExecuteType)
                                    {
                                        // Setting requests count once for WRITE or READ and twice
                                        // for COMPARE.
                                        case (byte)cConst.eEXECUTE_ACTION.WRITE:
                                        case (byte)cConst.eEXECUTE_ACTION.READ:
                                            // действие запись/чтение выполняется в x запросов
                                            RequestCount += cMain.RequestCount;
                                            break;
                                        case (byte)cConst.eEXECUTE_ACTION.COMPARE:
                                            // действие сравнение выполняется в x * 2 запросов
                                            RequestCount += cMain.RequestCount * 2;
                                            break;
                                    }
                                }
                            }
                            // сбросить счетчик запросов
                            cMain.RequestCount = 0;
                            // This is reached with bErr true when ExecuteSetting is off or when
                            // CheckDataSetting passed. A setting failure skips both the data check
                            // and the queue slot.
                            if (bErr)
                            {
                                // проверить значения
                                switch (ActiveTask.Actions.Data[byAction].ActionDesc.ExecuteType)
                                {
                                    // WRITE data actions run no CheckData call and add nothing in
                                    // this stage, so they are counted only through the setting
                                    // stage. Example: with ExecuteSetting on, a COMPARE action
                                    // whose setting check leaves 2 and whose data check leaves 5
                                    // adds 2*2 + 5*2 = 14.
                                    case (byte)cConst.eEXECUTE_ACTION.READ:
                                        bErr = cMain.CheckData(2, 0, 0);
                                        if (bErr)
                                        {
                                            // действие чтение выполняется в x запросов
                                            RequestCount += cMain.RequestCount;
                                        }
                                        break;
                                    case (byte)cConst.eEXECUTE_ACTION.COMPARE:
                                        bErr = cMain.CheckData(2, 0, 0);
                                        if (bErr)
                                        {
                                            // действие сравнение выполняется в x * 2 запроса
                                            RequestCount += cMain.RequestCount * 2;
                                        }
                                        break;
                                }
                                // заполнить элемент очереди выполнения действий задания
                                ActionQueue[ActiveTask.Actions.Data[byAction].ActionDesc.Queue].ActionType = (byte)cConst.eTYPE_ACTION.DATA;
                                // The slot is written after the switch even if CheckData just
                                // failed. That failure still leaves bErr false, so the whole queue
                                // is discarded at the end.
                                ActionQueue[ActiveTask.Actions.Data[byAction].ActionDesc.Queue].ActionIndex = byAction;
                                ActionQueue[ActiveTask.Actions.Data[byAction].ActionDesc.Queue].Reserved = ActiveTask.Actions.Data[byAction].ActionDesc.WaitTimer;
                            }
                        }
                    }
                    else
                    {
                        // Same access-failure handling as for sessions.
                        MessageBox.Show(cConst.ACCESS_ERR_CAP, cConst.ERROR_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                }
            }
            // проверка действия задания - чтение журналов
            for (int byAction = 0; byAction < ActiveTask.Actions.Journal.Length && bErr; byAction++)
            {
                if (ActiveTask.Actions.Journal[byAction].ActionDesc.ExecuteType > (byte)cConst.eEXECUTE_ACTION.NOT_EXECUTE)
                {
                    // проверить права доступа к действию
                    bErr = CheckTaskActionAccess(cMain.User.Type, (byte)cConst.eTYPE_ACTION.JOURNAL, ActiveTask.Actions.Journal[byAction].ActionDesc.ExecuteType);
                    if (bErr)
                    {
                        // загрузить данные действия задания в основные структуры
                        bErr = FillMainStruct(DeviceID, (byte)cConst.eTYPE_ACTION.JOURNAL, byAction);
                        if (bErr)
                        {
                            // сбросить счетчик запросов
                            cMain.RequestCount = 0;
                            // проверить значения
                            bErr = cMain.CheckJournal(2, 0, 0);
                            // Journal actions pass 2 as the first check argument, as the data
                            // stage does, and are counted the same way: READ adds the count once
                            // and COMPARE adds it twice.
                            if (bErr)
                            {
                                // увеличить счетчик в зависимости от типа выполнения
                                switch (ActiveTask.Actions.Journal[byAction].ActionDesc.ExecuteType)
                                {
                                    case (byte)cConst.eEXECUTE_ACTION.READ:
                                        // действие чтение выполняется в x запросов
                                        RequestCount += cMain.RequestCount;
                                        break;
                                    case (byte)cConst.eEXECUTE_ACTION.COMPARE:
                                        // действие сравнение выполняется в x * 2 запроса
                                        RequestCount += cMain.RequestCount * 2;
                                        break;
                                }
                                // заполнить элемент очереди выполнения действий задания
                                ActionQueue[ActiveTask.Actions.Journal[byAction].ActionDesc.Queue].ActionType = (byte)cConst.eTYPE_ACTION.JOURNAL;
                                ActionQueue[ActiveTask.Actions.Journal[byAction].ActionDesc.Queue].ActionIndex = byAction;
                                ActionQueue[ActiveTask.Actions.Journal[byAction].ActionDesc.Queue].Reserved = ActiveTask.Actions.Journal[byAction].ActionDesc.WaitTimer;
                            }
                        }
                    }
                    else
                    {
                        // Same access-failure handling as for sessions.
                        MessageBox.Show(cConst.ACCESS_ERR_CAP, cConst.ERROR_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                }
            }
            // если все проверили без ошибок 
            if (bErr)
            {
                // заполнить общее количество запросов
                cMain.RequestCount = RequestCount;
            }
            else
            {
                // обнулить массив очереди выполнения действий задания
                ActionQueue = new QUEUE_ACTION_DESC[0];
                // On failure the queue is replaced by an empty array and the count is zeroed, so
                // no entries from actions processed before the failure remain.
                cMain.RequestCount = 0;
            }
            // True only when every enabled action passed its access check, FillMainStruct and its
            // cMain check. With no enabled actions it returns true, leaves a default-filled queue
            // and sets the count to zero.
            return bErr;
        }
    }
}
