/*
 * A field picker dialog. ShowSelector builds one table of candidate fields, fills the list box
 * from it and opens the dialog modally. Because the list entries and table rows are added in the
 * same order, a list index is also a row index. Picking an entry copies that row's caption and
 * options into the controls. OK or the caption button then write the public properties and close
 * the dialog. Set the input properties before calling ShowSelector, because it reads them and then
 * clears the three outputs.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;

namespace FlexReporter
{
	/// <summary>
	/// The field selector. ShowSelector lists the fields of FieldNames (filtered by FieldFilter)
	/// and of the tables and views in DataSources; a field name can also be typed. Choosing a
	/// field gives Expression "^adjacent,replacable,interval,share,decimal,total,avg", Descript
	/// the field name and Caption its caption; choosing the caption alone gives only Caption;
	/// Cancel gives "" for all three. Expression and Descript handed in preset the selector.
	/// </summary>
	internal class StuffField : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ListBox fieldList;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox fieldName;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox caption;
		private System.Windows.Forms.CheckBox adjacent;
		private System.Windows.Forms.CheckBox replacable;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.NumericUpDown interval;
		private System.Windows.Forms.CheckBox shareInGroup;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.NumericUpDown decimalLength;
		private System.Windows.Forms.CheckBox hasTotal;
		private System.Windows.Forms.CheckBox avg;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCaption;
		private System.Windows.Forms.Button btnCancel;
		private DataTable fields;

		public ArrayList DataSources { get; set; }
		public DataTable FieldNames { get; set; }
		public string FieldFilter { get; set; } = "";
		public string Expression { get; set; } = "";
		public string Descript { get; set; } = "";
		public string Caption { get; set; } = "";

		public StuffField()
		{
			InitializeComponent();
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.fieldList = new System.Windows.Forms.ListBox();
			this.label1 = new System.Windows.Forms.Label();
			this.fieldName = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.caption = new System.Windows.Forms.TextBox();
			this.adjacent = new System.Windows.Forms.CheckBox();
			this.replacable = new System.Windows.Forms.CheckBox();
			this.label3 = new System.Windows.Forms.Label();
			this.interval = new System.Windows.Forms.NumericUpDown();
			this.shareInGroup = new System.Windows.Forms.CheckBox();
			this.label4 = new System.Windows.Forms.Label();
			this.decimalLength = new System.Windows.Forms.NumericUpDown();
			this.hasTotal = new System.Windows.Forms.CheckBox();
			this.avg = new System.Windows.Forms.CheckBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCaption = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.interval)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.decimalLength)).BeginInit();
			this.SuspendLayout();
			// 
			// fieldList
			// 
			this.fieldList.Location = new System.Drawing.Point(12, 12);
			this.fieldList.Name = "fieldList";
			this.fieldList.Size = new System.Drawing.Size(160, 244);
			this.fieldList.TabIndex = 0;
			this.fieldList.SelectedIndexChanged += new System.EventHandler(this.fieldList_SelectedIndexChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(184, 14);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(64, 20);
			this.label1.TabIndex = 1;
			this.label1.Text = "字段名";
			// 
			// fieldName
			// 
			this.fieldName.Location = new System.Drawing.Point(252, 12);
			this.fieldName.Name = "fieldName";
			this.fieldName.Size = new System.Drawing.Size(140, 21);
			this.fieldName.TabIndex = 2;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(184, 42);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(64, 20);
			this.label2.TabIndex = 3;
			this.label2.Text = "标题";
			// 
			// caption
			// 
			this.caption.Location = new System.Drawing.Point(252, 40);
			this.caption.Name = "caption";
			this.caption.Size = new System.Drawing.Size(140, 21);
			this.caption.TabIndex = 4;
			// 
			// adjacent
			// 
			this.adjacent.Location = new System.Drawing.Point(184, 70);
			this.adjacent.Name = "adjacent";
			this.adjacent.Size = new System.Drawing.Size(208, 20);
			this.adjacent.TabIndex = 5;
			this.adjacent.Text = "字段在标题右侧";
			// 
			// replacable
			// 
			this.replacable.Location = new System.Drawing.Point(184, 96);
			this.replacable.Name = "replacable";
			this.replacable.Size = new System.Drawing.Size(208, 20);
			this.replacable.TabIndex = 6;
			this.replacable.Text = "可替换";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(184, 124);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(64, 20);
			this.label3.TabIndex = 7;
			this.label3.Text = "间隔";
			// 
			// interval
			// 
			this.interval.Location = new System.Drawing.Point(252, 122);
			this.interval.Name = "interval";
			this.interval.Size = new System.Drawing.Size(60, 21);
			this.interval.TabIndex = 8;
			// 
			// shareInGroup
			// 
			this.shareInGroup.Location = new System.Drawing.Point(184, 150);
			this.shareInGroup.Name = "shareInGroup";
			this.shareInGroup.Size = new System.Drawing.Size(208, 20);
			this.shareInGroup.TabIndex = 9;
			this.shareInGroup.Text = "组内共享";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(184, 178);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(64, 20);
			this.label4.TabIndex = 10;
			this.label4.Text = "小数位数";
			// 
			// decimalLength
			// 
			this.decimalLength.Location = new System.Drawing.Point(252, 176);
			this.decimalLength.Name = "decimalLength";
			this.decimalLength.Size = new System.Drawing.Size(60, 21);
			this.decimalLength.TabIndex = 11;
			// 
			// hasTotal
			// 
			this.hasTotal.Location = new System.Drawing.Point(184, 204);
			this.hasTotal.Name = "hasTotal";
			this.hasTotal.Size = new System.Drawing.Size(100, 20);
			this.hasTotal.TabIndex = 12;
			this.hasTotal.Text = "合计";
			// 
			// avg
			// 
			this.avg.Location = new System.Drawing.Point(292, 204);
			this.avg.Name = "avg";
			this.avg.Size = new System.Drawing.Size(100, 20);
			this.avg.TabIndex = 13;
			this.avg.Text = "平均";
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(100, 268);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(90, 23);
			this.btnOK.TabIndex = 14;
			this.btnOK.Text = "确定";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCaption
			// 
			this.btnCaption.Location = new System.Drawing.Point(200, 268);
			this.btnCaption.Name = "btnCaption";
			this.btnCaption.Size = new System.Drawing.Size(90, 23);
			this.btnCaption.TabIndex = 15;
			this.btnCaption.Text = "只填标题";
			this.btnCaption.Click += new System.EventHandler(this.btnCaption_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(300, 268);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(90, 23);
			this.btnCancel.TabIndex = 16;
			this.btnCancel.Text = "取消";
			// 
			// StuffField
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(404, 304);
			this.Controls.Add(this.fieldList);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.fieldName);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.caption);
			this.Controls.Add(this.adjacent);
			this.Controls.Add(this.replacable);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.interval);
			this.Controls.Add(this.shareInGroup);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.decimalLength);
			this.Controls.Add(this.hasTotal);
			this.Controls.Add(this.avg);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCaption);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "StuffField";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "设置字段";
			((System.ComponentModel.ISupportInitialize)(this.interval)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.decimalLength)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		public void ShowSelector()
		{
			fields = new DataTable("Fields");
			foreach(string name in new string[] {"FieldName", "Caption", "Adjacent", "Replacable", "Interval", "ShareInGroup", "Decimal", "HasTotal", "Avg"})
				fields.Columns.Add(name, typeof(string));
			if(FieldNames != null)
			{
				DataView view = new DataView(FieldNames);
				// FieldFilter is a DataView row filter expression; the default empty string keeps
				// every row.
				view.RowFilter = FieldFilter;
				foreach(DataRowView row in view)
				{
					DataRow field = fields.NewRow();
					foreach(DataColumn column in fields.Columns)
						if(FieldNames.Columns.Contains(column.ColumnName)) field[column.ColumnName] = row[column.ColumnName].ToString();
					fields.Rows.Add(field);
				}
			}
			if(DataSources != null)
			{
				foreach(object source in DataSources)
				{
					DataTable table = source as DataTable;
					// A DataView contributes every column of its underlying table. Other source
					// types are skipped.
					if(table == null && source is DataView) table = ((DataView)source).Table;
					if(table == null) continue;
					foreach(DataColumn column in table.Columns)
						fields.Rows.Add(new object[] {column.ColumnName, column.Caption});
				}
			}
			fieldList.Items.Clear();
			foreach(DataRow row in fields.Rows) fieldList.Items.Add(row["FieldName"]);
			fieldName.Text = "";
			caption.Text = "";
			// Setting SelectedIndex fires the selection handler, which fills the caption and
			// options from the matching row. IndexOf gives -1 when Descript is not listed, and
			// then nothing is selected. The lines after it then override the name and options with
			// the preset.
			if(Expression.StartsWith("^"))
			{
				fieldList.SelectedIndex = fieldList.Items.IndexOf(Descript);
				fieldName.Text = Descript;
				SetOptions(Expression.Substring(1).Split(','));
			}
			// Cleared before the dialog opens, because Cancel sets none of them.
			Expression = "";
			Descript = "";
			Caption = "";
			ShowDialog();
		}

		/// <summary>
		/// Sets the option boxes from the seven parts of a field tag.
		/// </summary>
		private void SetOptions(string [] parts)
		{
			// Fewer than seven parts leaves every box unchanged. The interval and decimal parts
			// must parse as decimals within 0 to 100, or setting Value throws.
			if(parts.Length < 7) return;
			adjacent.Checked = parts[0] == "1";
			replacable.Checked = parts[1] == "1";
			interval.Value = decimal.Parse(parts[2]);
			shareInGroup.Checked = parts[3] == "1";
			decimalLength.Value = decimal.Parse(parts[4]);
			hasTotal.Checked = parts[5] == "1";
			avg.Checked = parts[6] == "1";
		}

		private static string Flag(object value)
		{
			bool flag;
			// Gives "1" for "1" or any casing of "True", so it accepts bit strings, boxed booleans
			// and text cells alike. Anything else, empty included, gives "0".
			return bool.TryParse(value.ToString(), out flag) && flag || value.ToString() == "1" ? "1" : "0";
		}

		private void fieldList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(fieldList.SelectedIndex < 0) return;
			DataRow row = fields.Rows[fieldList.SelectedIndex];
			fieldName.Text = row["FieldName"].ToString();
			caption.Text = row["Caption"].ToString();
			// Empty Interval or Decimal cells become "0" so that decimal.Parse in SetOptions
			// always gets a number.
			SetOptions(new string[] {Flag(row["Adjacent"]), Flag(row["Replacable"]), row["Interval"].ToString() == "" ? "0" : row["Interval"].ToString(),
				Flag(row["ShareInGroup"]), row["Decimal"].ToString() == "" ? "0" : row["Decimal"].ToString(), Flag(row["HasTotal"]), Flag(row["Avg"])});
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// A blank field name keeps the dialog open with nothing written.
			if(fieldName.Text.Trim() == "") return;
			// Example: adjacent and total checked, interval 2 and decimals 2 give
			// "^1,0,2,0,2,1,0".
			Expression = "^" + string.Join(",", new string[] {Flag(adjacent.Checked), Flag(replacable.Checked), NumberBox.Typed(interval).ToString(),
				Flag(shareInGroup.Checked), NumberBox.Typed(decimalLength).ToString(), Flag(hasTotal.Checked), Flag(avg.Checked)});
			Descript = fieldName.Text.Trim();
			Caption = caption.Text;
			this.DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Writes only Caption, and accepts an empty one; Expression and Descript stay as
		/// ShowSelector cleared them.
		/// </summary>
		private void btnCaption_Click(object sender, System.EventArgs e)
		{
			Caption = caption.Text;
			this.DialogResult = DialogResult.OK;
		}
	}
}
