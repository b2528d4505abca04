/*
 * Round-trips the report attribute string through a dialog. The constructor parses the string into
 * a ReporterAttributes and fills the check boxes and number boxes from it. OK reads the controls
 * back and joins them into a new string. Parse and btnOK_Click use the same field order, so a
 * field added to one must go in the same position in the other. The OK button has no DialogResult
 * of its own: btnOK_Click builds the string first and only then sets DialogResult, which closes
 * the dialog.
 */
using System;
using System.Windows.Forms;

namespace FlexReporter
{
	/// <summary>
	/// Edits the report attributes kept in Cell(0,0).Tag: the fields of ReporterAttributes in
	/// declaration order, comma-separated, booleans as 1/0, e.g. "1,20,0,1,0,1,0,0,1,0". OK gives
	/// the new string in ReporterAttr; Cancel leaves it "".
	/// </summary>
	internal class ReporterAttribute : System.Windows.Forms.Form
	{
		private System.Windows.Forms.CheckBox reporterStyle;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.NumericUpDown recordCount;
		private System.Windows.Forms.CheckBox titleShareInGroup;
		private System.Windows.Forms.CheckBox titleShareInReporter;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.NumericUpDown summaryStyle;
		private System.Windows.Forms.CheckBox fullPage;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.NumericUpDown intervalInGroup;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.NumericUpDown intervalInReporter;
		private System.Windows.Forms.CheckBox tailLastPage;
		private System.Windows.Forms.CheckBox relayLastPage;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private string reporterAttr = "";

		public ReporterAttribute(string attr)
		{
			InitializeComponent();
			ReporterAttributes a = Parse(attr);
			reporterStyle.Checked = a.ReporterStyle;
			// Setting Value outside a box's range throws. recordCount allows 0 to 10000, and the
			// other three boxes keep the NumericUpDown default of 0 to 100.
			recordCount.Value = a.RecordCount;
			titleShareInGroup.Checked = a.TitleShareInGroup;
			titleShareInReporter.Checked = a.TitleShareInReporter;
			summaryStyle.Value = a.SummaryStyle;
			fullPage.Checked = a.FullPage;
			intervalInGroup.Value = a.IntervalInGroup;
			intervalInReporter.Value = a.IntervalInReporter;
			tailLastPage.Checked = a.TailLastPage;
			relayLastPage.Checked = a.RelayLastPage;
		}

