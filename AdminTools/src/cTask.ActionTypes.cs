using System;
using System.Runtime.InteropServices;

namespace AdminTools
{
    public partial class cTask
    {
        /// <summary>
        /// Sequential with Pack = 1, so fields follow without padding and UserName starts at offset
        /// 1, right after the one-byte UserType. Strings marshal as ANSI pointers. In a 32-bit
        /// process UserPass is at 5 and TimeOut is at 9.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct TASK_SESSION
        {
            public byte UserType;
            public string UserName;
            public string UserPass;
            public uint TimeOut;
        }

        /// <summary>
        /// Unicode here applies only to this struct's own string fields, and TASK_SESSION keeps its
        /// Ansi strings. ActionDesc must stay first, since field order is the marshaled layout.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
        public struct TASK_SESSION_ACTION
        {
            public cTask.TASK_ACTION_DESC ActionDesc;
            public TASK_SESSION Desc;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct TASK_INFO
        {
            /// <summary>
            /// Default bool marshaling is a 4-byte Win32 BOOL, so NumberStr sits at offset 4 even
            /// with Pack = 1.
            /// </summary>
            public bool NumberCheck;
            public string NumberStr;
            public TASK_INFO_ITEM[] Items;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
        public struct TASK_INFO_ACTION
        {
            /// <summary>
            /// As in TASK_SESSION_ACTION, the descriptor comes before the payload, and the Unicode
            /// setting does not reach the Ansi strings of TASK_INFO.
            /// </summary>
            public cTask.TASK_ACTION_DESC ActionDesc;
            public TASK_INFO Desc;
        }

        //--------------------------------------------------------------------------
        // Структура состояний задания
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct TASK_STATE
        {
            public Int32 ID;
            public Int32 ActiveGroup;
            public TASK_STATE_GROUP[] Group;
        }
        //--------------------------------------------------------------------------
        // Структура действия над состояниями задания
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
        public struct TASK_STATE_ACTION
        {
            public cTask.TASK_ACTION_DESC ActionDesc;
            public TASK_STATE Desc;
        }
        //--------------------------------------------------------------------------
        // Структура описывающая группу состояний задания
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct TASK_STATE_GROUP
        {
            //Числовой ID-строки из TableTexts
            public Int32 CaptionID;
            //Признак кол-ва параметров данной группы (false-кол-во параметров не ограничено,
            //true-кол-во параметров ограничено значением поля ParamNum)
            public bool ParamNumChecked;
            //Максимально возможное кол-во параметров данной группы(от нуля и больше)
            public string ParamNum;
            //Все параметры данной группы read-only
            public TASK_STATE_PARAM[] Parameter;
        }
        //--------------------------------------------------------------------------
        // Структура для передачи параметров состояний задания
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct TASK_STATE_PARAM
        {
            //Числовой ID-строки из TableTexts
            public Int32 CaptionID;
            //Номер подгруппы (если все равны нулю то одна подгруппа в группе)
            public Int32 SubGroup;
            //Признак выбора состояния задания
            public bool Checked;
        }
        //--------------------------------------------------------------------------
        // Структура описания журнала задания (в ответ на запрос данных, согласно ActionId из TASK_ACTION_DESC)
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct TASK_JOURNAL
        {
            //ID задания (0 - журнал еще не сформирован)
            public Int32 ID;
            //DeepPeriodType == 255 - дата/время журнала глубокого просмотра не задано,в ином случае DeepBegin - параметрами глубин
            //просмотра могут быть и DeepPeriodType и DeepPeriodType (тогда они разные)
            public byte DeepPeriodType;
            /// <summary>
            /// Range is 0..65535. With Pack = 1 it starts at offset 5: 4 bytes of ID plus the
            /// one-byte DeepPeriodType.
            /// </summary>
            public UInt16 DeepPeriodCount;
            public TASK_JOURNAL_SOURCE[] Source;
        }
        //--------------------------------------------------------------------------
        // Структура действия над журналом задания
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
        public struct TASK_JOURNAL_ACTION
        {
            /// <summary>
            /// Descriptor first, then the journal, following the same ordering rule as the other
            /// action structs.
            /// </summary>
            public cTask.TASK_ACTION_DESC ActionDesc;
            public TASK_JOURNAL Desc;
        }
        //--------------------------------------------------------------------------
        // Структура описания источника журнала
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct TASK_JOURNAL_SOURCE
        {
            //Состояние (вкл/выкл)
            public bool Checked;
            //ID надписи из TableTexts
            public Int32 CaptionID;
            //SourceID в редакторе журнала задания
            public Int32 ID;
        }
        //--------------------------------------------------------------------------
        // Описание одной группы задания
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
        public struct TASK_INFO_ITEM
        {
            // Числовой код строки описания группы
            public Int32 CaptionID;
            // Состояние группы: 0 - отключена, 1 - включена
            public byte State;
        }

    }    
}
