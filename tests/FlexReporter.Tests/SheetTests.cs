/*
 * Tests the sheet editing of the designer: the framed sheet a new form shows, saving and opening
 * templates, the clipboard, and inserting, deleting and sizing rows and columns. It also covers
 * merging, alignment, fonts, borders, numbered identifiers and page breaks. Each test starts its
 * own form with Ui.Start and acts through menu items, found by exact text, and toolbar buttons,
 * found by index. Results are read back from the Grid. Rows 1 and 7 and columns 1 and 7 form a
 * locked frame around the editable body, and several tests rely on it.
 */
using System.Drawing;
using System.IO;
using FlexCell;
using Xunit;
using EdgeEnum = FlexCell.Grid.EdgeEnum;
using LineStyleEnum = FlexCell.Grid.LineStyleEnum;
using AlignmentEnum = FlexCell.Grid.AlignmentEnum;

namespace FlexReporter.Tests
{
	public class SheetTests
	{
		/// <summary>
		/// A random file name in the temp folder with the given extension; the tests delete the
		/// file when they finish.
		/// </summary>
		private static string TempFile(string ext)
		{
			return Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ext);
		}

		[Fact]
		public void NewSheetIsFramedAndTitled()
		{
			using(CellDesign form = Ui.Start())
			{
				Grid grid = Ui.Grid(form);
				Assert.Equal(8, grid.Rows);
				Assert.Equal(8, grid.Cols);
				// Cells in the body carry thin borders, as (3,2) and (5,6) do, while cells just
				// outside it, (6,2) and (3,7), have none on the side facing it.
				Assert.Equal(LineStyleEnum.Thin, grid.Cell(3, 2).get_Border(EdgeEnum.Left));
				Assert.Equal(LineStyleEnum.Thin, grid.Cell(5, 6).get_Border(EdgeEnum.Bottom));
				Assert.Equal(LineStyleEnum.None, grid.Cell(6, 2).get_Border(EdgeEnum.Top));
				Assert.Equal(LineStyleEnum.None, grid.Cell(3, 7).get_Border(EdgeEnum.Left));
				// Column headers are letters starting with A at column 2, so column 6 is E and
				// frame column 7 has no header.
				Assert.StartsWith("A", grid.Cell(0, 2).Text);
				Assert.StartsWith("E", grid.Cell(0, 6).Text);
				Assert.Equal("", grid.Cell(0, 7).Text);
				// The frame cells in rows 1 and 7 and columns 1 and 7 are locked, while body cell
				// (2,2) is not.
				Assert.True(grid.Cell(1, 3).Locked && grid.Cell(7, 3).Locked && grid.Cell(3, 1).Locked && grid.Cell(3, 7).Locked);
				Assert.False(grid.Cell(2, 2).Locked);
			}
		}

		[Fact]
		public void TemplateNamedAtStartIsOpenedOrKeptForSaving()
		{
			// The path is given as a start argument but the file is not there yet. The form shows
			// a new sheet and keeps the path, so the save menu writes to it without a file dialog.
			string path = TempFile(".flx");
			using(CellDesign form = Ui.Start(path))
			{
				Assert.False(File.Exists(path));
				Assert.Equal(8, Ui.Grid(form).Rows);
				Ui.Grid(form).Cell(3, 3).Text = "总计";
				// Menu texts must match exactly, inner spaces and trailing blank included, because
				// Ui.Menu compares the whole text.
				Ui.Menu(form, 0, "保  存[&S] ");
			}
			using(CellDesign form = Ui.Start(path))
			{
				Assert.Equal("总计", Ui.Grid(form).Cell(3, 3).Text);
				Ui.Menu(form, 0, "关  闭[&C]");
				// After the close menu, the form holds a sheet of 23 rows and has no file name.
				Assert.Equal(23, Ui.Grid(form).Rows);
				Assert.Equal("", form.FileName);
			}
			File.Delete(path);
		}

