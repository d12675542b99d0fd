// Stand-in for the SmartPDA file-dialog library of the pocket device, which no package registry
// serves. It holds only the members Form1 uses: the two file dialogs hand on to the Windows Forms
// OpenFileDialog and SaveFileDialog, so the path, filter and filter index come from the real dialog.
using System;
using System.Windows.Forms;

namespace FileDialog
{
	// Form1 imports this namespace of the library; it uses none of its types.
}

namespace SmartPDA.Windows.Forms
{
	/// <summary>
	/// The members both file dialogs share, each handed on to the Windows Forms dialog wrapped.
	/// </summary>
	public abstract class FileDialog : IDisposable
	{
		private System.Windows.Forms.FileDialog dialog;

		protected FileDialog(System.Windows.Forms.FileDialog dialog)
		{
			this.dialog = dialog;
		}

		public string InitialDirectory
		{
			get { return dialog.InitialDirectory; }
			set { dialog.InitialDirectory = value; }
		}

		public string FileName
		{
			get { return dialog.FileName; }
			set { dialog.FileName = value; }
		}

		public string Filter
		{
			get { return dialog.Filter; }
			set { dialog.Filter = value; }
		}

		public int FilterIndex
		{
			get { return dialog.FilterIndex; }
			set { dialog.FilterIndex = value; }
		}

		/// <summary>
		/// Draws the dialog's icons inverted on the device's screen; Windows Forms has no such
		/// setting, so it is only kept.
		/// </summary>
		public bool IconNegative { get; set; }

		public DialogResult ShowDialog()
		{
			return dialog.ShowDialog();
		}

		public void Dispose()
		{
			dialog.Dispose();
		}
	}

	public class OpenFileDialog : FileDialog
	{
		public OpenFileDialog() : base(new System.Windows.Forms.OpenFileDialog()) { }
	}

	public class SaveFileDialog : FileDialog
	{
		public SaveFileDialog() : base(new System.Windows.Forms.SaveFileDialog()) { }
	}

	public static class FileDialogFactory
	{
		public static OpenFileDialog MakeOpenFileDialog()
		{
			return new OpenFileDialog();
		}

		public static SaveFileDialog MakeSaveFileDialog()
		{
			return new SaveFileDialog();
		}
	}

	/// <summary>
	/// Form1 makes one at start and shows it nowhere, so it has no members.
	/// </summary>
	public class FolderBrowserDialog
	{
	}

	public static class FolderBrowserDialogFactory
	{
		public static FolderBrowserDialog MakeFolderBrowserDialog()
		{
			return new FolderBrowserDialog();
		}
	}
}
