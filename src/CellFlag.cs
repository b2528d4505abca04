/*
 * A modal dialog that shows a grid cell's text read-only and lets the user edit the string kept in
 * that cell's Tag.
 */
using System;
using System.Windows.Forms;

namespace FlexReporter
{
	/// <summary>
	/// Shows a cell's text and its alias, kept in the cell's Tag; OK writes the alias back.
	/// </summary>
	internal class CellFlag : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox cellText;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox flagText;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;

		public CellFlag()
		{
			InitializeComponent();
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.cellText = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.flagText = new System.Windows.Forms.TextBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(12, 14);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(72, 20);
			this.label1.TabIndex = 0;
			this.label1.Text = "单元格内容";
			// 
			// cellText
			// 
			this.cellText.Location = new System.Drawing.Point(88, 12);
			this.cellText.Name = "cellText";
			this.cellText.ReadOnly = true;
			this.cellText.Size = new System.Drawing.Size(180, 21);
			this.cellText.TabIndex = 1;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(12, 44);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(72, 20);
			this.label2.TabIndex = 2;
			this.label2.Text = "别名";
			// 
			// flagText
			// 
			this.flagText.Location = new System.Drawing.Point(88, 42);
			this.flagText.Name = "flagText";
			this.flagText.Size = new System.Drawing.Size(180, 21);
			this.flagText.TabIndex = 3;
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(104, 76);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 4;
			this.btnOK.Text = "确定";
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(192, 76);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 5;
			this.btnCancel.Text = "取消";
			// 
			// CellFlag
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(284, 112);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.cellText);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.flagText);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CellFlag";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "设置别名";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		public void ShowCellFlag(FlexCell.Cell cell)
		{
			cellText.Text = cell.Text;
			flagText.Text = cell.Tag;
			// Tag changes only on OK, by the button or Enter; Cancel, Esc or closing the window
			// leave it as it was.
			if(ShowDialog() == DialogResult.OK) cell.Tag = flagText.Text;
		}
	}
}
