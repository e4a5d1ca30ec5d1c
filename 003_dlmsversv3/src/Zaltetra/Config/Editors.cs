/*
 * These classes describe editors and viewers to the host by filling the descriptor structures it
 * passes in. ListEditor keeps captioned values in insertion order and serves them by index.
 * IntegerEditor sends a type, a format and two limits as invariant text. After its first AddItem
 * it passes every call to its inner ListEditor. NumericEditor and StringEditor reuse
 * IntegerEditor, changing only the type codes and the limit text. The aliases below add no
 * behaviour, except FlagsEditor, which swaps the inner list for a CheckListEditor.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Zaltetra.Config
{
	/// <summary>
	/// A choice of captioned values: the host shows the captions and stores the chosen item's value
	/// (editor type 1, viewer type 4).
	/// </summary>
	internal class ListEditor : ConfigEditor
	{
		/// <summary>
		/// Protected so that CheckListEditor can change it to Flags. GetViewerDesc still reports
		/// List.
		/// </summary>
		protected sbyte editorType = EditorType.Enum;
		protected List<EditorItem> items = new List<EditorItem>();

		public void AddItem(int captionID, long value)
		{
			items.Add(new EditorItem(captionID, value));
		}

		public override unsafe void GetEditorDesc(EDITOR_DESC* pDesc)
		{
			pDesc->type = editorType;
			pDesc->ItemCount = items.Count;
		}

		public override unsafe void GetEditorItemDesc(int itemID, EDITOR_ITEM_DESC* pDesc)
		{
			pDesc->CaptionID = items[itemID].captionID;
			// Invariant culture keeps the value text independent of locale; for example, -5
			// becomes "-5".
			Tools.StrToWchar(items[itemID].value.ToString(CultureInfo.InvariantCulture), pDesc->ValueBuffer);
		}

		public override unsafe void GetViewerDesc(VIEWER_DESC* pDesc)
		{
			pDesc->type = ViewerType.List;
			pDesc->ItemCount = items.Count;
		}

		/// <summary>
		/// itemID indexes items in insertion order. An index outside 0..Count-1 makes the List
		/// indexer throw ArgumentOutOfRangeException.
		/// </summary>
		public override unsafe void GetViewerItemDesc(int itemID, int* pCaptionID)
		{
			*pCaptionID = items[itemID].captionID;
		}
	}

	/// <summary>
	/// A set of captioned flags, each on or off (editor type 10, viewer type 4).
	/// </summary>
	internal class CheckListEditor : ListEditor
	{
		public CheckListEditor()
		{
			editorType = EditorType.Flags;
		}
	}

	/// <summary>
	/// A number between two limits, shown with a format (editor type 5 for integers, 6 for reals;
	/// viewer type 0 or 1); once items are added, a choice of captioned values instead.
	/// </summary>
	internal class IntegerEditor : ConfigEditor
	{
		protected sbyte editorType = EditorType.Integer;
		protected sbyte viewerType = ViewerType.Integer;
		protected string minLimit;
		protected string maxLimit;
		protected string format;
		/// <summary>
		/// Holds the captioned values once any are added. FlagsEditor replaces it with a
		/// CheckListEditor, so the list mode then reports editor type 10.
		/// </summary>
		protected ListEditor list = new ListEditor();
		/// <summary>
		/// Counts AddItem calls. Any nonzero count switches both descriptors from number mode to
		/// list mode.
		/// </summary>
		private int count;

		public void AddItem(int captionID, long value)
		{
			list.AddItem(captionID, value);
			count++;
		}

		public IntegerEditor(long minLimit, long maxLimit, string format)
		{
			// The limits are kept as invariant text because the host takes them as strings; for
			// example, -100 becomes "-100".
			this.minLimit = minLimit.ToString(CultureInfo.InvariantCulture);
			this.maxLimit = maxLimit.ToString(CultureInfo.InvariantCulture);
			this.format = format;
		}

		public IntegerEditor(long minLimit, long maxLimit) : this(minLimit, maxLimit, "")
		{
		}

		public IntegerEditor() : this(0, 0, "")
		{
		}

		public override unsafe void GetEditorDesc(EDITOR_DESC* pDesc)
		{
			// For example, after AddItem(7, 1) the count is 1, so the host gets type 1 with
			// ItemCount 1 and no format or limits.
			if (count > 0)
			{
				list.GetEditorDesc(pDesc);
				return;
			}
			pDesc->type = editorType;
			Tools.StrToWchar(format, pDesc->Format);
			Tools.StrToWchar(minLimit, pDesc->MinLimit);
			Tools.StrToWchar(maxLimit, pDesc->MaxLimit);
			// Zero items tells the host this is a plain number editor.
			pDesc->ItemCount = 0;
		}

		public override unsafe void GetEditorItemDesc(int itemID, EDITOR_ITEM_DESC* pDesc)
		{
			// There is no mode check here. In number mode the list is empty, so any itemID throws.
			list.GetEditorItemDesc(itemID, pDesc);
		}

		public override unsafe void GetViewerDesc(VIEWER_DESC* pDesc)
		{
			if (count > 0)
			{
				list.GetViewerDesc(pDesc);
				return;
			}
			pDesc->type = viewerType;
			Tools.StrToWchar(format, pDesc->Format);
			pDesc->ItemCount = 0;
		}

		public override unsafe void GetViewerItemDesc(int itemID, int* pCaptionID)
		{
			list.GetViewerItemDesc(itemID, pCaptionID);
		}
	}

	internal class NumericEditor : IntegerEditor
	{
		/// <summary>
		/// The base call stores placeholder limits of "0". They are then overwritten with double
		/// text; for example, 0.5 becomes "0.5" with a dot in every locale.
		/// </summary>
		public NumericEditor(double minLimit, double maxLimit, string format) : base(0, 0, format)
		{
			editorType = EditorType.Double;
			viewerType = ViewerType.Double;
			this.minLimit = minLimit.ToString(CultureInfo.InvariantCulture);
			this.maxLimit = maxLimit.ToString(CultureInfo.InvariantCulture);
		}

		public NumericEditor(double minLimit, double maxLimit) : this(minLimit, maxLimit, "")
		{
		}

		public NumericEditor() : this(0, 0, "")
		{
		}
	}

	/// <summary>
	/// A text whose length lies between the two limits (editor type 7, viewer type 2).
	/// </summary>
	internal class StringEditor : IntegerEditor
	{
		/// <summary>
		/// Here the limits are text lengths. For example, StringEditor(1, 16) sends "1" and "16"
		/// with an empty format.
		/// </summary>
		public StringEditor(long minLength, long maxLength) : base(minLength, maxLength, "")
		{
			editorType = EditorType.String;
			viewerType = ViewerType.Text;
		}

		public StringEditor() : this(0, 0)
		{
		}
	}

	// The editors the item files construct, by the names they use.
	internal class ConfigEditorEnumSource : ListEditor { }
	internal class EditorEnum : IntegerEditor { public EditorEnum(long minLimit, long maxLimit) : base(minLimit, maxLimit) { } }
	internal class ComboBoxEditor : ListEditor { }
	internal class CVariantsList : ListEditor { }
	internal class ConfigIndex : ListEditor { }
	internal class Editor : ListEditor { }
	internal class Ccfg_Grps : ListEditor { }
	internal class Ccfg_WTR : ListEditor { }
	internal class EditorYesNo : ListEditor { }
	internal class EditorCheckBoxs : CheckListEditor { }
	internal class CCheckVariantsList : CheckListEditor { }
	internal class ConfigEditorBitMask : CheckListEditor { }
	internal class Viewer : CheckListEditor { }
	internal class EditorSelectItems : IntegerEditor { public EditorSelectItems(long minLimit, long maxLimit) : base(minLimit, maxLimit) { } }
	internal class Range : IntegerEditor { public Range(long minLimit, long maxLimit) : base(minLimit, maxLimit) { } }
	internal class NumEditor : IntegerEditor { public NumEditor(long minLimit, long maxLimit) : base(minLimit, maxLimit) { } }
	internal class ConfigCustomEditorHourDay : IntegerEditor { public ConfigCustomEditorHourDay(long minLimit, long maxLimit) : base(minLimit, maxLimit) { } }
	/// <summary>
	/// Because it derives from NumericEditor, it sends editor type 6 and viewer type 1 with
	/// real-number limit text.
	/// </summary>
	internal class EditorIntNum : NumericEditor { public EditorIntNum(double minLimit, double maxLimit, string format) : base(minLimit, maxLimit, format) { } }
	// Items that are flags, each of value 1 (logs to clear, tariffs shown, relay state bits): a
	// tick list.
	internal class FlagsEditor : NumericEditor { public FlagsEditor(double minLimit, double maxLimit, string format) : base(minLimit, maxLimit, format) { list = new CheckListEditor(); } public FlagsEditor() : this(0, 0, "") { } }
	internal class ConfigEditorIP : StringEditor { public ConfigEditorIP(long minLength, long maxLength) : base(minLength, maxLength) { } }
	internal class ConfigCustomEditorText : StringEditor { public ConfigCustomEditorText(long minLength, long maxLength) : base(minLength, maxLength) { } }
	internal class ConfigCustomEditorStringV : ListEditor { }
}