		[Fact]
		public void SavedTemplateOpensAsItWas()
		{
			string path = TempFile(".flx");
			using(CellDesign form = Ui.Start())
			{
				Grid grid = Ui.Grid(form);
				Cell cell = grid.Cell(3, 3);
				// A tab and a newline in the text, a bound-field tag, colors, the lock, the print
				// flag, one removed edge, the font, wrapping, a merge, a row height, a column
				// width and a page break all have to survive the save and open.
				cell.Text = "a\tb\nc";
				cell.Tag = "^1,0,0,0,2,1,0";
				cell.Alignment = AlignmentEnum.RightBottom;
				cell.BackColor = Color.LightSkyBlue;
				cell.ForeColor = Color.Red;
				cell.Locked = true;
				cell.Printable = false;
				cell.set_Border(EdgeEnum.Right, LineStyleEnum.None);
				cell.SetFocus();
				grid.Selection.FontBold = true;
				grid.Selection.FontSize = 14;
				grid.Cell(2, 2).WrapText = false;
				grid.Range(4, 2, 5, 3).Merge();
				grid.Row(4).Height = 40;
				grid.Column(5).Width = 99;
				grid.HPageBreaks.Add(5);
				// The save dialog is modal, so its answer is registered before the menu is
				// clicked; the same holds for the open dialog below.
				Ui.AnswerFile(path);
				Ui.Menu(form, 0, "另存为[&A]");
				Assert.Equal(path, form.FileName);
				Ui.Menu(form, 0, "新  建[&N]");
				Ui.AnswerFile(path);
				Ui.Menu(form, 0, "打  开[&O]");
				Assert.Equal(path, form.FileName);
				cell = grid.Cell(3, 3);
				Assert.Equal(8, grid.Rows);
				Assert.Equal("a\tb\nc", cell.Text);
				Assert.Equal("^1,0,0,0,2,1,0", cell.Tag);
				Assert.Equal(AlignmentEnum.RightBottom, cell.Alignment);
				Assert.Equal(Color.LightSkyBlue.ToArgb(), cell.BackColor.ToArgb());
				Assert.Equal(Color.Red.ToArgb(), cell.ForeColor.ToArgb());
				Assert.True(cell.Locked);
				Assert.False(cell.Printable);
				Assert.Equal(LineStyleEnum.None, cell.get_Border(EdgeEnum.Right));
				// Only the removed right edge is gone, and the left edge keeps its thin frame
				// line.
				Assert.Equal(LineStyleEnum.Thin, cell.get_Border(EdgeEnum.Left));
				Assert.True(cell.Font.Bold);
				Assert.Equal(14, cell.Font.Size);
				// Cell (3,2) was not touched and wraps, while the false set on (2,2) survives the
				// round trip.
				Assert.True(grid.Cell(3, 2).WrapText);
				Assert.False(grid.Cell(2, 2).WrapText);
				Assert.True(grid.Cell(1, 2).Locked);
				grid.Cell(5, 3).SetFocus();
				// Focusing a cell of the merged block selects the whole block, from (4,2) to
				// (5,3).
				Assert.Equal(new[] {4, 2, 5, 3}, new[] {grid.Selection.FirstRow, grid.Selection.FirstCol, grid.Selection.LastRow, grid.Selection.LastCol});
				Assert.Equal(40, grid.Row(4).Height);
				Assert.Equal(99, grid.Column(5).Width);
				// The break before row 5 is kept: even at so large a page height it splits the
				// sheet into two pages.
				Assert.Equal(2, grid.Pages(10000).Count);
			}
			File.Delete(path);
		}

		[Fact]
		public void CopyCutAndPasteGoThroughTheClipboard()
		{
			using(CellDesign form = Ui.Start())
			{
				Grid grid = Ui.Grid(form);
				grid.Cell(3, 2).Text = "甲";
				grid.Cell(3, 3).Text = "乙";
				Ui.Select(grid, 3, 2, 3, 3);
				// The copy of (3,2)-(3,3), pasted at the active cell (4,2), fills (4,2) and (4,3).
				Ui.Menu(form, 1, "复  制");
				grid.Cell(4, 2).SetFocus();
				Ui.Menu(form, 1, "粘  贴");
				Assert.Equal("甲", grid.Cell(4, 2).Text);
				Assert.Equal("乙", grid.Cell(4, 3).Text);
				// Button 8 cuts and empties (4,2), and button 9 pastes at (5,4), where the cut
				// text appears.
				Ui.Tool(form, 8);
				Assert.Equal("", grid.Cell(4, 2).Text);
				grid.Cell(5, 4).SetFocus();
				Ui.Tool(form, 9);
				Assert.Equal("甲", grid.Cell(5, 4).Text);
			}
		}

