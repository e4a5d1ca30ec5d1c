/*
 * Central error handling and user messaging for the modem tool. Exceptions are tagged by setting
 * Exception.Source to a marker string from MainCommon. ThrowErr, ThrowStop and Assert raise such
 * tagged exceptions, and the two handlers branch on that tag. ApplExceptionProc turns the tag into
 * an EXECUTION_RES outcome for fMain.EnableVisual, and ApplCallBack reports success the same way.
 * ExceptionCommonProc instead decides whether a message box is shown and which kind, using the
 * Russian texts kept in Main.
 */
using System;
using System.Diagnostics;
using Microsoft.Win32;

using System.Windows.Forms;
using ClosedXML.Excel;

namespace ModemTools
{
    /// <summary>
    /// Marker strings stored in Exception.Source to classify exceptions; they are const so
    /// ExceptionCommonProc can use them as switch case labels, and matching is plain string
    /// equality.
    /// </summary>
    public class MainCommon
    {
                
        public const string ErException = "_APPLICATION CONTROL EXCEPTION_";
        public const string StopException = "_APPLICATION STOP EXCEPTION_";
        public const string EmptyException = "_APPLICATION EMPTY EXCEPTION_";
        /// <summary>
        /// Unlike StopException, this marker has no case in ExceptionCommonProc, so an exception
        /// tagged with it reaches the default branch and gets the full error report.
        /// </summary>
        public const string ExtraStopException = "_APPLICATION EXTRA STOP EXCEPTION_";            
        public const string ArbitrationException = "_APPLICATION ARBITRATION EXCEPTION_";   
        public const string WarningException = "_APPLICATION WARNING EXCEPTION_";
        public const string InfoException = "_APPLICATION INFO EXCEPTION_";
        public const string C_Assert = "_ASSERT_";
        
    }
    /// <summary>
    /// Holds the user-facing texts and the static helpers that raise, route and display application
    /// exceptions; every member is static or const, so no instance is needed.
    /// </summary>
    public class Main
    {
        public const string ExecOper = "Для выполнения операции ";
        public const string ErNoPar = "Для выполнения операции необходимо указать значение параметра";
        public const string ErNoChekedPars = "Для выполнения операции необходимо выбрать хотя бы один параметр.";
        public const string ErNoChekedWritePars = "Для выполнения операции необходимо выбрать хотя бы один параметр, поддерживающий запись.";
        // Устройство не отвечает. Истёк тайм-аут ожидания ответа устройства
        public const string ErModemNotResp = "Устройство не отвечает. Истёк тайм-аут ожидания ответа устройства";
        // Некорректный ответ устройства
        public const string ErModemWrongAns = "Некорректный ответ устройства";
        // Устройство вернуло неизвестное или некорретное описание ошибки
        public const string ErModemUnknownErr = "Устройство вернуло неизвестное или некорретное описание ошибки";
        // Нет ответа от конечного устройства
        public const string ErFarModuleNotAns = "Нет ответа от конечного устройства";
        // Поступили некорректные данные при обмене с удалённым устройством.
        public const string ErIncModuleAns = "Поступили некорректные данные при обмене с удалённым устройством.";
        /// <summary>
        /// Prefix ending in two carriage returns so the device's own error description can be
        /// appended; the next three constants are this same prefix with a fixed description already
        /// added.
        /// </summary>
        public const string ErModem = "В процессе обмена с устройством возникла ошибка.\rОписание ошибки, которое вренуло устройство:\r\r";
        public const string ErUnknownCmd = "В процессе обмена с устройством возникла ошибка.\rОписание ошибки, которое вренуло устройство:\r\rНеизвестная или некорректная команда";
        public const string ErNetworkBusy = "В процессе обмена с устройством возникла ошибка.\rОписание ошибки, которое вренуло устройство:\r\rСеть занята";
        public const string ErIdNotExist = "В процессе обмена с устройством возникла ошибка.\rОписание ошибки, которое вренуло устройство:\r\rМодуль с указанным ID не обнаружен устройством";
        public const string ErNetworkBusy1 = "Сеть занята.";
        public const string ErIdNotExist1 = "Модуль с указанным ID не обнаружен устройством.";
        public const string ErTest = "Поступили некорректные данные при тестировании связи с узлом";
        public const string ErrCommChannel = "Не выбран канал связи в справочнике каналов связи.";
        public const string ErUnknownModuleOperation = "Неизвестная операция для модуля";
        public const string CstrCommChannel = "Канал связи";
        public const string C_B_Ok = "OK";
        public const string C_B_Cancel = "Отмена";
        public const string CstrWaitAnswerAddTimeOut = "Дополнительное время ожидания ответа, мс";
        public const string CstrErrEmptyValue = "Значение не должно быть пустым";
        public const string CstrErrValue = "Указано некорректное значение";
        public const string CstrOptions = "Настройки";
        public const string CstrNoNetNodes = "Невозможно выполнить Plug And Play, т. к. отсутствуют узлы сети.";
        public const string CstrMakMeterNack = "МЭК-счётчик вернул NACK.";
        public const string CstrMakMeterUnknown = "Неизвестный(неподдерживаемый) тип МЭК-счётчика.";
        public const string CstrMakMeterCheckParityBitError = "В ответе счётчика обнаружена ошибка при проверке бита чётности.";
        public const string CstrMakMeterCantDetermineMeterVersion = "Не удалось определить тип/версию MЭК-счётчика. Некорректный ответ счётчика.";
        public const string CstrMakMeterReadFucNumErr = "Некорректный ответ МЭК-счётчика при чтении заводского номера.";
        public const string CstrMakMeterSetRateErr = "Некорректный ответ МЭК-счётчика при установке скорости обмена.";
        public const string CstrOpenSessionSuccess = "Открытие сеанса связи выполнено успешно.";
        public const string CstrCantChangeFrequencyNoVisibility = "Невозможно изменить частоту и(или) подсеть указанных модулей по причине отсутствия их видимости модемом в составе сети.";
        public const string CstrCantChangeFrequencyNoVisibilityAddr = "По причине отсутствия видимости модемом в составе сети не выполнен перевод частот и(или) подсетей для узлов со следующими адресами:";
        public const string EXCEL_FILE = "Файлы Excel";
        public const string CstrRead = "Считать";
        public const string CstrWrite = "Записать";
        /// <summary>
        /// Uses \r\n breaks, unlike ErModem, and ends with two of them so the modem's appended
        /// error text starts on its own paragraph.
        /// </summary>
        public const string ModemErr = "Произошла ошибка работы с модемом. Опиcание ошибки, которое вернул модем:\r\n\r\n";
        
