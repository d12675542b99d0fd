/*
 * Xunit tests that drive Form1 through the Editor helper: each test builds the form, clicks its
 * menu items, and lets Editor's timer answer every modal box in order. Assertions then check what
 * those boxes said (collected in Shown), the text box, the window title and the files on disk.
 * RunMain instead runs the program's entry point and closes the window itself. All files go in the
 * one temporary Editor.Folder, and parallel test runs are turned off, so the forms, the clipboard
 * and the message loop are used by one test at a time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace tallaFen.Tests
{
	public class Form1Tests
	{
		/// <summary>
		/// The dialog's filter names as Choose records them, joined by "|". The open list has an
		/// All files entry that the save list lacks.
		/// </summary>
		const string OpenFilters = "Text files|Log files|Batch file|SMS Backup File|All files";
		const string SaveFilters = "Text files|Log files|Batch file|SMS Backup File";

		[Fact]
		public void StartOpensAnEmptyUnknownDocument()
		{
			using (var ed = new Editor())
			{
				Assert.Equal("Unknown.txt", ed.Form.Text);
				Assert.Equal("", ed.Box.Text);
				Assert.Equal(new[] { "File", "Edit", "About" }, ed.Form.Menu.MenuItems.Cast<MenuItem>().Select(m => m.Text));
			}
		}

		[Fact]
		public void CommandLineOpensTheFileRejoiningASplitPathAndReportsAMissingOne()
		{
			// The folder name holds spaces too, so splitting at the last space gives two
			// arguments, e.g. ".../two" and "words.txt". Main must join them back into the full
			// path, show no box, and title the window with that path.
			string path = Editor.MakeFile("two words.txt", "from the command line");
			int split = path.LastIndexOf(' ');
			Assert.Equal(new[] { path, "from the command line" }, RunMain(path.Substring(0, split), path.Substring(split + 1)));

			string missing = Path.Combine(Editor.Folder, "missing.txt");
			// A missing file gives exactly one message box, after which the window still opens,
			// untitled and empty.
			Assert.Equal(new[] { "Eoor loading file\n" + missing, "Unknown.txt", "" }, RunMain(missing));
		}

		/// <summary>
		/// Runs the program's Main with the arguments; gives the message boxes it shows, then the
		/// window's title and text, and closes the window.
		/// </summary>
		static List<string> RunMain(params string[] args)
		{
			// Each tick first answers any modal box with OK and records its message. Only when no
			// box is open does it read the visible window and close it. Closing ends Main's
			// message loop, so the Invoke below returns.
			var seen = new List<string>();
			var timer = new Timer { Interval = 50 };
			timer.Tick += delegate
			{
				Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
				Form1 window = Application.OpenForms.OfType<Form1>().FirstOrDefault();
				if (box != null)
				{
					seen.Add(Editor.MessageOf(box));
					box.DialogResult = DialogResult.OK;
				}
				else if (window != null && window.Visible)
				{
					timer.Stop();
					seen.Add(window.Text);
					seen.Add(window.Controls[0].Controls[0].Text);
					window.Close();
				}
			};
			timer.Start();
			// Main runs on this thread and blocks until its Application.Run returns. The timer
			// keeps ticking inside that loop.
			try { typeof(Form1).Assembly.EntryPoint.Invoke(null, new object[] { args }); }
			finally { timer.Dispose(); }
			return seen;
		}

		[Fact]
		public void OpenLoadsTheChosenFileAndTitlesTheWindow()
		{
			string path = Editor.MakeFile("open.log", "opened text");
			using (var ed = new Editor())
			{
				// Filter index 2 picks the second entry, Log files. Shown holds only the filter
				// list because Choose records nothing else.
				ed.Click("File", "Open", ed.Choose(path, 2));
				Assert.Equal(new[] { OpenFilters }, ed.Shown);
				Assert.Equal("opened text", ed.Box.Text);
				Assert.Equal(path, ed.Form.actualFileName);
				Assert.Equal(path, ed.Form.Text);
			}
		}

		[Fact]
		public void OpenCancelledLeavesTheEditorAsItWas()
		{
			using (var ed = new Editor())
			{
				ed.Box.Text = "kept";
				ed.Click("File", "Open", ed.Reply(DialogResult.Cancel));
				// A file dialog is not a message box, so Reply records its title, "Open".
				Assert.Equal(new[] { "Open" }, ed.Shown);
				Assert.Equal("kept", ed.Box.Text);
				Assert.Equal("Unknown.txt", ed.Form.Text);
				Assert.Null(ed.Form.actualFileName);
			}
		}

		[Fact]
		public void TheFirstEditMarksTheTitle()
		{
			string path = Editor.MakeFile("edit.txt", "abc");
			using (var ed = new Editor(path))
			{
				Assert.Equal(path, ed.Form.Text);
				// AppendText raises the text-changed handling as typing would, so the title gains
				// "*".
				ed.Box.AppendText("d");
				Assert.Equal(path + "*", ed.Form.Text);
				Assert.False(ed.Form.isSaved);
			}
		}

		[Fact]
		public void SaveWritesTheOpenFileAndDropsTheMark()
		{
			string path = Editor.MakeFile("save.txt", "old");
			using (var ed = new Editor(path))
			{
				ed.Box.Text = "new text";
				ed.Click("File", "Save", ed.Reply(DialogResult.OK));
				Assert.Equal(new[] { "File saved." }, ed.Shown);
				Assert.Equal("new text", File.ReadAllText(path));
				Assert.Equal(path, ed.Form.Text);
			}
		}

		[Fact]
		public void SaveWithNoFileYetGoesToSaveAs()
		{
			string path = Path.Combine(Editor.Folder, "first save.txt");
			using (var ed = new Editor())
			{
				ed.Box.Text = "unnamed";
				// Save with no file opens the save dialog first. The second answer covers the
				// confirmation box shown after writing.
				ed.Click("File", "Save", ed.Choose(path), ed.Reply(DialogResult.OK));
				Assert.Equal(new[] { SaveFilters, "File saved." }, ed.Shown);
				Assert.Equal("unnamed", File.ReadAllText(path));
				Assert.Equal(path, ed.Form.actualFileName);
			}
		}

		[Fact]
		public void SaveAsWritesTheChosenPathAndTitlesTheWindow()
		{
			string path = Path.Combine(Editor.Folder, "saved as.log");
			using (var ed = new Editor(Editor.MakeFile("source.txt", "source")))
			{
				ed.Box.Text = "typed";
				ed.Click("File", "Save As", ed.Choose(path, 2), ed.Reply(DialogResult.OK));
				Assert.Equal(new[] { SaveFilters, "File saved." }, ed.Shown);
				Assert.Equal("typed", File.ReadAllText(path));
				Assert.Equal("source", File.ReadAllText(Path.Combine(Editor.Folder, "source.txt")));
				Assert.Equal(path, ed.Form.Text);
			}
		}

		[Fact]
		public void NewAnsweredYesSavesANewDocumentThroughSaveAsThenClears()
		{
			string path = Path.Combine(Editor.Folder, "before new.txt");
			using (var ed = new Editor())
			{
				ed.Box.Text = "draft";
				// Only one answer is given, so Click cancels the Save As dialog that follows. The
				// text is then kept rather than cleared.
				ed.Click("File", "New", ed.Reply(DialogResult.Yes));
				Assert.Equal("draft", ed.Box.Text);
				ed.Click("File", "New", ed.Reply(DialogResult.Yes), ed.Choose(path), ed.Reply(DialogResult.OK));
				// The five entries come from two New clicks: the first is question, cancelled Save
				// As; the second is question, save filters, confirmation.
				Assert.Equal(new[] { "Save current file ?", "Save As", "Save current file ?", SaveFilters, "File saved." }, ed.Shown);
				Assert.Equal("draft", File.ReadAllText(path));
				Assert.Equal("", ed.Box.Text);
				Assert.Equal("Unknown.txt", ed.Form.Text);
				Assert.Null(ed.Form.actualFileName);
			}
		}

		[Fact]
		public void NewAnsweredNoDiscardsTheText()
		{
			string path = Editor.MakeFile("discard.txt", "on disk");
			using (var ed = new Editor(path))
			{
				ed.Box.Text = "discarded";
				ed.Click("File", "New", ed.Reply(DialogResult.No));
				Assert.Equal(new[] { "Save current file ?" }, ed.Shown);
				Assert.Equal("on disk", File.ReadAllText(path));
				Assert.Equal("", ed.Box.Text);
				Assert.Equal("Unknown.txt", ed.Form.Text);
			}
		}

		[Fact]
		public void DeleteFileIsOfferedWithAFileAndAsksBeforeDeleting()
		{
			string path = Editor.MakeFile("delete me.txt", "doomed");
			using (var ed = new Editor())
			{
				// Menu items are enabled in the Popup handler, so the menu must be opened before
				// Enabled is read.
				ed.Popup("File");
				Assert.False(ed.Item("File", "Delete File").Enabled);
			}
			using (var ed = new Editor(path))
			{
				ed.Popup("File");
				Assert.True(ed.Item("File", "Delete File").Enabled);

				ed.Click("File", "Delete File", ed.Reply(DialogResult.No));
				Assert.True(File.Exists(path));
				Assert.Equal("doomed", ed.Box.Text);

				ed.Click("File", "Delete File", ed.Reply(DialogResult.Yes), ed.Reply(DialogResult.OK));
				// The first delete was answered No, so its question appears twice in Shown before
				// the deleted notice.
				Assert.Equal(new[] { "Delete file " + path + " ?", "Delete file " + path + " ?", "File " + path + " deleted !" }, ed.Shown);
				Assert.False(File.Exists(path));
				Assert.Equal("", ed.Box.Text);
				Assert.Equal("Unknown.txt", ed.Form.Text);
			}
		}

		[Fact]
		public void DeleteFileThatFailsShowsTheErrorAndKeepsTheText()
		{
			string path = Editor.MakeFile("not a file.txt", "kept");
			using (var ed = new Editor(path))
			{
				// A folder now stands at the file's path, so deleting it as a file fails while the
				// form still holds the path.
				File.Delete(path);
				Directory.CreateDirectory(path);
				ed.Click("File", "Delete File", ed.Reply(DialogResult.Yes), ed.Reply(DialogResult.OK));
				Assert.Equal("Error deleting file !", ed.Shown.Last());
				Assert.Equal("kept", ed.Box.Text);
				Assert.Equal(path, ed.Form.actualFileName);
			}
		}

		[Fact]
		public void ExitAnsweredYesSavesThenCloses()
		{
			string path = Editor.MakeFile("exit.txt", "old");
			// No using block here: closing the window disposes the form, which is what the last
			// assertion checks.
			var ed = new Editor(path);
			ed.Box.Text = "saved on exit";
			var start = new Timer { Interval = 50 };
			// The click must happen inside Application.Run so that Exit's close can end that loop.
			// The timer stops itself so Exit is clicked only once.
			start.Tick += delegate
			{
				start.Stop();
				ed.Click("File", "Exit", ed.Reply(DialogResult.Yes), ed.Reply(DialogResult.OK));
			};
			start.Start();
			Application.Run(ed.Form);
			Assert.Equal(new[] { "Save current file ?", "File saved." }, ed.Shown);
			Assert.Equal("saved on exit", File.ReadAllText(path));
			Assert.True(ed.Form.IsDisposed);
		}

		[Fact]
		public void ExitCancelledOrNotSavedKeepsTheWindow()
		{
			using (var ed = new Editor())
			{
				ed.Box.Text = "unsaved";
				ed.Click("File", "Exit", ed.Reply(DialogResult.Cancel));
				// Yes with no file leads to Save As. Click cancels it by default, so nothing is
				// saved and the window stays open.
				ed.Click("File", "Exit", ed.Reply(DialogResult.Yes));
				Assert.Equal(new[] { "Save current file ?", "Save current file ?", "Save As" }, ed.Shown);
				Assert.True(ed.Form.Visible);
				Assert.Equal("unsaved", ed.Box.Text);
			}
		}

		[Fact]
		public void EditItemsFollowTheSelectionAndTheClipboard()
		{
			using (var ed = new Editor())
			{
				// An empty clipboard makes Paste start disabled.
				Clipboard.Clear();
				ed.Box.Text = "one two three";
				// Select(4, 4) covers "two ", the text the later Cut puts on the clipboard.
				ed.Box.Select(4, 4);
				AssertEnabledAfterPopup(ed, true, false);
				ed.Click("Edit", "Copy");
				ed.Box.Select(0, 0);
				AssertEnabledAfterPopup(ed, false, true);

				ed.Box.Select(4, 4);
				ed.Click("Edit", "Cut");
				Assert.Equal("one three", ed.Box.Text);
				Assert.Equal("two ", Clipboard.GetText());
				ed.Box.Select(0, 3);
				ed.Click("Context", "Copy");
				Assert.Equal("one", Clipboard.GetText());
				ed.Box.Select(ed.Box.TextLength, 0);
				ed.Click("Edit", "Paste");
				// The caret is at the end, so pasting "one" gives "one three" + "one".
				Assert.Equal("one threeone", ed.Box.Text);
				ed.Box.Select(0, 4);
				ed.Click("Context", "Cut");
				Assert.Equal("one ", Clipboard.GetText());
				// Paste lands at the cut selection's start, so cutting "one " and pasting it back
				// restores the text.
				ed.Click("Context", "Paste");
				Assert.Equal("one threeone", ed.Box.Text);
				// Select(3, 6) removes " three", leaving "oneone", and deleting the first
				// character then leaves "neone".
				ed.Box.Select(3, 6);
				ed.Click("Edit", "Delete");
				ed.Box.Select(0, 1);
				ed.Click("Context", "Delete");
				Assert.Equal("neone", ed.Box.Text);
			}
		}

		/// <summary>
		/// Opens both menus, then checks that Cut, Copy and Delete follow the selection in each and
		/// that Paste follows the clipboard. In the context menu, Count Characters follows the
		/// selection as well.
		/// </summary>
		static void AssertEnabledAfterPopup(Editor ed, bool selectionItems, bool paste)
		{
			ed.Popup("Edit");
			ed.Popup("Context");
			foreach (string menu in new[] { "Edit", "Context" })
			{
				foreach (string item in new[] { "Cut", "Copy", "Delete" })
				{
					Assert.True(ed.Item(menu, item).Enabled == selectionItems, menu + " " + item);
				}
				Assert.True(ed.Item(menu, "Paste").Enabled == paste, menu + " Paste");
			}
			Assert.Equal(selectionItems, ed.Item("Context", "Count Characters").Enabled);
		}

		[Fact]
		public void InsertTodayDateInsertsAtTheCaret()
		{
			// Today's date is formatted the way the insert commands are expected to write it.
			string today = DateTime.Now.ToString("dd/MM/yyyy");
			using (var ed = new Editor())
			{
				ed.Box.Text = "[]";
				// A zero-length selection at 1 puts the caret between the brackets.
				ed.Box.Select(1, 0);
				ed.Click("Edit", "Insert Today Date");
				Assert.Equal("[" + today + "]", ed.Box.Text);
				ed.Box.Select(0, 0);
				ed.Click("Context", "Insert Today Date");
				Assert.Equal(today + "[" + today + "]", ed.Box.Text);
			}
		}

		[Fact]
		public void CountCharactersCountsTheTextOrTheSelection()
		{
			using (var ed = new Editor())
			{
				ed.Box.Text = "hello world";
				ed.Box.Select(0, 5);
				// The Edit item counts the whole text (11), while the context item counts only the
				// selection (5).
				ed.Click("Edit", "Count Characters", ed.Reply(DialogResult.OK));
				ed.Click("Context", "Count Characters", ed.Reply(DialogResult.OK));
				Assert.Equal(new[] { "This file contains 11 characters", "The selected text contains 5 characters" }, ed.Shown);
			}
		}

		[Fact]
		public void SelectAllSelectsTheWholeText()
		{
			using (var ed = new Editor())
			{
				ed.Box.Text = "all of it";
				ed.Click("Context", "Select All");
				Assert.Equal("all of it", ed.Box.SelectedText);
			}
		}

		[Fact]
		public void AboutShowsTitleVersionAuthorAndEmail()
		{
			using (var ed = new Editor())
			{
				// About is a top-level item with no sub-items. Passing null makes Item return it,
				// and Click then clicks it directly.
				ed.Click("About", null, ed.Reply(DialogResult.OK));
				Assert.Equal(new[] { "Notepad  1.4.3\nby Jane Doe\n author@notepad.example" }, ed.Shown);
			}
		}
	}
}
