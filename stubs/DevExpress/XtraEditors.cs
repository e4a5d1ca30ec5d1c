// Stand-in for the DevExpress XtraEditors controls (XtraForm, PanelControl, GroupControl, SimpleButton, CheckEdit, CheckedListBoxControl, XtraMessageBox) over plain WinForms controls.
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
	/// <summary>
	/// XtraForm, like the panels and buttons here, adds nothing to its WinForms base, so this stub
	/// applies none of the skins or look-and-feel that DevExpress controls draw with.
	/// </summary>
	public class XtraForm : Form
	{
	}

	public class PanelControl : Panel, ISupportInitialize
	{
		void ISupportInitialize.BeginInit() { }
		void ISupportInitialize.EndInit() { }
	}

	public class GroupControl : GroupBox, ISupportInitialize
	{
		void ISupportInitialize.BeginInit() { }
		void ISupportInitialize.EndInit() { }
	}

	public class SimpleButton : Button
	{
	}

	public class CheckEdit : CheckBox
	{
		public CheckEdit()
		{
			Properties = new RepositoryItemCheckEdit(this);
		}

		public RepositoryItemCheckEdit Properties { get; }
	}

	public class CheckedListBoxControl : CheckedListBox, ISupportInitialize
	{
		public CheckedListBoxControl()
		{
			CheckOnClick = true;
			Items = new CheckedListBoxItemCollection(this);
		}

		public new CheckedListBoxItemCollection Items { get; }

		void ISupportInitialize.BeginInit() { }
		void ISupportInitialize.EndInit() { }

		/// <summary>
		/// The items of the list box with the check state each one shows.
		/// </summary>
		public class CheckedListBoxItemCollection
		{
			private readonly CheckedListBoxControl owner;

			internal CheckedListBoxItemCollection(CheckedListBoxControl owner)
			{
				this.owner = owner;
			}

			public int Count
			{
				get { return owner.BaseItems.Count; }
			}

			public CheckedListBoxItem this[int index]
			{
				get
				{
					CheckedListBoxItem item = (CheckedListBoxItem)owner.BaseItems[index];
					item.CheckState = owner.GetItemCheckState(index);
					return item;
				}
				set
				{
					owner.BaseItems[index] = value;
					owner.SetItemCheckState(index, value.CheckState);
				}
			}

			public int Add(object value, string description, CheckState checkState, bool enabled)
			{
				return owner.BaseItems.Add(new CheckedListBoxItem(value, description, checkState, enabled), checkState);
			}
		}

		private CheckedListBox.ObjectCollection BaseItems
		{
			get { return base.Items; }
		}
	}

	public static class XtraMessageBox
	{
		public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
		{
			return MessageBox.Show(text, caption, buttons, icon);
		}
	}
}

namespace DevExpress.XtraEditors.Controls
{
	public class CheckedListBoxItem
	{
		public CheckedListBoxItem(object value, string description, CheckState checkState, bool enabled)
		{
			Value = value;
			Description = description;
			CheckState = checkState;
			Enabled = enabled;
		}

		public object Value { get; set; }
		public string Description { get; set; }
		public CheckState CheckState { get; set; }
		public bool Enabled { get; set; }

		public override string ToString()
		{
			return Description;
		}
	}

	public enum ButtonPredefines
	{
		Combo
	}

	public class EditorButton
	{
		public EditorButton(ButtonPredefines kind)
		{
			Kind = kind;
		}

		public ButtonPredefines Kind { get; set; }
	}

	public enum TextEditStyles
	{
		Standard,
		HideTextEditor
	}
}

namespace DevExpress.XtraEditors.Mask
{
	public enum MaskType
	{
		None,
		Numeric
	}

	/// <summary>
	/// Mask settings are only stored here and nothing applies them to what the user types, unlike
	/// DevExpress, which masks the editor's text by them.
	/// </summary>
	public class MaskProperties
	{
		public MaskType MaskType { get; set; }
		public string EditMask { get; set; }
	}
}
