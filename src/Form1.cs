/*
 * A plain-text editor form: a multiline text box fills the window, and the File, Edit and context
 * menus pass through thin click handlers to the do*Command methods. Two fields carry the document
 * state: actualFileName, which is null for an untitled document, and isSaved, which TextChanged
 * clears and a successful load, save or new sets again. setTitle turns that pair into the window
 * caption. Each time a menu pops up, its items are enabled or disabled from the current selection,
 * the clipboard and the file name. Both constructors must run InitializeComponent before
 * myInitialize, which builds the filter strings that the load and save dialogs read.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.IO;
using FileDialog;


namespace tallaFen
{
	/// <summary>
	/// Summary description for Form1.
	/// </summary>


    public class Form1 : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        #region Properties
        /// <summary>
        /// Shown together by the About menu handler, menuItem3_Click.
        /// </summary>
        public string _version = "1.4.3";
        public string _title = "Notepad";
        public string _author = "Jane Doe";
        public string _email = "author@notepad.example";

        private System.Windows.Forms.MainMenu mainMenu1;
        /// <summary>
        /// Filter fragments in "label|pattern" form; every fragment after the first begins with
        /// "|", so plain concatenation in myInitialize produces a valid multi-entry filter.
        /// </summary>
        string txtFiles = "Text files|*.txt";
        string logFiles = "|Log files|*.log";
        string batFiles = "|Batch file|*.bat";
        string xsmsFiles = "|SMS Backup File|*.xsms";
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MenuItem menuItemNew;
        private System.Windows.Forms.MenuItem menuItemOpen;
        private System.Windows.Forms.MenuItem menuItemSave;
        private System.Windows.Forms.MenuItem menuItemSaveAs;
        private System.Windows.Forms.MenuItem menuItemExit;
        /// <summary>
        /// True while the text box matches the last load, save or new document; the save prompts in
        /// doNewCommand and doExitCommand depend on it.
        /// </summary>
        public bool isSaved = true;
        /// <summary>
        /// Full path of the current document, or null when it is untitled; setTitle, Save and
        /// Delete File all branch on the null case.
        /// </summary>
        public string actualFileName;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        /// <summary>
        /// Holds the same fragments in the same order as saveFileFilter, so position i corresponds
        /// to the dialog's 1-based filter index i+1.
        /// </summary>
        string[] SAVE_FILTERS;
        private System.Windows.Forms.MenuItem menuItem2;
        private System.Windows.Forms.MenuItem menuItemCut;
        private System.Windows.Forms.MenuItem menuItemCopy;
        private System.Windows.Forms.MenuItem menuItemPaste;
        private System.Windows.Forms.MenuItem menuItem3;
        private System.Windows.Forms.MenuItem menuItem4;
        private System.Windows.Forms.ContextMenu contextMenu1;
        private System.Windows.Forms.MenuItem menuItemCtxTaglia;
        private System.Windows.Forms.MenuItem menuItemCtxCopia;
        private System.Windows.Forms.MenuItem menuItemCtxIncolla;
        private System.Windows.Forms.MenuItem menuItemCtxCancella;
        /// <summary>
        /// Caption shown while actualFileName is null.
        /// </summary>
        public string UNKNOWN_FILENAME = "Unknown.txt";
        private System.Windows.Forms.MenuItem menuItemCancella;
        private System.Windows.Forms.MenuItem menuItem5;
        private System.Windows.Forms.MenuItem menuItem6;
        private System.Windows.Forms.MenuItem menuItemCtxInsertDate;
        private System.Windows.Forms.MenuItem menuItem7;
        private System.Windows.Forms.MenuItem menuItemDeleteFile;
        private System.Windows.Forms.MenuItem menuItemCtxSelectAll;
        private System.Windows.Forms.MenuItem menuItem8;
        private System.Windows.Forms.MenuItem menuItem9;
        private System.Windows.Forms.MenuItem menuItemCtxCountCharacters;
        private System.Windows.Forms.MenuItem menuItemCountCharacters;
        /// <summary>
        /// Command-line words passed to the constructor; Form1_Load rejoins them into a single
        /// path.
        /// </summary>
        string[] args;
        string saveFileFilter;
        string openFileFilter;
        #endregion


        SmartPDA.Windows.Forms.FolderBrowserDialog folderDialog;

        /// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Components are released only on an explicit Dispose, not during finalization.
			if( disposing )
			{
				if (components != null) 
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
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItemNew = new System.Windows.Forms.MenuItem();
			this.menuItemOpen = new System.Windows.Forms.MenuItem();
			this.menuItemSave = new System.Windows.Forms.MenuItem();
			this.menuItemSaveAs = new System.Windows.Forms.MenuItem();
			this.menuItem7 = new System.Windows.Forms.MenuItem();
			this.menuItemDeleteFile = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.menuItemExit = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.menuItemCut = new System.Windows.Forms.MenuItem();
			this.menuItemCopy = new System.Windows.Forms.MenuItem();
			this.menuItemPaste = new System.Windows.Forms.MenuItem();
			this.menuItemCancella = new System.Windows.Forms.MenuItem();
			this.menuItem5 = new System.Windows.Forms.MenuItem();
			this.menuItem6 = new System.Windows.Forms.MenuItem();
			this.menuItemCountCharacters = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.panel1 = new System.Windows.Forms.Panel();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.contextMenu1 = new System.Windows.Forms.ContextMenu();
			this.menuItemCtxSelectAll = new System.Windows.Forms.MenuItem();
			this.menuItem8 = new System.Windows.Forms.MenuItem();
			this.menuItemCtxTaglia = new System.Windows.Forms.MenuItem();
			this.menuItemCtxCopia = new System.Windows.Forms.MenuItem();
			this.menuItemCtxIncolla = new System.Windows.Forms.MenuItem();
			this.menuItemCtxCancella = new System.Windows.Forms.MenuItem();
			this.menuItem9 = new System.Windows.Forms.MenuItem();
			this.menuItemCtxInsertDate = new System.Windows.Forms.MenuItem();
			this.menuItemCtxCountCharacters = new System.Windows.Forms.MenuItem();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.menuItem1);
			this.mainMenu1.MenuItems.Add(this.menuItem2);
			this.mainMenu1.MenuItems.Add(this.menuItem3);
			// 
			// menuItem1
			// 
			this.menuItem1.MenuItems.Add(this.menuItemNew);
			this.menuItem1.MenuItems.Add(this.menuItemOpen);
			this.menuItem1.MenuItems.Add(this.menuItemSave);
			this.menuItem1.MenuItems.Add(this.menuItemSaveAs);
			this.menuItem1.MenuItems.Add(this.menuItem7);
			this.menuItem1.MenuItems.Add(this.menuItemDeleteFile);
			this.menuItem1.MenuItems.Add(this.menuItem4);
			this.menuItem1.MenuItems.Add(this.menuItemExit);
			this.menuItem1.Text = "File";
			this.menuItem1.Popup += new System.EventHandler(this.menuItem1_Popup);
			// 
			// menuItemNew
			// 
			this.menuItemNew.Text = "New";
			this.menuItemNew.Click += new System.EventHandler(this.menuItemNew_Click);
			// 
			// menuItemOpen
			// 
			this.menuItemOpen.Text = "Open";
			this.menuItemOpen.Click += new System.EventHandler(this.menuItemOpen_Click);
			// 
			// menuItemSave
			// 
			this.menuItemSave.Text = "Save";
			this.menuItemSave.Click += new System.EventHandler(this.menuItemSave_Click);
			// 
			// menuItemSaveAs
			// 
			this.menuItemSaveAs.Text = "Save As";
			this.menuItemSaveAs.Click += new System.EventHandler(this.menuItemSaveAs_Click);
			// 
			// menuItem7
			// 
			this.menuItem7.Text = "-";
			// 
			// menuItemDeleteFile
			// 
			this.menuItemDeleteFile.Text = "Delete File";
			this.menuItemDeleteFile.Click += new System.EventHandler(this.menuItemDeleteFile_Click);
			// 
			// menuItem4
			// 
			this.menuItem4.Text = "-";
			// 
			// menuItemExit
			// 
			this.menuItemExit.Text = "Exit";
			this.menuItemExit.Click += new System.EventHandler(this.menuItemExit_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.MenuItems.Add(this.menuItemCut);
			this.menuItem2.MenuItems.Add(this.menuItemCopy);
			this.menuItem2.MenuItems.Add(this.menuItemPaste);
			this.menuItem2.MenuItems.Add(this.menuItemCancella);
			this.menuItem2.MenuItems.Add(this.menuItem5);
			this.menuItem2.MenuItems.Add(this.menuItem6);
			this.menuItem2.MenuItems.Add(this.menuItemCountCharacters);
			this.menuItem2.Text = "Edit";
			this.menuItem2.Popup += new System.EventHandler(this.menuItem2_Popup);
			// 
			// menuItemCut
			// 
			this.menuItemCut.Text = "Cut";
			this.menuItemCut.Click += new System.EventHandler(this.menuItemCut_Click);
			// 
			// menuItemCopy
			// 
			this.menuItemCopy.Text = "Copy";
			this.menuItemCopy.Click += new System.EventHandler(this.menuItemCopy_Click);
			// 
			// menuItemPaste
			// 
			this.menuItemPaste.Text = "Paste";
			this.menuItemPaste.Click += new System.EventHandler(this.menuItemPaste_Click);
			// 
			// menuItemCancella
			// 
			this.menuItemCancella.Text = "Delete";
			this.menuItemCancella.Click += new System.EventHandler(this.menuItemCancella_Click);
			// 
			// menuItem5
			// 
			this.menuItem5.Text = "-";
			// 
			// menuItem6
			// 
			this.menuItem6.Text = "Insert Today Date";
			this.menuItem6.Click += new System.EventHandler(this.menuItem6_Click);
			// 
			// menuItemCountCharacters
			// 
			this.menuItemCountCharacters.Text = "Count Characters";
			this.menuItemCountCharacters.Click += new System.EventHandler(this.menuItemCountCharacters_Click);
			// 
			// menuItem3
			// 
			this.menuItem3.Text = "About";
			this.menuItem3.Click += new System.EventHandler(this.menuItem3_Click);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.textBox1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(240, 268);
			// 
			// textBox1
			// 
			this.textBox1.AcceptsReturn = true;
			this.textBox1.AcceptsTab = true;
			this.textBox1.ContextMenu = this.contextMenu1;
			this.textBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.textBox1.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.textBox1.Location = new System.Drawing.Point(0, 0);
			this.textBox1.Multiline = true;
			this.textBox1.Name = "textBox1";
			this.textBox1.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.textBox1.Size = new System.Drawing.Size(240, 268);
			this.textBox1.TabIndex = 0;
			this.textBox1.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
			// 
			// contextMenu1
			// 
			this.contextMenu1.MenuItems.Add(this.menuItemCtxSelectAll);
			this.contextMenu1.MenuItems.Add(this.menuItem8);
			this.contextMenu1.MenuItems.Add(this.menuItemCtxTaglia);
			this.contextMenu1.MenuItems.Add(this.menuItemCtxCopia);
			this.contextMenu1.MenuItems.Add(this.menuItemCtxIncolla);
			this.contextMenu1.MenuItems.Add(this.menuItemCtxCancella);
			this.contextMenu1.MenuItems.Add(this.menuItem9);
			this.contextMenu1.MenuItems.Add(this.menuItemCtxInsertDate);
			this.contextMenu1.MenuItems.Add(this.menuItemCtxCountCharacters);
			this.contextMenu1.Popup += new System.EventHandler(this.menuItemCtx_Popup);
			// 
			// menuItemCtxSelectAll
			// 
			this.menuItemCtxSelectAll.Text = "Select All";
			this.menuItemCtxSelectAll.Click += new System.EventHandler(this.menuItemCtxSelectAll_Click);
			// 
			// menuItem8
			// 
			this.menuItem8.Text = "-";
			// 
			// menuItemCtxTaglia
			// 
			this.menuItemCtxTaglia.Text = "Cut";
			this.menuItemCtxTaglia.Click += new System.EventHandler(this.menuItemCtxTaglia_Click);
			// 
			// menuItemCtxCopia
			// 
			this.menuItemCtxCopia.Text = "Copy";
			this.menuItemCtxCopia.Click += new System.EventHandler(this.menuItemCtxCopia_Click);
			// 
			// menuItemCtxIncolla
			// 
			this.menuItemCtxIncolla.Text = "Paste";
			this.menuItemCtxIncolla.Click += new System.EventHandler(this.menuItemCtxIncolla_Click);
			// 
			// menuItemCtxCancella
			// 
			this.menuItemCtxCancella.Text = "Delete";
			this.menuItemCtxCancella.Click += new System.EventHandler(this.menuItemCtxCancella_Click);
			// 
			// menuItem9
			// 
			this.menuItem9.Text = "-";
			// 
			// menuItemCtxInsertDate
			// 
			this.menuItemCtxInsertDate.Text = "Insert Today Date";
			this.menuItemCtxInsertDate.Click += new System.EventHandler(this.menuItemCtxInsertDate_Click);
			// 
			// menuItemCtxCountCharacters
			// 
			this.menuItemCtxCountCharacters.Text = "Count Characters";
			this.menuItemCtxCountCharacters.Click += new System.EventHandler(this.menuItemCtxCountCharacters_Click);
			// 
			// openFileDialog1
			// 
			this.openFileDialog1.FileName = "openFileDialog1";
			this.openFileDialog1.Filter = "Text files|*.txt|All files|*.*|Log files|*.log";
			// 
			// saveFileDialog1
			// 
			this.saveFileDialog1.Filter = "Text files|*.txt|Log files|*.log";
			// 
			// Form1
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.panel1);
			this.Menu = this.mainMenu1;
			this.Name = "Form1";
			this.Text = "Form1";
			this.Load += new System.EventHandler(this.Form1_Load);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion



    
		/// <summary>
		/// Leaves args null, so Form1_Load opens no file.
		/// </summary>
		public Form1()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            myInitialize();
		}

        public Form1(string[] args)
        {
            // Stored before InitializeComponent because the Load event, which reads args, fires
            // later when the form is shown.
            this.args=args;
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            myInitialize();
        }

        private void myInitialize()
        {
            folderDialog = SmartPDA.Windows.Forms.FolderBrowserDialogFactory.MakeFolderBrowserDialog();
            // Built here, not at the field declarations, because it combines other instance
            // fields.
            SAVE_FILTERS = new string[] 
								   {
								   txtFiles
								   ,logFiles
								   ,batFiles
								   ,xsmsFiles
							   };
            // Yields "Text files|*.txt|Log files|*.log|Batch file|*.bat|SMS Backup File|*.xsms";
            // the open filter appends an "All files" entry as its fifth choice.
            saveFileFilter=txtFiles+logFiles+batFiles+xsmsFiles;
            openFileFilter=saveFileFilter+"|All files|*.*";
        }


		private void Form1_Load(object sender, System.EventArgs e)
		{
			setTitle();
			// Runs once at startup so the menu items already match the empty selection before any
			// menu opens.
			setEditCommandItemsStatus();


            if (args!=null && args.Length>0)
            {
                string filename="";
                // A path that contains spaces arrives as several words, so they are rejoined with
                // single spaces: "My" and "Notes.txt" become "My Notes.txt" once Trim removes the
                // trailing space.
                for (int i=0;i<args.Length;i++)
                {
                    filename+=args[i]+" ";
                }
                filename=filename.Trim();
                try 
                {
                    StreamReader s= new StreamReader(filename);
                    string txt;
                    try { txt = s.ReadToEnd(); }
                    finally { s.Close(); }
                
                    // Setting Text fires TextChanged, which clears isSaved, so isSaved has to be
                    // reset after this assignment and not before it.
                    this.textBox1.Text=txt;
                    this.actualFileName=filename;
                    isSaved = true ;
                    setTitle();

                }
                catch (IOException )
                {
                    // If loading fails the editor stays untitled and empty; only IOException is
                    // caught here.
                    MessageBox.Show("Eoor loading file\n"+filename,"error",
                        MessageBoxButtons.OK,MessageBoxIcon.Warning,MessageBoxDefaultButton.Button1);
                }
            }
		}



	


		private void menuItemExit_Click(object sender, System.EventArgs e)
		{
			doExitCommand();
		}

		private void menuItemOpen_Click(object sender, System.EventArgs e)
		{
			doLoadCommand();	
		}
		

		private void menuItemSaveAs_Click(object sender, System.EventArgs e)
		{
			doSaveAsCommand();	
		}

		private void menuItemNew_Click(object sender, System.EventArgs e)
		{
			doNewCommand();	
		}

		private void menuItemSave_Click(object sender, System.EventArgs e)
		{
			doSaveCommand();
		}
		
		

		private void menuItemCut_Click(object sender, System.EventArgs e)
		{
			doCutCommand();
		}

		private void menuItemCopy_Click(object sender, System.EventArgs e)
		{
			doCopyCommand();
		}

		private void menuItemPaste_Click(object sender, System.EventArgs e)
		{
			doPasteCommand();
		}

		private void menuItemCtxTaglia_Click(object sender, System.EventArgs e)
		{
			doCutCommand();
		}

		private void menuItemCtxCopia_Click(object sender, System.EventArgs e)
		{
			doCopyCommand();	
		}

		private void menuItemCtxIncolla_Click(object sender, System.EventArgs e)
		{
			doPasteCommand();
		}

		private void menuItemCtxCancella_Click(object sender, System.EventArgs e)
		{
			doDeleteCommand();
		}
		

		private void menuItemCancella_Click(object sender, System.EventArgs e)
		{
			doDeleteCommand();
		}

		private void menuItem6_Click(object sender, System.EventArgs e)
		{
			doInsertDate();
		}

		private void menuItemCtxInsertDate_Click(object sender, System.EventArgs e)
		{
			doInsertDate();
		}

		private void menuItemDeleteFile_Click(object sender, System.EventArgs e)
		{
			doDeleteFileCommand();		
		}



		private void setTitle()
		{
			string nomi=string.Empty;
			if (actualFileName != null)
			{
				
				// LastIndexOf gives -1 when there is no backslash, so Substring(0) keeps the whole
				// name; "\My Documents\a.txt" becomes "a.txt".
				nomi = actualFileName.Substring(1+actualFileName.LastIndexOf("\\"));
				if (isSaved==false)
				{
					nomi+="*";
				}
			}
			else
			{
				// An untitled document never shows the "*" marker, even after edits.
				nomi=UNKNOWN_FILENAME;
			}
			this.Text = nomi;
		}
		
		

        private void textBox1_TextChanged(object sender, System.EventArgs e)
        {
	 
            // Only the first edit after a save changes the title, so setTitle is not rerun on
            // every keystroke.
            if (isSaved == true)
            {
                isSaved = false ;
                setTitle();
            }
        }



		private void menuItemCtxSelectAll_Click(object sender, System.EventArgs e)
		{
			// Selects everything from offset 0 through Text.Length.
			int numChars = textBox1.Text.Length;
			this.textBox1.SelectionStart =0 ;
			this.textBox1.SelectionLength = numChars;
			
		}

		private void menuItemCtxCountCharacters_Click(object sender, System.EventArgs e)
		{
			
			int numChars = this.textBox1.SelectedText.Length;
			MessageBox.Show("The selected text contains " + numChars + " characters","Info");		
		}

		private void menuItemCountCharacters_Click(object sender, System.EventArgs e)
		{
			// Counts every character in Text, line-break characters included.
			int numChars = textBox1.Text.Length;
			MessageBox.Show("This file contains " + numChars + " characters","Info");		
		}

		/// <summary>
		/// The Edit menu and the context menu share setEditCommandItemsStatus, so their items stay
		/// in step.
		/// </summary>
		private void menuItem2_Popup(object sender, System.EventArgs e)
		{
			setEditCommandItemsStatus();
		}

		private void menuItem1_Popup(object sender, System.EventArgs e)
		{
			setFileCommandItemsStatus();
		}

		private void menuItemCtx_Popup(object sender, System.EventArgs e)
		{
			setEditCommandItemsStatus();
		}

        #region diverse
        private void doDeleteCommand()
        {
            // Assigning an empty string to SelectedText removes the selection and leaves the caret
            // where it was.
            this.textBox1.SelectedText = string.Empty;
        }

        private void doDeleteFileCommand()
        {
            // The caption is used as the name, so it carries "*" when the text is
            // unmodified-flagged false; the default button is No.
            DialogResult result = MessageBox.Show("Delete file " + this.Text + " ?", "Info", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
            if (result == DialogResult.No) { return; }
            try
            {
                FileInfo fi = new FileInfo(actualFileName);
                fi.Delete();
                MessageBox.Show("File " + this.Text + " deleted !", "Info");
                // Marking the text as saved before doNewCommand stops it from offering to save the
                // deleted file again.
                isSaved = true;
                doNewCommand();

            }
            catch (Exception)
            {
                // Any exception is caught, and the editor keeps its text and file name.
                MessageBox.Show("Error deleting file !", "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
            }
        }

        private void menuItem3_Click(object sender, System.EventArgs e)
        {
            MessageBox.Show(_title + "  " + _version + "\nby " + _author + "\n " + _email + "", "About",
                MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
        }
        
        private void doExitCommand()
        {
            // Yes saves then exits, No exits without saving, Cancel returns and keeps the editor
            // open, as does a save that was cancelled or failed.
            if (!isSaved)
            {
                DialogResult result = MessageBox.Show("Save current file ?", "Alert",
                    MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                if (result == DialogResult.Yes)
                {
                    doSaveCommand();
                    // doSaveCommand returns nothing, so isSaved is the only sign that the save
                    // actually happened.
                    if (!isSaved) { return; }
                }
                if (result == DialogResult.Cancel)
                {
                    return;
                }
            }

            Application.Exit();
        }

        private void doPasteCommand()
        {
            System.Windows.Forms.IDataObject dataObject = Clipboard.GetDataObject();
            string stringData = null;

            if (dataObject.GetDataPresent(System.Windows.Forms.DataFormats.Text))
            {
                stringData = (string)dataObject.GetData(System.Windows.Forms.DataFormats.Text);
                // Replaces the current selection, or inserts at the caret when nothing is
                // selected.
                this.textBox1.SelectedText = stringData;
            }

            setEditCommandItemsStatus();
        }

        private void doInsertDate()
        {
            System.DateTime now = System.DateTime.Now;
            string dataString = "";
            // Pads day and month to two digits and separates with slashes: day 5 and month 3 give
            // "05/03/" followed by the four-digit year.
            if (now.Day < 10)
            {
                dataString += "0";
            }
            dataString += now.Day + "/";
            if (now.Month < 10)
            {
                dataString += "0";
            }
            dataString = dataString + now.Month + "/" + now.Year;
            // The date replaces the selection the same way a paste does.
            this.textBox1.SelectedText = dataString;
        }

        private void doCutCommand()
        {
            // Copies before clearing; reversing the order would put an empty string on the
            // clipboard.
            doCopyCommand();

            this.textBox1.SelectedText = string.Empty;
            this.textBox1.HideSelection = true;

            setEditCommandItemsStatus();
        }

        private void doCopyCommand()
        {
            string selectedText = this.textBox1.SelectedText;

            // Places the selected text on the clipboard as a string; the paste path then finds it
            // under DataFormats.Text.
            Clipboard.SetDataObject(selectedText);

            setEditCommandItemsStatus();
        }

        private void setEditCommandItemsStatus()
        {
            // Cut, Copy and the context "Count Characters" all need a non-empty selection.
            if (this.textBox1.SelectedText.Length > 0)
            {
                this.menuItemCut.Enabled = this.menuItemCopy.Enabled = true;
                this.menuItemCtxTaglia.Enabled = this.menuItemCtxCopia.Enabled = true;
                this.menuItemCtxCountCharacters.Enabled = true;
            }
            else
            {
                this.menuItemCut.Enabled = this.menuItemCopy.Enabled = false;
                this.menuItemCtxTaglia.Enabled = this.menuItemCtxCopia.Enabled = false;
                this.menuItemCtxCountCharacters.Enabled = false;
            }

            IDataObject dataObject = Clipboard.GetDataObject();
            // Paste is enabled only when the clipboard holds data in text format; the null check
            // covers an empty clipboard.
            if (dataObject != null && dataObject.GetDataPresent(System.Windows.Forms.DataFormats.Text))
            {
                this.menuItemPaste.Enabled = true;
                this.menuItemCtxIncolla.Enabled = true;
            }
            else
            {
                this.menuItemPaste.Enabled = this.menuItemCtxIncolla.Enabled = false;
            }

            // Delete in both menus follows the same selection rule as Cut and Copy.
            if (this.textBox1.SelectedText.Length == 0)
            {
                this.menuItemCancella.Enabled = this.menuItemCtxCancella.Enabled = false;
            }
            else
            {
                this.menuItemCancella.Enabled = this.menuItemCtxCancella.Enabled = true;
            }

        }

        private void setFileCommandItemsStatus()
        {

            // Delete File needs a path on disk, so it stays disabled while the document is
            // untitled.
            if (actualFileName != null)
            {
                this.menuItemDeleteFile.Enabled = true;
            }
            else
            {
                this.menuItemDeleteFile.Enabled = false;
            }


        }

        private void doLoadCommand()
        {
            SmartPDA.Windows.Forms.OpenFileDialog fdlg;
            fdlg = SmartPDA.Windows.Forms.FileDialogFactory.MakeOpenFileDialog();
            // FilterIndex is 1-based, so 1 selects "Text files".
            fdlg.InitialDirectory = "\\My Documents";
            fdlg.FileName = "";
            fdlg.Filter = openFileFilter;
            fdlg.IconNegative = true;
            fdlg.FilterIndex = 1;
            string fileName = null;
            if (fdlg.ShowDialog() == DialogResult.OK)
            {
                fileName = fdlg.FileName;
            }
            else
            {
                // The dialog is disposed on both the cancel and the OK path, and the file name is
                // taken from it before disposal.
                fdlg.Dispose();
                return;
            }
            fdlg.Dispose();


            try
            {
                StreamReader s = new StreamReader(fileName);
                string txt;
                // The finally block closes the reader even when ReadToEnd throws.
                try { txt = s.ReadToEnd(); }
                finally { s.Close(); }

                // As in Form1_Load, assigning the text clears isSaved through TextChanged, which
                // is why isSaved is reset on the following lines.
                this.textBox1.Text = txt;
                this.actualFileName = fileName;
                isSaved = true;
                setTitle();

            }
            catch (IOException)
            {
                // On failure the previous text, file name and saved state remain unchanged.
                MessageBox.Show("Eror loading file", "error", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
        }

        private void doSaveAsCommand()
        {
            SmartPDA.Windows.Forms.SaveFileDialog fdlg;
            fdlg = SmartPDA.Windows.Forms.FileDialogFactory.MakeSaveFileDialog();
            fdlg.InitialDirectory = "\\My Documents";
            fdlg.FileName = "";

            if (actualFileName != null)
            {
                // Pre-fills the dialog with the current path so that Save As defaults to
                // overwriting it.
                fdlg.FileName = actualFileName;
            }

            fdlg.Filter = saveFileFilter;
            fdlg.FilterIndex = 1;
            fdlg.IconNegative = false;

            string fileName = null;
            if (fdlg.ShowDialog() == DialogResult.OK)
            {
                fileName = fdlg.FileName;
            }
            else
            {
                fdlg.Dispose();
                return;
            }
            fdlg.Dispose();

            int index = fdlg.FilterIndex - 1;
            string ext = SAVE_FILTERS[index];

            try
            {
                // StreamWriter creates the file or overwrites an existing one; the trimmed name is
                // the one that gets recorded.
                fileName = fileName.Trim();
                StreamWriter s = new StreamWriter(fileName);
                try { s.Write(textBox1.Text); }
                finally { s.Close(); }
                MessageBox.Show("File saved.", "Info",
                    MessageBoxButtons.OK, MessageBoxIcon.Question,
                    MessageBoxDefaultButton.Button1);
                // The new path and saved state are recorded only after the write succeeds, so a
                // failed Save As leaves the previous name in place.
                actualFileName = fileName;
                isSaved = true;
                setTitle();
            }
            catch (IOException)
            {
                MessageBox.Show("Error saving file", "error", MessageBoxButtons.OK, MessageBoxIcon.Warning,
                    MessageBoxDefaultButton.Button1);
            }
        }

        private void doNewCommand()
        {
            // Offers only Yes or No; a document without a name goes through Save As, a named one
            // is saved in place. A save that was cancelled or failed keeps the editor as it is.
            if (isSaved == false)
            {
                DialogResult result = MessageBox.Show("Save current file ?", "Alert",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation,
                    MessageBoxDefaultButton.Button1);
                if (result == DialogResult.Yes)
                {
                    if (actualFileName == null)
                    {
                        doSaveAsCommand();
                    }
                    else
                    {
                        doSaveCommand();
                    }
                    if (!isSaved) { return; }
                }
            }

            // Clearing the text fires TextChanged, so isSaved is set back to true afterwards.
            textBox1.Text = "";
            isSaved = true;
            actualFileName = null;
            setTitle();

        }

        private void doSaveCommand()
        {
            // An untitled document is routed to Save As, whose dialog supplies a path.
            if (actualFileName == null)
            {
                doSaveAsCommand();
                return;
            }

            try
            {
                // The stored name is trimmed and written back so that later saves and setTitle use
                // the trimmed path.
                actualFileName = actualFileName.Trim();
                StreamWriter s = new StreamWriter(actualFileName);
                try { s.Write(textBox1.Text); }
                finally { s.Close(); }
                MessageBox.Show("File saved.", "Info", MessageBoxButtons.OK, MessageBoxIcon.Question,
                    MessageBoxDefaultButton.Button1);
                isSaved = true;
                setTitle();
            }
            catch (IOException)
            {
                // On IOException isSaved stays false; doNewCommand and doExitCommand read that to
                // abandon their action.
                MessageBox.Show("Error saving file", "error", MessageBoxButtons.OK, MessageBoxIcon.Warning,
                    MessageBoxDefaultButton.Button1);
            }


        }
        #endregion

        
    }
}
