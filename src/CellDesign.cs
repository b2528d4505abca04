/*
 * A Windows Forms report designer built on a FlexCell grid. The user lays out a report, marks rows
 * as header, body or tail sections, binds cells to data fields, edits borders, fonts and
 * alignment, then saves the layout as an .flx file or exports it to Excel. The grid has a fixed
 * shape: row 0 and column 0 are headers, column 1 holds section tags, row 1, the last row, column
 * 1 and the last column are locked edges, and lettered columns start at grid column 2. The
 * constructors only build controls; CellDesign_Load then creates or opens the report and creates
 * the StuffField that the field handlers use. Report metadata lives in cell tags: "^…" for bound
 * fields, "||…" for captions, "TH"/"TB"/"TT" for sections, "PB" for page breaks, and Cell(0,0).Tag
 * for report attributes.
 */
using System;
using System.IO;
using System.Data;
using System.ComponentModel;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using FlexCell;
using EdgeEnum = FlexCell.Grid.EdgeEnum;
using LineStyleEnum = FlexCell.Grid.LineStyleEnum;
using AlignmentEnum = FlexCell.Grid.AlignmentEnum;
using CellTypeEnum = FlexCell.Grid.CellTypeEnum;

namespace FlexReporter
{
	internal class CellDesign : System.Windows.Forms.Form
	{
			private System.Windows.Forms.MainMenu mainMenu;

		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem File;
		private System.Windows.Forms.MenuItem newFile;
		private System.Windows.Forms.MenuItem openFile;
		private System.Windows.Forms.MenuItem closeFile;
		private System.Windows.Forms.MenuItem SaveAsFile;
		private System.Windows.Forms.MenuItem printReport;
		private System.Windows.Forms.MenuItem previewReport;
		private System.Windows.Forms.MenuItem editReport;
		private System.Windows.Forms.MenuItem copy;
		private System.Windows.Forms.MenuItem cut;
		private System.Windows.Forms.MenuItem paste;
		private System.Windows.Forms.MenuItem insertRow;
		private System.Windows.Forms.MenuItem deleteRow;
		private System.Windows.Forms.MenuItem deleteCol;
		private System.Windows.Forms.MenuItem mergeCell;
		private System.Windows.Forms.MenuItem splitCell;
		private System.Windows.Forms.MenuItem reportAttr;
		private System.Windows.Forms.MenuItem linkToDatabase;
		private System.Windows.Forms.MenuItem font;
		private System.Windows.Forms.MenuItem alignment;
		private System.Windows.Forms.MenuItem alias;
		private System.Windows.Forms.MenuItem sets;
		private System.Windows.Forms.MenuItem saveFile;

		private System.Windows.Forms.Splitter splitter;
		private System.Windows.Forms.ToolBarButton btnNewFile;
		private System.Windows.Forms.ImageList imageList;
		private System.Windows.Forms.MenuItem mergeByRow;
		private System.Windows.Forms.MenuItem mergeByCol;
		private System.Windows.Forms.MenuItem mergeBySection;
		private System.Windows.Forms.MenuItem followingRowsHeight;
		private System.Windows.Forms.MenuItem followingColsWidth;
		private System.Windows.Forms.FontDialog fontDlg;
		private System.Windows.Forms.ToolBar toolBar;
		private System.Windows.Forms.ToolBarButton btnOpenFile;
		private System.Windows.Forms.ToolBarButton btnSaveFile;
		private System.Windows.Forms.ToolBarButton btnPrint;
		private System.Windows.Forms.ToolBarButton btnPreview;
		private System.Windows.Forms.ToolBarButton btnMerge;
		private System.Windows.Forms.ToolBarButton btnSplit;
		private System.Windows.Forms.ToolBarButton toolBarButton1;
		private System.Windows.Forms.ToolBarButton btnMergeByRow;
		private System.Windows.Forms.ToolBarButton btnMergeByCol;
		private System.Windows.Forms.ToolBarButton btnCopy;
		private System.Windows.Forms.ToolBarButton btnCut;
		private System.Windows.Forms.ToolBarButton btnPaste;
		private System.Windows.Forms.ToolBarButton toolBarButton2;
		private System.Windows.Forms.ToolBarButton toolBarButton3;
		private System.Windows.Forms.ToolBarButton toolBarButton4;
		private System.Windows.Forms.ToolBarButton btnLeft;
		private System.Windows.Forms.ToolBarButton btnhcCenter;
		private System.Windows.Forms.ToolBarButton btnRight;
		private System.Windows.Forms.ToolBarButton btnTop;
		private System.Windows.Forms.ToolBarButton btnvcCenter;
		private System.Windows.Forms.ToolBarButton btnBottom;
		private System.Windows.Forms.ToolBarButton toolBarButton5;
		private System.Windows.Forms.ToolBarButton btnEraseLine;
		private System.Windows.Forms.ToolBarButton toolBarButton6;
		private System.Windows.Forms.ToolBarButton btnInsertRow;
		private System.Windows.Forms.ToolBarButton btnInsertCol;
		private System.Windows.Forms.ToolBarButton btnDeleteRow;
		private System.Windows.Forms.ToolBarButton btnDeleteCol;
		private System.Windows.Forms.ToolBarButton toolBarButton7;
		private System.Windows.Forms.ToolBarButton btnFont;
		private System.Windows.Forms.MenuItem insertCol;
		
		

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Last mouse position over picBox, stored by picBox_MouseMove and read by picBox_Click to
		/// work out which border edge was clicked.
		/// </summary>
		private int px;
		private int py;
		private System.Windows.Forms.ComboBox fontBox;
		private System.Windows.Forms.ComboBox fontSizeBox;
		/// <summary>
		/// Font size table. Its rows are added in the same order as fontSizeBox's items, so a row's
		/// index doubles as the combo box index in SetCurrentFont.
		/// </summary>
		private System.Data.DataTable fontSize;
		private System.Windows.Forms.StatusBar statusBar;
		private System.Windows.Forms.StatusBarPanel statusBarPanel1;
		private System.Windows.Forms.StatusBarPanel statusBarPanel2;
		private System.Windows.Forms.SaveFileDialog saveDlg;
		private System.Windows.Forms.OpenFileDialog openDlg;
		/// <summary>
		/// Created in CellDesign_Load, not in the constructors, so GridButtonClick and
		/// ReporterDesign_DoubleClick rely on Load having run first.
		/// </summary>
		private StuffField stuffField;
		private System.Windows.Forms.Panel panelBox;
		private System.Windows.Forms.PictureBox picBox;
		private System.Windows.Forms.MenuItem multiLineText;
		private System.Windows.Forms.MenuItem menuItem7;
		private System.Windows.Forms.MenuItem fillMarkers;
		/// <summary>
		/// An empty string marks an untitled report. CreateReporter, OpenFile(string) and SaveFile
		/// all test for it to decide whether to save to the current path or ask for one.
		/// </summary>
		private string fileName = "";
        private FlexCell.Grid ReporterDesign = null;

		private System.Windows.Forms.ToolBarButton btnXls;

		private System.Windows.Forms.MenuItem pageBreak;
		private System.Windows.Forms.ToolBarButton btnTableHead;
		private System.Windows.Forms.ToolBarButton btnTableBody;
		private System.Windows.Forms.ToolBarButton btnTableTail;
		/// <summary>
		/// fieldNames, dataSources and fieldFilter are not used here directly; they are copied into
		/// stuffField each time the field selector is opened.
		/// </summary>
		private System.Data.DataTable fieldNames;
		private System.Collections.ArrayList dataSources;
		private string fieldFilter = "";
		/// <summary>
		/// Default constructor, used when no file is given on the command line. It is the only
		/// constructor that also sets the fixed-cell border colour and makes Enter move to the
		/// right.
		/// </summary>
		public CellDesign()
		{
			InitializeComponent();
			ReporterDesign.DisplayFocusRect = false;
			ReporterDesign.DisplayRowNumber = true;	
			ReporterDesign.CellBorderColorFixed = SystemColors.ActiveBorder;
			ReporterDesign.EnterKeyMoveTo = FlexCell.Grid.MoveToEnum.Right;
			GetFontFamily();
			InitFontSize();
			//注册事件
			ReporterDesign.ButtonClick += new FlexCell.Grid.ButtonClickEventHandler(GridButtonClick);

			// A two-row placeholder only; CellDesign_Load replaces it through newFile_Click or
			// CreateReporter.
			ReporterDesign.Rows = 2;
		}

		/// <summary>
		/// Stores the path for CellDesign_Load to open. An empty argument leaves the report
		/// untitled, so Load builds a new one.
		/// </summary>
		public CellDesign(string fileName)
		{
			InitializeComponent();
			ReporterDesign.DisplayFocusRect = false;
			ReporterDesign.DisplayRowNumber = true;	
			GetFontFamily();
			InitFontSize();
			//注册事件
			ReporterDesign.ButtonClick += new FlexCell.Grid.ButtonClickEventHandler(GridButtonClick);

			ReporterDesign.Rows = 2;
			if(fileName != string.Empty) this.fileName = fileName;
		}
		/// <summary>
		/// Used by Main when arguments are present. Only the first argument is kept as the file to
		/// open, and the array needs at least one element.
		/// </summary>
		public CellDesign(string [] fileNames)
		{
			InitializeComponent();
			ReporterDesign.DisplayFocusRect = false;
			ReporterDesign.DisplayRowNumber = true;	
			GetFontFamily();
			InitFontSize();
			//注册事件
			ReporterDesign.ButtonClick += new FlexCell.Grid.ButtonClickEventHandler(GridButtonClick);

			ReporterDesign.Rows = 2;
			fileName = fileNames[0];
		}
		

		public  string FileName
		{
			get
			{
				return fileName;
			}
		}

		public System.Data.DataTable FieldNames
		{
			get
			{
				return fieldNames;
			}
			set
			{
				fieldNames = value;
			}
		}

		public System.Collections.ArrayList DataSource
		{
			set
			{
				dataSources = value;
			}
		}

