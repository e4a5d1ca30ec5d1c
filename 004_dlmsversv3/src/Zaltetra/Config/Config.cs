/*
 * Describes configuration editors and viewers to a native host by filling descriptor structs
 * through pointers. The base ConfigEditor's describe methods have empty bodies, so a subclass
 * reports only what it overrides: CheckEditor sets an editor type code, and DateTimeEditor writes
 * its type code, date limits and format text.
 */
using Zaltetra;

namespace Zaltetra.Config
{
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

        // Methods
        public ConfigEditor()
        {
        }
    }

    public class CheckEditor : ConfigEditor
    {
        // Methods
        public override unsafe void GetEditorDesc(EDITOR_DESC* pDesc)
        {
            pDesc->EditorType = 0;
        }
    }


    public class DateTimeEditor : ConfigEditor
    {
        // Fields
        private System.DateTime minLimit;
        private System.DateTime maxLimit;
        private string format;

        /// <summary>
        /// Copies each calendar and clock field into the buffer as a short, so milliseconds and the
        /// DateTime kind are not carried over.
        /// </summary>
        public static unsafe void SetDateToBuffer(DATETIME* buffer, System.DateTime dt)
        {
          buffer->Year   = (short)dt.Year;
          buffer->Month  = (short)dt.Month;
          buffer->Day    = (short)dt.Day;
          buffer->Hour   = (short)dt.Hour;
          buffer->Minute = (short)dt.Minute;
          buffer->Second = (short)dt.Second;
        }

        // Methods
        public override unsafe void GetEditorDesc(EDITOR_DESC* pDesc)
        {
          // The list pointer is cleared, the maximum limit is written before the minimum (both
          // through SetDateToBuffer), and the format string is copied as wide characters into the
          // descriptor's buffer.
          pDesc->EditorType = 9;
          pDesc->list = null;
          SetDateToBuffer(pDesc->MaxLimitDT, maxLimit);
          SetDateToBuffer(pDesc->MinLimitDT, minLimit);
          Zaltetra.Tools.StrToWchar(format, pDesc->DateTimeFormat);      
        }

        /// <summary>
        /// The viewer reports type code 3 and shares the same format string as the editor.
        /// </summary>
        public override unsafe void GetViewerDesc(VIEWER_DESC* pDesc)
        {
          pDesc->ViewerType = 3;
          pDesc->list = null;
          Zaltetra.Tools.StrToWchar(format, pDesc->DateTimeFormat);
        }
    }

}
