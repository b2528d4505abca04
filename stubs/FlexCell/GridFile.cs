// Stand-in for the FlexCell grid control, which can't be had here: the template file (a plain
// tab-separated text format of its own), printing, print preview and the Excel export.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using ExcelAlignment = NPOI.SS.UserModel.HorizontalAlignment;
using ExcelBorder = NPOI.SS.UserModel.BorderStyle;

namespace FlexCell
{
	public partial class Grid
	{
		private const string FileHeader = "FlexCellGrid\t1";

		/// <summary>
		/// Writes the sheet: its size, each row's height and lock, each column's width, lock and
		/// cell type, every cell, the merged areas and the page breaks.
		/// </summary>
		public void SaveFile(string fileName)
		{
			using(StreamWriter w = new StreamWriter(fileName, false, Encoding.UTF8))
			{
				w.WriteLine(FileHeader);
				w.WriteLine(Join("Size", Rows, Cols));
				for(int r = 0; r < Rows; r++) w.WriteLine(Join("Row", r, rowLines[r].Size, rowLines[r].Locked));
				for(int c = 0; c < Cols; c++) w.WriteLine(Join("Col", c, colLines[c].Size, colLines[c].Locked, (int)colLines[c].CellType));
				for(int r = 0; r < Rows; r++)
					for(int c = 0; c < Cols; c++)
					{
						CellData d = cells[r][c];
						string font = d.Font == null ? "" : d.Font.Name + ";" + d.Font.Size.ToString(CultureInfo.InvariantCulture) + ";" + (int)d.Font.Style;
						w.WriteLine(Join("Cell", r, c, Escape(d.Text), Escape(d.Tag), Escape(font), (int)d.Alignment, d.BackColor.ToArgb(),
							d.ForeColor.ToArgb(), d.WrapText, d.Locked, d.Printable, (int)d.Borders[0], (int)d.Borders[1], (int)d.Borders[2], (int)d.Borders[3]));
					}
				foreach(Rectangle m in merges) w.WriteLine(Join("Merge", m.Y, m.X, m.Height, m.Width));
				foreach(int row in pageBreaks.rows) w.WriteLine(Join("Break", row));
			}
		}

		/// <summary>
		/// Reads a sheet written by SaveFile in place of the current one.
		/// </summary>
		public void OpenFile(string fileName)
		{
			string[] lines = File.ReadAllLines(fileName, Encoding.UTF8);
			if(lines.Length < 2 || lines[0] != FileHeader) throw new InvalidDataException(fileName + " is not a grid file.");
			bool redraw = autoRedraw;
			autoRedraw = false;
			Rows = 0;
			Cols = 0;
			merges.Clear();
			pageBreaks.rows.Clear();
			foreach(string line in lines)
			{
				string[] f = line.Split('\t');
				switch(f[0])
				{
					case "Size":
						Rows = int.Parse(f[1]);
						Cols = int.Parse(f[2]);
						break;
					case "Row":
					case "Col":
						Line l = (f[0] == "Row" ? rowLines : colLines)[int.Parse(f[1])];
						l.Size = int.Parse(f[2]);
						l.Locked = bool.Parse(f[3]);
						if(f.Length > 4) l.CellType = (CellTypeEnum)int.Parse(f[4]);
						break;
					case "Cell":
						CellData d = cells[int.Parse(f[1])][int.Parse(f[2])];
						d.Text = Unescape(f[3]);
						d.Tag = Unescape(f[4]);
						string[] font = Unescape(f[5]).Split(';');
						if(font.Length == 3) d.Font = new Font(font[0], float.Parse(font[1], CultureInfo.InvariantCulture), (FontStyle)int.Parse(font[2]));
						d.Alignment = (AlignmentEnum)int.Parse(f[6]);
						d.BackColor = Color.FromArgb(int.Parse(f[7]));
						d.ForeColor = Color.FromArgb(int.Parse(f[8]));
						d.WrapText = bool.Parse(f[9]);
						d.Locked = bool.Parse(f[10]);
						d.Printable = bool.Parse(f[11]);
						for(int i = 0; i < 4; i++) d.Borders[i] = (LineStyleEnum)int.Parse(f[12 + i]);
						break;
					case "Merge":
						merges.Add(new Rectangle(int.Parse(f[2]), int.Parse(f[1]), int.Parse(f[4]), int.Parse(f[3])));
						break;
					case "Break":
						pageBreaks.Add(int.Parse(f[1]));
						break;
				}
			}
			SetActive(Math.Min(1, Rows - 1), Math.Min(1, Cols - 1));
			AutoRedraw = redraw;
		}

		private static string Join(params object[] fields)
		{
			return string.Join("\t", fields);
		}

		private static string Escape(string text)
		{
			return text.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\r", "\\r").Replace("\n", "\\n");
		}

		private static string Unescape(string text)
		{
			StringBuilder s = new StringBuilder();
			for(int i = 0; i < text.Length; i++)
			{
				if(text[i] != '\\' || i + 1 == text.Length) s.Append(text[i]);
				else
				{
					char c = text[++i];
					s.Append(c == 't' ? '\t' : c == 'r' ? '\r' : c == 'n' ? '\n' : c);
				}
			}
			return s.ToString();
		}