        public const string CstrNet = "Сеть";
        public const string CstrNodes = "Узлы сети";
        public const string CstrNetControl = "Построение сети";
        public const string CstrStartNet = "Активировать";
        public const string CstrStopNet = "Остановить";

        /// <summary>
        /// Dialog captions are static fields rather than const, so they can be reassigned at run
        /// time; the Show methods read them on each call.
        /// </summary>
        public static string INFO_CAPTION = "Сообщение...";
        public static string ERROR_CAPTION = "Ошибка...";
        public static string ERROR_SET_CAPTION = "Ошибка в настройках...";
        public static string WARNING_CAPTION="Внимание!";

        public const string MainEndStr = "";

        #region Ошибки и исключения


        #region ThrowErr
        /// <summary>
        /// Throws a plain Exception tagged with ErException; ExceptionCommonProc shows its message
        /// as an error, or nothing if erDesc is empty, while ApplExceptionProc reports it as ERROR.
        /// </summary>
        public static void ThrowErr(string erDesc)
        {
            Exception myEx = new Exception(erDesc);
            myEx.Source = MainCommon.ErException;
            throw myEx;
        }
        #endregion

        #region ThrowStop
        /// <summary>
        /// Aborts the current operation with an exception whose message and Source are both
        /// StopException; ExceptionCommonProc stays silent on it and ApplExceptionProc reports STOP
        /// instead of an error.
        /// </summary>
        public static void ThrowStop()
        {
            Exception myEx = new Exception(MainCommon.StopException);
            myEx.Source = MainCommon.StopException;
            throw myEx;
        }
        #endregion

