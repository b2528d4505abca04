/*
 * Drives the designer's modal dialogs end to end. Each test starts a fresh form and registers an
 * answer for the dialog it expects with Ui.Answer. It then triggers the menu item, toolbar button
 * or grid click that opens the dialog, and checks what ends up in cell Text, Tag, Locked or column
 * CellType. The answer must be registered first, because the modal dialog blocks the triggering
 * call until it closes. Fields supplies the list the field dialog offers.
 */
using System.Data;
using System.Windows.Forms;
using FlexCell;
using Xunit;

namespace FlexReporter.Tests
{
	public class DialogTests
	{
		/// <summary>
		/// Every column is a string column, so flags and numbers go in as text such as "True" and
		/// "2". Row 0 (Amount) and row 1 (Name) are what the tests pick by list index 0 and 1.
		/// </summary>
		private static DataTable Fields()
		{
			DataTable table = new DataTable("Fields");
			foreach(string name in new string[] {"FieldName", "Caption", "Adjacent", "Replacable", "Interval", "ShareInGroup", "Decimal", "HasTotal", "Avg"})
				table.Columns.Add(name);
			table.Rows.Add("Amount", "金额", "True", "False", "0", "False", "2", "True", "False");
			table.Rows.Add("Name", "姓名", "False", "False", "1", "True", "0", "False", "False");
			return table;
		}

		[Fact]
		public void ReportAttributesAreEditedInTheSheetTag()
		{
			using(CellDesign form = Ui.Start())
			{
				Grid grid = Ui.Grid(form);
				Ui.Answer<ReporterAttribute>(d =>
				{
					Ui.Control<CheckBox>(d, "reporterStyle").Checked = true;
					Ui.Control<NumericUpDown>(d, "recordCount").Text = "20";
					Ui.Control<CheckBox>(d, "titleShareInReporter").Checked = true;
					Ui.Control<CheckBox>(d, "tailLastPage").Checked = true;
					Ui.Press(d, "btnOK");
				});
				Ui.Menu(form, 2, "报表属性");
				// The checked boxes and the record count come back as one comma-separated string
				// in the tag of cell (0,0). The next two rounds show that OK with nothing changed
				// keeps it, and that Cancel drops the edited count of 5.
				Assert.Equal("1,20,0,1,0,0,0,0,1,0", grid.Cell(0, 0).Tag);
				Ui.Answer<ReporterAttribute>(d => Ui.Press(d, "btnOK"));
				Ui.Menu(form, 2, "报表属性");
				Assert.Equal("1,20,0,1,0,0,0,0,1,0", grid.Cell(0, 0).Tag);
				Ui.Answer<ReporterAttribute>(d =>
				{
					Ui.Control<NumericUpDown>(d, "recordCount").Text = "5";
					Ui.Press(d, "btnCancel");
				});
				Ui.Menu(form, 2, "报表属性");
				Assert.Equal("1,20,0,1,0,0,0,0,1,0", grid.Cell(0, 0).Tag);
			}
		}

		[Fact]
		public void LinkModeBindsAFieldThroughTheCellButton()
		{
			using(CellDesign form = Ui.Start())
			{
				Grid grid = Ui.Grid(form);
				form.FieldNames = Fields();
				Ui.Menu(form, 2, "设置字段");
				// The menu turns column 3 into hotspot cells, whose button at the right is what
				// Ui.ClickButton presses.
				Assert.Equal(Grid.CellTypeEnum.HotSpotEx, grid.Column(3).CellType);
				Ui.Answer<StuffField>(d =>
				{
					Ui.Control<ListBox>(d, "fieldList").SelectedIndex = 0;
					Ui.Press(d, "btnOK");
				});
				Ui.ClickButton(grid, 3, 3);
				Assert.Equal("Amount", grid.Cell(3, 3).Text);
				// The tag is ^ followed by the Amount row's settings in column order Adjacent,
				// Replacable, Interval, ShareInGroup, Decimal, HasTotal, Avg. True, False, 0,
				// False, 2, True, False give 1,0,0,0,2,1,0.
				Assert.Equal("^1,0,0,0,2,1,0", grid.Cell(3, 3).Tag);
				Assert.True(grid.Cell(3, 3).Locked);
				Ui.Answer<StuffField>(d =>
				{
					Ui.Control<NumericUpDown>(d, "decimalLength").Text = "4";
					Ui.Press(d, "btnCancel");
				});
				// The double click reopens the dialog for the bound cell, and the answer above
				// sets 4 decimals and cancels. The next answer checks that the dialog still shows
				// 2.
				Ui.Click(grid, Ui.Center(grid, 3, 3), 2);
				Ui.Answer<StuffField>(d =>
				{
					Assert.Equal("Amount", Ui.Control<TextBox>(d, "fieldName").Text);
					Assert.Equal("2", Ui.Control<NumericUpDown>(d, "decimalLength").Text);
					Ui.Control<NumericUpDown>(d, "interval").Text = "3";
					Ui.Control<CheckBox>(d, "avg").Checked = true;
					Ui.Press(d, "btnOK");
				});
				Ui.Click(grid, Ui.Center(grid, 3, 3), 2);
				// Interval 3 and a checked Avg change the third and last places, so ^1,0,0,0,2,1,0
				// becomes ^1,0,3,0,2,1,1.
				Assert.Equal("^1,0,3,0,2,1,1", grid.Cell(3, 3).Tag);
			}
		}