		/// <summary>
		/// Splits rows 1 to the last into pages of at most the given height, and before each row
		/// in HPageBreaks: each page is its first and last row.
		/// </summary>
		internal List<int[]> Pages(int height)
		{
			List<int[]> pages = new List<int[]>();
			int first = 1, used = 0;
			for(int r = 1; r < Rows; r++)
			{
				if(r > first && (pageBreaks.rows.Contains(r) || used + rowLines[r].Size > height))
				{
					pages.Add(new int[] { first, r - 1 });
					first = r;
					used = 0;
				}
				used += rowLines[r].Size;
			}
			if(first < Rows) pages.Add(new int[] { first, Rows - 1 });
			return pages;
		}

		/// <summary>
		/// The sheet without the fixed row and column, a page at a time inside the margins; a pixel
		/// of the sheet is a hundredth of an inch.
		/// </summary>
		internal PrintDocument CreatePrintDocument()
		{
			PrintDocument document = new PrintDocument();
			document.DocumentName = string.IsNullOrEmpty(Name) ? "Grid" : Name;
			List<int[]> pages = null;
			int page = 0;
			document.BeginPrint += delegate
			{
				pages = null;
				page = 0;
			};
			document.PrintPage += delegate(object sender, PrintPageEventArgs e)
			{
				if(pages == null) pages = Pages(e.MarginBounds.Height);
				e.HasMorePages = page + 1 < pages.Count;
				if(pages.Count == 0) return;
				// Mono's printer graphics drop text laid out in a rectangle, so the page is drawn
				// on a bitmap at twice the size and that is printed.
				using(Bitmap image = new Bitmap(e.MarginBounds.Width * 2, e.MarginBounds.Height * 2))
				using(Graphics g = Graphics.FromImage(image))
				{
					g.Clear(Color.White);
					g.ScaleTransform(2, 2);
					DrawCells(g, pages[page][0], pages[page][1], 1, Cols - 1, false);
					e.Graphics.DrawImage(image, e.MarginBounds);
				}
				page++;
			};
			return document;
		}

		public void Print()
		{
			using(PrintDocument document = CreatePrintDocument())
				document.Print();
		}

		public void PrintPreview()
		{
			using(PrintDocument document = CreatePrintDocument())
			using(PrintPreviewDialog dialog = new PrintPreviewDialog())
			{
				dialog.Document = document;
				dialog.ShowDialog();
			}
		}

		/// <summary>
		/// Writes an .xls workbook with each cell's text from row and column 1 on, at row and
		/// column 0, and the merged areas merged.
		/// </summary>
		public void ExportToExcel(string fileName, bool exportFormat, bool exportMerge)
		{
			HSSFWorkbook book = new HSSFWorkbook();
			ISheet sheet = book.CreateSheet("Sheet1");
			Dictionary<string, ICellStyle> styles = new Dictionary<string, ICellStyle>();
			for(int r = 1; r < Rows; r++)
			{
				IRow row = sheet.CreateRow(r - 1);
				if(exportFormat) row.HeightInPoints = rowLines[r].Size * 0.75f;
				for(int c = 1; c < Cols; c++)
				{
					ICell cell = row.CreateCell(c - 1);
					cell.SetCellValue(cells[r][c].Text);
					if(exportFormat) cell.CellStyle = ExcelStyle(book, styles, cells[r][c]);
				}
			}
			if(exportFormat)
				for(int c = 1; c < Cols; c++) sheet.SetColumnWidth(c - 1, colLines[c].Size * 256 / 7);
			if(exportMerge)
				foreach(Rectangle m in merges)
					if(m.Top > 0 && m.Left > 0) sheet.AddMergedRegion(new CellRangeAddress(m.Top - 1, m.Bottom - 2, m.Left - 1, m.Right - 2));
			using(FileStream stream = File.Create(fileName))
				book.Write(stream);
		}

		/// <summary>
		/// The workbook style for a cell's font, alignment, wrap and thin borders; cells that look
		/// alike share one, as a workbook holds only some thousands.
		/// </summary>
		private ICellStyle ExcelStyle(HSSFWorkbook book, Dictionary<string, ICellStyle> styles, CellData d)
		{
			Font f = d.Font ?? DefaultFont;
			string align = d.Alignment.ToString(), key = string.Join(",", f.Name, f.SizeInPoints, f.Style, align, d.WrapText, string.Join("", d.Borders));
			ICellStyle style;
			if(styles.TryGetValue(key, out style)) return style;
			IFont font = book.CreateFont();
			font.FontName = f.Name;
			font.FontHeightInPoints = f.SizeInPoints;
			font.IsBold = f.Bold;
			font.IsItalic = f.Italic;
			font.Underline = f.Underline ? FontUnderlineType.Single : FontUnderlineType.None;
			font.IsStrikeout = f.Strikeout;
			style = styles[key] = book.CreateCellStyle();
			style.SetFont(font);
			style.Alignment = align.StartsWith("Left") ? ExcelAlignment.Left : align.StartsWith("Center") ? ExcelAlignment.Center : align.StartsWith("Right") ? ExcelAlignment.Right : ExcelAlignment.General;
			if(!align.EndsWith("General")) style.VerticalAlignment = align.EndsWith("Top") ? VerticalAlignment.Top : align.EndsWith("Center") ? VerticalAlignment.Center : VerticalAlignment.Bottom;
			style.WrapText = d.WrapText;
			Func<EdgeEnum, ExcelBorder> edge = e => d.Borders[(int)e] == LineStyleEnum.Thin ? ExcelBorder.Thin : ExcelBorder.None;
			style.BorderLeft = edge(EdgeEnum.Left);
			style.BorderTop = edge(EdgeEnum.Top);
			style.BorderRight = edge(EdgeEnum.Right);
			style.BorderBottom = edge(EdgeEnum.Bottom);
			return style;
		}
	}
}
