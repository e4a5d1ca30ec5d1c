/*
 * Defines the editors that a configuration item registers by index. The numeric editors keep their
 * limits and report a fixed viewer type. The two choice editors keep caption and value entries and
 * report them one item at a time. A plain Windows Forms window follows, with the standard dispose
 * pattern.
 */
using System;
using System.Collections.Generic;
using CE901_TELTAVAN;
using Zaltetra.Config;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Zaltetra;

namespace Zaltetra.Config
{
    /// <summary>
    /// Whatever the limits are, GetViewerDesc reports only type 2 and zero items.
    /// </summary>
    unsafe class RangeEditor : ConfigEditor
    {
        long minLimit;
        long maxLimit;
        String format;

        public RangeEditor(long minLimit, long maxLimit)
        {
            this.minLimit = minLimit;
            this.maxLimit = maxLimit;
        }

        public override void GetViewerDesc(VIEWER_DESC* pDesc)
        {
            pDesc->type = 2;
            pDesc->ItemCount = 0;
        }
    }
    unsafe class SpinEditor : ConfigEditor
    {      
        long minLimit;
        long maxLimit;
        String format;

        public SpinEditor(long minLimit, long maxLimit)
        {
            this.minLimit = minLimit;
            this.maxLimit = maxLimit;
        }

        public override void GetViewerDesc(VIEWER_DESC* pDesc)
        {
            pDesc->type = 2;
            pDesc->ItemCount = 0;
        }
    }
    /// <summary>
    /// Reports viewer type 0, where the range and spin editors report 2.
    /// </summary>
    unsafe class ToggleEditor : ConfigEditor
    {
        long minLimit;
        long maxLimit;
        String format;

        public ToggleEditor(long minLimit, long maxLimit)
        {
            this.minLimit = minLimit;
            this.maxLimit = maxLimit;
        }

        public override void GetViewerDesc(VIEWER_DESC* pDesc)
        {
            pDesc->type = 0;
            pDesc->ItemCount = 0;
        }
    }

    /// <summary>
    /// Items are indexed by position, so itemID 0 is the first AddItem call. An itemID outside the
    /// list throws ArgumentOutOfRangeException.
    /// </summary>
    unsafe class ChoiceListEditor : ConfigEditor
    {
        List<ItemEntry> items = new List<ItemEntry>();
        public void AddItem(int captionID, long value) 
        {
            items.Add(new ItemEntry(captionID, value));
        }

        public override void GetEditorDesc(EDITOR_DESC* pDesc)
        {
            pDesc->type = 10;
            pDesc->ItemCount = items.Count;
        }

        public override void GetEditorItemDesc(int itemID, EDITOR_ITEM_DESC* pDesc)
        {
            pDesc->CaptionID = items[itemID].captionID;
            // The value is written to the caller's buffer as decimal text; for example, 1 becomes
            // "1".
            Tools.StrToWchar(items[itemID].value.ToString(), pDesc->ValueBuffer);
        }

        public override void GetViewerDesc(VIEWER_DESC* pDesc)
        {
            pDesc->type = 4;
            pDesc->ItemCount = items.Count;
        }


        public override void GetViewerItemDesc(int itemID, int* pCaptionID)
        {
            *pCaptionID = items[itemID].captionID;
        }

    }

    /// <summary>
    /// Handles items exactly as ChoiceListEditor does; only the editor type differs, 1 instead of
    /// 10.
    /// </summary>
    unsafe class ChoiceComboEditor : ConfigEditor
    {
        List<ItemEntry> items = new List<ItemEntry>();
        public void AddItem(int captionID, long value) 
        {
            items.Add(new ItemEntry(captionID, value));
        }

        public override void GetEditorDesc(EDITOR_DESC* pDesc)
        {
            pDesc->type = 1;
            pDesc->ItemCount = items.Count;
        }

        public override void GetEditorItemDesc(int itemID, EDITOR_ITEM_DESC* pDesc)
        {
            pDesc->CaptionID = items[itemID].captionID;
            Tools.StrToWchar(items[itemID].value.ToString(), pDesc->ValueBuffer);
        }

        public override void GetViewerDesc(VIEWER_DESC* pDesc)
        {
            pDesc->type = 4;
            pDesc->ItemCount = items.Count;
        }

        public override void GetViewerItemDesc(int itemID, int* pCaptionID)
        {
            *pCaptionID = items[itemID].captionID;
        }
    }

    /// <summary>
    /// Pairs the caption ID shown for a choice with the value that choice stands for.
    /// </summary>
    unsafe class ItemEntry 
    {
        public int captionID;
        public long value;

        public ItemEntry(int captionID, long value) 
        {
            this.captionID = captionID;
            this.value = value;
        }
    }
}

namespace CE901_TELTAVAN
{
    public unsafe class MyForm : System.Windows.Forms.Form
    {
        private System.ComponentModel.Container components;

        /// <summary>
        /// If InitializeComponent throws, the form is disposed before the exception propagates.
        /// </summary>
        public MyForm()
        {
            Boolean bInitializingSuccessfully = false;
            try
            {
                InitializeComponent();
                bInitializingSuccessfully = true;
            }
            finally
            {
                if (!bInitializingSuccessfully)
                    Dispose(true);
            }

        }

        /// <summary>
        /// Sets a 300 by 300 size, the caption text, zero padding and font-based scaling. The
        /// container is created here so that Dispose has something to release.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.Size = new System.Drawing.Size(300, 300);
            //  
            // MyForm 
            //  
            this.Text = "MyForm";
            //  
            // padding 
            //  
            Padding padding = new Padding(0);
            this.Padding = padding;

            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;

        }

        /// <summary>
        /// The container is released only on explicit disposal, and base.Dispose(true) still runs
        /// if releasing it throws.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)]bool disposing)
        {
            if (disposing)
            {
                try
                {
                    if (components != null)
                        components.Dispose();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                #region В финализаторе должен находиться только код по освобождению неуправляемых ресурсов
                base.Dispose(false);
                #endregion
            }
 
        }
    }

}
