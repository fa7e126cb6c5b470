// Stand-in for the Small Basic library (Microsoft.SmallBasic.Library), which no registry serves:
// shapes drawn above the surface in the order added, each under a name of its own.
using System.Drawing;
using System.Drawing.Imaging;

namespace Microsoft.SmallBasic.Library
{
	internal sealed class Shape
	{
		internal string Name;
		internal string Text;
		internal Font Font;
		internal Image Image;
		internal Color Fill;
		internal Color Outline;
		internal float OutlineWidth;
		internal float X;
		internal float Y;
		internal float Width;
		internal float Height;
		internal float ScaleX = 1;
		internal float ScaleY = 1;
		internal int Opacity = 100;
		internal bool Visible = true;

		// Drawn at its top-left corner, scaled about its centre.
		internal void Draw(Graphics graphics)
		{
			if (!Visible) {
				return;
			}
			var state = graphics.Save();
			graphics.TranslateTransform(X + Width / 2, Y + Height / 2);
			graphics.ScaleTransform(ScaleX, ScaleY);
			graphics.TranslateTransform(-Width / 2, -Height / 2);
			if (Text != null) {
				using (var brush = new SolidBrush(Faded(Fill))) {
					graphics.DrawString(Text, Font, brush, 0, 0);
				}
			} else if (Image != null) {
				using (var attributes = new ImageAttributes()) {
					attributes.SetColorMatrix(new ColorMatrix { Matrix33 = Opacity / 100f });
					graphics.DrawImage(Image, new Rectangle(0, 0, Image.Width, Image.Height), 0, 0, Image.Width, Image.Height, GraphicsUnit.Pixel, attributes);
				}
			} else if (Width > 0) {
				using (var brush = new SolidBrush(Faded(Fill)))
				using (var pen = new Pen(Faded(Outline), OutlineWidth)) {
					graphics.FillRectangle(brush, 0, 0, Width, Height);
					graphics.DrawRectangle(pen, 0, 0, Width, Height);
				}
			}
			graphics.Restore(state);
		}

		private Color Faded(Color color)
		{
			return Color.FromArgb(color.A * Opacity / 100, color);
		}
	}

	public static class Shapes
	{
		private static Primitive Add(Shape shape)
		{
			lock (Window.Sync) {
				Window.Instance.Shapes.Add(shape);
			}
			Window.Changed();
			return shape.Name;
		}

		// Runs the change on the named shape; an empty, unknown or removed name is ignored.
		private static void Change(Primitive name, System.Action<Shape> change)
		{
			lock (Window.Sync) {
				Shape shape = Window.Instance.Shapes.Find(s => s.Name == name.ToString());
				if (shape != null) {
					change(shape);
				}
			}
			Window.Changed();
		}

		public static Primitive AddText(Primitive text)
		{
			var shape = new Shape { Name = Window.NewName("Text"), Text = text.ToString(), Font = GraphicsWindow.Font(), Fill = GraphicsWindow.Brush };
			lock (Window.Sync) {
				SizeF size = Window.Instance.SurfaceGraphics.MeasureString(shape.Text, shape.Font);
				shape.Width = size.Width;
				shape.Height = size.Height;
			}
			return Add(shape);
		}

		public static Primitive AddRectangle(Primitive width, Primitive height)
		{
			return Add(new Shape { Name = Window.NewName("Rectangle"), Width = (float)width.Number, Height = (float)height.Number, Fill = GraphicsWindow.Brush, Outline = GraphicsWindow.Pen, OutlineWidth = GraphicsWindow.PenSize });
		}

		// The picture in the file; blank where the file is missing.
		public static Primitive AddImage(Primitive imageName)
		{
			var shape = new Shape { Name = Window.NewName("Image") };
			// This stub reads only a local file path, while Small Basic also takes a web address
			// or a name loaded through ImageList.
			if (System.IO.File.Exists(imageName.ToString())) {
				shape.Image = Image.FromFile(imageName.ToString());
				shape.Width = shape.Image.Width;
				shape.Height = shape.Image.Height;
			}
			return Add(shape);
		}

		public static void Move(Primitive shapeName, Primitive x, Primitive y)
		{
			Change(shapeName, shape => {
				shape.X = (float)x.Number;
				shape.Y = (float)y.Number;
			});
		}

		public static void Zoom(Primitive shapeName, Primitive scaleX, Primitive scaleY)
		{
			Change(shapeName, shape => {
				shape.ScaleX = (float)scaleX.Number;
				shape.ScaleY = (float)scaleY.Number;
			});
		}

		public static void SetOpacity(Primitive shapeName, Primitive level)
		{
			Change(shapeName, shape => { shape.Opacity = System.Math.Max(0, System.Math.Min(100, (int)level.Number)); });
		}

		public static void HideShape(Primitive shapeName)
		{
			Change(shapeName, shape => { shape.Visible = false; });
		}

		public static void ShowShape(Primitive shapeName)
		{
			Change(shapeName, shape => { shape.Visible = true; });
		}

		public static void Remove(Primitive shapeName)
		{
			Change(shapeName, shape => { Window.Instance.Shapes.Remove(shape); });
		}
	}
}
