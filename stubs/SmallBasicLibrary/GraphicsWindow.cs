// Stand-in for the Small Basic library (Microsoft.SmallBasic.Library), which no registry serves:
// the graphics window's settings, its drawing surface, and the keys and mouse that reach it.
using System.Drawing;
using System.Windows.Forms;

namespace Microsoft.SmallBasic.Library
{
	public static class GraphicsWindow
	{
		internal static Color Brush = Color.Black;
		internal static Color Pen = Color.Black;
		internal static float PenSize = 1;
		internal static float TextSize = 12;
		private static volatile string lastKey = "";
		private static volatile int mouseX;
		private static volatile int mouseY;

		public static event SmallBasicCallback KeyDown;

		public static event SmallBasicCallback MouseUp;

		/// <summary>
		/// Only colour names are read here, while Small Basic also accepts a hex string such as
		/// "#FF0000", which this does not turn into that colour.
		/// </summary>
		internal static Color ColorOf(Primitive name)
		{
			return Color.FromName(name.ToString());
		}

		internal static Font Font()
		{
			return new Font(FontFamily.GenericSansSerif, TextSize, GraphicsUnit.Pixel);
		}

		/// <summary>
		/// Title, Width, Height, Top and Left can only be set in this stub, while Small Basic also
		/// lets a program read them.
		/// </summary>
		public static Primitive Title
		{
			set { Window.Ui(() => { Window.Instance.Text = value.ToString(); }); }
		}

		public static Primitive Width
		{
			set { Window.Ui(() => { Window.Instance.ClientSize = new Size((int)value.Number, Window.Instance.ClientSize.Height); }); }
		}

		public static Primitive Height
		{
			set { Window.Ui(() => { Window.Instance.ClientSize = new Size(Window.Instance.ClientSize.Width, (int)value.Number); }); }
		}

		public static Primitive Top
		{
			set { Window.Ui(() => { Window.Instance.Top = (int)value.Number; }); }
		}

		public static Primitive Left
		{
			set { Window.Ui(() => { Window.Instance.Left = (int)value.Number; }); }
		}

		public static Primitive CanResize
		{
			set {
				bool resizable = Primitive.ConvertToBoolean(value);
				Window.Ui(() => {
					Window.Instance.FormBorderStyle = resizable ? FormBorderStyle.Sizable : FormBorderStyle.FixedSingle;
					Window.Instance.MaximizeBox = resizable;
				});
			}
		}

		public static Primitive BackgroundColor
		{
			set { Window.Ui(() => { Window.Instance.BackColor = ColorOf(value); }); }
		}

		public static Primitive PenColor
		{
			set { Pen = ColorOf(value); }
		}

		public static Primitive PenWidth
		{
			set { PenSize = (float)value.Number; }
		}

		public static Primitive BrushColor
		{
			set { Brush = ColorOf(value); }
		}

		public static Primitive FontSize
		{
			set { TextSize = (float)value.Number; }
		}

		public static Primitive LastKey
		{
			get { return lastKey; }
		}

		/// <summary>
		/// In this stub MouseX and MouseY change only when a button is released over the window,
		/// while Small Basic gives the pointer's current position at any time.
		/// </summary>
		public static Primitive MouseX
		{
			get { return mouseX; }
		}

		public static Primitive MouseY
		{
			get { return mouseY; }
		}

		public static void DrawRectangle(Primitive x, Primitive y, Primitive width, Primitive height)
		{
			using (var pen = new Pen(Pen, PenSize)) {
				lock (Window.Sync) {
					Window.Instance.SurfaceGraphics.DrawRectangle(pen, (float)x.Number, (float)y.Number, (float)width.Number, (float)height.Number);
				}
			}
			Window.Changed();
		}

		public static void FillRectangle(Primitive x, Primitive y, Primitive width, Primitive height)
		{
			using (var brush = new SolidBrush(Brush)) {
				lock (Window.Sync) {
					Window.Instance.SurfaceGraphics.FillRectangle(brush, (float)x.Number, (float)y.Number, (float)width.Number, (float)height.Number);
				}
			}
			Window.Changed();
		}

		// The text wraps within the width.
		public static void DrawBoundText(Primitive x, Primitive y, Primitive width, Primitive text)
		{
			using (var brush = new SolidBrush(Brush))
			using (Font font = Font()) {
				lock (Window.Sync) {
					Window.Instance.SurfaceGraphics.DrawString(text.ToString(), font, brush, new RectangleF((float)x.Number, (float)y.Number, (float)width.Number, 10000));
				}
			}
			Window.Changed();
		}

		// Wipes the surface and removes every shape and control.
		public static void Clear()
		{
			lock (Window.Sync) {
				Window.Instance.SurfaceGraphics.Clear(Color.Transparent);
				Window.Instance.Shapes.Clear();
			}
			Window.Ui(() => {
				foreach (Control control in Window.Instance.Named.Values) {
					Controls.Drop(control);
				}
				Window.Instance.Named.Clear();
			});
			Window.Changed();
		}

		internal static void Key(string name)
		{
			lastKey = name;
			KeyDown?.Invoke();
		}

		internal static void Mouse(int x, int y)
		{
			mouseX = x;
			mouseY = y;
			MouseUp?.Invoke();
		}
	}
}
