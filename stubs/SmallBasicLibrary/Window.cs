// Stand-in for the Small Basic library (Microsoft.SmallBasic.Library), which no registry serves:
// the one Windows Forms window behind GraphicsWindow, Shapes and Controls, on a UI thread of its own.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace Microsoft.SmallBasic.Library
{
	internal sealed class Window : Form
	{
		private static volatile Window instance;
		private static readonly object Opening = new object();

		// Guards the surface and the shapes, which both threads draw on and the UI thread paints.
		internal static readonly object Sync = new object();

		internal Bitmap Surface = new Bitmap(1, 1);
		internal Graphics SurfaceGraphics;
		internal readonly List<Shape> Shapes = new List<Shape>();
		internal readonly Dictionary<string, Control> Named = new Dictionary<string, Control>();
		private static int made;
		private bool changed;

		private Window()
		{
			SurfaceGraphics = Graphics.FromImage(Surface);
			DoubleBuffered = true;
			StartPosition = FormStartPosition.Manual;
			var repaint = new System.Windows.Forms.Timer { Interval = 15 };
			repaint.Tick += (sender, e) => {
				if (changed) {
					changed = false;
					Invalidate();
				}
			};
			repaint.Start();
		}

		// The window, opened on first use.
		internal static Window Instance
		{
			get {
				if (instance != null) {
					return instance;
				}
				lock (Opening) {
					if (instance == null) {
						var shown = new ManualResetEvent(false);
						var thread = new Thread(() => {
							var window = new Window();
							window.Shown += (sender, e) => {
								instance = window;
								shown.Set();
							};
							Application.Run(window);
						});
						thread.IsBackground = true;
						thread.SetApartmentState(ApartmentState.STA);
						thread.Start();
						shown.WaitOne();
					}
					return instance;
				}
			}
		}

		// Runs the call on the UI thread and waits for it.
		internal static void Ui(Action action)
		{
			Window window = Instance;
			if (window.InvokeRequired) {
				window.Invoke(action);
			} else {
				action();
			}
		}

		internal static T Ui<T>(Func<T> function)
		{
			T result = default(T);
			Ui(() => { result = function(); });
			return result;
		}

		// A name for a new shape or control, never used before.
		internal static string NewName(string kind)
		{
			return kind + Interlocked.Increment(ref made);
		}

		// Asks for a repaint; the UI thread's timer does it.
		internal static void Changed()
		{
			Instance.changed = true;
		}

		protected override void OnClientSizeChanged(EventArgs e)
		{
			base.OnClientSizeChanged(e);
			lock (Sync) {
				var surface = new Bitmap(System.Math.Max(1, ClientSize.Width), System.Math.Max(1, ClientSize.Height));
				var graphics = Graphics.FromImage(surface);
				graphics.DrawImageUnscaled(Surface, 0, 0);
				SurfaceGraphics.Dispose();
				Surface.Dispose();
				Surface = surface;
				SurfaceGraphics = graphics;
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			lock (Sync) {
				e.Graphics.DrawImageUnscaled(Surface, 0, 0);
				foreach (Shape shape in Shapes) {
					shape.Draw(e.Graphics);
				}
			}
		}

		// Every key pressed reaches KeyDown, arrows too while a button has focus; a text box still gets its typing.
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			KeyPressed(keyData & Keys.KeyCode);
			return !(ActiveControl is TextBox) || base.ProcessCmdKey(ref msg, keyData);
		}

		internal void KeyPressed(Keys key)
		{
			GraphicsWindow.Key(key.ToString());
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			MouseReleased(e.X, e.Y);
		}

		internal void MouseReleased(int x, int y)
		{
			GraphicsWindow.Mouse(x, y);
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			Environment.Exit(0);
		}
	}
}