		[Fact]
		public void CaptionChoiceWritesTextAndCancelChangesNothing()
		{
			using(CellDesign form = Ui.Start())
			{
				Grid grid = Ui.Grid(form);
				form.FieldNames = Fields();
				Ui.Menu(form, 2, "设置字段");
				Ui.Answer<StuffField>(d =>
				{
					Ui.Control<ListBox>(d, "fieldList").SelectedIndex = 1;
					Ui.Press(d, "btnCaption");
				});
				Ui.ClickButton(grid, 3, 2);
				Assert.Equal("姓名", grid.Cell(3, 2).Text);
				// The caption button writes the caption of list row 1 as the text and leaves the
				// tag empty, so the cell is not bound to a field.
				Assert.Equal("", grid.Cell(3, 2).Tag);
				Ui.Answer<StuffField>(d =>
				{
					Ui.Control<ListBox>(d, "fieldList").SelectedIndex = 0;
					Ui.Press(d, "btnCancel");
				});
				// Cancel after picking another row changes neither the text nor the tag.
				Ui.ClickButton(grid, 3, 2);
				Assert.Equal("姓名", grid.Cell(3, 2).Text);
				Assert.Equal("", grid.Cell(3, 2).Tag);
				Ui.Menu(form, 2, "设置字段");
				// A second use of the same menu turns column 3 back to normal cells.
				Assert.Equal(Grid.CellTypeEnum.Normal, grid.Column(3).CellType);
			}
		}

		[Fact]
		public void AliasModeWritesTheAliasThroughTheCellButton()
		{
			using(CellDesign form = Ui.Start())
			{
				Grid grid = Ui.Grid(form);
				grid.Cell(4, 4).Text = "合计";
				// The menu only switches the mode without blocking. The alias dialog opens from
				// the cell button below, which is why its answer can be registered after the menu.
				Ui.Menu(form, 2, "设置别名");
				Ui.Answer<CellFlag>(d =>
				{
					Assert.Equal("合计", Ui.Control<TextBox>(d, "cellText").Text);
					Ui.Control<TextBox>(d, "flagText").Text = "total";
					Ui.Press(d, "btnOK");
				});
				Ui.ClickButton(grid, 4, 4);
				// The alias typed in the dialog goes into the tag, while the text, which the
				// dialog showed in cellText, stays as it was.
				Assert.Equal("total", grid.Cell(4, 4).Tag);
			}
		}

		[Fact]
		public void RowMarksAreSetNumberedAndCleared()
		{
			using(CellDesign form = Ui.Start())
			{
				Grid grid = Ui.Grid(form);
				Ui.Select(grid, 3, 2, 4, 2);
				// Button 33 marks the selected rows 3 and 4 in column 1: row 3 carries the tag TB
				// and row 4 shows the label text. Row 4's tag is checked as TB further down.
				Ui.Tool(form, 33);
				Assert.Equal("表体", grid.Cell(4, 1).Text);
				Assert.Equal("TB", grid.Cell(3, 1).Tag);
				Ui.Answer<TagForm>(d =>
				{
					Ui.Control<NumericUpDown>(d, "order").Text = "2";
					Ui.Press(d, "btnOK");
				});
				Ui.Click(grid, Ui.Center(grid, 3, 1), 2);
				// Order 2 is put in front of the tag and after the label, so TB becomes 2TB and
				// the text gains a trailing 2.
				Assert.Equal("2TB", grid.Cell(3, 1).Tag);
				Assert.Equal("表体2", grid.Cell(3, 1).Text);
				Ui.Answer<TagForm>(d => Ui.Press(d, "btnCancel"));
				Ui.Click(grid, Ui.Center(grid, 3, 1), 2);
				Assert.Equal("2TB", grid.Cell(3, 1).Tag);
				Ui.Answer<TagForm>(d =>
				{
					Ui.Control<RadioButton>(d, "rbClearSingle").Checked = true;
					Ui.Press(d, "btnOK");
				});
				Ui.Click(grid, Ui.Center(grid, 3, 1), 2);
				// Clear single empties only the clicked row's tag, so row 4 keeps TB. Clear all
				// then removes the label from row 4 as well.
				Assert.Equal("", grid.Cell(3, 1).Tag);
				Assert.Equal("TB", grid.Cell(4, 1).Tag);
				Ui.Answer<TagForm>(d =>
				{
					Ui.Control<RadioButton>(d, "rbClearAll").Checked = true;
					Ui.Press(d, "btnOK");
				});
				Ui.Click(grid, Ui.Center(grid, 3, 1), 2);
				Assert.Equal("", grid.Cell(4, 1).Text);
			}
		}

		[Fact]
		public void MarksSkipTheFrameRows()
		{
			using(CellDesign form = Ui.Start())
			{
				Grid grid = Ui.Grid(form);
				Ui.Select(grid, 1, 2, 3, 2);
				Ui.Tool(form, 32);
				// With the selection starting on frame row 1, not even row 2 receives a mark from
				// button 32.
				Assert.Equal("", grid.Cell(2, 1).Tag);
			}
		}

		[Fact]
		public void StatusBarNamesTheClickedCellAndItsSize()
		{
			using(CellDesign form = Ui.Start())
			{
				Grid grid = Ui.Grid(form);
				Ui.Click(grid, Ui.Center(grid, 5, 4));
				Assert.Equal(4, grid.ActiveCell.Col);
				StatusBar bar = Ui.Field<StatusBar>(form, "statusBar");
				// Column 4 is named C because column 2 is headed A, and the row keeps its number,
				// giving C5. The height shown is 24 and the width is the column's current width.
				Assert.Equal("C5: 高=24 宽=" + grid.Column(4).Width, bar.Panels[1].Text);
			}
		}
	}
}
