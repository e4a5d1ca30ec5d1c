// Stand-in for the DevExpress repository items (RepositoryItemSpinEdit, RepositoryItemTextEdit, RepositoryItemCheckEdit): each keeps one plain WinForms editor that a BarEditItem shows.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;

namespace DevExpress.XtraEditors.Repository
{
	public class RepositoryItem : Component, ISupportInitialize
	{
		/// <summary>
		/// Called with the value the user has entered in the editor.
		/// </summary>
		internal Action<object> Post;
		internal virtual Control Editor
		{
			get { return null; }
		}

		public string Name { get; set; }
		public bool AutoHeight { get; set; }

		internal virtual void Show(object value)
		{
		}

		void ISupportInitialize.BeginInit() { }
		void ISupportInitialize.EndInit() { }
	}

	public class RepositoryItemSpinEdit : RepositoryItem
	{
		private readonly NumericUpDown spin = new NumericUpDown { Width = 60 };
		private bool showing;

		public RepositoryItemSpinEdit()
		{
			spin.ValueChanged += (s, e) => { if (!showing && Post != null) Post(spin.Value); };
		}

		internal override Control Editor
		{
			get { return spin; }
		}

		public List<EditorButton> Buttons { get; } = new List<EditorButton>();
		public MaskProperties Mask { get; } = new MaskProperties();

		public decimal MinValue
		{
			get { return spin.Minimum; }
			set { spin.Minimum = value; }
		}

		public decimal MaxValue
		{
			get { return spin.Maximum; }
			set { spin.Maximum = value; }
		}

		/// <summary>
		/// HideTextEditor leaves only the spin buttons to change the value.
		/// </summary>
		public TextEditStyles TextEditStyle
		{
			get { return spin.ReadOnly ? TextEditStyles.HideTextEditor : TextEditStyles.Standard; }
			set { spin.ReadOnly = value == TextEditStyles.HideTextEditor; }
		}

		internal override void Show(object value)
		{
			decimal d;
			if (value == null || !decimal.TryParse(value.ToString(), out d))
				return;
			showing = true;
			spin.Value = Math.Max(spin.Minimum, Math.Min(spin.Maximum, d));
			showing = false;
		}
	}

	public class RepositoryItemTextEdit : RepositoryItem
	{
		private readonly TextBox box = new TextBox { Width = 60 };

		/// <summary>
		/// The text is posted when the editor is left or Enter is pressed, not on every key.
		/// </summary>
		public RepositoryItemTextEdit()
		{
			box.Leave += (s, e) => PostText();
			box.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) PostText(); };
		}

		internal override Control Editor
		{
			get { return box; }
		}

		public int MaxLength
		{
			get { return box.MaxLength; }
			set { box.MaxLength = value; }
		}

		private void PostText()
		{
			if (Post != null)
				Post(box.Text);
		}

		internal override void Show(object value)
		{
			box.Text = value == null ? "" : value.ToString();
		}
	}

	public class RepositoryItemCheckEdit : RepositoryItem
	{
		private readonly CheckEdit owner;

		internal RepositoryItemCheckEdit(CheckEdit owner)
		{
			this.owner = owner;
		}

		public string Caption
		{
			get { return owner.Text; }
			set { owner.Text = value; }
		}
	}
}
