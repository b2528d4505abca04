/*
 * Checks what leaves the sheet: an Excel file written by the export button and read back with
 * NPOI, a print sent to a PDF printer, the print preview, and how rows split into pages.
 * PrintedPages renders a PrintDocument through PreviewPrintController, so pages come back as
 * images without a printer. Ink counts their dark pixels so two renderings of the same page can be
 * compared.
 */
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using FlexCell;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using Xunit;

namespace FlexReporter.Tests
{
	public class PrintTests
	{
		[Fact]
		public void ExcelExportHoldsTextsAndMerges()
		{
			string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".xls");
			using(CellDesign form = Ui.Start())
			{
				Grid grid = Ui.Grid(form);
				grid.Cell(3, 2).Text = "月报";
				grid.Cell(4, 5).Text = "12.5";
				grid.Cell(4, 5).SetFocus();
				grid.Selection.FontBold = true;
				grid.Selection.FontSize = 11;
				grid.Cell(4, 5).Alignment = Grid.AlignmentEnum.RightCenter;
				grid.Column(3).Width = 140;
				Ui.Select(grid, 3, 2, 3, 4);
				// Button 11 merges the selected cells from (3,2) to (3,4).
				Ui.Tool(form, 11);
				// The save dialog of export button 31 is modal, so its answer is registered before
				// the press.
				Ui.AnswerFile(path);
				Ui.Tool(form, 31);
			}
			// The form is disposed before the file is read. Grid rows and columns sit one lower in
			// the sheet: cell (3,2) is sheet row 2, column 1, and (4,5) is row 3, column 4. The
			// merge (3,2)-(3,4) therefore becomes rows 2-2, columns 1-3.
			using(FileStream stream = File.OpenRead(path))
			{
				ISheet sheet = new HSSFWorkbook(stream).GetSheetAt(0);
				Assert.Equal("月报", sheet.GetRow(2).GetCell(1).StringCellValue);
				Assert.Equal("12.5", sheet.GetRow(3).GetCell(4).StringCellValue);
				Assert.Equal(1, sheet.NumMergedRegions);
				CellRangeAddress merged = sheet.GetMergedRegion(0);
				Assert.Equal(new[] {2, 2, 1, 3}, new[] {merged.FirstRow, merged.LastRow, merged.FirstColumn, merged.LastColumn});
				ICellStyle amount = sheet.GetRow(3).GetCell(4).CellStyle;
				Assert.True(amount.GetFont(sheet.Workbook).IsBold);
				Assert.Equal(11, amount.GetFont(sheet.Workbook).FontHeightInPoints);
				Assert.Equal(new object[] {HorizontalAlignment.Right, VerticalAlignment.Center}, new object[] {amount.Alignment, amount.VerticalAlignment});
				// Cell (3,2) lies inside the thin frame and row 1 does not, so only the first has
				// a top border and wrapped text.
				ICellStyle framed = sheet.GetRow(2).GetCell(1).CellStyle, outside = sheet.GetRow(0).GetCell(1).CellStyle;
				Assert.Equal(new[] {BorderStyle.Thin, BorderStyle.None}, new[] {framed.BorderTop, outside.BorderTop});
				Assert.Equal(new[] {true, false}, new[] {framed.WrapText, outside.WrapText});
				// The grid width of 140 for column 3 lands on sheet column 2 in 1/256-character
				// units, counting 7 pixels to a character: 140 × 256 / 7 = 5120.
				Assert.Equal(140 * 256 / 7, sheet.GetColumnWidth(2));
			}
			File.Delete(path);
		}

		/// <summary>
		/// Prints the sheet through the grid's own document into preview pages.
		/// </summary>
		private static PreviewPageInfo[] PrintedPages(Grid grid)
		{
			using(PrintDocument document = grid.CreatePrintDocument())
				return PrintedPages(document);
		}

		private static PreviewPageInfo[] PrintedPages(PrintDocument document)
		{
			// PreviewPrintController keeps each printed page as an image instead of sending it to
			// a printer.
			PreviewPrintController controller = new PreviewPrintController();
			document.PrintController = controller;
			document.Print();
			return controller.GetPreviewPageInfo();
		}

		[Fact]
		public void PrintButtonSendsTheSheetToThePrinter()
		{
			string folder = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.UserProfile), "PDF");
			// Counts the PDF files in the PDF folder under the user profile. After print button 4,
			// the test polls at most 100 times with 200 ms sleeps, about 20 seconds, and expects
			// exactly one more file.
			int before = Directory.Exists(folder) ? Directory.GetFiles(folder, "*.pdf").Length : 0;
			using(CellDesign form = Ui.Start())
			{
				Ui.Grid(form).Cell(3, 3).Text = "打印";
				Ui.Tool(form, 4);
			}
			for(int i = 0; i < 100 && (!Directory.Exists(folder) || Directory.GetFiles(folder, "*.pdf").Length == before); i++)
				System.Threading.Thread.Sleep(200);
			Assert.Equal(before + 1, Directory.GetFiles(folder, "*.pdf").Length);
		}

		[Fact]
		public void PreviewButtonShowsThePages()
		{
			using(CellDesign form = Ui.Start())
			{
				int pages = 0;
				Ui.Answer<System.Windows.Forms.PrintPreviewDialog>(d =>
				{
					// The dialog's document is printed again through the preview controller to
					// count its pages. The dialog is then closed so that the modal call of button
					// 5 returns.
					pages = PrintedPages(d.Document).Length;
					d.Close();
				});
				Ui.Tool(form, 5);
				Assert.Equal(1, pages);
			}
		}

		private static int Ink(PreviewPageInfo page)
		{
			int ink = 0;
			// Copying into a Bitmap makes the page readable with GetPixel; a pixel counts as ink
			// when its brightness is below 0.5.
			using(Bitmap image = new Bitmap(page.Image))
				for(int x = 0; x < image.Width; x++)
					for(int y = 0; y < image.Height; y++)
						if(image.GetPixel(x, y).GetBrightness() < 0.5f) ink++;
			return ink;
		}

		[Fact]
		public void PagesFollowHeightAndBreaksAndLeaveMarkersOut()
		{
			using(CellDesign form = Ui.Start())
			{
				Grid grid = Ui.Grid(form);
				Assert.Single(PrintedPages(grid));
				grid.Cell(4, 2).SetFocus();
				Ui.Menu(form, 2, "设置换页符");
				PreviewPageInfo[] pages = PrintedPages(grid);
				Assert.Equal(2, pages.Length);
				// The break marker sits in row 4 at the top of page 2 and is not printed. Making
				// it printable adds ink, and emptying its text brings the count back to the same
				// number.
				int marked = Ink(pages[1]);
				grid.Cell(4, 2).Printable = true;
				Assert.True(Ink(PrintedPages(grid)[1]) > marked);
				grid.Cell(4, 2).Text = "";
				Assert.Equal(marked, Ink(PrintedPages(grid)[1]));
				grid.Rows = 60;
				// Pages gives the first and last row of each page for the given height. The break
				// before row 4 ends page 1 at row 3. After that, if the rows are 24 high like row
				// 5, eight fit in 200: 8 × 24 = 192, while a ninth would make 216.
				Assert.Equal(new[] {1, 3}, grid.Pages(200)[0]);
				Assert.Equal(new[] {4, 11}, grid.Pages(200)[1]);
				Assert.Equal(new[] {12, 19}, grid.Pages(200)[2]);
			}
		}
	}
}
