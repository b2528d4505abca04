using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using FlexCell;
using FlexReporter;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FlexReporter.Tests
{
	/// <summary>
	/// Drives the designer as a user would: Main's constructors, the menus, the toolbar, mouse
	/// input on the grid, and answers to its modal dialogs.
	/// </summary>
	internal static class Ui
	{
		private const BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;

		public static CellDesign Start(params string[] args)
		{
			CellDesign form = args.Length > 0 ? new CellDesign(args) : new CellDesign();
			form.Show();
			Application.DoEvents();
			return form;
		}

		public static T Field<T>(object owner, string name)
		{
			return (T)owner.GetType().GetField(name, Any).GetValue(owner);
		}

		public static Grid Grid(CellDesign form)
		{
			return Field<Grid>(form, "ReporterDesign");
		}

		/// <summary>
		/// Clicks the menu item found by its text under the top menu (0 File, 1 Edit, 2 Settings).
		/// </summary>
		public static void Menu(CellDesign form, int top, string text)
		{
			foreach(MenuItem item in form.Menu.MenuItems[top].MenuItems)
			{
				if(item.Text == text)
				{
					item.PerformClick();
					return;
				}
				foreach(MenuItem sub in item.MenuItems)
					if(sub.Text == text)
					{
						sub.PerformClick();
						return;
					}
			}
			throw new ArgumentException(text);
		}

		public static void Tool(CellDesign form, int index)
		{
			ToolBar bar = Field<ToolBar>(form, "toolBar");
			Invoke(bar, "OnButtonClick", new ToolBarButtonClickEventArgs(bar.Buttons[index]));
		}

		public static void Invoke(object target, string method, params object[] args)
		{
			target.GetType().GetMethod(method, Any).Invoke(target, args);
		}

		/// <summary>
		/// A left click on a point of the grid, through its own mouse handling.
		/// </summary>
		public static void Click(Grid grid, Point point, int clicks = 1)
		{
			MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, clicks, point.X, point.Y, 0);
			Invoke(grid, "OnMouseDown", e);
			Invoke(grid, "OnMouseUp", e);
			if(clicks == 2) Invoke(grid, "OnDoubleClick", EventArgs.Empty);
		}

		/// <summary>
		/// A click on the hotspot button at the right of a cell.
		/// </summary>
		public static void ClickButton(Grid grid, int row, int col)
		{
			Rectangle r = grid.Cell(row, col).Bounds;
			Click(grid, new Point(r.Right - 6, r.Y + r.Height / 2));
		}

		public static Point Center(Grid grid, int row, int col)
		{
			Rectangle r = grid.Cell(row, col).Bounds;
			return new Point(r.X + r.Width / 2, r.Y + r.Height / 2);
		}

		/// <summary>
		/// Selects from one cell to another by dragging the mouse.
		/// </summary>
		public static void Select(Grid grid, int row1, int col1, int row2, int col2)
		{
			Drag(grid, Center(grid, row1, col1), Center(grid, row2, col2));
		}

		/// <summary>
		/// Presses the left button at one point of the grid, moves to another and lets go.
		/// </summary>
		public static void Drag(Grid grid, Point from, Point to)
		{
			Invoke(grid, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, from.X, from.Y, 0));
			Invoke(grid, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, to.X, to.Y, 0));
			Invoke(grid, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, to.X, to.Y, 0));
		}

		/// <summary>
		/// Answers the next modal dialog of type T that opens, from a timer on the UI thread.
		/// </summary>
		public static void Answer<T>(Action<T> answer) where T : Form
		{
			Timer timer = new Timer();
			timer.Interval = 50;
			timer.Tick += delegate
			{
				foreach(Form open in Application.OpenForms)
					if(open is T && open.Visible && open.Modal)
					{
						timer.Dispose();
						answer((T)open);
						return;
					}
			};
			timer.Start();
		}

		/// <summary>
		/// Answers Mono's next open or save dialog with the path.
		/// </summary>
		public static void AnswerFile(string path)
		{
			Answer<Form>(d =>
			{
				foreach(Control c in d.Controls)
					if(c.GetType() == typeof(System.Windows.Forms.ComboBox) && ((System.Windows.Forms.ComboBox)c).DropDownStyle == ComboBoxStyle.DropDown) c.Text = path;
				foreach(Control c in d.Controls)
					if(c is Button && (c.Text == "Save" || c.Text == "Open")) ((Button)c).PerformClick();
			});
		}

		public static T Control<T>(Form form, string name) where T : Control
		{
			return (T)form.Controls.Find(name, true)[0];
		}

		public static void Press(Form form, string button)
		{
			Control<Button>(form, button).PerformClick();
		}
	}
}