		[Fact]
		public void CutOnABoundCellUnbindsTheField()
		{
			using(CellDesign form = Ui.Start())
			{
				Grid grid = Ui.Grid(form);
				Cell cell = grid.Cell(3, 4);
				cell.Text = "Amount";
				cell.Tag = "^0,0,0,0,2,1,0";
				cell.Locked = true;
				cell.SetFocus();
				Ui.Menu(form, 1, "剪  切");
				// Cutting a cell bound to a field clears its text and tag and also unlocks it.
				Assert.Equal("", cell.Text);
				Assert.Equal("", cell.Tag);
				Assert.False(cell.Locked);
			}
		}

		[Fact]
		public void RowsAndColumnsAreInsertedDeletedAndSized()
		{
			using(CellDesign form = Ui.Start())
			{
				Grid grid = Ui.Grid(form);
				grid.Cell(3, 2).Text = "x";
				grid.Cell(3, 2).SetFocus();
				// Button 25 inserts a row above active row 3. The x moves to row 4, the sheet has
				// 9 rows, and the locked frame row moves to row 8.
				Ui.Tool(form, 25);
				Assert.Equal(9, grid.Rows);
				Assert.Equal("", grid.Cell(3, 2).Text);
				Assert.Equal("x", grid.Cell(4, 2).Text);
				Assert.True(grid.Cell(8, 3).Locked);
				// The delete-row menu takes a row out again and leaves x in row 3. The
				// insert-column menu then pushes x from column 2 to 3, and column 7 becomes a body
				// column headed F.
				Ui.Menu(form, 1, "删除行");
				Assert.Equal(8, grid.Rows);
				Ui.Menu(form, 1, "插入列");
				Assert.Equal(9, grid.Cols);
				Assert.Equal("x", grid.Cell(3, 3).Text);
				Assert.StartsWith("F", grid.Cell(0, 7).Text);
				// Button 28 deletes a column, putting x back at (3,2).
				Ui.Tool(form, 28);
				Assert.Equal(8, grid.Cols);
				Assert.Equal("x", grid.Cell(3, 2).Text);
				int row1 = grid.Row(1).Height, height = grid.Row(3).Height + 20, width = grid.Column(3).Width + 20;
				Rectangle rowHeader = grid.Cell(3, 0).Bounds, colHeader = grid.Cell(0, 3).Bounds;
				// Each drag grabs the last pixel of a header edge, row 3's bottom and column 3's
				// right, and moves it 20 pixels, which matches the height and width computed
				// above.
				Ui.Drag(grid, new Point(rowHeader.X + 5, rowHeader.Bottom - 1), new Point(rowHeader.X + 5, rowHeader.Bottom + 19));
				Ui.Drag(grid, new Point(colHeader.Right - 1, colHeader.Y + 5), new Point(colHeader.Right + 19, colHeader.Y + 5));
				grid.Cell(3, 3).SetFocus();
				// The two menus give the active cell's row height and column width to its own row
				// and column and to every one after it. Row 1, row 2 (24) and column 2 (72) keep
				// their sizes.
				Ui.Menu(form, 2, "设置后续行高");
				Ui.Menu(form, 2, "设置后续列宽");
				for(int r = 3; r < grid.Rows; r++) Assert.Equal(height, grid.Row(r).Height);
				Assert.Equal(row1, grid.Row(1).Height);
				Assert.Equal(24, grid.Row(2).Height);
				for(int c = 3; c < grid.Cols; c++) Assert.Equal(width, grid.Column(c).Width);
				Assert.Equal(72, grid.Column(2).Width);
				grid.Cell(7, 3).SetFocus();
				// Inserting at frame row 7 adds a row before it and leaves the frame, now row 8,
				// locked.
				Ui.Menu(form, 1, "插入行");
				Assert.Equal(9, grid.Rows);
				Assert.True(grid.Cell(8, 3).Locked);
			}
		}

