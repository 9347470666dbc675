using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NLog;
using Torrilix.Utilities;
using Torrilix.Utilities.VCS.SCE.ProcessFlow;
using Torrilix.Utilities.XceedComponents;
using RalveVio.ProcessFlow.UI.Languages;
using RalveVio.ProcessFlow.UI.Libs;
using RalveVio.ProcessFlow.UI.Properties;
using File = Torrilix.Utilities.VCS.SCE.ProcessFlow.File;

namespace RalveVio.ProcessFlow.UI.Controls
{
    /// <summary>
    /// Shows the list of files
    /// </summary>
    /// <remarks>25.03.2009 [REUSE]</remarks>
    /// <VERSIONS>1.1.0 | 11.10.2012 | Optimized for showing files</VERSIONS> 
    public partial class FilesTable : UserControl 
    {
        #region Member
        private List<XceedAutoSize> lstAutoSize { get; set; }
        private static NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();


        #endregion

        #region Properties

        /// <summary>
        /// Files to show
        /// </summary>
        /// <remarks>15.07.2010 [REUSE]</remarks>
        public BindingList<File> Files { get; private set; }

        /// <summary>
        /// Client config
        /// </summary>
        /// <remarks>11.12.2012 [REUSE]</remarks>
        /// <VERSIONS>1.1.0 | 11.12.2012 | Init variable</VERSIONS>
        public Configuration ClientConfiguration { get; set; }