        // Обрабатываем сообщения в фоне, в UI
        #region ApplExceptionProc
        public static void ApplExceptionProc(Exception ex)
        {         
            // A stop request is the only case not reported as ERROR, and the exception object is
            // not passed on.
            if (ex.Source == MainCommon.StopException)
            {
                fMain.EnableVisual(fMain.EXECUTION_RES.STOP, MainEndStr, null);
            }
            else
            {
                // A failed Assert gets an extra ERROR call carrying the assert marker as text,
                // before the general ERROR call with the exception that every non-stop exception
                // receives.
                if (ex.Source == MainCommon.C_Assert)
                {
                    fMain.EnableVisual(fMain.EXECUTION_RES.ERROR, MainCommon.C_Assert, null);
                }
                fMain.EnableVisual(fMain.EXECUTION_RES.ERROR, MainEndStr, ex);
            }
        }
        #endregion

        #region ApplCallBack
        /// <summary>
        /// Completion path for an operation that finished without an exception; only the SUCCESS
        /// outcome is passed.
        /// </summary>
        public static void ApplCallBack()
        {
            fMain.EnableVisual(fMain.EXECUTION_RES.SUCCESS, MainEndStr,null);
        }
        #endregion

        #region ExceptionCommonProc
        /// <summary>
        /// Chooses a message box by the Source tag: empty, stop and assert tags show nothing, error
        /// and arbitration tags show an error box, warning and info tags use their own boxes, and
        /// any other source is shown in full as an unexpected error.
        /// </summary>
        public static void ExceptionCommonProc(Exception ex)
        {
            switch (ex.Source)
            {
                // Пустое исключение -- не показываем
                case MainCommon.EmptyException: return;

                // Библиотека может возвращать исключение стоп -- не показываем
                case MainCommon.StopException: return;

                case MainCommon.C_Assert: return;

                // Явное обращение к исключению приложения -- показываем ошибку
                case MainCommon.ErException:
                // ErException falls through to this case; an empty message shows nothing, so a
                // tagged error can be raised without a dialog.
                case MainCommon.ArbitrationException: { if (ex.Message != "") ShowErr(ex.Message); break; }
                // Явное обращение к исключению приложения -- показываем сообщение
                case MainCommon.WarningException: ShowWar(ex.Message); break;
                // Явное обращение к исключению приложения -- показываем сообщениe
                case MainCommon.InfoException: ShowNot(ex.Message); break;
                // Untagged exceptions show message, inner message if any, Source and stack trace
                // on separate lines; for example, Message "Timeout" with no inner exception and
                // Source "System" gives "Timeout\r\nSystem\r\n" followed by the stack trace.
                default: ShowErr(ex.Message + "\r\n" + (ex.InnerException != null ? ex.InnerException.Message + "\r\n" : "") + ex.Source + "\r\n" + ex.StackTrace); break;
            }
        }
        #endregion
        #endregion
        #region Show info, err, war

        /// <summary>
        /// Modal error box with the Hand icon and no owner window.
        /// </summary>
        public static void ShowErr(string Text)
        {
            MessageBox.Show(Text, ERROR_CAPTION,
            MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
        }

        /// <summary>
        /// Same as ShowErr(string) but owned by fReference, so the box is shown in front of that
        /// window.
        /// </summary>
        public static void ShowErr(IWin32Window fReference, string Text)
        {
            MessageBox.Show(fReference, Text, ERROR_CAPTION,
            MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
        }

        /// <summary>
        /// Information box with the Asterisk icon; ExceptionCommonProc uses it for InfoException
        /// messages.
        /// </summary>
        public static void ShowNot(string Text)
        {
            MessageBox.Show(Text, INFO_CAPTION,
            MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
        }

        /// <summary>
        /// Warning box with the Exclamation icon; ExceptionCommonProc uses it for WarningException
        /// messages.
        /// </summary>
        public static void ShowWar(string Text)
        {
            MessageBox.Show(Text, WARNING_CAPTION,
            MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
        }
        #endregion

        #region Assert
        /// <summary>
        /// Returns silently when Expression is true; otherwise throws "Assertion Failed!" tagged
        /// with C_Assert, which ExceptionCommonProc ignores but ApplExceptionProc reports as an
        /// error.
        /// </summary>
        public static void Assert(bool Expression)
        {
            if (Expression == true)
            {
                return;
            }
            Exception myEx = new Exception("Assertion Failed!");
            myEx.Source = MainCommon.C_Assert;
            throw myEx;
        }
        #endregion
    }
}
