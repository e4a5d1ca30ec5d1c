// Stand-in for the DevExpress bars (BarManager, Bar, BarSubItem, BarButtonItem, BarEditItem, BarDockControl): each bar is a MenuStrip in its dock control, each item a ToolStrip item.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars
{
	public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

	public class ItemClickEventArgs : EventArgs
	{
		public ItemClickEventArgs(BarItem item)
		{
			Item = item;
		}

		public BarItem Item { get; }
	}

	public enum BarDockStyle
	{
		None,
		Left,
		Top,
		Right,
		Bottom
	}

	public enum BarItemPaintStyle
	{
		Standard,
		CaptionGlyph
	}

	public class BarManager : Component, ISupportInitialize
	{
		public BarManager(IContainer container)
		{
			container.Add(this);
		}

		public List<Bar> Bars { get; } = new List<Bar>();
		public List<BarDockControl> DockControls { get; } = new List<BarDockControl>();
		public List<BarItem> Items { get; } = new List<BarItem>();
		public List<RepositoryItem> RepositoryItems { get; } = new List<RepositoryItem>();
		public Control Form { get; set; }
		public ImageCollection Images { get; set; }
		public ImageCollection LargeImages { get; set; }
		public int MaxItemId { get; set; }

		/// <summary>
		/// The items' menu entries go with the manager, their drop-downs and editors too.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
				foreach (BarItem item in Items)
					item.Link.Dispose();
			base.Dispose(disposing);
		}

		void ISupportInitialize.BeginInit() { }

		/// <summary>
		/// Puts each bar's strip into the dock control on its side, or onto the form when there is none.
		/// </summary>
		void ISupportInitialize.EndInit()
		{
			foreach (Bar bar in Bars)
			{
				bar.Strip.LayoutStyle = bar.OptionsBar.MultiLine ? ToolStripLayoutStyle.Flow : ToolStripLayoutStyle.HorizontalStackWithOverflow;
				// DockRow, DockCol and UseWholeRow are ignored in this stub, while DevExpress
				// places bars by them; a bar whose side has no dock control, such as
				// BarDockStyle.None, goes straight onto the form, docked at the top, rather than
				// floating as in DevExpress.
				BarDockControl dock = DockControls.Find(d => d.Dock.ToString() == bar.DockStyle.ToString());
				if (dock == null)
				{
					Form.Controls.Add(bar.Strip);
					continue;
				}
				dock.Controls.Add(bar.Strip);
				dock.Height = bar.Strip.Height;
			}
		}
	}

	public class BarDockControl : Panel
	{
		public BarManager Manager { get; set; }
	}

	public class OptionsBar
	{
		public bool MultiLine { get; set; }
		public bool UseWholeRow { get; set; }
	}

	public class Bar
	{
		internal readonly MenuStrip Strip = new MenuStrip { Dock = System.Windows.Forms.DockStyle.Top };

		public Bar()
		{
			LinksPersistInfo = new LinksInfo(Strip.Items);
		}

		public string BarName { get; set; }
		public int DockCol { get; set; }
		public int DockRow { get; set; }
		public BarDockStyle DockStyle { get; set; }
		public LinksInfo LinksPersistInfo { get; }
		public OptionsBar OptionsBar { get; } = new OptionsBar();

		public string Text
		{
			get { return Strip.Text; }
			set { Strip.Text = value; }
		}
	}

	public class LinkPersistInfo
	{
		public LinkPersistInfo(BarItem item)
		{
			Item = item;
		}

		public BarItem Item { get; }
	}

	/// <summary>
	/// The links of a bar or a submenu: adding one shows its item there.
	/// </summary>
	public class LinksInfo
	{
		private readonly ToolStripItemCollection target;

		internal LinksInfo(ToolStripItemCollection target)
		{
			this.target = target;
		}

		public void AddRange(LinkPersistInfo[] links)
		{
			foreach (LinkPersistInfo link in links)
				target.Add(link.Item.Link);
		}
	}

	public class BarItemImageOptions
	{
		public int ImageIndex { get; set; } = -1;
	}

	public abstract class BarItem : Component
	{
		internal readonly ToolStripItem Link;

		protected BarItem(ToolStripItem link)
		{
			Link = link;
		}

		public virtual string Caption
		{
			get { return Link.Text; }
			set { Link.Text = value; }
		}

		public string Name
		{
			get { return Link.Name; }
			set { Link.Name = value; }
		}

		public int Id { get; set; }
		public BarItemImageOptions ImageOptions { get; } = new BarItemImageOptions();
		/// <summary>
		/// PaintStyle and ImageOptions are only stored: this stub shows no glyphs, whereas
		/// DevExpress draws the image at ImageIndex from the manager's Images.
		/// </summary>
		public BarItemPaintStyle PaintStyle { get; set; }
	}

	public class BarSubItem : BarItem
	{
		public BarSubItem() : base(new ToolStripMenuItem())
		{
			LinksPersistInfo = new LinksInfo(((ToolStripMenuItem)Link).DropDownItems);
		}

		public LinksInfo LinksPersistInfo { get; }
	}

	public class BarButtonItem : BarItem
	{
		public BarButtonItem() : base(new ToolStripMenuItem())
		{
			Link.Click += (s, e) => { if (ItemClick != null) ItemClick(this, new ItemClickEventArgs(this)); };
		}

		public event ItemClickEventHandler ItemClick;
	}

	/// <summary>
	/// Shows its caption beside the editor of its repository item; EditValue is the value last set
	/// or entered there, and EditValueChanged is raised whenever it changes.
	/// </summary>
	public class BarEditItem : BarItem
	{
		private readonly Label label = new Label { AutoSize = true, Anchor = AnchorStyles.Left };
		private RepositoryItem edit;
		private object editValue;

		public BarEditItem() : base(new ToolStripControlHost(new FlowLayoutPanel { AutoSize = true, WrapContents = false }))
		{
			Panel.Controls.Add(label);
		}

		private Control Panel
		{
			get { return ((ToolStripControlHost)Link).Control; }
		}

		public event EventHandler EditValueChanged;

		public override string Caption
		{
			get { return label.Text; }
			set
			{
				label.Text = value;
				Fit();
			}
		}

		public RepositoryItem Edit
		{
			get { return edit; }
			set
			{
				edit = value;
				Panel.Controls.Add(edit.Editor);
				edit.Post = v => EditValue = v;
				edit.Show(editValue);
				Fit();
			}
		}

		private void Fit()
		{
			Panel.Size = Panel.PreferredSize;
			Link.Size = Panel.Size;
		}

		public object EditValue
		{
			get { return editValue; }
			set
			{
				if (Equals(editValue, value))
					return;
				editValue = value;
				if (edit != null)
					edit.Show(value);
				if (EditValueChanged != null)
					EditValueChanged(this, EventArgs.Empty);
			}
		}
	}
}
