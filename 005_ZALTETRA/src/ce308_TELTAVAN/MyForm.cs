using System.Windows.Forms;
using System.Drawing;

namespace ce308_TELTAVAN
{
	public class MyForm : Form
	{
		private System.ComponentModel.Container components;

		#region Construction

		/// <summary>
		/// Конструктор - конструирует главную форму
		/// </summary>
		public MyForm()
		{

			#region Try Catch

			// Stays false if InitializeComponent throws, so the finally block disposes the
			// half-built form.
			bool commit = false;
			try
			{
				InitializeComponent();
				commit = true;
			}
			finally
			{
				if (!commit)
				{
					base.Dispose(true);
				}
			}
			#endregion

		}
		#endregion Construction


		#region Dispose

		/// <summary>
		/// Освобождает используемые ресурсы
		/// </summary>
		/// <param name="disposing">истинно, если управляемые ресурсы
		/// должны быть удалены; иначе ложно.</param>
		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions()] 
		protected override void Dispose( bool disposing )
		{
			// Only an explicit Dispose releases the component container; the finalizer path skips
			// managed objects.
			if (disposing)
			{
				try
				{
					if(components != null)
					{
						components.Dispose();
					}
				}
				finally
				{
					// Placed in finally so the base form is disposed even if disposing the
					// components throws.
					base.Dispose(true);
				}
			}
			else
			{
				base.Dispose(false);
			}
		}
		#endregion


		#region Windows Form Designer generated code

		/// <summary> 
		/// Требуемый метод для поддержки конструктора. Не
		/// изменяйте содержимое этого метода с помощью редактора кода.
		/// </summary>
		private void InitializeComponent()
		{
			#region Components

			this.components = new System.ComponentModel.Container();

			#endregion Components


			#region Form


			this.Size = new System.Drawing.Size(300, 300);

			this.Text = "MyForm";

			this.Padding = new System.Windows.Forms.Padding(0, 0, 0, 0);

			#endregion Form


			this.AutoScaleMode = AutoScaleMode.Font;

		}

		#endregion Windows Form Designer generated code
	}
}