		[Fact]
		public void FrameRowAndColumnAreNotDeleted()
		{
			using(CellDesign form = Ui.Start())
			{
				Grid grid = Ui.Grid(form);
				// Delete is tried on each frame row and frame column, and the sheet stays 8 by 8,
				// so none is removed.
				grid.Cell(1, 3).SetFocus();
				Ui.Menu(form, 1, "删除行");
				grid.Cell(7, 3).SetFocus();
				Ui.Menu(form, 1, "删除行");
				grid.Cell(3, 1).SetFocus();
				Ui.Menu(form, 1, "删除列");
				grid.Cell(3, 7).SetFocus();
				Ui.Menu(form, 1, "删除列");
				Assert.Equal(8, grid.Rows);
				Assert.Equal(8, grid.Cols);
			}
		}

		[Fact]
		public void CellsAreMergedByAreaRowAndColumnAndUnmerged()
		{
			using(CellDesign form = Ui.Start())
			{
				Grid grid = Ui.Grid(form);
				Ui.Select(grid, 3, 2, 4, 4);
				Ui.Menu(form, 1, "区域合并");
				grid.Cell(4, 4).SetFocus();
				// Area merge joins the whole selection: focusing (4,4) selects (3,2) to (4,4) and
				// makes top row 3 active.
				Assert.Equal(new[] {3, 2, 4, 4}, new[] {grid.Selection.FirstRow, grid.Selection.FirstCol, grid.Selection.LastRow, grid.Selection.LastCol});
				Assert.Equal(3, grid.ActiveCell.Row);
				Ui.Tool(form, 12);
				grid.Cell(4, 4).SetFocus();
				// Button 12 splits the merged area into one merge per row, so (4,4) now selects
				// only row 4, columns 2 to 4.
				Assert.Equal(new[] {4, 2, 4, 4}, new[] {grid.Selection.FirstRow, grid.Selection.FirstCol, grid.Selection.LastRow, grid.Selection.LastCol});
				Ui.Select(grid, 3, 2, 4, 4);
				Ui.Menu(form, 1, "按列合并");
				grid.Cell(4, 3).SetFocus();
				// Column merge of the same selection joins the rows of each column, so (4,3)
				// selects rows 3 to 4 of column 3 only.
				Assert.Equal(new[] {3, 3, 4, 3}, new[] {grid.Selection.FirstRow, grid.Selection.FirstCol, grid.Selection.LastRow, grid.Selection.LastCol});
				Ui.Menu(form, 1, "撤销单元合并");
				grid.Cell(4, 3).SetFocus();
				Assert.Equal(grid.Selection.FirstRow, grid.Selection.LastRow);
				// After unmerging, (4,3) stands alone and its top edge is thin again.
				Assert.Equal(LineStyleEnum.Thin, grid.Cell(4, 3).get_Border(EdgeEnum.Top));
			}
		}

		[Fact]
		public void SelectionIsAlignedFontedAndWrapped()
		{
			using(CellDesign form = Ui.Start())
			{
				Grid grid = Ui.Grid(form);
				Ui.Select(grid, 2, 2, 2, 3);
				Ui.Tool(form, 17);
				Ui.Tool(form, 21);
				// Buttons 17 then 21 leave CenterBottom, and button 16 then gives LeftBottom,
				// keeping the bottom part.
				Assert.Equal(AlignmentEnum.CenterBottom, grid.Cell(2, 3).Alignment);
				Ui.Tool(form, 16);
				Assert.Equal(AlignmentEnum.LeftBottom, grid.Cell(2, 2).Alignment);
				// Choosing a size in the toolbar combo box applies it to the selection at once.
				Ui.Field<System.Windows.Forms.ComboBox>(form, "fontSizeBox").SelectedItem = "20";
				Assert.Equal(20, grid.Cell(2, 3).Font.Size);
				Ui.Select(grid, 3, 2, 2, 3);
				// The drag runs upward, from (3,2) to (2,3). Button 30 opens a modal dialog, which
				// is answered with Cancel, so the font size stays 20.
				Ui.Answer<System.Windows.Forms.Form>(d => d.DialogResult = System.Windows.Forms.DialogResult.Cancel);
				Ui.Tool(form, 30);
				Assert.Equal(20, grid.Cell(2, 3).Font.Size);
				Ui.Menu(form, 2, "允许多行文字");
				Assert.True(grid.Cell(2, 2).WrapText);
			}
		}

