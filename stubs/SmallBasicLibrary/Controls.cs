// Stand-in for the Small Basic library (Microsoft.SmallBasic.Library), which no registry serves:
// buttons and text boxes, real Windows Forms controls above all shapes, each under a name never reused.
using System.Drawing;
using System.Windows.Forms;

namespace Microsoft.SmallBasic.Library
{
	public static class Controls
	{
		private static volatile string lastClickedButton = "";

		public static event SmallBasicCallback ButtonClicked;

		public static Primitive LastClickedButton
		{
			get { return lastClickedButton; }
		}

		private static Primitive Add(string kind, Control control, Primitive left, Primitive top)
		{
			string name = Window.NewName(kind);
			control.Font = GraphicsWindow.Font();
			control.ForeColor = GraphicsWindow.Brush;
			control.Location = new Point((int)left.Number, (int)top.Number);
			Window.Ui(() => {
				Window.Instance.Named[name] = control;
				Window.Instance.Controls.Add(control);
				control.BringToFront();
			});
			return name;
		}

		// Sized to its caption, in the brush colour and font size.
		public static Primitive AddButton(Primitive caption, Primitive left, Primitive top)
		{
			var button = new Button { Text = caption.ToString(), AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, BackColor = SystemColors.Control };
			Primitive name = Add("Button", button, left, top);
			button.Click += (sender, e) => {
				lastClickedButton = name.ToString();
				ButtonClicked?.Invoke();
			};
			return name;
		}

		public static Primitive AddTextBox(Primitive left, Primitive top)
		{
			return Add("TextBox", new TextBox { Width = 160 }, left, top);
		}

		public static Primitive GetTextBoxText(Primitive textBoxName)
		{
			return Window.Ui(() => {
				Control control;
				return Window.Instance.Named.TryGetValue(textBoxName.ToString(), out control) ? control.Text : "";
			});
		}

		// An empty, unknown or removed name is ignored.
		public static void Remove(Primitive controlName)
		{
			Window.Ui(() => {
				Control control;
				if (Window.Instance.Named.TryGetValue(controlName.ToString(), out control)) {
					Window.Instance.Named.Remove(controlName.ToString());
					Drop(control);
				}
			});
		}

		// Takes the control off the window; it is disposed once the event that may be running on it is over.
		internal static void Drop(Control control)
		{
			bool focused = control.Focused;
			Window.Instance.Controls.Remove(control);
			if (focused) {
				Window.Instance.Focus();
			}
			Window.Instance.BeginInvoke(new System.Action(control.Dispose));
		}
	}
}