		public string FieldFilter
		{
			set
			{
				fieldFilter = value;
			}
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{ 
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CellDesign));
			this.mainMenu = new System.Windows.Forms.MainMenu(this.components);
			this.File = new System.Windows.Forms.MenuItem();
			this.newFile = new System.Windows.Forms.MenuItem();
			this.openFile = new System.Windows.Forms.MenuItem();
			this.saveFile = new System.Windows.Forms.MenuItem();
			this.closeFile = new System.Windows.Forms.MenuItem();
			this.SaveAsFile = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.printReport = new System.Windows.Forms.MenuItem();
			this.previewReport = new System.Windows.Forms.MenuItem();
			this.editReport = new System.Windows.Forms.MenuItem();
			this.copy = new System.Windows.Forms.MenuItem();
			this.cut = new System.Windows.Forms.MenuItem();
			this.paste = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.insertRow = new System.Windows.Forms.MenuItem();
			this.insertCol = new System.Windows.Forms.MenuItem();
			this.deleteRow = new System.Windows.Forms.MenuItem();
			this.deleteCol = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.mergeCell = new System.Windows.Forms.MenuItem();
			this.mergeByRow = new System.Windows.Forms.MenuItem();
			this.mergeByCol = new System.Windows.Forms.MenuItem();
			this.mergeBySection = new System.Windows.Forms.MenuItem();
			this.splitCell = new System.Windows.Forms.MenuItem();
			this.sets = new System.Windows.Forms.MenuItem();
			this.reportAttr = new System.Windows.Forms.MenuItem();
			this.linkToDatabase = new System.Windows.Forms.MenuItem();
			this.alias = new System.Windows.Forms.MenuItem();
			this.multiLineText = new System.Windows.Forms.MenuItem();
			this.menuItem7 = new System.Windows.Forms.MenuItem();
			this.font = new System.Windows.Forms.MenuItem();
			this.alignment = new System.Windows.Forms.MenuItem();
			this.fillMarkers = new System.Windows.Forms.MenuItem();
			this.followingRowsHeight = new System.Windows.Forms.MenuItem();
			this.followingColsWidth = new System.Windows.Forms.MenuItem();
			this.pageBreak = new System.Windows.Forms.MenuItem();
			this.toolBar = new System.Windows.Forms.ToolBar();
			this.btnNewFile = new System.Windows.Forms.ToolBarButton();
			this.btnOpenFile = new System.Windows.Forms.ToolBarButton();
			this.btnSaveFile = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
			this.btnPrint = new System.Windows.Forms.ToolBarButton();
			this.btnPreview = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton2 = new System.Windows.Forms.ToolBarButton();
			this.btnCopy = new System.Windows.Forms.ToolBarButton();
			this.btnCut = new System.Windows.Forms.ToolBarButton();
			this.btnPaste = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton3 = new System.Windows.Forms.ToolBarButton();
			this.btnMerge = new System.Windows.Forms.ToolBarButton();
			this.btnMergeByRow = new System.Windows.Forms.ToolBarButton();
			this.btnMergeByCol = new System.Windows.Forms.ToolBarButton();
			this.btnSplit = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton4 = new System.Windows.Forms.ToolBarButton();
			this.btnLeft = new System.Windows.Forms.ToolBarButton();
			this.btnhcCenter = new System.Windows.Forms.ToolBarButton();
			this.btnRight = new System.Windows.Forms.ToolBarButton();
			this.btnTop = new System.Windows.Forms.ToolBarButton();
			this.btnvcCenter = new System.Windows.Forms.ToolBarButton();
			this.btnBottom = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton5 = new System.Windows.Forms.ToolBarButton();
			this.btnEraseLine = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton6 = new System.Windows.Forms.ToolBarButton();
			this.btnInsertRow = new System.Windows.Forms.ToolBarButton();
			this.btnInsertCol = new System.Windows.Forms.ToolBarButton();
			this.btnDeleteRow = new System.Windows.Forms.ToolBarButton();
			this.btnDeleteCol = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton7 = new System.Windows.Forms.ToolBarButton();
			this.btnFont = new System.Windows.Forms.ToolBarButton();
			this.btnXls = new System.Windows.Forms.ToolBarButton();
			this.btnTableHead = new System.Windows.Forms.ToolBarButton();
			this.btnTableBody = new System.Windows.Forms.ToolBarButton();
			this.btnTableTail = new System.Windows.Forms.ToolBarButton();
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			this.splitter = new System.Windows.Forms.Splitter();
			this.fontDlg = new System.Windows.Forms.FontDialog();
			this.fontBox = new System.Windows.Forms.ComboBox();
			this.fontSizeBox = new System.Windows.Forms.ComboBox();
			this.statusBar = new System.Windows.Forms.StatusBar();
			this.statusBarPanel1 = new System.Windows.Forms.StatusBarPanel();
			this.statusBarPanel2 = new System.Windows.Forms.StatusBarPanel();
			this.saveDlg = new System.Windows.Forms.SaveFileDialog();
			this.openDlg = new System.Windows.Forms.OpenFileDialog();
			this.panelBox = new System.Windows.Forms.Panel();
			this.picBox = new System.Windows.Forms.PictureBox();
			this.ReporterDesign = new FlexCell.Grid();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel2)).BeginInit();
			this.panelBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.picBox)).BeginInit();
			this.SuspendLayout();
			// 
			// mainMenu
			// 
			this.mainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.File,
																					 this.editReport,
																					 this.sets});
			// 
			// File
			// 
			this.File.Index = 0;
			this.File.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																				 this.newFile,
																				 this.openFile,
																				 this.saveFile,
																				 this.closeFile,
																				 this.SaveAsFile,
																				 this.menuItem1,
																				 this.printReport,
																				 this.previewReport});
			this.File.Text = "文件[&F]";
			// 
			// newFile
			// 
			this.newFile.Index = 0;
			this.newFile.Text = "新  建[&N]";
			this.newFile.Click += new System.EventHandler(this.newFile_Click);
			// 
			// openFile
			// 
			this.openFile.Index = 1;
			this.openFile.Text = "打  开[&O]";
			this.openFile.Click += new System.EventHandler(this.openFile_Click);
			// 
			// saveFile
			// 
			this.saveFile.Index = 2;
			this.saveFile.Text = "保  存[&S] ";
			this.saveFile.Click += new System.EventHandler(this.saveFile_Click);
			// 
			// closeFile
			// 
			this.closeFile.Index = 3;
			this.closeFile.Text = "关  闭[&C]";
			this.closeFile.Click += new System.EventHandler(this.closeFile_Click);
			// 
			// SaveAsFile
			// 
			this.SaveAsFile.Index = 4;
			this.SaveAsFile.Text = "另存为[&A]";
			this.SaveAsFile.Click += new System.EventHandler(this.SaveAsFile_Click);
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 5;
			this.menuItem1.Text = "-";
			// 
			// printReport
			// 
			this.printReport.Index = 6;
			this.printReport.Text = "打  印[&P]";
			this.printReport.Click += new System.EventHandler(this.printReport_Click);
			// 
			// previewReport
			// 
			this.previewReport.Index = 7;
			this.previewReport.Text = "打印与览[&V]";
			this.previewReport.Click += new System.EventHandler(this.previewReport_Click);
			// 
			// editReport
			// 
			this.editReport.Index = 1;
			this.editReport.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					   this.copy,
																					   this.cut,
																					   this.paste,
																					   this.menuItem2,
																					   this.insertRow,
																					   this.insertCol,
																					   this.deleteRow,
																					   this.deleteCol,
																					   this.menuItem3,
																					   this.mergeCell,
																					   this.splitCell});
			this.editReport.Text = "编辑[&E]";
			// 
			// copy
			// 
			this.copy.Index = 0;
			this.copy.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
			this.copy.Text = "复  制";
			this.copy.Click += new System.EventHandler(this.copy_Click);
			// 
			// cut
			// 
			this.cut.Index = 1;
			this.cut.Shortcut = System.Windows.Forms.Shortcut.CtrlX;
			this.cut.Text = "剪  切";
			this.cut.Click += new System.EventHandler(this.cut_Click);
			// 
			// paste
			// 
			this.paste.Index = 2;
			this.paste.Shortcut = System.Windows.Forms.Shortcut.CtrlV;
			this.paste.Text = "粘  贴";
			this.paste.Click += new System.EventHandler(this.paste_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 3;
			this.menuItem2.Text = "-";
			// 
			// insertRow
			// 
			this.insertRow.Index = 4;
			this.insertRow.Text = "插入行";
			this.insertRow.Click += new System.EventHandler(this.insertRow_Click);
			// 
			// insertCol
			// 
			this.insertCol.Index = 5;
			this.insertCol.Text = "插入列";
			this.insertCol.Click += new System.EventHandler(this.insertCol_Click);
			// 
			// deleteRow
			// 
			this.deleteRow.Index = 6;
			this.deleteRow.Text = "删除行";
			this.deleteRow.Click += new System.EventHandler(this.deleteRow_Click);
			// 
			// deleteCol
			// 
			this.deleteCol.Index = 7;
			this.deleteCol.Text = "删除列";
			this.deleteCol.Click += new System.EventHandler(this.deleteCol_Click);
			// 
			// menuItem3
			// 
			this.menuItem3.Index = 8;
			this.menuItem3.Text = "-";
			// 
			// mergeCell
			// 
			this.mergeCell.Index = 9;
			this.mergeCell.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.mergeByRow,
																					  this.mergeByCol,
																					  this.mergeBySection});
			this.mergeCell.Text = "合并单元格";
			// 
			// mergeByRow
			// 
			this.mergeByRow.Index = 0;
			this.mergeByRow.Text = "按行合并";
			this.mergeByRow.Click += new System.EventHandler(this.mergeByRow_Click);
			// 
			// mergeByCol
			// 
			this.mergeByCol.Index = 1;
			this.mergeByCol.Text = "按列合并";
			this.mergeByCol.Click += new System.EventHandler(this.mergeByCol_Click);
			// 
			// mergeBySection
			// 
			this.mergeBySection.Index = 2;
			this.mergeBySection.Text = "区域合并";
			this.mergeBySection.Click += new System.EventHandler(this.mergeBySection_Click);
			// 
			// splitCell
			// 
			this.splitCell.Index = 10;
			this.splitCell.Text = "撤销单元合并";
			this.splitCell.Click += new System.EventHandler(this.splitCell_Click);
			// 
			// sets
			// 
			this.sets.Index = 2;
			this.sets.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																				 this.reportAttr,
																				 this.linkToDatabase,
																				 this.alias,
																				 this.multiLineText,
																				 this.menuItem7,
																				 this.font,
																				 this.alignment,
																				 this.fillMarkers,
																				 this.followingRowsHeight,
																				 this.followingColsWidth,
																				 this.pageBreak});
			this.sets.Text = "设置[&S]";
			// 
			// reportAttr
			// 
			this.reportAttr.Index = 0;
			this.reportAttr.Text = "报表属性";
			this.reportAttr.Click += new System.EventHandler(this.reportAttr_Click);
			// 
			// linkToDatabase
			// 
			this.linkToDatabase.Index = 1;
			this.linkToDatabase.Text = "设置字段";
			this.linkToDatabase.Click += new System.EventHandler(this.linkToDatabase_Click);
			// 
			// alias
			// 
			this.alias.Index = 2;
			this.alias.Text = "设置别名";
			this.alias.Click += new System.EventHandler(this.alias_Click);
			// 
			// multiLineText
			// 
			this.multiLineText.Index = 3;
			this.multiLineText.Text = "允许多行文字";
			this.multiLineText.Click += new System.EventHandler(this.multiLineText_Click);
			// 
			// menuItem7
			// 
			this.menuItem7.Index = 4;
			this.menuItem7.Text = "-";
			// 
			// font
			// 
			this.font.Index = 5;
			this.font.Text = "字体";
			this.font.Click += new System.EventHandler(this.font_Click);
			// 
			// alignment
			// 
			this.alignment.Index = 6;
			this.alignment.Text = "对齐方式";
			// 
			// fillMarkers
			// 
			this.fillMarkers.Index = 7;
			this.fillMarkers.Text = "填写标识符";
			this.fillMarkers.Click += new System.EventHandler(this.fillMarkers_Click);
			// 
			// followingRowsHeight
			// 
			this.followingRowsHeight.Index = 8;
			this.followingRowsHeight.Text = "设置后续行高";
			this.followingRowsHeight.Click += new System.EventHandler(this.followingRowsHeight_Click);
			// 
			// followingColsWidth
			// 
			this.followingColsWidth.Index = 9;
			this.followingColsWidth.Text = "设置后续列宽";
			this.followingColsWidth.Click += new System.EventHandler(this.followingColsWidth_Click);
			// 
			// pageBreak
			// 
			this.pageBreak.Index = 10;
			this.pageBreak.Text = "设置换页符";
			this.pageBreak.Click += new System.EventHandler(this.pageBreak_Click);
			// 
			// toolBar
			// 
			this.toolBar.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.toolBar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																					   this.btnNewFile,
																					   this.btnOpenFile,
																					   this.btnSaveFile,
																					   this.toolBarButton1,
																					   this.btnPrint,
																					   this.btnPreview,
																					   this.toolBarButton2,
																					   this.btnCopy,
																					   this.btnCut,
																					   this.btnPaste,
																					   this.toolBarButton3,
																					   this.btnMerge,
																					   this.btnMergeByRow,
																					   this.btnMergeByCol,
																					   this.btnSplit,
																					   this.toolBarButton4,
																					   this.btnLeft,
																					   this.btnhcCenter,
																					   this.btnRight,
																					   this.btnTop,
																					   this.btnvcCenter,
																					   this.btnBottom,
																					   this.toolBarButton5,
																					   this.btnEraseLine,
																					   this.toolBarButton6,
																					   this.btnInsertRow,
																					   this.btnInsertCol,
																					   this.btnDeleteRow,
																					   this.btnDeleteCol,
																					   this.toolBarButton7,
																					   this.btnFont,
																					   this.btnXls,
																					   this.btnTableHead,
																					   this.btnTableBody,
																					   this.btnTableTail});
			this.toolBar.ButtonSize = new System.Drawing.Size(16, 16);
			this.toolBar.DropDownArrows = true;
			this.toolBar.ImageList = this.imageList;
			this.toolBar.Location = new System.Drawing.Point(0, 0);
			this.toolBar.Name = "toolBar";
			this.toolBar.ShowToolTips = true;
			this.toolBar.Size = new System.Drawing.Size(939, 28);
			this.toolBar.TabIndex = 1;
			this.toolBar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar_ButtonClick);
			// 
			// btnNewFile
			// 
			this.btnNewFile.ImageIndex = 15;
			this.btnNewFile.Name = "btnNewFile";
			this.btnNewFile.ToolTipText = "新建报表";
			// 
			// btnOpenFile
			// 
			this.btnOpenFile.ImageIndex = 16;
			this.btnOpenFile.Name = "btnOpenFile";
			this.btnOpenFile.ToolTipText = "打开报表";
			// 
			// btnSaveFile
			// 
			this.btnSaveFile.ImageIndex = 11;
			this.btnSaveFile.Name = "btnSaveFile";
			this.btnSaveFile.ToolTipText = "保存报表";
			// 
			// toolBarButton1
			// 
			this.toolBarButton1.Name = "toolBarButton1";
			this.toolBarButton1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// btnPrint
			// 
			this.btnPrint.ImageIndex = 13;
			this.btnPrint.Name = "btnPrint";
			this.btnPrint.ToolTipText = "打印报表";
			// 
			// btnPreview
			// 
			this.btnPreview.ImageIndex = 7;
			this.btnPreview.Name = "btnPreview";
			this.btnPreview.ToolTipText = "打印预览";
			// 
			// toolBarButton2
			// 
			this.toolBarButton2.Name = "toolBarButton2";
			this.toolBarButton2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// btnCopy
			// 
			this.btnCopy.ImageIndex = 14;
			this.btnCopy.Name = "btnCopy";
			this.btnCopy.ToolTipText = "复制";
			// 
			// btnCut
			// 
			this.btnCut.ImageIndex = 23;
			this.btnCut.Name = "btnCut";
			this.btnCut.ToolTipText = "剪切";
			// 
			// btnPaste
			// 
			this.btnPaste.ImageIndex = 24;
			this.btnPaste.Name = "btnPaste";
			this.btnPaste.ToolTipText = "粘贴";
			// 
			// toolBarButton3
			// 
			this.toolBarButton3.Name = "toolBarButton3";
			this.toolBarButton3.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// btnMerge
			// 
			this.btnMerge.ImageIndex = 17;
			this.btnMerge.Name = "btnMerge";
			this.btnMerge.ToolTipText = "区域合并";
			// 
			// btnMergeByRow
			// 
			this.btnMergeByRow.ImageIndex = 18;
			this.btnMergeByRow.Name = "btnMergeByRow";
			this.btnMergeByRow.ToolTipText = "按行合并";
			// 
			// btnMergeByCol
			// 
			this.btnMergeByCol.ImageIndex = 19;
			this.btnMergeByCol.Name = "btnMergeByCol";
			this.btnMergeByCol.ToolTipText = "按列合并";
			// 
			// btnSplit
			// 
			this.btnSplit.ImageIndex = 10;
			this.btnSplit.Name = "btnSplit";
			this.btnSplit.ToolTipText = "撤销合并";
			// 
			// toolBarButton4
			// 
			this.toolBarButton4.Name = "toolBarButton4";
			this.toolBarButton4.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// btnLeft
			// 
			this.btnLeft.ImageIndex = 21;
			this.btnLeft.Name = "btnLeft";
			this.btnLeft.ToolTipText = "水平区左";
			// 
			// btnhcCenter
			// 
			this.btnhcCenter.ImageIndex = 22;
			this.btnhcCenter.Name = "btnhcCenter";
			this.btnhcCenter.ToolTipText = "水平区中";
			// 
			// btnRight
			// 
			this.btnRight.ImageIndex = 12;
			this.btnRight.Name = "btnRight";
			this.btnRight.ToolTipText = "水平区右";
			// 
			// btnTop
			// 
			this.btnTop.ImageIndex = 9;
			this.btnTop.Name = "btnTop";
			this.btnTop.ToolTipText = "顶边对齐";
			// 
			// btnvcCenter
			// 
			this.btnvcCenter.ImageIndex = 8;
			this.btnvcCenter.Name = "btnvcCenter";
			this.btnvcCenter.ToolTipText = "垂直区中";
			// 
			// btnBottom
			// 
			this.btnBottom.ImageIndex = 25;
			this.btnBottom.Name = "btnBottom";
			this.btnBottom.ToolTipText = "底边对齐";
			// 
			// toolBarButton5
			// 
			this.toolBarButton5.Name = "toolBarButton5";
			this.toolBarButton5.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// btnEraseLine
			// 
			this.btnEraseLine.ImageIndex = 20;
			this.btnEraseLine.Name = "btnEraseLine";
			this.btnEraseLine.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.btnEraseLine.ToolTipText = "设置边框线";
			// 
			// toolBarButton6
			// 
			this.toolBarButton6.Name = "toolBarButton6";
			this.toolBarButton6.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// btnInsertRow
			// 
			this.btnInsertRow.ImageIndex = 3;
			this.btnInsertRow.Name = "btnInsertRow";
			this.btnInsertRow.ToolTipText = "插入行";
			// 
			// btnInsertCol
			// 
			this.btnInsertCol.ImageIndex = 2;
			this.btnInsertCol.Name = "btnInsertCol";
			this.btnInsertCol.ToolTipText = "插入列";
			// 
			// btnDeleteRow
			// 
			this.btnDeleteRow.ImageIndex = 1;
			this.btnDeleteRow.Name = "btnDeleteRow";
			this.btnDeleteRow.ToolTipText = "删除行";
			// 
			// btnDeleteCol
			// 
			this.btnDeleteCol.ImageIndex = 0;
			this.btnDeleteCol.Name = "btnDeleteCol";
			this.btnDeleteCol.ToolTipText = "删除列";
			// 
			// toolBarButton7
			// 
			this.toolBarButton7.Name = "toolBarButton7";
			this.toolBarButton7.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// btnFont
			// 
			this.btnFont.ImageIndex = 26;
			this.btnFont.Name = "btnFont";
			this.btnFont.ToolTipText = "设置字体";
			// 
			// btnXls
			// 
			this.btnXls.ImageIndex = 27;
			this.btnXls.Name = "btnXls";
			// 
			// btnTableHead
			// 
			this.btnTableHead.ImageIndex = 28;
			this.btnTableHead.Name = "btnTableHead";
			this.btnTableHead.ToolTipText = "设置表头";
			// 
			// btnTableBody
			// 
			this.btnTableBody.ImageIndex = 30;
			this.btnTableBody.Name = "btnTableBody";
			this.btnTableBody.ToolTipText = "设置表体";
			// 
			// btnTableTail
			// 
			this.btnTableTail.ImageIndex = 29;
			this.btnTableTail.Name = "btnTableTail";
			this.btnTableTail.ToolTipText = "设置表尾";
			// 
			// imageList
			// 
			this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
			this.imageList.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList.Images.SetKeyName(0, "");
			this.imageList.Images.SetKeyName(1, "");
			this.imageList.Images.SetKeyName(2, "");
			this.imageList.Images.SetKeyName(3, "");
			this.imageList.Images.SetKeyName(4, "");
			this.imageList.Images.SetKeyName(5, "");
			this.imageList.Images.SetKeyName(6, "");
			this.imageList.Images.SetKeyName(7, "");
			this.imageList.Images.SetKeyName(8, "");
			this.imageList.Images.SetKeyName(9, "");
			this.imageList.Images.SetKeyName(10, "");
			this.imageList.Images.SetKeyName(11, "");
			this.imageList.Images.SetKeyName(12, "");
			this.imageList.Images.SetKeyName(13, "");
			this.imageList.Images.SetKeyName(14, "");
			this.imageList.Images.SetKeyName(15, "");
			this.imageList.Images.SetKeyName(16, "");
			this.imageList.Images.SetKeyName(17, "");
			this.imageList.Images.SetKeyName(18, "");
			this.imageList.Images.SetKeyName(19, "");
			this.imageList.Images.SetKeyName(20, "");
			this.imageList.Images.SetKeyName(21, "");
			this.imageList.Images.SetKeyName(22, "");
			this.imageList.Images.SetKeyName(23, "");
			this.imageList.Images.SetKeyName(24, "");
			this.imageList.Images.SetKeyName(25, "");
			this.imageList.Images.SetKeyName(26, "");
			this.imageList.Images.SetKeyName(27, "");
			this.imageList.Images.SetKeyName(28, "T.ico");
			this.imageList.Images.SetKeyName(29, "图标1.ico");
			this.imageList.Images.SetKeyName(30, "图标4.ico");
			// 
			// splitter
			// 
			this.splitter.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitter.Location = new System.Drawing.Point(0, 28);
			this.splitter.Name = "splitter";
			this.splitter.Size = new System.Drawing.Size(939, 3);
			this.splitter.TabIndex = 3;
			this.splitter.TabStop = false;
			// 
			// fontBox
			// 
			this.fontBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.fontBox.Location = new System.Drawing.Point(711, 4);
			this.fontBox.Name = "fontBox";
			this.fontBox.Size = new System.Drawing.Size(112, 20);
			this.fontBox.TabIndex = 5;
			this.fontBox.SelectedIndexChanged += new System.EventHandler(this.fontBox_SelectedIndexChanged);
			// 
			// fontSizeBox
			// 
			this.fontSizeBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.fontSizeBox.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
			this.fontSizeBox.Items.AddRange(new object[] {
															 "初号",
															 "小初",
															 "一号",
															 "小一",
															 "二号",
															 "小二",
															 "三号",
															 "小三",
															 "四号",
															 "小四",
															 "五号",
															 "小五",
															 "六号",
															 "小六",
															 "七号",
															 "6",
															 "8",
															 "9",
															 "10",
															 "11",
															 "12",
															 "14",
															 "16",
															 "18",
															 "20",
															 "22",
															 "24",
															 "26",
															 "28",
															 "36",
															 "48",
															 "72"});
			this.fontSizeBox.Location = new System.Drawing.Point(824, 4);
			this.fontSizeBox.Name = "fontSizeBox";
			this.fontSizeBox.Size = new System.Drawing.Size(64, 20);
			this.fontSizeBox.TabIndex = 6;
			this.fontSizeBox.SelectedIndexChanged += new System.EventHandler(this.fontSizeBox_SelectedIndexChanged);
			// 
			// statusBar
			// 
			this.statusBar.Location = new System.Drawing.Point(0, 185);
			this.statusBar.Name = "statusBar";
			this.statusBar.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
																						 this.statusBarPanel1,
																						 this.statusBarPanel2});
			this.statusBar.ShowPanels = true;
			this.statusBar.Size = new System.Drawing.Size(939, 22);
			this.statusBar.TabIndex = 13;
			// 
			// statusBarPanel1
			// 
			this.statusBarPanel1.Name = "statusBarPanel1";
			this.statusBarPanel1.Text = "软件公司";
			// 
			// statusBarPanel2
			// 
			this.statusBarPanel2.Name = "statusBarPanel2";
			this.statusBarPanel2.Width = 300;
			// 
			// saveDlg
			// 
			this.saveDlg.DefaultExt = "flx";
			this.saveDlg.Filter = "报表文件|*.flx|所有文件|*.*";
			// 
			// openDlg
			// 
			this.openDlg.DefaultExt = "flx";
			this.openDlg.Filter = "报表文件|*.flx|所有文件|*.*";
			// 
			// panelBox
			// 
			this.panelBox.BackColor = System.Drawing.SystemColors.Control;
			this.panelBox.Controls.Add(this.picBox);
			this.panelBox.Location = new System.Drawing.Point(432, 32);
			this.panelBox.Name = "panelBox";
			this.panelBox.Size = new System.Drawing.Size(64, 56);
			this.panelBox.TabIndex = 16;
			this.panelBox.Visible = false;
			// 
			// picBox
			// 
			this.picBox.BackColor = System.Drawing.SystemColors.Control;
			this.picBox.Location = new System.Drawing.Point(10, 10);
			this.picBox.Name = "picBox";
			this.picBox.Size = new System.Drawing.Size(45, 37);
			this.picBox.TabIndex = 2;
			this.picBox.TabStop = false;
			this.picBox.Click += new System.EventHandler(this.picBox_Click);
			this.picBox.MouseMove += new System.Windows.Forms.MouseEventHandler(this.picBox_MouseMove);
			this.picBox.Paint += new System.Windows.Forms.PaintEventHandler(this.picBox_Paint);
			// 
			// ReporterDesign
			// 
			this.ReporterDesign.BackColorActiveCellSel = System.Drawing.SystemColors.GradientActiveCaption;
			this.ReporterDesign.BackColorFixedSel = System.Drawing.SystemColors.GradientActiveCaption;
			this.ReporterDesign.FixedRowColStyle = FlexCell.Grid.FixedRowColStyleEnum.AllCells;
			this.ReporterDesign.BoldFixedCell = false;
			this.ReporterDesign.CellBorderColorFixed = System.Drawing.SystemColors.AppWorkspace;
			this.ReporterDesign.CheckedImage = ((System.Drawing.Bitmap)(resources.GetObject("ReporterDesign.CheckedImage")));
			this.ReporterDesign.DefaultFont = new System.Drawing.Font("宋体", 9F);
			this.ReporterDesign.DefaultRowHeight = 24;
			this.ReporterDesign.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ReporterDesign.Font = new System.Drawing.Font("宋体", 9F);
			this.ReporterDesign.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.ReporterDesign.Location = new System.Drawing.Point(0, 31);
			this.ReporterDesign.Name = "ReporterDesign";
			this.ReporterDesign.SelectionBorderColor = System.Drawing.Color.LemonChiffon;
			this.ReporterDesign.Size = new System.Drawing.Size(939, 154);
			this.ReporterDesign.TabIndex = 18;
			this.ReporterDesign.UncheckedImage = ((System.Drawing.Bitmap)(resources.GetObject("ReporterDesign.UncheckedImage")));
			this.ReporterDesign.DoubleClick += new FlexCell.Grid.DoubleClickEventHandler(this.ReporterDesign_DoubleClick);
			this.ReporterDesign.RowColChange += new FlexCell.Grid.RowColChangeEventHandler(this.ReporterDesign_RowColChange);
			// 
			// CellDesign
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(939, 207);
			this.Controls.Add(this.panelBox);
			this.Controls.Add(this.ReporterDesign);
			this.Controls.Add(this.statusBar);
			this.Controls.Add(this.fontSizeBox);
			this.Controls.Add(this.fontBox);
			this.Controls.Add(this.splitter);
			this.Controls.Add(this.toolBar);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Menu = this.mainMenu;
			this.Name = "CellDesign";
			this.Text = "报表设计器";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.DoubleClick += new System.EventHandler(this.ReporterDesign_DoubleClick);
			this.Load += new System.EventHandler(this.CellDesign_Load);
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel2)).EndInit();
			this.panelBox.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.picBox)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main(string[] args) 
		{
			// Any command-line argument is treated as a report path and goes to the array
			// constructor; without arguments a new report is started.
			if(args.Length > 0)
				Application.Run(new CellDesign(args)); 
			else
				Application.Run(new CellDesign());
		}
		/// <summary>
		/// Saves the current report first if it has a path, then opens or creates the named one. An
		/// empty name builds a fresh 8x8 layout without changing this.fileName. Column letters are
		/// rewritten in every case, because a loaded file may have a different column count.
		/// </summary>
		private void CreateReporter(string fileName)
		{
			//如果以前的报表存在就保存报表
			if(this.fileName != string.Empty) ReporterDesign.SaveFile(this.fileName);
			if(fileName != "")
			{
				this.fileName = fileName;
				// A path to a file that does not exist yet still becomes this.fileName, so the
				// next save creates it from the new 8x8 layout.
				if(System.IO.File.Exists(fileName)) ReporterDesign.OpenFile(fileName);
				else 
				{
					CreateReporter(8,8);
					// The end bounds are exclusive, so (3,2,6,7) draws thin borders on rows 3 to 5
					// and grid columns 2 to 6.
					SetGridLines(3,2,6,7);//设置边框线
				}
				this.Text = this.fileName;
			}
			else
			{
				CreateReporter(8,8);//设置构建一张8行8列的报表
				SetGridLines(3,2,6,7);//设置边框线
			}
			SetColumnTitle();//增加列头
		}

		/// <summary>
		/// Shrinking to 1x1 first discards the old cells, so resizing to rows x cols gives a blank
		/// grid rather than one that keeps old content. It also enables the Settings menu, which
		/// depends on a report being present.
		/// </summary>
		private void CreateReporter(int rows,int cols)
		{
			ReporterDesign.Rows =1;
			ReporterDesign.Cols =1;
			ReporterDesign.Rows =rows;
			ReporterDesign.Cols =cols;
			ReporterDesign.Row(0).Height =18;
			sets.Enabled =true;
		}
		/// <summary>
		/// Locks or unlocks the outer frame: row 1, the last row, column 1 and the last column.
		/// Insert handlers unlock it first, because after an insert the old edge row or column can
		/// become interior.
		/// </summary>
		private void LockedEdge(bool locked)
		{
			ReporterDesign.Row(1).Locked =locked;
			ReporterDesign.Row(ReporterDesign.Rows-1).Locked =locked;
			ReporterDesign.Column(1).Locked =locked;
			ReporterDesign.Column(ReporterDesign.Cols-1).Locked =locked;	
			
		}
		/// <summary>
		/// Walks the half-open range [firstRow,lastRow) x [firstCol,lastCol), giving each cell four
		/// thin borders and text wrapping. Redraw is turned off during the loop and one Refresh is
		/// done at the end.
		/// </summary>
		private void SetGridLines(int firstRow,int firstCol,int lastRow,int lastCol)
		{
			ReporterDesign.AutoRedraw = false;
			//在给定的范围内设置边线
			for(int i=firstRow;i<lastRow;i++)
			{
				for(int j=firstCol;j<lastCol;j++)
				{
					ReporterDesign.Cell(i,j).set_Border(EdgeEnum.Left,LineStyleEnum.Thin);
					ReporterDesign.Cell(i,j).set_Border(EdgeEnum.Right,LineStyleEnum.Thin);
					ReporterDesign.Cell(i,j).set_Border(EdgeEnum.Top,LineStyleEnum.Thin);
					ReporterDesign.Cell(i,j).set_Border(EdgeEnum.Bottom,LineStyleEnum.Thin);
					ReporterDesign.Cell(i,j).WrapText = true;
				}
			}
			ReporterDesign.AutoRedraw = true;
			ReporterDesign.Refresh();
		}
		/// <summary>
		/// Writes letters into header row 0, starting at grid column 2: col 0 gives "A", col 25
		/// gives "Z". The loop stops at Cols-4, so grid columns 2 to Cols-2 get letters, and the
		/// last, edge column gets none.
		/// </summary>
		private void SetColumnTitle()
		{
			ReporterDesign.AutoRedraw = false;
			byte [] index  = new byte[2];
			for(int col = 0;col<ReporterDesign.Cols-3;col++)
			{
				if(col / 26 >0)
				{
					// Two-letter names for col 26 and up: col 26 gives 26/26+64=65 'A' and
					// 26%26+65=65 'A', so "AA"; col 27 gives "AB".
					index[0] =Convert.ToByte(col/26+64);
					index[1] =Convert.ToByte(col%26 +65);
				}
				else 
				{
					// Below 26, col%27 equals col, so this is a single letter from 'A' upward.
					index[0] =Convert.ToByte(col%27+65);
					index[1] =0;
				}
				ReporterDesign.Cell(0,col+2).Text =System.Text.Encoding.ASCII.GetString(index,0,2);
			}
			// Column 1 is widened for the section labels, and the last, edge column is kept
			// narrow.
			ReporterDesign.Column(1).Width =40;
			ReporterDesign.Column(ReporterDesign.Cols-1).Width =20;
			ReporterDesign.AutoRedraw = true;
			ReporterDesign.Refresh();
		}
		/// <summary>
		/// Numbers rows 1 to Rows-1 in header column 0.
		/// </summary>
		private void SetRowTitle()
		{
			for(int row =1;row<ReporterDesign.Rows;row++)
			{
				ReporterDesign.Cell(row,0).Text =row.ToString();
			}
		}
		/// <summary>
		/// Builds a spreadsheet-style name from a letter index (0-based from grid column 2) and a
		/// row. For example, row 5 with col 0 gives "A5", and col 27 gives "AB5".
		/// </summary>
		private string GetCellName(int row,int col)
		{
			byte [] index = new byte[2];
			if(col/26>0)
			{
				index[0] =Convert.ToByte(col/26+64);
				index[1] =Convert.ToByte(col%26+65);
			}
			else
			{
				index[0] =Convert.ToByte(col%27+65);
				// Pads a one-letter name with a space, which Trim then removes.
				index[1] =32;
			}
			string name = System.Text.Encoding.ASCII.GetString(index,0,2).Trim();
			return (name+row.ToString());
		}
		/// <summary>
		/// Maps each fontSizeBox entry to a point size. Named Chinese sizes come first, then plain
		/// numbers, in the combo box's order. Sizes repeat (9, 12, 18, 24 and 36 each appear
		/// twice), but names do not, so Name can serve as the key.
		/// </summary>
		private void InitFontSize()
		{
			fontSize = new DataTable("FontSize");
			fontSize.Columns.Add("Size",typeof(double));
			fontSize.Columns.Add("Name",typeof(string));
			DataRow tmpRow = fontSize.NewRow();
			tmpRow["Size"] = 42;
			tmpRow["Name"] = "初号";
			fontSize.Rows.Add(tmpRow);

			tmpRow = fontSize.NewRow();
			tmpRow["Size"] = 36;
			tmpRow["Name"] = "小初";
			fontSize.Rows.Add(tmpRow);

			tmpRow = fontSize.NewRow();
			tmpRow["Size"] = 26.5;
			tmpRow["Name"] = "一号";
			fontSize.Rows.Add(tmpRow);

			tmpRow = fontSize.NewRow();
			tmpRow["Size"] = 24;
			tmpRow["Name"] = "小一";
			fontSize.Rows.Add(tmpRow);

			tmpRow = fontSize.NewRow();
			tmpRow["Size"] = 21.75;
			tmpRow["Name"] = "二号";
			fontSize.Rows.Add(tmpRow);

			tmpRow = fontSize.NewRow();
			tmpRow["Size"] = 18;
			tmpRow["Name"] = "小二";
			fontSize.Rows.Add(tmpRow);

			tmpRow = fontSize.NewRow();
			tmpRow["Size"] = 15.5;
			tmpRow["Name"] = "三号";
			fontSize.Rows.Add(tmpRow);

			tmpRow = fontSize.NewRow();
			tmpRow["Size"] = 15;
			tmpRow["Name"] = "小三";
			fontSize.Rows.Add(tmpRow);

			tmpRow = fontSize.NewRow();
			tmpRow["Size"] = 14.25;
			tmpRow["Name"] = "四号";
			fontSize.Rows.Add(tmpRow);

			tmpRow = fontSize.NewRow();
			tmpRow["Size"] = 12;
			tmpRow["Name"] = "小四";
			fontSize.Rows.Add(tmpRow);

			tmpRow = fontSize.NewRow();
			tmpRow["Size"] = 10.5;
			tmpRow["Name"] = "五号";
			fontSize.Rows.Add(tmpRow);

			tmpRow = fontSize.NewRow();
			tmpRow["Size"] = 9;
			tmpRow["Name"] = "小五";
			fontSize.Rows.Add(tmpRow);

			tmpRow = fontSize.NewRow();
			tmpRow["Size"] = 7.5;
			tmpRow["Name"] = "六号";
			fontSize.Rows.Add(tmpRow);

			tmpRow = fontSize.NewRow();
			tmpRow["Size"] = 6.75;
			tmpRow["Name"] = "小六";
			fontSize.Rows.Add(tmpRow);

			tmpRow = fontSize.NewRow();
			tmpRow["Size"] = 5.25;
			tmpRow["Name"] = "七号";
			fontSize.Rows.Add(tmpRow);

			tmpRow = fontSize.NewRow();
			tmpRow["Size"] = 6;
			tmpRow["Name"] = "6";
			fontSize.Rows.Add(tmpRow);

			tmpRow = fontSize.NewRow();
			tmpRow["Size"] = 8;
			tmpRow["Name"] = "8";
			fontSize.Rows.Add(tmpRow);

			tmpRow = fontSize.NewRow();
			tmpRow["Size"] = 9;
			tmpRow["Name"] = "9";
			fontSize.Rows.Add(tmpRow);

			tmpRow = fontSize.NewRow();
			tmpRow["Size"] = 10;
			tmpRow["Name"] = "10";
			fontSize.Rows.Add(tmpRow);

			tmpRow = fontSize.NewRow();
			tmpRow["Size"] = 11;
			tmpRow["Name"] = "11";
			fontSize.Rows.Add(tmpRow);

			tmpRow = fontSize.NewRow();
			tmpRow["Size"] = 12;
			tmpRow["Name"] = "12";
			fontSize.Rows.Add(tmpRow);

			tmpRow = fontSize.NewRow();
			tmpRow["Size"] = 14;
			tmpRow["Name"] = "14";
			fontSize.Rows.Add(tmpRow);

			tmpRow = fontSize.NewRow();
			tmpRow["Size"] = 16;
			tmpRow["Name"] = "16";
			fontSize.Rows.Add(tmpRow);

			tmpRow = fontSize.NewRow();
			tmpRow["Size"] = 18;
			tmpRow["Name"] = "18";
			fontSize.Rows.Add(tmpRow);

			tmpRow = fontSize.NewRow();
			tmpRow["Size"] = 20;
			tmpRow["Name"] = "20";
			fontSize.Rows.Add(tmpRow);

			tmpRow = fontSize.NewRow();
			tmpRow["Size"] = 22;
			tmpRow["Name"] = "22";
			fontSize.Rows.Add(tmpRow);

			tmpRow = fontSize.NewRow();
			tmpRow["Size"] = 24;
			tmpRow["Name"] = "24";
			fontSize.Rows.Add(tmpRow);

			tmpRow = fontSize.NewRow();
			tmpRow["Size"] = 26;
			tmpRow["Name"] = "26";
			fontSize.Rows.Add(tmpRow);

			tmpRow = fontSize.NewRow();
			tmpRow["Size"] = 28;
			tmpRow["Name"] = "28";
			fontSize.Rows.Add(tmpRow);

			tmpRow = fontSize.NewRow();
			tmpRow["Size"] = 36;
			tmpRow["Name"] = "36";
			fontSize.Rows.Add(tmpRow);

			tmpRow = fontSize.NewRow();
			tmpRow["Size"] = 48;
			tmpRow["Name"] = "48";
			fontSize.Rows.Add(tmpRow);

			tmpRow = fontSize.NewRow();
			tmpRow["Size"] = 72;
			tmpRow["Name"] = "72";
			fontSize.Rows.Add(tmpRow);

			fontSize.AcceptChanges();
			// The key is set after all rows are in; every Name value is unique, so the constraint
			// holds.
			fontSize.PrimaryKey =new DataColumn[]{fontSize.Columns["Name"]};
		}
		private void GetFontFamily()
		{
			fontBox.Items.Clear();
			FontFamily [] fontFamilies = FontFamily.Families;
				for(int i = 0; i < fontFamilies.Length; i++)
				{ 
					fontBox.Items.Add(fontFamilies[i].Name);
				}
		}
		/// <summary>
		/// Syncs the two toolbar combo boxes with the active cell's font. A font name not in the
		/// list gives IndexOf -1, which clears the box, and fontBox_SelectedIndexChanged ignores
		/// -1.
		/// </summary>
		private void SetCurrentFont()
		{
			fontBox.SelectedIndex =fontBox.Items.IndexOf(ReporterDesign.ActiveCell.Font.Name);
			int index = 0;
			foreach(DataRow row in fontSize.Rows)
			{
				// The first row with a matching size wins. A 9pt cell selects "小五" (index 11), not
				// "9" (index 17). If no row matches, fontSizeBox keeps its previous selection.
				if(ReporterDesign.ActiveCell.Font.Size ==float.Parse( row["Size"].ToString()))
				{
					fontSizeBox.SelectedIndex =index;
					break;
				}
				index++;
			}
		}
		/// <summary>
		/// Looks up a size by its combo text. It returns 0 when the name is not in the table.
		/// </summary>
		private float GetFontSizeByName(string Name)
		{
			foreach(DataRow row in fontSize.Rows)
			{
				if(row["Name"].ToString()==Name)
				{
					return float.Parse(row["Size"].ToString());
				}
			}
			return 0;
		}
		/// <summary>
		/// Splits a cell's combined alignment into a horizontal code (1 left, 2 center, 3 right)
		/// and a vertical code (1 top, 2 center, 3 bottom). The General variants count as left
		/// horizontally, and General vertical counts as center. Unlisted values keep the (1,2)
		/// default.
		/// </summary>
		private void GetCellAlignment(FlexCell.Cell cell,out int alignment,out int layout)
		{
			alignment = 1;layout =2;
			switch(cell.Alignment)
			{
				case AlignmentEnum.GeneralGeneral:
					alignment =1;layout=2;
					break;
				case AlignmentEnum.GeneralTop:
					alignment =1;layout=1;
					break;
				case AlignmentEnum.GeneralCenter:
					alignment =1;layout=2;
					break;
				case AlignmentEnum.GeneralBottom:
					alignment =1;layout=3;
					break;
				case AlignmentEnum.LeftGeneral:
					alignment =1;layout=2;
					break;
				case AlignmentEnum.LeftTop:
					alignment =1;layout=1;
					break;
				case AlignmentEnum.LeftCenter:
					alignment =1;layout=2;
					break;
				case AlignmentEnum.LeftBottom:
					alignment =1;layout=3;
					break;
				case AlignmentEnum.CenterGeneral:
					alignment =2;layout=2;
					break;
				case AlignmentEnum.CenterTop:
					alignment =2;layout=1;
					break;
				case AlignmentEnum.CenterCenter:
					alignment =2;layout=2;
					break;
				case AlignmentEnum.CenterBottom:
					alignment =2;layout=3;
					break;
				case AlignmentEnum.RightGeneral:
					alignment =3;layout=2;
					break;
				case AlignmentEnum.RightTop:
					alignment =3;layout=1;
					break;
				case AlignmentEnum.RightCenter:
					alignment =3;layout=2;
					break;
				case AlignmentEnum.RightBottom:
					alignment =3;layout=3;
					break;
			}
		}
		/// <summary>
		/// Reverse of GetCellAlignment. It combines the two codes into a Left/Center/Right +
		/// Top/Center/Bottom value. Codes outside 1 to 3 leave the cell unchanged.
		/// </summary>
		private void SetCellAlignment(FlexCell.Cell cell,int alignment,int layout)
		{
			switch(alignment)
			{
				case 1:
					switch(layout)
					{
						case 1:
							cell.Alignment = AlignmentEnum.LeftTop;
							break;
						case 2:
							cell.Alignment = AlignmentEnum.LeftCenter;
							break;
						case 3:
							cell.Alignment = AlignmentEnum.LeftBottom;
							break;
					}
					break;
				case 2:
					switch(layout)
					{
						case 1:
							cell.Alignment = AlignmentEnum.CenterTop;
							break;
						case 2:
							cell.Alignment = AlignmentEnum.CenterCenter;
							break;
						case 3:
							cell.Alignment = AlignmentEnum.CenterBottom;
							break;
					}
					break;
				case 3:
					switch(layout)
					{
						case 1:
							cell.Alignment = AlignmentEnum.RightTop;
							break;
						case 2:
							cell.Alignment = AlignmentEnum.RightCenter;
							break;
						case 3:
							cell.Alignment = AlignmentEnum.RightBottom;
							break;
					}
					break;
			}
		}
		/// <summary>
		/// Changes one alignment axis across the selection. Passing -1 for an axis keeps each
		/// cell's own value on that axis. For example, (2,-1) on a RightBottom cell reads (3,3) and
		/// writes CenterBottom.
		/// </summary>
		private void SetCellsAlignment(int alignment,int layout)
		{
			ReporterDesign.AutoRedraw = false;
			int cellAlignment,cellLayout;
			for(int row = ReporterDesign.Selection.FirstRow;row<=ReporterDesign.Selection.LastRow;row++)
				for(int col = ReporterDesign.Selection.FirstCol;col<=ReporterDesign.Selection.LastCol;col++)
				{
					GetCellAlignment(ReporterDesign.Cell(row,col),out cellAlignment,out cellLayout);
					if(alignment ==-1) SetCellAlignment(ReporterDesign.Cell(row,col),cellAlignment,layout);
					if(layout ==-1) SetCellAlignment(ReporterDesign.Cell(row,col),alignment,cellLayout);
				}
			ReporterDesign.AutoRedraw = true;
			ReporterDesign.Refresh();
		}
		/// <summary>
		/// An empty fileName shows the Save As dialog, and only a confirmed dialog updates
		/// this.fileName and the caption; otherwise the report is saved straight to the given path.
		/// </summary>
		private void SaveFile(string fileName)
		{
				// Resets the bound columns to Normal cell type before writing, so the saved file
				// holds Normal types. It remembers whether a field or alias mode was on.
				bool locked  = ClearCellButton(false);
				saveDlg.FileName = this.fileName;
				if(fileName == string.Empty)
				{
					if(saveDlg.ShowDialog() ==DialogResult.OK)
					{
						ReporterDesign.SaveFile(saveDlg.FileName);
						this.fileName = saveDlg.FileName;
						this.Text = this.fileName;
					}
				}
				else
				{
					ReporterDesign.SaveFile(fileName);
				}
				// Restores the HotSpotEx button cells only if one of the two modes is checked.
				ClearCellButton(locked);	
		}
		/// <summary>
		/// Shows the open dialog preset to the current path; the actual loading is done in the
		/// public overload.
		/// </summary>
		private void OpenFile()
		{
			openDlg.FileName = fileName;
			if(openDlg.ShowDialog() ==DialogResult.OK)
			{
				OpenFile(openDlg.FileName);
	
			}
		}

		/// <summary>
		/// Saves the current report, then switches this.fileName to the new path. The grid is
		/// reloaded and the caption changed only when that file exists. If it does not, the old
		/// grid stays on screen under the new name.
		/// </summary>
		public void OpenFile(string fileName)
		{
			if(this.fileName != string.Empty)
			{
				ReporterDesign.SaveFile(this.fileName);
			}
			this.fileName = fileName;
			if(this.fileName != string.Empty)if(System.IO.File.Exists(fileName))
			{
				ReporterDesign.OpenFile(this.fileName);
				this.Text = this.fileName;
			}
			sets.Enabled = true;
		}
		/// <summary>
		/// Draws a preview of the active cell's four borders along the edges of picBox. Edges set
		/// to Thin are drawn dark, and all other styles light grey.
		/// </summary>
		private void picBox_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			LineStyleEnum linestyle = ReporterDesign.ActiveCell.get_Border(EdgeEnum.Left);
			if(linestyle  == LineStyleEnum.Thin) 
			{
				DrawLine(e.Graphics,0,0,0,picBox.Height,true);
			}
			else
			{
				DrawLine(e.Graphics,0,0,0,picBox.Height,false);
			}
			linestyle = ReporterDesign.ActiveCell.get_Border(EdgeEnum.Top);
			if(linestyle  == LineStyleEnum.Thin) 
			{
				DrawLine(e.Graphics,0,0,picBox.Width,0,true);
			}
			else
			{
				DrawLine(e.Graphics,0,0,picBox.Width,0,false);
			}
			linestyle = ReporterDesign.ActiveCell.get_Border(EdgeEnum.Right);
			if(linestyle  == LineStyleEnum.Thin) 
			{
				DrawLine(e.Graphics,picBox.Width-1,0,picBox.Width-1,picBox.Height-1,true);
			}
			else
			{
				DrawLine(e.Graphics,picBox.Width-1,0,picBox.Width-1,picBox.Height-1,false);
			}
			linestyle = ReporterDesign.ActiveCell.get_Border(EdgeEnum.Bottom);
			if(linestyle  == LineStyleEnum.Thin) 
			{
				DrawLine(e.Graphics,0,picBox.Height-1,picBox.Width-1,picBox.Height-1,true);
			}
			else
			{
				DrawLine(e.Graphics,0,picBox.Height-1,picBox.Width-1,picBox.Height-1,false);
			}
		}

		/// <summary>
		/// Toggles the border edge nearest the click, using the 8-pixel bands stored by MouseMove.
		/// A click near a corner matches two bands and toggles both edges; for example, (40,3) in
		/// the 45x37 box toggles right and top. Holding Ctrl applies the change to the whole row or
		/// column.
		/// </summary>
		private void picBox_Click(object sender, System.EventArgs e)
		{
			LineStyleEnum linestyle;
			if(px > 0 && px<8)
			{
				linestyle = ReporterDesign.ActiveCell.get_Border(EdgeEnum.Left);
				if(linestyle == LineStyleEnum.Thin ) linestyle = LineStyleEnum.None;
				else linestyle = LineStyleEnum.Thin;
				SetCellEdge(ReporterDesign.ActiveCell,EdgeEnum.Left,linestyle,Control.ModifierKeys == Keys.Control);
				// Hiding and showing the box forces picBox_Paint to redraw with the new border
				// state.
				picBox.Visible = false;
				picBox.Visible = true;
			}
			if(px > picBox.Width-8 && px <picBox.Width)
			{
				linestyle = ReporterDesign.ActiveCell.get_Border(EdgeEnum.Right);
				if(linestyle == LineStyleEnum.Thin ) linestyle = LineStyleEnum.None;
				else linestyle = LineStyleEnum.Thin;
				SetCellEdge(ReporterDesign.ActiveCell,EdgeEnum.Right,linestyle,Control.ModifierKeys == Keys.Control);
				picBox.Visible = false;
				picBox.Visible = true;
			}
			if(py >0 && py <8)
			{
				linestyle = ReporterDesign.ActiveCell.get_Border(EdgeEnum.Top);
				if(linestyle == LineStyleEnum.Thin ) linestyle = LineStyleEnum.None;
				else linestyle = LineStyleEnum.Thin;
				SetCellEdge(ReporterDesign.ActiveCell,EdgeEnum.Top,linestyle,Control.ModifierKeys == Keys.Control);
				picBox.Visible = false;
				picBox.Visible = true;
			}
			if(py >picBox.Height -8 && py <picBox.Height)
			{
				linestyle = ReporterDesign.ActiveCell.get_Border(EdgeEnum.Bottom);
				if(linestyle == LineStyleEnum.Thin ) linestyle = LineStyleEnum.None;
				else linestyle = LineStyleEnum.Thin;
				SetCellEdge(ReporterDesign.ActiveCell,EdgeEnum.Bottom,linestyle,Control.ModifierKeys == Keys.Control);
				picBox.Visible = false;
				picBox.Visible = true;
			}
		}
		/// <summary>
		/// With eraseAdj set, the edge is applied down the active cell's whole column (rows 2 to
		/// Rows-2) or across its whole row (columns 2 to Cols-2). Otherwise it is applied to every
		/// cell in the selection.
		/// </summary>
		private void SetCellEdge(FlexCell.Cell cell,EdgeEnum edge,LineStyleEnum style,bool eraseAdj)
		{
			int FirstRow = ReporterDesign.Selection.FirstRow;
			int LastRow =ReporterDesign.Selection.LastRow;

			int FirstCol = ReporterDesign.Selection.FirstCol;
			int LastCol = ReporterDesign.Selection.LastCol;

			if(eraseAdj )
			{
				if(edge == EdgeEnum.Left || edge==EdgeEnum.Right)
					for(int r = 2;r <ReporterDesign.Rows-1;r++)
					{
						SetCellEdge(ReporterDesign.Cell(r,cell.Col),edge,style);
					}
				if(edge == EdgeEnum.Top || edge==EdgeEnum.Bottom)
					for(int c = 2;c <ReporterDesign.Cols -1;c++)
					{
						SetCellEdge(ReporterDesign.Cell(cell.Row,c),edge,style);
					}
			}
			else
			{
				for(int r = FirstRow ;r <=LastRow;r++)
				{
					for(int c = FirstCol;c <=LastCol;c++)
						SetCellEdge(ReporterDesign.Cell(r,c),edge,style);
				}
			}
		}
		/// <summary>
		/// Sets one edge of one cell, then copies the style onto the facing side of the cells just
		/// outside the selection. For example, with a selection of rows 3 to 5 and columns 4 to 6,
		/// a Left edge also sets the Right border of cells (3..5, 3). The Col&gt;2 and Row&gt;2
		/// checks stop this from reaching the edge column and edge row.
		/// </summary>
		private void SetCellEdge(FlexCell.Cell cell,EdgeEnum edge,LineStyleEnum style)
		{
			ReporterDesign.AutoRedraw = false;
			cell.set_Border(edge,style);
			if(edge == EdgeEnum.Left)
			{
				for(int r= ReporterDesign.Selection.FirstRow;r <=ReporterDesign.Selection.LastRow ;r++)
					if(cell.Col>2) ReporterDesign.Cell(r,ReporterDesign.Selection.FirstCol-1).set_Border(EdgeEnum.Right,style);
			}
			if(edge == EdgeEnum.Right)
			{
				for(int r= ReporterDesign.Selection.FirstRow;r <=ReporterDesign.Selection.LastRow;r++)
					if(cell.Col<ReporterDesign.Cols-1) ReporterDesign.Cell(r,ReporterDesign.Selection.LastCol+1).set_Border(EdgeEnum.Left,style);
			}
			if(edge == EdgeEnum.Top)
			{
				for(int c = ReporterDesign.Selection.FirstCol;c <=ReporterDesign.Selection.LastCol;c++)
					if(cell.Row >2) ReporterDesign.Cell(ReporterDesign.Selection.FirstRow-1,c).set_Border(EdgeEnum.Bottom,style);
			}
			if(edge == EdgeEnum.Bottom)
			{
				for(int c = ReporterDesign.Selection.FirstCol;c <=ReporterDesign.Selection.LastCol;c++)
					if(cell.Row <ReporterDesign.Rows -1) ReporterDesign.Cell(ReporterDesign.Selection.LastRow+1,c).set_Border(EdgeEnum.Top,style);
			}
			ReporterDesign.AutoRedraw = true;
			ReporterDesign.Refresh();
			// Moves focus back to the edited cell after the redraw.
			cell.SetFocus();
		}
		/// <summary>
		/// A pen is created per call and disposed right after drawing; the two greys mark a set
		/// edge and an unset edge.
		/// </summary>
		private void DrawLine(Graphics graphics,int x1,int y1,int x2,int y2,bool draw)
		{
			Pen pen;
			if(draw) 
			{
				pen = new Pen(Color.FromArgb(48,48,48));
			}
			else
			{
				pen = new Pen(Color.FromArgb(176,176,176));
			}
			graphics.DrawLine(pen,x1,y1,x2,y2);
			pen.Dispose();
		}
		/// <summary>
		/// Scans the section tags in column 1 for those containing tag. A leading digit is read as
		/// an order number, and the highest such number and its row are returned. A matching tag
		/// with no leading digit stops the scan and gives 1 at that row. No match returns 0 with
		/// row -1.
		/// </summary>
		private int GetAttrMaxIndex(string tag,out int row)
		{
			int max =0;
			int tmp =1;
			row =-1;
			for(int r=1;r<ReporterDesign.Rows;r++)
				if(ReporterDesign.Cell(r,1).Tag.IndexOf(tag)!=-1)
					if(Char.IsDigit(ReporterDesign.Cell(r,1).Tag,0))
					{
						// Only the first character is parsed, so the order numbers range from 0 to
						// 9.
						tmp = int.Parse(ReporterDesign.Cell(r,1).Tag.Substring(0,1));
						if(tmp>max)
						{
							max=tmp;
							row = r;
						}
					}
					else
					{
						row = r;
						max=1;
						break;
					}
			return max;
		}

		/// <summary>
		/// Labels every selected row's column-1 cell as header (index 0, "TH"), body (1, "TB") or
		/// tail (2, "TT"), and sets the colours that show the section. The Tag is the value that
		/// other code reads; the Text is only shown.
		/// </summary>
		private void SetTableAttr(int index)
		{
			int first = ReporterDesign.Selection.FirstRow;
			// A selection that starts on locked row 1, or ends on the locked last row, is refused
			// as a whole.
			if(first == 1) return;
			int last = ReporterDesign.Selection.LastRow;
			if(last == ReporterDesign.Rows-1)return;
			string attrText="", attrValue="";
			Color color = Color.SeaGreen;
			switch(index)
			{
				case 0:
					attrText ="表头";attrValue="TH";color = Color.SeaGreen;
					break;
				case 1:
					attrText ="表体";attrValue="TB";color = Color.Blue;
					break;
				case 2:
					attrText ="表尾";attrValue="TT";color = Color.SeaGreen;
					break;
			}
			
			for(int i = first;i<=last;i++)
			{
				ReporterDesign.Cell(i,1).Text = attrText;
				ReporterDesign.Cell(i,1).Tag = attrValue;
				ReporterDesign.Cell(i,1).BackColor = color;
				ReporterDesign.Cell(i,1).ForeColor = Color.Yellow;
				ReporterDesign.Cell(i,1).WrapText = true;
			}
			ReporterDesign.Refresh();
		}
		#region 菜单方法

		/// <summary>
		/// Builds a blank 8x8 report, saving any titled report first, and locks its frame.
		/// </summary>
		private void newFile_Click(object sender, System.EventArgs e)
		{
			CreateReporter("");
			LockedEdge(true);
			// Cleared after CreateReporter, because CreateReporter("") saves to the old name and
			// leaves it unchanged.
			fileName="";
		}
      
		private void copy_Click(object sender, System.EventArgs e)
		{
			ReporterDesign.Selection.CopyData();
		}
      
		/// <summary>
		/// Unlocked cells are cut normally. A locked cell, which is how bound fields are marked,
		/// has its field binding removed instead of its data cut.
		/// </summary>
		private void cut_Click(object sender, System.EventArgs e)
		{
			if(!ReporterDesign.ActiveCell.Locked) 
			{
				ReporterDesign.AutoRedraw =false;
				ReporterDesign.Selection.CutData();
				ReporterDesign.AutoRedraw =true;
				ReporterDesign.Refresh();
			}
			else CutFieldFromCell();
		}
      
		private void paste_Click(object sender, System.EventArgs e)
		{
			ReporterDesign.AutoRedraw =false;
			ReporterDesign.Selection.PasteData();
			ReporterDesign.AutoRedraw =true;
			ReporterDesign.Refresh();			
		}
      
		/// <summary>
		/// Appends a row when the cursor is on the last row, otherwise inserts above the active
		/// row. The frame is relocked afterwards, so the new last row is locked.
		/// </summary>
		private void insertRow_Click(object sender, System.EventArgs e)
		{
			LockedEdge(false);
			if(ReporterDesign.ActiveCell.Row == ReporterDesign.Rows-1)
			{
				ReporterDesign.Rows +=1;
			}
			else
			{
				ReporterDesign.InsertRow(ReporterDesign.ActiveCell.Row,1);
			}
			LockedEdge(true);
		}
      
		/// <summary>
		/// Same pattern as insertRow_Click, followed by relabelling the columns because the letters
		/// shift.
		/// </summary>
		private void insertCol_Click(object sender, System.EventArgs e)
		{
			LockedEdge(false);
			if(ReporterDesign.ActiveCell.Col == ReporterDesign.Cols-1)
			{
				ReporterDesign.Cols +=1;
			}
			else
			{
				ReporterDesign.InsertCol(ReporterDesign.ActiveCell.Col,1);
			}
			LockedEdge(true);
			SetColumnTitle();
		}
      
		/// <summary>
		/// Only interior rows can be deleted, so header row 0, locked row 1 and the last row are
		/// kept.
		/// </summary>
		private void deleteRow_Click(object sender, System.EventArgs e)
		{
			if(ReporterDesign.ActiveCell.Row >1 && ReporterDesign.ActiveCell.Row <ReporterDesign.Rows -1) ReporterDesign.Row(ReporterDesign.ActiveCell.Row).Delete();
		}
      
		/// <summary>
		/// Protects column 0, column 1 and the last column in the same way, then relabels the
		/// columns.
		/// </summary>
		private void deleteCol_Click(object sender, System.EventArgs e)
		{
			if(ReporterDesign.ActiveCell.Col>1 && ReporterDesign.ActiveCell.Col <ReporterDesign.Cols-1)
			{
				ReporterDesign.Column(ReporterDesign.ActiveCell.Col).Delete();
				SetColumnTitle();
			}
		}
      
		/// <summary>
		/// Splits any merges in the selection and restores its grid lines first, then merges each
		/// selected row into one cell.
		/// </summary>
		private void mergeByRow_Click(object sender, System.EventArgs e)
		{
			splitCell_Click(sender,null);
			ReporterDesign.AutoRedraw=false;
			for(int i = ReporterDesign.Selection.FirstRow;i<=ReporterDesign.Selection.LastRow;i++)
			{
				ReporterDesign.Range(i,ReporterDesign.Selection.FirstCol,i,ReporterDesign.Selection.LastCol).Merge();
			}
			ReporterDesign.AutoRedraw=true;
			ReporterDesign.Refresh();			
		}
      
		private void mergeByCol_Click(object sender, System.EventArgs e)
		{
			splitCell_Click(sender,null);
			ReporterDesign.AutoRedraw=false;
			for(int i = ReporterDesign.Selection.FirstCol;i<=ReporterDesign.Selection.LastCol;i++)
			{
				ReporterDesign.Range(ReporterDesign.Selection.FirstRow,i ,ReporterDesign.Selection.LastRow,i).Merge();
			}
			ReporterDesign.AutoRedraw=true;
			ReporterDesign.Refresh();			
		}
      
		/// <summary>
		/// Merges the whole selection into one cell and turns on wrapping so longer text fits.
		/// </summary>
		private void mergeBySection_Click(object sender, System.EventArgs e)
		{
			ReporterDesign.Selection.Merge();
			ReporterDesign.Selection.WrapText =true;
		}
      
		/// <summary>
		/// Removes merges in the selection and redraws thin borders. The +1 turns the selection's
		/// inclusive last row and column into SetGridLines' exclusive bounds.
		/// </summary>
		private void splitCell_Click(object sender, System.EventArgs e)
		{
			ReporterDesign.Selection.MergeCells =false;
			SetGridLines(ReporterDesign.Selection.FirstRow,ReporterDesign.Selection.FirstCol,
				ReporterDesign.Selection.LastRow+1,ReporterDesign.Selection.LastCol+1);
		}
      
		/// <summary>
		/// Opens the font dialog preset to the active cell's font, and applies each attribute of
		/// the chosen font to the whole selection.
		/// </summary>
		private void font_Click(object sender, System.EventArgs e)
		{
			fontDlg.Font = ReporterDesign.ActiveCell.Font;
			if(fontDlg.ShowDialog() != DialogResult.OK) return;
			ReporterDesign.Selection.FontBold = fontDlg.Font.Bold;
			ReporterDesign.Selection.FontItalic = fontDlg.Font.Italic;
			ReporterDesign.Selection.FontName = fontDlg.Font.Name;
			ReporterDesign.Selection.FontSize = fontDlg.Font.Size;
			ReporterDesign.Selection.FontStrikeout = fontDlg.Font.Strikeout;
			ReporterDesign.Selection.FontUnderline = fontDlg.Font.Underline;
		}		
		#endregion
		#region 工具条事件
		/// <summary>
		/// Dispatches on the button's position in toolBar.Buttons, so reordering the AddRange list
		/// in InitializeComponent changes the action of each button. Separator positions (3, 6, 10,
		/// 15, 22, 24, 29) have no case.
		/// </summary>
		private void toolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			switch(toolBar.Buttons.IndexOf(e.Button))
			{
				case 0:
					newFile_Click(e.Button,null);
					break;
				case 1:
					openFile_Click(sender,null);
					break;
				case 2:
					saveFile_Click(sender,null);
					break;
					//留白
				case 4:
					ReporterDesign.Print();
					break;
				case 5:
					ReporterDesign.PrintPreview();
					break;
					//留白
				case 7:
					ReporterDesign.Selection.CopyData();
					break;
				case 8:
					cut_Click(sender,null);
					break;
				case 9:
					ReporterDesign.Selection.PasteData();
					break;
					//留白
				case 11:
					ReporterDesign.Selection.Merge();
					break;
				case 12:
					mergeByRow_Click(null,null);
					break;
				case 13:
					mergeByCol_Click(null,null);
					break;
				case 14:
					splitCell_Click(null,null);
					break;
					//留白
				case 16:
					SetCellsAlignment(1,-1);
					break;
				case 17:
					SetCellsAlignment(2,-1);
					break;
				case 18:
					SetCellsAlignment(3,-1);
					break;
				case 19:
					SetCellsAlignment(-1,1);
					break;
				case 20:
					SetCellsAlignment(-1,2);
					break;
				case 21:
					SetCellsAlignment(-1,3);
					break;
					//留白
				case 23:
					// The border-line button is a toggle; its pushed state shows or hides the
					// border preview panel.
					panelBox.Visible = btnEraseLine.Pushed;
					break;
					//留白
				case 25:
					insertRow_Click(null,null);
					break;
				case 26:
					insertCol_Click(null,null);
					break;
				case 27:
					deleteRow_Click(null,null);
					break;
				case 28:
					deleteCol_Click(null,null);
					break;
					//留白
				case 30:
					font_Click(null,null);
					break;
				case 31:
					// Reuses saveDlg for the Excel export. Its extension and filter are swapped
					// temporarily and restored in finally, so the next .flx save still sees the
					// report settings.
					string defaultExt = saveDlg.DefaultExt;
					string filter = saveDlg.Filter;
				try
				{					saveDlg.DefaultExt ="xls";
					saveDlg.Filter="Excel 文件|*.xls|所有文件|*.*";
					// For an untitled report fileName is empty, and the suggested name becomes
					// just ".xls".
					saveDlg.FileName = System.IO.Path.ChangeExtension(fileName,".xls");
					if(saveDlg.ShowDialog() ==DialogResult.OK)
					   ReporterDesign.ExportToExcel(saveDlg.FileName,true,true);
				}
				finally{
					saveDlg.DefaultExt = defaultExt;
					saveDlg.Filter = filter;
				}
					break;
				case 32:
					SetTableAttr(0);
					break;
				case 33:
					SetTableAttr(1);
					break;
				case 34:
					SetTableAttr(2);
					break;
			}
		}
		#endregion
		#region 菜单方法
		
		/// <summary>
		/// Copies the active row's height to it and every row below it; rows above are not touched.
		/// </summary>
		private void SetRowsHeight(FlexCell.Cell cell)
		{
			ReporterDesign.AutoRedraw = false;
			short height = ReporterDesign.Row(cell.Row).Height;
			for(int i = cell.Row;i<ReporterDesign.Rows;i++)
			{
				ReporterDesign.Row(i).Height=height;
			}
			ReporterDesign.AutoRedraw = true;
			ReporterDesign.Refresh();
		}
		/// <summary>
		/// Same as SetRowsHeight, but for column widths from the active column rightwards.
		/// </summary>
		private void SetColsWidth(FlexCell.Cell cell)
		{
			ReporterDesign.AutoRedraw = false;
			short width = ReporterDesign.Column(cell.Col).Width;
			for(int i = cell.Col;i<ReporterDesign.Cols;i++)
			{
				ReporterDesign.Column(i).Width=width;
			}
			ReporterDesign.AutoRedraw = true;
			ReporterDesign.Refresh();
		}

		/// <summary>
		/// Finds the cell where a field's value goes: below the caption when adjacent is false, to
		/// its right when true. The offset is interval plus the selection's extra span plus 1. For
		/// example, a caption at (3,2) spanning rows 3 to 4 with interval 0 gives row 3+0+1+1=5. It
		/// returns null past the grid edge.
		/// </summary>
		private FlexCell.Cell GetNextCell(FlexCell.Cell cell,int interval,bool adjacent)
		{
			int rows = cell.Row;
			int cols = cell.Col;
			// The span is measured from the selection after this SetFocus call, so the caller's
			// selection is replaced by the caption cell's.
			cell.SetFocus();
			int extraRows = ReporterDesign.Selection.LastRow - ReporterDesign.Selection.FirstRow;
			int extraCols = ReporterDesign.Selection.LastCol - ReporterDesign.Selection.FirstCol;
			
			if(!adjacent)
			{
				rows = rows + interval +extraRows +1;
				
			}
			else
			{
				cols = cols + interval + extraCols+1;
			}
			if(rows< ReporterDesign.Rows && cols < ReporterDesign.Cols) return ReporterDesign.Cell(rows,cols);
			else return null;
		}

		/// <summary>
		/// Walks up (adjacent false) or left (adjacent true) from the cell, the cell itself
		/// included, until it finds a caption whose tag starts with "||". Passing row or column 0
		/// gives null.
		/// </summary>
		private FlexCell.Cell GetPrevCell(FlexCell.Cell cell,bool adjacent)
		{
			int row = cell.Row;
			int col = cell.Col;
			if(!adjacent)
			{
				while(!cell.Tag.StartsWith("||"))
				{
					row --;
					if(row<0) 
					{
						cell = null;break;
					}
					else
					{
						cell = ReporterDesign.Cell(row,col);
						if(cell == null) 
						{
							break;
						}
					}
				}
			}
			else
			{
				while(!cell.Tag.StartsWith("||"))
				{
					col --;
					if(col<0) 
					{
						cell = null;break;
					}
					else
					{
						cell = ReporterDesign.Cell(row,col);
						if(cell == null) 
						{
							break;
						}
					}
				}
			}
			return cell;
		}
		/// <summary>
		/// Clears a bound field from the active cell: the tag and text are emptied, and the colour
		/// is reset to the colour of Cell(1,1).
		/// </summary>
		private void CutFieldFromCell()
		{
			FlexCell.Cell cell = ReporterDesign.ActiveCell;
			// Frame cells are left alone.
			if(cell.Row!=1 && cell.Col !=1 && cell.Row !=ReporterDesign.Rows -1 && cell.Col!=ReporterDesign.Cols-1)
			{
				if(cell.Tag !="")
				{
					cell.Tag ="";
					cell.Text ="";
					// The cell is unlocked only when its whole row is not locked, so cells in
					// locked rows stay locked.
					if(!ReporterDesign.Row(cell.Row).Locked) cell.Locked =false;
					cell.BackColor = ReporterDesign.Cell(1,1).BackColor;
				}
				else
				{
					if(!ReporterDesign.Row(cell.Row).Locked) cell.Locked =false;
					cell.BackColor = ReporterDesign.Cell(1,1).BackColor;
				}
				cell.SetFocus();
			}
		}
		/// <summary>
		/// Returns the caption text of the first cell whose text equals fieldName that has a
		/// caption above it or to its left. It returns an empty string when none is found.
		/// </summary>
		private string GetCaptionByFieldName(string fieldName,bool adjacent)
		{
			for(int row = 1;row<ReporterDesign.Rows;row++)
			{
				for(int col = 1;col<ReporterDesign.Cols;col++)
				{
					if(ReporterDesign.Cell(row,col).Text ==fieldName)
					{
						FlexCell.Cell tmpCell = GetPrevCell(ReporterDesign.Cell(row,col),adjacent);
						if(tmpCell != null)	return tmpCell.Text;
					}
				}
			}
			return string.Empty;
		}
		/// <summary>
		/// Binds one field at the active cell. The active cell becomes the caption, optionally set
		/// from Caption, and GetNextCell picks the cell that receives the field name and a "^"
		/// settings tag.
		/// </summary>
		private void SetFieldToCell(DataRow dataRow,bool setCaption)
		{		
			FlexCell.Cell cell = ReporterDesign.ActiveCell;
			if(setCaption ) cell.Text = dataRow["Caption"].ToString();
			// When Cell(1,1).Tag is "1", captions record their trimmed text after the "||" marker;
			// otherwise the tag is just the marker.
			if(ReporterDesign.Cell(1,1).Tag =="1")
			{
				cell.Tag = "||" + cell.Text.Trim();
			}else
			{
				cell.Tag = "||";
			}

			cell = GetNextCell(cell,
					short.Parse(dataRow["Interval"].ToString()),
					bool.Parse(dataRow["Adjacent"].ToString()));
			// Tag layout is adjacent, 0, interval, share-in-group, decimals, has-total, avg. For
			// example, Adjacent true, Interval 2, ShareInGroup false, Decimal 2, HasTotal true and
			// Avg false give "^1,0,2,0,2,1,0".
			string tmp ="";
			if(bool.Parse(dataRow["Adjacent"].ToString())) tmp +="1,"; else tmp+="0,";
			tmp +="0,";
			tmp = tmp + dataRow["Interval"].ToString() +",";
			if(bool.Parse(dataRow["ShareInGroup"].ToString())) tmp +="1,"; else tmp +="0,";
			tmp = tmp + dataRow["Decimal"].ToString() +",";
			if(bool.Parse(dataRow["HasTotal"].ToString())) tmp +="1,"; else tmp +="0,";
			if(bool.Parse(dataRow["Avg"].ToString())) tmp +="1"; else tmp +="0";
			cell.Text = dataRow["FieldName"].ToString();
			cell.Tag ="^"+tmp;
			cell.Locked =true;
		}

		/// <summary>
		/// Refreshes every "^" field tag from the matching FieldName row of table. The first part
		/// is kept, and slots 1 to 6 are rebuilt from Replacable, Interval, ShareInGroup, Decimal,
		/// HasTotal and Avg.
		/// </summary>
		private void SetFieldToCell(DataTable table)
		{
			string [] tags = new string[7];
			string [] oldTags ;
			char [] separator = new char[]{','};

			FlexCell.Cell fieldCell, captionCell;
			DataRow row;
			for(int r=1;r<ReporterDesign.Rows;r++)
			{
				for(int c=1;c<ReporterDesign.Cols;c++)
				{
					fieldCell = ReporterDesign.Cell(r,c);
					if(fieldCell.Tag.StartsWith("^"))
					{
						string fieldName = fieldCell.Text;
						oldTags = fieldCell.Tag.Split(separator);
						// oldTags[0] keeps the "^" together with the adjacent flag, for example
						// "^1".
						tags[0] = oldTags[0];
						for(int i =0;i<table.Rows.Count;i++)
						{
							row = table.Rows[i];
							// In caption-name mode this runs for every table row, not only the
							// matching one, using that row's Adjacent value to find the caption to
							// retag.
							if(ReporterDesign.Cell(1,1).Tag =="1")
							{
								captionCell = GetPrevCell(fieldCell,bool.Parse(row["Adjacent"].ToString()));
								if(captionCell != null)captionCell.Tag = "||"+captionCell.Text.Trim();
							}
							if(row["FieldName"].ToString() ==fieldName)
							{		if(bool.Parse(row["Replacable"].ToString())) tags[1]="1";
								else tags[1]="0";
								tags[2] = row["Interval"].ToString();
								if(bool.Parse(row["ShareInGroup"].ToString()))tags[3]="1";
								else tags[3]="0";
								tags[4] = row["Decimal"].ToString();
								if(bool.Parse(row["HasTotal"].ToString()))tags[5] ="1";
								else tags[5] ="0";
								// tags has seven slots, so this branch always fills the Avg slot,
								// and the joined tag again has seven comma-separated parts.
								if(tags.Length >6)
								{
									if(bool.Parse(row["Avg"].ToString()))tags[6] ="1";
									else tags[6] ="0";
								}
								
								string tmp="";
								for(int j = 0;j<tags.Length -1 ; j++)
									tmp = tmp +tags[j] +",";
								tmp +=tags[tags.Length-1];
								fieldCell.Tag = tmp;
							}
						}
					}
				}
			}
		}

		#region 数据库相关方法
		/// <summary>
		/// Fires only on HotSpotEx button cells, which ClearCellButton turns on while the field or
		/// alias mode is checked. The two modes are mutually exclusive, so only one branch applies.
		/// </summary>
		private void GridButtonClick(object sender,FlexCell.Grid.ButtonClickEventArgs e)
		{
			//数据库会话
			if(linkToDatabase.Checked)
			{
				stuffField.DataSources = dataSources;
				stuffField.FieldNames = fieldNames;
				if(ReporterDesign.ActiveCell.Tag.StartsWith("^"))
					stuffField.Expression = ReporterDesign.ActiveCell.Tag;
				else 
					stuffField.Expression = "";
				stuffField.FieldFilter = fieldFilter;
				stuffField.ShowSelector();
				// A "^" expression means a field was chosen: the cell shows its description and is
				// locked and coloured as a bound field. Otherwise only a non-empty caption is
				// written as plain text.
				if(stuffField.Expression.StartsWith("^"))
				{
					ReporterDesign.ActiveCell.Text = stuffField.Descript;
					ReporterDesign.ActiveCell.Tag = stuffField.Expression;
					ReporterDesign.ActiveCell.Locked =true;
					ReporterDesign.ActiveCell.BackColor = Color.LightSkyBlue;
				}
				else
				{
					if(stuffField.Caption !="") ReporterDesign.ActiveCell.Text = stuffField.Caption;
				}
			}
				//别名会话
			else if(alias.Checked)
			{
				// Alias mode hands the active cell to CellFlag's dialog.
				CellFlag cf = new CellFlag();
				cf.ShowCellFlag(ReporterDesign.ActiveCell);
			}
		}

		#endregion
		#region 网格方法
		
		/// <summary>
		/// Double-clicking column 1 edits section tags through TagForm: clear all, clear one, or
		/// number the section. Double-clicking a locked field cell reopens the field selector on
		/// its current expression. The form's own DoubleClick is wired here too.
		/// </summary>
		private void ReporterDesign_DoubleClick(System.Object Sender,System.EventArgs e)
		{
			if(ReporterDesign.ActiveCell.Col ==1)
			{
				TagForm tf = new TagForm();
				tf.ShowDialog();
				if(!tf.ClearAllTag)
				{
					if(tf.ClearSingleTag)
					{
						ReporterDesign.ActiveCell.BackColor =ReporterDesign.Cell(1,1).BackColor;
						ReporterDesign.ActiveCell.Tag="";
						ReporterDesign.ActiveCell.Text="";
					}
					else
					{
						if(tf.TagOrder != -1)
						{
							if(ReporterDesign.ActiveCell.Tag.IndexOf("T")!=-1)
							{
								if(ReporterDesign.ActiveCell.Tag.Length ==3)
								{
									// Replaces an existing order digit. For example, Tag "1TB"
									// with text "表体1" and TagOrder 2 becomes "2TB" and "表体2". The
									// length-2 check below then fails, so the digit is not added
									// twice.
									ReporterDesign.ActiveCell.Tag = tf.TagOrder.ToString()+ReporterDesign.ActiveCell.Tag.Substring(1,2);
									ReporterDesign.ActiveCell.Text = ReporterDesign.ActiveCell.Text.Substring(0,2)+tf.TagOrder.ToString();
								}
								if(ReporterDesign.ActiveCell.Tag.Length ==2)
								{
									// Adds an order digit to a bare section tag: "TB" with
									// TagOrder 2 becomes "2TB". GetAttrMaxIndex reads this leading
									// digit.
									ReporterDesign.ActiveCell.Tag =tf.TagOrder.ToString()+ReporterDesign.ActiveCell.Tag.Substring(0,2);
									ReporterDesign.ActiveCell.Text = ReporterDesign.ActiveCell.Text.Substring(0,2)+tf.TagOrder.ToString();
								}
							}
						}
					}
				}
				else 
				{
					// Row 1 is skipped; Cell(1,1) supplies the reset colour and holds the
					// caption-mode flag.
					for(int i = 2;i<ReporterDesign.Rows;i++)
					{
						ReporterDesign.Cell(i,1).BackColor = ReporterDesign.Cell(1,1).BackColor;
						ReporterDesign.Cell(i,1).Tag="";
						ReporterDesign.Cell(i,1).Text="";
					}
				}				
			}
			else if(ReporterDesign.ActiveCell.Locked) if(ReporterDesign.ActiveCell.Tag.StartsWith("^"))
			{
				// The current tag and text are passed in so the selector can start from the
				// existing binding. Empty results leave those values unchanged.
				stuffField.DataSources = dataSources;
				stuffField.FieldNames = fieldNames;
				stuffField.Expression = ReporterDesign.ActiveCell.Tag;
				stuffField.Descript = ReporterDesign.ActiveCell.Text;
				stuffField.FieldFilter = fieldFilter;
				stuffField.ShowSelector();
				if(stuffField.Descript !="") ReporterDesign.ActiveCell.Text = stuffField.Descript;
				if(stuffField.Expression!="")ReporterDesign.ActiveCell.Tag = stuffField.Expression;
				ReporterDesign.ActiveCell.BackColor =Color.LightSkyBlue;
				
			}
		}

		#endregion
		#region 菜单事件
		private void followingRowsHeight_Click(object sender, System.EventArgs e)
		{
			SetRowsHeight(ReporterDesign.ActiveCell);
		}

		private void followingColsWidth_Click(object sender, System.EventArgs e)
		{
			SetColsWidth(ReporterDesign.ActiveCell);
		}

		/// <summary>
		/// Only records the position; picBox_Click acts on it, because Click itself carries no
		/// coordinates.
		/// </summary>
		private void picBox_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			px = e.X;
			py = e.Y;
		}
		#endregion
		#region 工具条事件

		private void fontBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(fontBox.SelectedIndex != -1) ReporterDesign.Selection.FontName = fontBox.SelectedItem.ToString();
		}

		private void fontSizeBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// A name missing from the size table gives 0 from GetFontSizeByName, and 0 is then
			// applied as the size.
			ReporterDesign.Selection.FontSize = GetFontSizeByName(fontSizeBox.SelectedItem.ToString());
		}		
		#endregion

		/// <summary>
		/// Builds the first report once the form is loaded, from the constructor's fileName if one
		/// was given.
		/// </summary>
		private void CellDesign_Load(object sender, System.EventArgs e)
		{
			if(fileName =="")newFile_Click(null,null);
			else
			{
				string name = fileName;
				// Cleared first, because CreateReporter saves the grid to this.fileName when it is
				// non-empty. Otherwise the two-row placeholder grid would overwrite the file
				// before it is opened.
				fileName = "";
				CreateReporter(name);
				LockedEdge(true);
			}
			stuffField = new StuffField();
		}
		/// <summary>
		/// Reapplies the button cell type after the grid changes, if either the field or alias mode
		/// is on.
		/// </summary>
		private void SetCellButton()
		{
			if(linkToDatabase.Checked || alias.Checked )
					ClearCellButton(true);
		}
		/// <summary>
		/// Switches columns 1 to Cols-2 between HotSpotEx button cells and Normal cells. The return
		/// value reflects the two menu check marks, not linkTo, so SaveFile can restore the
		/// previous state.
		/// </summary>
		private bool ClearCellButton(bool linkTo)
		{

			for(int c = 1;c<ReporterDesign.Cols -1;c++)
			{
				if(linkTo)ReporterDesign.Column(c).CellType =CellTypeEnum.HotSpotEx;
				else ReporterDesign.Column(c).CellType =CellTypeEnum.Normal;
			}
			return linkToDatabase.Checked || alias.Checked;
		}
		#region 菜单方法

		/// <summary>
		/// Toggles the field-binding mode. Turning it on clears alias mode, so GridButtonClick only
		/// ever sees one of the two modes.
		/// </summary>
		private void linkToDatabase_Click(object sender, System.EventArgs e)
		{
			linkToDatabase.Checked =!linkToDatabase.Checked;
			if(linkToDatabase.Checked) 
			{
				alias.Checked =false;
				ClearCellButton(true);
			}
			else ClearCellButton(false);
		}

		/// <summary>
		/// Mirror of linkToDatabase_Click for alias mode.
		/// </summary>
		private void alias_Click(object sender, System.EventArgs e)
		{
			alias.Checked =!alias.Checked;
			if(alias.Checked) 
			{
				linkToDatabase.Checked =false;
				ClearCellButton(true);
			}
			else ClearCellButton(false);
		}

		/// <summary>
		/// A newly opened file brings its own column cell types, so the button cells are reapplied
		/// if a mode is on.
		/// </summary>
		private void openFile_Click(object sender, System.EventArgs e)
		{
			OpenFile();
			SetCellButton();
		}
		private void saveFile_Click(object sender, System.EventArgs e)
		{
			SaveFile(fileName);
		}
		private void reportAttr_Click(object sender, System.EventArgs e)
		{
			// Cell(0,0).Tag stores the report attributes string; it is replaced only when the
			// dialog returns a non-empty value.
			ReporterAttribute ra = new ReporterAttribute(ReporterDesign.Cell(0,0).Tag);
			ra.ShowDialog();
			if(ra.ReporterAttr!="")ReporterDesign.Cell(0,0).Tag = ra.ReporterAttr;
		}
		private void multiLineText_Click(object sender, System.EventArgs e)
		{
			ReporterDesign.Selection.WrapText = true;
		}

		private void printReport_Click(object sender, System.EventArgs e)
		{
			ReporterDesign.Print();
		}

		private void SaveAsFile_Click(object sender, System.EventArgs e)
		{
			SaveFile("");
		}

		/// <summary>
		/// Saves (asking for a name if untitled), then resets to a blank 23x13 report with borders
		/// on its interior rows and columns. The name is cleared so the next save prompts again.
		/// </summary>
		private void closeFile_Click(object sender, System.EventArgs e)
		{
			SaveFile(fileName);
			CreateReporter(23,13);
			SetGridLines(2,2,ReporterDesign.Rows-1,ReporterDesign.Cols-1);
			LockedEdge(true);
			SetColumnTitle();
			fileName="";
		}
		#endregion

		/// <summary>
		/// Uses GetNextCell with interval 0 to measure how many extra rows and columns the cell's
		/// selection spans. For example, a cell merged over columns 2 and 3 gives cols=1, and an
		/// unmerged cell gives 0 and 0.
		/// </summary>
		private void GetCellRowCol(FlexCell.Cell cell,out int rows,out int cols)
		{
			FlexCell.Cell tmpCell = GetNextCell(cell,0,true);
			cols = tmpCell.Col - cell.Col - 1;
			tmpCell = GetNextCell(cell,0,false);
			rows = tmpCell.Row - cell.Row - 1;
		}
		/// <summary>
		/// Numbers a run of marker cells from an active cell whose text starts with "#$" or
		/// "#&amp;" followed by a number. A one-row selection is numbered left to right, and a
		/// one-column selection top to bottom.
		/// </summary>
		private void fillMarkers_Click(object sender, System.EventArgs e)
		{
			string marker = ReporterDesign.ActiveCell.Text;
			if(!marker.StartsWith("#$") && !marker.StartsWith("#&"))return;
			int rows,cols;
			// For example, "#$5" gives serialNumber 5 and prefix "#$".
			int serialNumber = short.Parse(marker.Remove(0,2).Trim());
			marker = marker.Substring(0,2);
			// The selection is read before GetCellRowCol runs, because GetNextCell calls SetFocus
			// and so replaces the selection.
			int firstRow =ReporterDesign.Selection.FirstRow;
			int firstCol = ReporterDesign.Selection.FirstCol;
			int lastRow = ReporterDesign.Selection.LastRow;
			int lastCol =ReporterDesign.Selection.LastCol;
			GetCellRowCol(ReporterDesign.ActiveCell,out rows,out cols);
			// Takes the active cell's own span off the selection end. For example, a row-4
			// selection over columns 2 to 6 with an unmerged active cell fills "#$5" to "#$9".
			lastRow = lastRow - rows;
			lastCol = lastCol - cols;
			if(firstRow == lastRow)
				for(int col = firstCol;col<=lastCol;col++)
				{
					ReporterDesign.Cell(firstRow,col).Text = marker+serialNumber.ToString();
					serialNumber ++;
				}
			if(firstCol ==lastCol)
				for(int row = firstRow;row <= lastRow;row++)
				{
					ReporterDesign.Cell(row,firstCol).Text = marker+serialNumber.ToString();
					serialNumber ++;
				}
		}

		private void previewReport_Click(object sender, System.EventArgs e)
		{
			ReporterDesign.PrintPreview();
		}

		/// <summary>
		/// Adds a horizontal page break at the active row. The cell gets a visible marker that is
		/// locked, not printed, and tagged "PB".
		/// </summary>
		private void pageBreak_Click(object sender, System.EventArgs e)
		{
			ReporterDesign.HPageBreaks.Add(ReporterDesign.ActiveCell.Row);
			ReporterDesign.ActiveCell.Text ="<PageBreak>";
			ReporterDesign.ActiveCell.Locked =true;
			ReporterDesign.ActiveCell.Printable =false;
			ReporterDesign.ActiveCell.Tag ="PB";
		}



		/// <summary>
		/// Keeps the border preview, the font boxes and the status bar in step with the newly
		/// active cell.
		/// </summary>
		private void ReporterDesign_RowColChange(System.Object Sender,FlexCell.Grid.RowColChangeEventArgs e)
		{
			if(btnEraseLine.Pushed)
			{
					// Hiding and showing picBox forces a repaint for the new active cell's borders
					// while the border tool is open.
					picBox.Visible = false;
					picBox.Visible = true;
			}
				SetCurrentFont();
			// Col-2 converts the grid column to a letter index because lettered columns start at
			// grid column 2. For example, active cell (5,2) shows "A5" with the cell's pixel
			// height and width.
			statusBarPanel2.Text =GetCellName(ReporterDesign.ActiveCell.Row,ReporterDesign.ActiveCell.Col -2) +
				": 高="+ReporterDesign.ActiveCell.Bounds.Height.ToString() +
				" 宽="+ReporterDesign.ActiveCell.Bounds.Width.ToString();	
		}

	
		#endregion
	}
}
