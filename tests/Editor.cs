using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using tallaFen;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace tallaFen.Tests
{
	/// <summary>
	/// A Form1 built and shown as Program.Main builds it, driven through its own menus; a timer
	/// answers each message box or file dialog it shows and keeps what that box said.
	/// </summary>
	public sealed class Editor : IDisposable
	{
		public static readonly string Folder = Path.Combine(Path.GetTempPath(), "tallaFen tests " + Guid.NewGuid().ToString("N"));
		public readonly Form1 Form;
		public readonly TextBox Box;
		/// <summary>The text of each message box, the filters of each dialog answered.</summary>
		public readonly List<string> Shown = new List<string>();

		public Editor(params string[] args)
		{
			Form = new Form1(args);
			Form.Show();
			Application.DoEvents();
			Box = (TextBox)Form.Controls[0].Controls[0];
		}

		public static string MakeFile(string name, string text)
		{
			Directory.CreateDirectory(Folder);
			string path = Path.Combine(Folder, name);
			File.WriteAllText(path, text);
			return path;
		}

		public MenuItem Item(string menu, string text)
		{
			Menu top = menu == "Context" ? (Menu)Box.ContextMenu : Form.Menu.MenuItems.Cast<MenuItem>().First(m => m.Text == menu);
			return text == null ? (MenuItem)top : top.MenuItems.Cast<MenuItem>().First(m => m.Text == text);
		}

		/// <summary>Raises the menu's Popup as opening it does.</summary>
		public void Popup(string menu)
		{
			object top = menu == "Context" ? (object)Box.ContextMenu : Item(menu, null);
			top.GetType().GetMethod("OnPopup", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(top, new object[] { EventArgs.Empty });
		}

		/// <summary>Clicks the item and answers the boxes it shows, in order; a box beyond the answers is cancelled.</summary>
		public void Click(string menu, string text, params Action<Form>[] answers)
		{
			var left = new Queue<Action<Form>>(answers);
			var answered = new HashSet<Form>();
			var timer = new Timer { Interval = 50 };
			timer.Tick += delegate
			{
				Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && f.Visible && !answered.Contains(f));
				if (box == null) { return; }
				answered.Add(box);
				(left.Count > 0 ? left.Dequeue() : Reply(DialogResult.Cancel))(box);
			};
			timer.Start();
			try { Item(menu, text).PerformClick(); }
			finally { timer.Dispose(); }
		}

		public Action<Form> Reply(DialogResult result)
		{
			return box =>
			{
				Shown.Add(MessageOf(box));
				box.DialogResult = result;
			};
		}

		/// <summary>The message of a message box, else the title of the dialog.</summary>
		public static string MessageOf(Form box)
		{
			FieldInfo message = box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
			return message != null ? (string)message.GetValue(box) : box.Text;
		}

		/// <summary>Picks the filter (1-based) and types the path into the file dialog, then confirms it.</summary>
		public Action<Form> Choose(string path, int filterIndex = 1)
		{
			return dialog =>
			{
				List<ComboBox> combos = Controls(dialog).OfType<ComboBox>().Where(c => c.GetType() == typeof(ComboBox)).ToList();
				ComboBox types = combos.First(c => c.DropDownStyle == ComboBoxStyle.DropDownList);
				Shown.Add(string.Join("|", types.Items.Cast<object>()));
				types.SelectedIndex = filterIndex - 1;
				combos.First(c => c != types).Text = path;
				((Button)dialog.AcceptButton).PerformClick();
			};
		}

		static IEnumerable<Control> Controls(Control parent)
		{
			return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Controls(c)));
		}

		public void Dispose()
		{
			Form.Dispose();
		}
	}
}
