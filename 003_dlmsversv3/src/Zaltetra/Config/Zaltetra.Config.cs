using System;
using Zaltetra;

namespace Zaltetra.Config
{
    /// <summary>
    /// Класс для инкапсулирования работы с редакторами параметров
    /// </summary>
    public abstract class ConfigEditor
    {
        public virtual unsafe void GetEditorDesc(EDITOR_DESC* pDesc)
        {

        }
        public virtual unsafe void GetEditorItemDesc(int itemID, EDITOR_ITEM_DESC* pDesc)
        {

        }
        public virtual unsafe void GetViewerDesc(VIEWER_DESC* pDesc)
        {

        }
        public virtual unsafe void GetViewerItemDesc(int ItemID, int* pCaptionID)
        {

        }
    }

    /// <summary>
    /// Класс для инкапсулирования работы с редактором выбора (radiobutton)
    /// </summary>
    public class CheckEditor : ConfigEditor
    {
        public override unsafe void GetEditorDesc(EDITOR_DESC* pDesc)
        {
            // Type 0 marks the selection editor in the host descriptor.
            pDesc->type = 0;
        }
    }

    /// <summary>
    /// Класс для инкапсулирования работы с редактором DateTimePicker
    /// </summary>
    public class DateTimeEditor : ConfigEditor
    {
        private DateTime minLimit;
        private DateTime maxLimit;
        private string format;

        public DateTimeEditor(string format)
        {
            this.format = format;
        }

        public DateTimeEditor()
        {
        }

        /// <summary>
        /// Only date and time down to the second are copied; milliseconds and DateTimeKind are
        /// dropped.
        /// </summary>
        public static unsafe void SetDateToBuffer(DATETIME* buffer, DateTime dt)
        {
            buffer->year = (short)dt.Year;
            buffer->month = (short)dt.Month;
            buffer->day = (short)dt.Day;
            buffer->hour = (short)dt.Hour;
            buffer->minute = (short)dt.Minute;
            buffer->second = (short)dt.Second;
        }

        public override unsafe void GetEditorDesc(EDITOR_DESC* pDesc)
        {
            // Type 9 marks the date-time editor; minLimit and maxLimit are never assigned, so they
            // keep their default values.
            pDesc->type = 9;
            pDesc->unused1 = 0;
            SetDateToBuffer(pDesc->pMaximum, this.maxLimit);
            SetDateToBuffer(pDesc->pMinimum, this.minLimit);

            Zaltetra.Tools.StrToWchar(this.format, pDesc->DateFormat);
        }
        /// <summary>
        /// The viewer uses type 3, the same code as ViewerTypes.DateTimePicker.
        /// </summary>
        public override unsafe void GetViewerDesc(VIEWER_DESC* pDesc)
        {
            pDesc->type = 3;
            pDesc->unused = 0;
            Zaltetra.Tools.StrToWchar(this.format, pDesc->DateFormat);
        }
    }
}