		[Fact]
		public void BorderPanelTogglesTheActiveCellsEdge()
		{
			using(CellDesign form = Ui.Start())
			{
				Grid grid = Ui.Grid(form);
				grid.Cell(3, 3).SetFocus();
				Ui.Tool(form, 23);
				System.Windows.Forms.PictureBox box = Ui.Field<System.Windows.Forms.PictureBox>(form, "picBox");
				// The mouse moves to point (3,20) of the border panel that button 23 shows, and
				// the click there turns off the left edge of active cell (3,3). It also clears the
				// right edge of its neighbour (3,2) and leaves the top edge untouched.
				Ui.Invoke(box, "OnMouseMove", new System.Windows.Forms.MouseEventArgs(System.Windows.Forms.MouseButtons.None, 0, 3, 20, 0));
				Ui.Invoke(box, "OnClick", System.EventArgs.Empty);
				Assert.Equal(LineStyleEnum.None, grid.Cell(3, 3).get_Border(EdgeEnum.Left));
				Assert.Equal(LineStyleEnum.None, grid.Cell(3, 2).get_Border(EdgeEnum.Right));
				Assert.Equal(LineStyleEnum.Thin, grid.Cell(3, 3).get_Border(EdgeEnum.Top));
			}
		}

		[Fact]
		public void IdentifiersAreNumberedAlongTheSelection()
		{
			using(CellDesign form = Ui.Start())
			{
				Grid grid = Ui.Grid(form);
				// The start value is a marker, #$ or #&, followed by a number. Filling counts up
				// from it one cell at a time along the selection, across a row or down a column.
				grid.Cell(3, 2).Text = "#$3";
				Ui.Select(grid, 3, 2, 3, 4);
				Ui.Menu(form, 2, "填写标识符");
				Assert.Equal("#$4", grid.Cell(3, 3).Text);
				Assert.Equal("#$5", grid.Cell(3, 4).Text);
				grid.Cell(4, 2).Text = "#&1";
				Ui.Select(grid, 4, 2, 5, 2);
				Ui.Menu(form, 2, "填写标识符");
				Assert.Equal("#&2", grid.Cell(5, 2).Text);
			}
		}

		[Fact]
		public void IdentifiersNeedAMarkerInTheActiveCell()
		{
			using(CellDesign form = Ui.Start())
			{
				Grid grid = Ui.Grid(form);
				// Without a marker in the active cell, a plain 3 is not continued and the next
				// cell stays empty.
				grid.Cell(3, 2).Text = "3";
				Ui.Select(grid, 3, 2, 3, 4);
				Ui.Menu(form, 2, "填写标识符");
				Assert.Equal("", grid.Cell(3, 3).Text);
			}
		}

		[Fact]
		public void PageBreakMarksTheRowAndIsNotPrinted()
		{
			using(CellDesign form = Ui.Start())
			{
				Grid grid = Ui.Grid(form);
				grid.Cell(4, 2).SetFocus();
				Ui.Menu(form, 2, "设置换页符");
				Cell cell = grid.Cell(4, 2);
				// The page-break menu puts a locked, unprintable marker with text <PageBreak> and
				// tag PB in the active cell, and the first page then ends at row 3.
				Assert.Equal("<PageBreak>", cell.Text);
				Assert.Equal("PB", cell.Tag);
				Assert.True(cell.Locked);
				Assert.False(cell.Printable);
				Assert.Equal(new[] {1, 3}, grid.Pages(10000)[0]);
			}
		}
	}
}
