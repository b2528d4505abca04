/*
 * A modal dialog whose OK handler records one of three choices in its properties and then closes.
 */
using System;
using System.Windows.Forms;

namespace FlexReporter
{
	/// <summary>
	/// Edits a row mark: an order digit 1-9, clearing this mark, or clearing all marks. Cancel
	/// leaves TagOrder at -1 and both flags false.
	/// </summary>
	internal class TagForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.RadioButton rbOrder;
		private System.Windows.Forms.NumericUpDown order;
		private System.Windows.Forms.RadioButton rbClearSingle;
		private System.Windows.Forms.RadioButton rbClearAll;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;

		public int TagOrder { get; private set; } = -1;
		public bool ClearSingleTag { get; private set; }
		public bool ClearAllTag { get; private set; }

		public TagForm()
		{
			InitializeComponent();
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.rbOrder = new System.Windows.Forms.RadioButton();
			this.order = new System.Windows.Forms.NumericUpDown();
			this.rbClearSingle = new System.Windows.Forms.RadioButton();
			this.rbClearAll = new System.Windows.Forms.RadioButton();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.order)).BeginInit();
			this.SuspendLayout();
			// 
			// rbOrder
			// 
			this.rbOrder.Checked = true;
			this.rbOrder.Location = new System.Drawing.Point(16, 14);
			this.rbOrder.Name = "rbOrder";
			this.rbOrder.Size = new System.Drawing.Size(100, 20);
			this.rbOrder.TabIndex = 0;
			this.rbOrder.TabStop = true;
			this.rbOrder.Text = "顺序号";
			// 
			// order
			// 
			this.order.Location = new System.Drawing.Point(120, 12);
			this.order.Maximum = new decimal(new int[] {9, 0, 0, 0});
			this.order.Minimum = new decimal(new int[] {1, 0, 0, 0});
			this.order.Name = "order";
			this.order.Size = new System.Drawing.Size(60, 21);
			this.order.TabIndex = 1;
			this.order.Value = new decimal(new int[] {1, 0, 0, 0});
			// 
			// rbClearSingle
			// 
			this.rbClearSingle.Location = new System.Drawing.Point(16, 42);
			this.rbClearSingle.Name = "rbClearSingle";
			this.rbClearSingle.Size = new System.Drawing.Size(180, 20);
			this.rbClearSingle.TabIndex = 2;
			this.rbClearSingle.Text = "清除本行标记";
			// 
			// rbClearAll
			// 
			this.rbClearAll.Location = new System.Drawing.Point(16, 70);
			this.rbClearAll.Name = "rbClearAll";
			this.rbClearAll.Size = new System.Drawing.Size(180, 20);
			this.rbClearAll.TabIndex = 3;
			this.rbClearAll.Text = "清除全部标记";
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(32, 104);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 4;
			this.btnOK.Text = "确定";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(120, 104);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 5;
			this.btnCancel.Text = "取消";
			// 
			// TagForm
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(212, 140);
			this.Controls.Add(this.rbOrder);
			this.Controls.Add(this.order);
			this.Controls.Add(this.rbClearSingle);
			this.Controls.Add(this.rbClearAll);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "TagForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "行标记";
			((System.ComponentModel.ISupportInitialize)(this.order)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// rbOrder starts checked and the radio buttons exclude each other, so one choice is
			// always set. TagOrder is written only in the last branch, so it stays -1 after either
			// clear.
			if(rbClearAll.Checked) ClearAllTag = true;
			else if(rbClearSingle.Checked) ClearSingleTag = true;
			else TagOrder = (int)NumberBox.Typed(order);
			this.DialogResult = DialogResult.OK;
		}
	}
}