		public string ReporterAttr
		{
			get
			{
				return reporterAttr;
			}
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.reporterStyle = new System.Windows.Forms.CheckBox();
			this.label1 = new System.Windows.Forms.Label();
			this.recordCount = new System.Windows.Forms.NumericUpDown();
			this.titleShareInGroup = new System.Windows.Forms.CheckBox();
			this.titleShareInReporter = new System.Windows.Forms.CheckBox();
			this.label2 = new System.Windows.Forms.Label();
			this.summaryStyle = new System.Windows.Forms.NumericUpDown();
			this.fullPage = new System.Windows.Forms.CheckBox();
			this.label3 = new System.Windows.Forms.Label();
			this.intervalInGroup = new System.Windows.Forms.NumericUpDown();
			this.label4 = new System.Windows.Forms.Label();
			this.intervalInReporter = new System.Windows.Forms.NumericUpDown();
			this.tailLastPage = new System.Windows.Forms.CheckBox();
			this.relayLastPage = new System.Windows.Forms.CheckBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.recordCount)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.summaryStyle)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.intervalInGroup)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.intervalInReporter)).BeginInit();
			this.SuspendLayout();
			// 
			// reporterStyle
			// 
			this.reporterStyle.Location = new System.Drawing.Point(16, 12);
			this.reporterStyle.Name = "reporterStyle";
			this.reporterStyle.Size = new System.Drawing.Size(240, 20);
			this.reporterStyle.TabIndex = 0;
			this.reporterStyle.Text = "分组报表";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 40);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(120, 20);
			this.label1.TabIndex = 1;
			this.label1.Text = "每页记录数";
			// 
			// recordCount
			// 
			this.recordCount.Location = new System.Drawing.Point(140, 38);
			this.recordCount.Maximum = new decimal(new int[] {10000, 0, 0, 0});
			this.recordCount.Name = "recordCount";
			this.recordCount.Size = new System.Drawing.Size(80, 21);
			this.recordCount.TabIndex = 2;
			// 
			// titleShareInGroup
			// 
			this.titleShareInGroup.Location = new System.Drawing.Point(16, 68);
			this.titleShareInGroup.Name = "titleShareInGroup";
			this.titleShareInGroup.Size = new System.Drawing.Size(240, 20);
			this.titleShareInGroup.TabIndex = 3;
			this.titleShareInGroup.Text = "组内共享标题";
			// 
			// titleShareInReporter
			// 
			this.titleShareInReporter.Location = new System.Drawing.Point(16, 96);
			this.titleShareInReporter.Name = "titleShareInReporter";
			this.titleShareInReporter.Size = new System.Drawing.Size(240, 20);
			this.titleShareInReporter.TabIndex = 4;
			this.titleShareInReporter.Text = "报表共享标题";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(16, 124);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(120, 20);
			this.label2.TabIndex = 5;
			this.label2.Text = "汇总方式";
			// 
			// summaryStyle
			// 
			this.summaryStyle.Location = new System.Drawing.Point(140, 122);
			this.summaryStyle.Name = "summaryStyle";
			this.summaryStyle.Size = new System.Drawing.Size(80, 21);
			this.summaryStyle.TabIndex = 6;
			// 
			// fullPage
			// 
			this.fullPage.Location = new System.Drawing.Point(16, 152);
			this.fullPage.Name = "fullPage";
			this.fullPage.Size = new System.Drawing.Size(240, 20);
			this.fullPage.TabIndex = 7;
			this.fullPage.Text = "补满整页";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(16, 180);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(120, 20);
			this.label3.TabIndex = 8;
			this.label3.Text = "组内间隔行数";
			// 
			// intervalInGroup
			// 
			this.intervalInGroup.Location = new System.Drawing.Point(140, 178);
			this.intervalInGroup.Name = "intervalInGroup";
			this.intervalInGroup.Size = new System.Drawing.Size(80, 21);
			this.intervalInGroup.TabIndex = 9;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(16, 208);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(120, 20);
			this.label4.TabIndex = 10;
			this.label4.Text = "报表间隔行数";
			// 
			// intervalInReporter
			// 
			this.intervalInReporter.Location = new System.Drawing.Point(140, 206);
			this.intervalInReporter.Name = "intervalInReporter";
			this.intervalInReporter.Size = new System.Drawing.Size(80, 21);
			this.intervalInReporter.TabIndex = 11;
			// 
			// tailLastPage
			// 
			this.tailLastPage.Location = new System.Drawing.Point(16, 236);
			this.tailLastPage.Name = "tailLastPage";
			this.tailLastPage.Size = new System.Drawing.Size(240, 20);
			this.tailLastPage.TabIndex = 12;
			this.tailLastPage.Text = "表尾只在末页打印";
			// 
			// relayLastPage
			// 
			this.relayLastPage.Location = new System.Drawing.Point(16, 264);
			this.relayLastPage.Name = "relayLastPage";
			this.relayLastPage.Size = new System.Drawing.Size(240, 20);
			this.relayLastPage.TabIndex = 13;
			this.relayLastPage.Text = "末页接续打印";
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(64, 300);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 14;
			this.btnOK.Text = "确定";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(152, 300);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 15;
			this.btnCancel.Text = "取消";
			// 
			// ReporterAttribute
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(280, 336);
			this.Controls.Add(this.reporterStyle);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.recordCount);
			this.Controls.Add(this.titleShareInGroup);
			this.Controls.Add(this.titleShareInReporter);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.summaryStyle);
			this.Controls.Add(this.fullPage);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.intervalInGroup);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.intervalInReporter);
			this.Controls.Add(this.tailLastPage);
			this.Controls.Add(this.relayLastPage);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ReporterAttribute";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "报表属性";
			((System.ComponentModel.ISupportInitialize)(this.recordCount)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.summaryStyle)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.intervalInGroup)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.intervalInReporter)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// An empty or short string (a new sheet) gives false and 0 throughout.
		/// </summary>
		private static ReporterAttributes Parse(string attr)
		{
			ReporterAttributes a = new ReporterAttributes();
			string [] items = attr.Split(',');
			// An empty string splits into one part and so returns the defaults. Parts beyond the
			// tenth are ignored, and the numeric parts must be integer text for int.Parse.
			if(items.Length < 10) return a;
			a.ReporterStyle = items[0] == "1";
			a.RecordCount = int.Parse(items[1]);
			a.TitleShareInGroup = items[2] == "1";
			a.TitleShareInReporter = items[3] == "1";
			a.SummaryStyle = int.Parse(items[4]);
			a.FullPage = items[5] == "1";
			a.IntervalInGroup = int.Parse(items[6]);
			a.IntervalInReporter = int.Parse(items[7]);
			a.TailLastPage = items[8] == "1";
			a.RelayLastPage = items[9] == "1";
			return a;
		}

		private static string Flag(bool value)
		{
			return value ? "1" : "0";
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			ReporterAttributes a = new ReporterAttributes();
			a.ReporterStyle = reporterStyle.Checked;
			// Typed takes in text that was typed but not yet committed. The cast then drops any
			// fraction, and since the boxes show no decimal places there is normally none.
			a.RecordCount = (int)NumberBox.Typed(recordCount);
			a.TitleShareInGroup = titleShareInGroup.Checked;
			a.TitleShareInReporter = titleShareInReporter.Checked;
			a.SummaryStyle = (int)NumberBox.Typed(summaryStyle);
			a.FullPage = fullPage.Checked;
			a.IntervalInGroup = (int)NumberBox.Typed(intervalInGroup);
			a.IntervalInReporter = (int)NumberBox.Typed(intervalInReporter);
			a.TailLastPage = tailLastPage.Checked;
			a.RelayLastPage = relayLastPage.Checked;
			// Example: grouped report, 20 records per page, summary style 1, group interval 0 and
			// report interval 1, with the other boxes unchecked, give "1,20,0,0,1,0,0,1,0,0".
			reporterAttr = string.Join(",", new string[] {Flag(a.ReporterStyle), a.RecordCount.ToString(),
				Flag(a.TitleShareInGroup), Flag(a.TitleShareInReporter), a.SummaryStyle.ToString(), Flag(a.FullPage),
				a.IntervalInGroup.ToString(), a.IntervalInReporter.ToString(), Flag(a.TailLastPage), Flag(a.RelayLastPage)});
			this.DialogResult = DialogResult.OK;
		}
	}
}