        /// <summary>
        /// TempPath special folder
        /// </summary>
        /// <remarks>1.5.2.0 | 10.11.2012 | Optimized for temppath with versions</remarks>
        private String TempPath
        {
            get
            {
                //Path build
                string strtempPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)
                    + "\\Torrilix\\SCE\\Attachments_Temp\\";

                //Ensure that the folder exists
                Directory.CreateDirectory(strtempPath);


                return strtempPath;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Get a list of all selected userfilenames
        /// </summary>
        /// <value>Readonly, all selected userfilenames from the grid</value>
        /// <remarks>25.03.2009 [REUSE]</remarks>
        public List<String> SelectedUserFilenames { get { return (from s in this.SelectedFiles select s.UserFullFilename).ToList(); } }

        /// <summary>
        /// Get a list of all selected files
        /// </summary>
        /// <value>Readonly, all selected Files from the grid</value>
        /// <remarks>25.03.2009 [REUSE]</remarks>
        public List<File> SelectedFiles
        {
            get
            {
                //File return list
                List<File> lstSelectedFiles = new List<File>();

                //Get all selected rows..
                foreach (Xceed.Grid.Row row in gridFiles.SelectedRows)
                {
                    // The selection can also hold rows that are not data rows, and those are
                    // skipped.
                    if (row is Xceed.Grid.DataRow)
                    {
                        Xceed.Grid.DataRow soSelectedRow = (Xceed.Grid.DataRow)row;

                        if (soSelectedRow.SourceObject is File)
                        {
                            File soFile = (File)soSelectedRow.SourceObject;

                            //Add the file to the list
                            lstSelectedFiles.Add(soFile);
                        }
                    }
                }

                return lstSelectedFiles;
            }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="FilesTable" /> class.
        /// </summary>
        /// <remarks>25.03.2009 [REUSE]</remarks>
        public FilesTable() : this(new List<File>())
        {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FilesTable" /> class.
        /// </summary>
        /// <param name="pfFiles">The PF files.</param>
        /// <remarks>08.02.2010 [REUSE]</remarks>
        public FilesTable(IEnumerable<File> pfFiles)
        {
            //Build components
            this.InitializeComponent();
            
            //Initialize list
            this.Files = new BindingList<File>();

            //Fill the list
            foreach (var item in pfFiles)
            {
                this.Files.Add(item);
            }

            //Datasource
            gridFiles.BeginInit();
            // The grid builds its columns from the File properties here. Only the four fields
            // handled in the switch below stay visible.
            gridFiles.DataSource = Files;

            //Build autosize list
            lstAutoSize = XceedAutoSize.GetList();

            //Add Icon & Size column
            gridFiles.Columns.Add(new Xceed.Grid.Column("FiletypeIcon", typeof(Bitmap)));
            // These two columns are not bound to the source object. Their values are filled per
            // row in gridFiles_AddingDataRow.
            gridFiles.Columns.Add(new Xceed.Grid.Column("SizeString", typeof(String)));

            //Set col specific data
            foreach (Xceed.Grid.Column col in gridFiles.Columns)
            {
                switch (col.FieldName)
                {
                    case "FiletypeIcon":
                        col.Title = "";
                        col.VisibleIndex = 1;
                        col.ReadOnly = true;
                        // The icon column gets a fixed width of 20. Only Filename passes a third
                        // argument, which makes it the column that takes up the remaining width.
                        lstAutoSize.Add(new XceedAutoSize(col.FieldName, 20));
                        break;
                    case "Filename":
                        col.Title = Language.ColName + ":";
                        col.VisibleIndex = 2;
                        col.ReadOnly = true;
                        lstAutoSize.Add(new XceedAutoSize(col.FieldName, 100, 1));
                        break;
                    case "SizeString":
                        col.Title = Language.ColSize + ":";
                        col.VisibleIndex = 3;
                        col.ReadOnly = true;
                        lstAutoSize.Add(new XceedAutoSize(col.FieldName, 75));
                        break;
                    case "Comment":
                        col.Title = Language.Comment + ":";
                        col.VisibleIndex = 4;
                        // Comment is the only column users may edit. The cursor handlers below
                        // also leave its cursor unchanged so it does not look like a link.
                        col.ReadOnly = false;
                        lstAutoSize.Add(new XceedAutoSize(col.FieldName, 150));
                        break;
                    // Every other bound property is hidden and moved to the end, so the visible
                    // order is icon, name, size, comment.
                    default:
                        col.Visible = false;
                        col.VisibleIndex = 100;
                        continue;
                }
            }//foreach

            //Add DoubleClick event
            foreach (Xceed.Grid.DataCell cell in gridFiles.DataRowTemplate.Cells)
            {
                // Handlers set on the row template are carried over to every data row the grid
                // creates, so they must be attached before EndInit.
                cell.DoubleClick += new EventHandler(resultCell_DoubleClick);
                cell.MouseMove += new MouseEventHandler(Cursor_MouseMove);
                cell.MouseEnter += new EventHandler(Cursor_MouseEnter);
                cell.MouseLeave += new EventHandler(Cursor_MouseLeave);
            }

            //Comment edited
            gridFiles.DataRowTemplate.Cells["Comment"].LeavingEdit += new Xceed.Grid.LeavingEditEventHandler(commentCell_LeavingEdit);

            //AddingDataRow
            gridFiles.AddingDataRow += new Xceed.Grid.AddingDataRowEventHandler(gridFiles_AddingDataRow);


            // The initial column widths come from the sizes in lstAutoSize. SizeChanged repeats
            // this whenever the grid is resized.
            XceedExtensions.AutoSize(gridFiles, lstAutoSize);

            //Redefine
            gridFiles.SizeChanged += new EventHandler(gridFiles_SizeChanged);

            //Behaviour
            foreach (Xceed.Grid.DataCell cell in gridFiles.DataRowTemplate.Cells)
            {
                // This is a second MouseEnter handler on the same cells, next to
                // Cursor_MouseEnter.
                cell.MouseEnter += ShowTip;
            }

            //End init first
            gridFiles.EndInit();

            //And clear rows, for validating data
            gridFiles.SelectedRows.Clear();

            // With single-click editing, one click on a Comment cell starts editing right away.
            gridFiles.SingleClickEdit = true;
            
        }
        #endregion

        #region Events

        /// <summary>
        /// Handles the DoubleClick event of the resultCell control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        /// <remarks>07.04.2009 [REUSE]</remarks>
        /// <VERSIONS>
        /// 1.1.0 -  07.04.2009 - First version
        /// 1.1.0 - 07.05.2010 - Fetch content, if save mode selected
        /// 1.1.0 - 08.02.2012 - Use of MD5 to download always new files!
        /// </VERSIONS>
        private void resultCell_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                // The sender is always a data cell from DataRowTemplate, because this handler is
                // only attached there. Its source object is expected to be a File, and a failed
                // cast is caught below.
                File soFile = (File)((Xceed.Grid.DataRow)((Xceed.Grid.DataCell)sender).ParentRow).SourceObject;

                //Wait
                Cursor.Current = Cursors.WaitCursor;

                //**************************************
                //8.2.2010 Changes for showing attachments
                //Load Attachment
                //Filepath

                string strTempPath = TempPath;
                string strFilenamePath = String.Format("{0}{1}_{2}", strTempPath, soFile.FileId, Path.GetFileName(soFile.Filename));

                //The attachment must be placed directly inside the temp folder
                if (!String.Equals(Path.GetDirectoryName(Path.GetFullPath(strFilenamePath)),
                                   Path.GetFullPath(strTempPath).TrimEnd(Path.DirectorySeparatorChar),
                                   StringComparison.OrdinalIgnoreCase))
                {
                    // This check runs before anything is written. A name that still resolves
                    // outside the temp folder, or into a subfolder of it, is rejected here, and
                    // the catch below shows the message to the user.
                    throw new IOException("Invalid attachment filename: " + soFile.Filename);
                }


                //If the content is already loaded, use it, dont use database file
                if (soFile.Content != null)
                {
                    // Content already held in memory, such as a file just added and not yet saved,
                    // is always written out. It overwrites any older copy with the same id and
                    // name.
                    System.IO.File.WriteAllBytes(strFilenamePath, soFile.Content);
                }
                else
                {
                    bool bDownloadDatabaseFile = false;

                    // An existing copy is reused only when its MD5 equals the hash of the stored
                    // file. A changed or edited copy is fetched again from the server.
                    if (System.IO.File.Exists(strFilenamePath))
                    {
                        // compare the files 
                        if (!Encryption.GetFileMD5(strFilenamePath).Equals(soFile.Hash))
                            bDownloadDatabaseFile = true;
                    }
                    else
                    {
                        bDownloadDatabaseFile = true;
                    }

                    //Check
                    if (bDownloadDatabaseFile)
                    {
                        // The server call takes an array of ids. The list holds only this one id,
                        // and the result is filtered for it again below.
                        BindingList<int> lstFileIds = new BindingList<int>();
                        lstFileIds.Add(soFile.FileId);

                        //Call Server
                        var metaData = new FileMetaGetData();
                        // Without IncludeContent the returned file carries no bytes, and nothing
                        // could be written.
                        metaData.IncludeContent = true;

                        BindingList<File> lstFiles = Helper.ProcessFlowServer.GetFilesByIds(lstFileIds.ToArray(), metaData);
                        // FirstOrDefault gives null when the server returns no matching file. The
                        // next line then throws, and the catch below reports the error.
                        File currentFile = lstFiles.Where(s => s.FileId == soFile.FileId).FirstOrDefault();

                        //The content retrieved from the server is assigned to the source object
                        soFile.Content = currentFile.Content;

                        //Write file
                        System.IO.File.WriteAllBytes(strFilenamePath, soFile.Content);
                    }


                }
                //********
                //Execute
                // Mono's shell execute on Unix tries to run the document itself and then fails with
                // "Access denied" without calling the desktop opener, so there the file goes to
                // xdg-open directly.
                if (Environment.OSVersion.Platform == PlatformID.Unix)
                    System.Diagnostics.Process.Start("xdg-open", "\"" + Path.GetFullPath(strFilenamePath) + "\"");
                else
                    System.Diagnostics.Process.Start(strFilenamePath);
            }
            catch (Exception ex)
            {
                // Every failure, whether a bad name, I/O, the server or opening the file, ends
                // here. The user sees the exception message placed into the localized "{error}"
                // text.
                logger.ErrorException("Error while saving file by LocalFilesystem", ex);
                MessageBox.Show(
                    Language.MboxErrorTryAgain.Replace("{error}", ex.Message),
                    Language.MboxTitleError,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);

            }
        }

        /// <summary>
        /// Handles the LeavingEdit event of the comment cells.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="Xceed.Grid.LeavingEditEventArgs"/> instance containing the event data.</param>
        private void commentCell_LeavingEdit(object sender, Xceed.Grid.LeavingEditEventArgs e)
        {
            Xceed.Grid.DataCell cell = (Xceed.Grid.DataCell)(sender);
            File soFile = (File)((Xceed.Grid.DataRow)cell.ParentRow).SourceObject;

            // A changed comment marks a stored file modified so the save sends it; added files
            // stay added.
            if (soFile.Context.State != ObjectStates.Added && !Object.Equals(cell.Value, e.NewValue))
                soFile.Context.State = ObjectStates.Modified;
        }
        #endregion

        #region Methods

        #region Cell_Events
        /// <summary>
        /// Handles the MouseMove event of the data cells.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.MouseEventArgs"/> instance containing the event data.</param>
        private void Cursor_MouseMove(object sender, MouseEventArgs e)
        {
            Xceed.Grid.DataCell cell = (Xceed.Grid.DataCell)(sender);

            if (cell.FieldName != "Comment")
                Cursor.Current = Cursors.Hand;
        }

        /// <summary>
        /// Handles the MouseLeave event of the data cells.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void Cursor_MouseLeave(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Handles the MouseEnter event of the data cells.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void Cursor_MouseEnter(object sender, EventArgs e)
        {
            Xceed.Grid.DataCell cell = (Xceed.Grid.DataCell)(sender);

            if (cell.FieldName != "Comment")
                Cursor.Current = Cursors.Hand;
        }

        #endregion

        #region GridFiles

        /// <summary>
        /// Handles the SizeChanged event of the gridFiles control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void gridFiles_SizeChanged(object sender, EventArgs e)
        {
            XceedExtensions.AutoSize(gridFiles, lstAutoSize);
        }

        /// <summary>
        /// Handles the MouseEnter event of the data cells to show the tooltip.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void ShowTip(object sender, EventArgs e)
        {
            Xceed.Grid.DataCell cell = (Xceed.Grid.DataCell)(sender);

            if (cell.Value != null)
            {
                // The tooltip belongs to the whole grid, so the text shown is that of the last
                // cell entered. Cells with a null value keep the previous text.
                toolTip1.SetToolTip(gridFiles, cell.Value.ToString());
            }
        }
        #endregion

        /// <summary>
        /// Handles the AddingDataRow event of the gridFiles control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="Xceed.Grid.AddingDataRowEventArgs"/> instance containing the event data.</param>
        private void gridFiles_AddingDataRow(object sender, Xceed.Grid.AddingDataRowEventArgs e)
        {
            //Set sourceObject
            if (e.DataRow.SourceObject is File)
            {
                File soFile = (File)e.DataRow.SourceObject;

                // Only Jpg, Png and PDF get their own icons. Every other type shows the plain page
                // icon.
                switch (soFile.Filetype)
                {
                    case FileTypes.Jpg:
                    case FileTypes.Png:
                        e.DataRow.Cells["FiletypeIcon"].Value = Resources.page_white_picture;
                        break;
                    case FileTypes.PDF:
                        e.DataRow.Cells["FiletypeIcon"].Value = Resources.page_white_acrobat;
                        break;
                    default:
                        e.DataRow.Cells["FiletypeIcon"].Value = Resources.page_white;
                        break;
                }

                // Files added locally carry their bytes, so the size shown is the content length.
                // Files loaded from the server without content use the bound Size field instead.
                // Both sizes are Int32, which limits them to under 2 GB.
                if (soFile.Content != null)
                    e.DataRow.Cells["SizeString"].Value = Helper.GetFileSize(soFile.Content.Length);
                else
                    e.DataRow.Cells["SizeString"].Value = Helper.GetFileSize((Int32)e.DataRow.Cells["Size"].Value);
            }
        }
        /// <summary>
        /// Deletes the selected files from list
        /// </summary>
        /// <returns>Selected files with state delete</returns>
        /// <remarks>19.05.2011 [REUSE]</remarks>
        /// <VERSIONS>1.2.0 - 19.05.2011 - Guard for added files on refresh (State added) -> Will be deleted after refresh, otherwise saved but deleted on refresh</VERSIONS>
        public BindingList<File> DeleteSelected(Boolean bReturnAlsoDeletedAdded)
        {
            BindingList<File> FilesResult = new BindingList<File>();
            BindingList<Xceed.Grid.DataRow> lstRowsToDelete = new BindingList<Xceed.Grid.DataRow>();

            //Delete from list
            foreach (Xceed.Grid.Row row in gridFiles.SelectedRows)
            {
                //Test for DataRow
                if (row is Xceed.Grid.DataRow)
                {
                    Xceed.Grid.DataRow soSelectedRow = (Xceed.Grid.DataRow)row;

                    if (soSelectedRow.SourceObject is File)
                    {
                        File soFile = (File)soSelectedRow.SourceObject;

                        //***********************
                        //19.5.2011 Changes for refreshing files already uploaded and deleted on refresh, but not deleted 
                        //Set State
                        if (soFile.Context.State != ObjectStates.Added)
                        {
                            soFile.Context.State = ObjectStates.Deleted;

                            //Add the file to the list
                            FilesResult.Add(soFile);
                        }
                        else
                        {
                            //Could also been deleted
                            if (bReturnAlsoDeletedAdded)
                                FilesResult.Add(soFile);
                        }


                        //Add for later deletion from list
                        lstRowsToDelete.Add(soSelectedRow);
                    }
                }// if datarow
            }//foreach


            //Kann nicht während foreach bearbeitet werden!
            foreach (Xceed.Grid.DataRow rowDelete in lstRowsToDelete)
            {
                // Rows are removed in a second loop, because SelectedRows changes when rows are
                // removed and cannot be changed while it is being enumerated.
                gridFiles.DataRows.Remove(rowDelete);

            }

            return FilesResult;
        }

        /// <summary>
        /// Adds the file to SCE TA & SCE Configuration
        /// </summary>
        /// <param name="Transaction"></param>
        /// <param name="config"></param>
        /// <returns></returns>
        public BindingList<File> AddFile(AssignmentTransaction Transaction, Configuration config)
        {
            // The configuration must be set before the dialog runs, because the size check reads
            // ClientFileSizeLimit from it.
            this.ClientConfiguration = config;
            return this.AddFile((object)Transaction);
        }

        /// <summary>
        /// Adds a file when added by FileAssignmentTransaction
        /// </summary>
        /// <param name="Document"></param>
        /// <param name="config"></param>
        /// <returns></returns>
        public BindingList<File> AddFile( Document Document, Configuration config)
        {
            this.ClientConfiguration = config;
            return this.AddFile((object)Document);
        }

        /// <summary>
        /// Adds a file to list
        /// </summary>
        /// <param name="File"></param>
        public void AddFile(File File)
        {
            Files.Add(File);
        }

        /// <summary>
        /// Returns the files (datasource)
        /// </summary>
        /// <returns></returns>
        public BindingList<File> GetFiles()
        {
            return Files;
        }


        /// <summary>
        /// Adds a file to the list.
        /// </summary>
        /// <param name="ReferencedDocumentOrTransaction">The referenced document or transaction.</param>
        /// <returns>all new files</returns>
        /// <remarks>25.03.2009 [REUSE]</remarks>
        /// <VERSIONS>1.2.0 - 03.11.2011 - Content now loaded -> Will prohibit loading New light preorder when added files!</VERSIONS>
        private BindingList<File> AddFile(object ReferencedDocumentOrTransaction)
        {
            //The return list
            File soSetFile;
            BindingList<File> lstRetList = new BindingList<File>();

            //Call filebrowser
            OpenFileDialog ofdTargetFile = new OpenFileDialog();
            // The localized filter is stored one entry per line, and here it becomes the
            // pipe-separated form OpenFileDialog expects.
            ofdTargetFile.Filter = Language.AttachmentFileTypes.Replace('\n', '|').Replace("\r", "");
            ofdTargetFile.RestoreDirectory = false;
            ofdTargetFile.Title = Language.FormAttachmentSelect;
            ofdTargetFile.Multiselect = true;


            //Show and check
            if (ofdTargetFile.ShowDialog() == DialogResult.OK)
            {
                // iterate over all selected files
                foreach (String filename in ofdTargetFile.FileNames)
                {

                    //Create
                    if (System.IO.File.Exists(filename))
                    {
                        //Create new and add
                        soSetFile = null;

                        //FileInfo
                        FileInfo infFile = new FileInfo(filename);

                        //************************
                        //Changes 05.11.2012 for adding multiple files and proper filesize validation
                        //Filesize
                        if (infFile.Length > this.ClientConfiguration.ClientFileSizeLimit)
                        {

                            MessageBox.Show(Language.MBoxErrorFileSizeAttachment.Replace("{0}",
                                                                                          string.Format(
                                                                                              "{0}",
                                                                                              (this.ClientConfiguration.ClientFileSizeLimit/
                                                                                               1000000)))
                                                     .Replace(
                                                         "{1}", filename), "Error", MessageBoxButtons.OK,
                                            MessageBoxIcon.Stop);

                            // Only the oversized file is skipped; the other files of the
                            // selection are still added and returned to the caller.
                            continue;

                        }

                        //Create
                        //Special class for special referenced class
                        if (ReferencedDocumentOrTransaction is AssignmentTransaction)
                        {
                            soSetFile = new FileAssignmentTransaction();
                            ((FileAssignmentTransaction) soSetFile).Transaction =
                                (AssignmentTransaction) ReferencedDocumentOrTransaction;
                        } else if (ReferencedDocumentOrTransaction is Document)
                        {
                            //Special class for special referenced class
                            soSetFile = new FileDocument();
                            ((FileDocument) soSetFile).Document = (Document) ReferencedDocumentOrTransaction;
                        }else {
                            // Only the two public AddFile overloads reach this method, and they
                            // pass a transaction or a document. A null reference also falls into
                            // this branch.
                            throw new Exception("Unknown Reference! Must be AssignmentTransaction or Document!");
                        }

                        // New files are marked Added so that DeleteSelected can tell them apart
                        // from stored files.
                        soSetFile.Context.State = ObjectStates.Added;

                        soSetFile.Sourcetype = FileSources.AttachmentAssignmentTransaction;
                        soSetFile.Filename = System.IO.Path.GetFileName(filename);
                        soSetFile.UserFullFilename = filename;

                        //Table data
                        string strExtension = System.IO.Path.GetExtension(filename).ToLower().TrimStart( '.');

                        // The extension is lower-cased and its dot removed first, so ".JPEG" maps
                        // to Jpg. Any other extension becomes Unknown.
                        switch (strExtension)
                        {
                            case "jpg":
                            case "jpeg":
                                soSetFile.Filetype = FileTypes.Jpg;
                                break;
                            case "png":
                                soSetFile.Filetype = FileTypes.Png;
                                break;
                            case "pdf":
                                soSetFile.Filetype = FileTypes.PDF;
                                break;
                            default:
                                soSetFile.Filetype = FileTypes.Unknown;
                                break;
                        }

                        //Read File
                        soSetFile.Content = System.IO.File.ReadAllBytes(filename);

                        //Add to bindinglist
                        this.Files.Add(soSetFile);

                        lstRetList.Add(soSetFile);

                    }
                }//foreach

            }//ok

            ofdTargetFile.Dispose();

            // The list is empty when the dialog is cancelled or none of the chosen files exists
            // within the size limit.
            return lstRetList;
        }
        #endregion
    }
}
