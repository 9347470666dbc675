/*
 * Fills the Assignments and Versioning tab pages of the header form, and reorders the flag list.
 * Each tab loads once, on its first Enter, behind a loaded flag: it fetches data through
 * Plugin.ProcessFlowServer and Plugin.CurrentDocument, binds Xceed grids, and keeps lists of
 * column widths that the SizeChanged handlers apply again after every resize. On the Assignments
 * tab, the labels show the assignment for the current user's group, and three grids list accepted
 * Admin, Editor and Viewer assignments; one shared row handler fills their cells and decides
 * whether the history button shows. On the Versioning tab, selecting a row fills the detail boxes
 * and stores the chosen document id in tbVersionNumber.Tag. The name and comment edits write back
 * to the current document, and the open and create buttons read that id after the save prompt.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Xceed.Grid;

using Torrilix.Utilities.VCS.SCE.ProcessFlow;
using Torrilix.Utilities.XceedComponents;
using dorviMex.Libraries;

#region Class MainHeader

namespace dorviMex.GUI.Forms
{
    /// <summary>
    /// Dit is het hoofdscherm van de header.
    /// </summary>
    public partial class MainHeader : Form
    {


        #region Methods

        #region Events

        #region dbtpAssignments_Enter

        /// <summary>
        /// Runs on every Enter, but loads only the first time: bLoadedAssignments, once set, sends
        /// later calls to the else branch. The grids therefore get their columns and event handlers
        /// only once, with no duplicate subscriptions. Loading is also skipped while the tab page
        /// is being disposed or is already disposed.
        /// </summary>
        private void dbtpAssignments_Enter(object sender, EventArgs e)
        {
            logger.Debug("dbtpAssignments_Enter: Entering method");

            if (!bLoadedAssignments && !dbtpAssignments.Disposing && !dbtpAssignments.IsDisposed)
            {
                logger.Debug("dbtpAssignments_Enter: Start loading assignment data");

                // The wait cursor covers the server calls below. It is reset to Default at the end
                // of the method on both branches.
                Cursor.Current = Cursors.WaitCursor;

                SetLanguageDbTabAssignments();

                // The flag is set before the loading work, so the recursive call at the end of
                // this block finds it set.
                bLoadedAssignments = true;

                // currentUser is kept in a field. gridAdminsEditorsViewers_AddingDataRow compares
                // each row's GroupId with it, so it must be set before the grids get their data.
                currentUser = Plugin.ProcessFlowServer.GetMyUser(new UserMetaGetData ());

                // The assignment shown in the header is the first one whose group equals the
                // current user's group. The labels below all read from it, and stay empty when
                // that group has no assignment on the document.
                DocumentAssignment firstDocumentAssignment = Plugin.CurrentDocument.Assignments.Where(s => s.GroupId == currentUser.GroupId).FirstOrDefault(); 

                if (firstDocumentAssignment != null)
                {
                    // With a target user the label reads "Group (User)". Without one it shows just
                    // the target group's name.
                    if (firstDocumentAssignment.Assignment.TargetUser != null)
                    {
                        lblTargetValue.Text = firstDocumentAssignment.Assignment.TargetGroup.Name + " (" + firstDocumentAssignment.Assignment.TargetUser.Displayname + ")";
                    }
                    else
                    {
                        lblTargetValue.Text = firstDocumentAssignment.Assignment.TargetGroup.Name;

                    }

                    if (firstDocumentAssignment.Assignment.Transaction.DateApproved != null)
                    {
                        lblApprovedOnValue.Text = firstDocumentAssignment.Assignment.Transaction.DateApproved.ToString();
                    }
                    else
                    {
                        lblApprovedOnValue.Text = Languages.Language.NoDate;
                    }

                    if (firstDocumentAssignment.Assignment.Transaction.DateDeadline != null)
                    {
                        lblDeadlineDateValue.Text = firstDocumentAssignment.Assignment.Transaction.DateDeadline.ToString();
                    }
                    else
                    {
                        lblDeadlineDateValue.Text = Languages.Language.NoDate;
                    }

                    // The requesting and approving labels prefer the display name of the linked
                    // user object. When no user object is linked they fall back to the stored
                    // username string.
                    if (firstDocumentAssignment.Assignment.Transaction.UserRequested != null)
                    {
                        lblRequestingUserValue.Text = firstDocumentAssignment.Assignment.Transaction.UserRequested.Displayname;
                    }
                    else
                    {
                        lblRequestingUserValue.Text = firstDocumentAssignment.Assignment.Transaction.UsernameRequested;
                    }

                    if (firstDocumentAssignment.Assignment.Transaction.UserApproving != null)
                    {
                        lblApprovingUserValue.Text = firstDocumentAssignment.Assignment.Transaction.UserApproving.Displayname;
                    }
                    else
                    {
                        lblApprovingUserValue.Text = firstDocumentAssignment.Assignment.Transaction.UsernameApproving;
                    }


                    // Each classification value is shown by its AssignmentClassifications enum
                    // name, prefixed with "- ". A null list adds nothing. Items are only added
                    // here, never cleared, which is safe because this block runs once.
                    if (firstDocumentAssignment.Assignment.Transaction.Classifications != null)
                    {
                        var classifications = firstDocumentAssignment.Assignment.Transaction.Classifications;
                        for (int i = 0; i < classifications.Count; i++)
                        {
                            lbClassifications.Items.Add("- " + Enum.GetName(typeof(AssignmentClassifications), classifications[i]));
                        }
                    }

                    // The transaction's files are fetched from the server by TransactionId and
                    // stored back on the transaction object before they are shown.
                    firstDocumentAssignment.Assignment.Transaction.Files = Plugin.ProcessFlowServer.GetFilesByTransactionId(firstDocumentAssignment.Assignment.Transaction.TransactionId, new FileAssignmentTransactionMetaGetData());
                    // The group box is emptied first, so Controls[0] below is the FilesTable just
                    // added, docked to fill the box. With zero files the box stays empty.
                    gbFiles.Controls.Clear();
                    if (firstDocumentAssignment.Assignment.Transaction.Files.Count > 0)
                    {
                        gbFiles.Controls.Add(new RalveVio.ProcessFlow.UI.Controls.FilesTable(firstDocumentAssignment.Assignment.Transaction.Files));
                        gbFiles.Controls[0].Dock = DockStyle.Fill;
                    }

                    if (firstDocumentAssignment.Assignment.Transaction.MessageTarget != null)
                    {
                        tbMessage.Text = firstDocumentAssignment.Assignment.Transaction.MessageTarget;
                    }
                }

                // Each grid keeps its own width list, which the matching SizeChanged handler
                // passes to XceedExtensions.AutoSize again on resize. Here the two visible columns
                // start from 158 and 156.
                lstColSizesAdmins = new List<XceedAutoSize>();
                //grids assignment settings
                gridAdmins.BeginInit();
                // Only assignments whose transaction status is Accepted and whose right is Admin
                // are listed. The Editor and Viewer grids below use the same filter with their own
                // right.
                gridAdmins.DataSource = Plugin.CurrentDocument.Assignments.Where(x => x.Assignment.Transaction.Status == AssignmentTransactionStatuses.Accepted && x.Right == AssignmentRights.Admin).ToList();

                gridAdmins.Columns.Add(new Column("GroupName"));
                gridAdmins.Columns.Add(new Column("UserName"));

                foreach (Column column in gridAdmins.Columns)
                {
                    // The two columns added above get localized titles and fixed positions and are
                    // read-only. Any other column the grid holds is hidden and moved to
                    // VisibleIndex 100.
                    switch (column.FieldName)
                    {
                        case "GroupName":
                            column.Title = Languages.Language.AssignmentGridsColGroupName + ":";
                            column.VisibleIndex = 1;
                            column.ReadOnly = true;
                            lstColSizesAdmins.Add(new XceedAutoSize(column.FieldName, 158));
                            break;
                        case "UserName":
                            column.Title = Languages.Language.AssignmentGridsColResponsibleName + ":";
                            column.VisibleIndex = 2;
                            column.ReadOnly =  true;
                            lstColSizesAdmins.Add(new XceedAutoSize(column.FieldName, 156));
                            break;
                        default:
                            column.Visible = false;
                            column.VisibleIndex = 100;
                            break;
                    }
                    
                }

                // The row handler is attached before EndInit, so it is in place when the grid
                // builds its rows. The same handler serves all three grids.
                gridAdmins.AddingDataRow += gridAdminsEditorsViewers_AddingDataRow;
                gridAdmins.SizeChanged += gridAdmins_SizeChanged;

                gridAdmins.RowSelectorPane.Visible = false;
                gridAdmins.Columns["GroupName"].SortDirection = SortDirection.Ascending;
                gridAdmins.EndInit();

                // Widths are applied once after EndInit. The SizeChanged handler attached above
                // applies them again after each resize.
                XceedExtensions.AutoSize(gridAdmins, lstColSizesAdmins);

                lstColSizesEditors = new List<XceedAutoSize>();

                gridEditors.BeginInit();
                gridEditors.DataSource = Plugin.CurrentDocument.Assignments.Where(x => x.Assignment.Transaction.Status == Torrilix.Utilities.VCS.SCE.ProcessFlow.AssignmentTransactionStatuses.Accepted && x.Right == Torrilix.Utilities.VCS.SCE.ProcessFlow.AssignmentRights.Editor).ToList();

                gridEditors.Columns.Add(new Column("GroupName"));
                gridEditors.Columns.Add(new Column("UserName"));

                foreach (Column column in gridEditors.Columns)
                {
                    switch (column.FieldName)
                    {
                        case "GroupName":
                            column.Title = Languages.Language.AssignmentGridsColGroupName + ":";
                            column.VisibleIndex = 1;
                            column.ReadOnly = true; 
                            lstColSizesEditors.Add(new XceedAutoSize(column.FieldName, 158));
                            break;
                        case "UserName":
                            column.Title = Languages.Language.AssignmentGridsColResponsibleName + ":";
                            column.VisibleIndex = 2;
                            column.ReadOnly = true; 
                            lstColSizesEditors.Add(new XceedAutoSize(column.FieldName, 156));
                            break;
                        default:
                            column.Visible = false;
                            column.VisibleIndex = 100;
                            break;
                    }

                }

                gridEditors.AddingDataRow += gridAdminsEditorsViewers_AddingDataRow;
                gridEditors.SizeChanged += gridEditors_SizeChanged;

                gridEditors.RowSelectorPane.Visible = false;
                gridEditors.Columns["GroupName"].SortDirection = SortDirection.Ascending;
                gridEditors.EndInit();

                XceedExtensions.AutoSize(gridEditors, lstColSizesEditors);

                lstColSizesViewers = new List<XceedAutoSize>();

                gridViewers.BeginInit();
                gridViewers.DataSource = Plugin.CurrentDocument.Assignments.Where(x => x.Assignment.Transaction.Status == AssignmentTransactionStatuses.Accepted && x.Right == AssignmentRights.Viewer).ToList();

                gridViewers.Columns.Add(new Column("GroupName"));
                gridViewers.Columns.Add(new Column("UserName"));

                foreach (Column column in gridViewers.Columns)
                {
                    switch (column.FieldName)
                    {
                        case "GroupName":
                            column.Title = Languages.Language.AssignmentGridsColGroupName + ":";
                            column.VisibleIndex = 1;
                            column.ReadOnly = true; 
                            lstColSizesViewers.Add(new XceedAutoSize(column.FieldName,158));
                            break;
                        case "UserName":
                            column.Title = Languages.Language.AssignmentGridsColResponsibleName + ":";
                            column.VisibleIndex = 2;
                            column.ReadOnly = true; 
                            lstColSizesViewers.Add(new XceedAutoSize(column.FieldName,156));
                            break;
                        default:
                            column.Visible = false;
                            column.VisibleIndex = 100;
                            break;
                    }

                }

                gridViewers.AddingDataRow += gridAdminsEditorsViewers_AddingDataRow;
                gridViewers.SizeChanged += gridViewers_SizeChanged;

                gridViewers.RowSelectorPane.Visible = false;
                gridViewers.Columns["GroupName"].SortDirection = SortDirection.Ascending;
                gridViewers.EndInit();

                XceedExtensions.AutoSize(gridViewers, lstColSizesViewers);

                logger.Debug("dbtpAssignments_Enter: Ended loading assignment data");

                // Because bLoadedAssignments is already true, this call takes the else branch: it
                // only logs and restores the default cursor, with no second load.
                dbtpAssignments_Enter(null, null);
            }
            else
            {
                logger.Debug("dbtpAssignments_Enter: End method without doing any loading-action");
            }


            Cursor.Current = Cursors.Default;
        }

        #endregion dbtpAssignments_Enter

        /// <summary>
        /// The three grid resize handlers each apply their own grid's width list. Each list is
        /// built in dbtpAssignments_Enter before its handler is attached.
        /// </summary>
        private void gridViewers_SizeChanged(object sender, EventArgs e)
        {
            XceedExtensions.AutoSize(gridViewers, lstColSizesViewers);
        }

        private void gridEditors_SizeChanged(object sender, EventArgs e)
        {
            XceedExtensions.AutoSize(gridEditors, lstColSizesEditors);
        }

        private void gridAdmins_SizeChanged(object sender, EventArgs e)
        {
            XceedExtensions.AutoSize(gridAdmins, lstColSizesAdmins);
        }

        /// <summary>
        /// The grid cells are filled from the DocumentAssignment behind each row. The user column
        /// shows the target user's display name, or TargetUsername when no user object is linked.
        /// </summary>
        private void gridAdminsEditorsViewers_AddingDataRow(object sender, AddingDataRowEventArgs e)
        {
            if (e.DataRow.SourceObject is DocumentAssignment)
            {
                DocumentAssignment documentAssignment = (DocumentAssignment)e.DataRow.SourceObject;

                e.DataRow.Cells["UserName"].Value = ((documentAssignment.Assignment.TargetUser==null) ? documentAssignment.Assignment.TargetUsername : documentAssignment.Assignment.TargetUser.Displayname);
                e.DataRow.Cells["GroupName"].Value = documentAssignment.Group.Name;

                // bFoundCurrent is shared by all three grids and is not reset here. Only the first
                // row added whose group equals the current user's group decides anything.
                // btnHistory becomes visible only when that row is an Admin assignment.
                if (documentAssignment.GroupId == currentUser.GroupId && !bFoundCurrent)
                {
                    if (documentAssignment.Right == AssignmentRights.Admin)
                    {
                        btnHistory.Visible = true;
                    }

                    bFoundCurrent = true;
                }
            }
        }

        /// <summary>
        /// The dialog is shown modally and disposed afterwards, because a form shown with
        /// ShowDialog is not disposed when it closes.
        /// </summary>
        private void btnHistory_Click(object sender, EventArgs e)
        {
            frmAssignmentRightsHistory frmAssignmentRightsHistory = new frmAssignmentRightsHistory();
            frmAssignmentRightsHistory.ShowDialog();
            frmAssignmentRightsHistory.Dispose();
        }

        #region btnUp_Click

        /// <summary>
        /// Moves the selected flag one place up by swapping it with the flag above. Both OrderNo
        /// values change along with the list items. For example, A (OrderNo 1) is at index 0 and B
        /// (OrderNo 2) at index 1; selecting B and pressing Up gives B OrderNo 1 and A OrderNo 2,
        /// and B is now at index 0.
        /// </summary>
        private void btnUp_Click(object sender, EventArgs e)
        {
            int index = lbFlags.SelectedIndex;

            // -1 means nothing is selected, and index 0 is already at the top, so neither case
            // changes anything.
            if (index == -1)
            {
                return;
            }

            if (index == 0)
            {
                return;
            }

            DocumentFlag topFlag = null;
            DocumentFlag bottomFlag = null;

            if (lbFlags.Items[index] is KeyValueItem && ((KeyValueItem)lbFlags.Items[index]).KeyObject is DocumentFlag)
            {
                topFlag = (DocumentFlag)((KeyValueItem)lbFlags.Items[index]).KeyObject;
            }

            if (lbFlags.Items[index - 1] is KeyValueItem && ((KeyValueItem)lbFlags.Items[index - 1]).KeyObject is DocumentFlag)
            {
                bottomFlag = (DocumentFlag)((KeyValueItem)lbFlags.Items[index - 1]).KeyObject;
            }

            // The selected flag's order number goes down by one and its neighbour's goes up by
            // one, so the two swap places in OrderNo just as they do in the list.
            topFlag.OrderNo -= 1;
            bottomFlag.OrderNo += 1;

            // New KeyValueItem objects replace the two entries, so each shows its flag's name with
            // its rule count in parentheses, as in "Name (3)".
            lbFlags.Items[index] = new KeyValueItem(bottomFlag, bottomFlag.Name + " (" + bottomFlag.Rules.Count + ")");
            lbFlags.Items[index - 1] = new KeyValueItem(topFlag, topFlag.Name + " (" + topFlag.Rules.Count + ")");

            // The selection follows the moved flag, and only it.
            lbFlags.ClearSelected();
            lbFlags.SelectedIndex = index - 1;
        }

        #endregion btnUp_Click

        #region btnDown_Click

        /// <summary>
        /// Mirror of btnUp_Click. It swaps the selected flag with the one below, raises the
        /// selected flag's OrderNo by one and lowers its neighbour's by one. The last item, at
        /// Count - 1, cannot move down.
        /// </summary>
        private void btnDown_Click(object sender, EventArgs e)
        {
            int index = lbFlags.SelectedIndex;

            if (index == -1)
            {
                return;
            }

            if (index == lbFlags.Items.Count - 1)
            {
                return;
            }

            DocumentFlag topFlag = null;
            DocumentFlag bottomFlag = null;

            if (lbFlags.Items[index] is KeyValueItem && ((KeyValueItem)lbFlags.Items[index]).KeyObject is DocumentFlag)
            {
                topFlag = (DocumentFlag)((KeyValueItem)lbFlags.Items[index]).KeyObject;
            }

            if (lbFlags.Items[index + 1] is KeyValueItem && ((KeyValueItem)lbFlags.Items[index + 1]).KeyObject is DocumentFlag)
            {
                bottomFlag = (DocumentFlag)((KeyValueItem)lbFlags.Items[index + 1]).KeyObject;
            }

            topFlag.OrderNo += 1;
            bottomFlag.OrderNo -= 1;

            lbFlags.Items[index] = new KeyValueItem(bottomFlag, bottomFlag.Name + " (" + bottomFlag.Rules.Count + ")");
            lbFlags.Items[index + 1] = new KeyValueItem(topFlag, topFlag.Name + " (" + topFlag.Rules.Count + ")");

            lbFlags.ClearSelected();
            lbFlags.SelectedIndex = index + 1;
        }

        #endregion btnDown_Click

        #region Versioning

        /// <summary>
        /// Column widths for gridVersions. The list is built on the first load of the Versioning
        /// tab, and gridVersions_SizeChanged applies it again on each resize.
        /// </summary>
        private List<XceedAutoSize> lstVersionsGridAutoSize { get; set; }

        #region dbtpVersioning_Enter

        /// <summary>
        /// Loads once, behind bLoadedVersioning, like dbtpAssignments_Enter. Unlike that method it
        /// does not set the wait cursor, but it still resets the cursor to Default at the end.
        /// </summary>
        private void dbtpVersioning_Enter(object sender, EventArgs e)
        {
            logger.Debug("dbtpVersioning_Enter: Entering method");

            if (!bLoadedVersioning && !dbtpVersioning.Disposing && !dbtpVersioning.IsDisposed)
            {
                logger.Debug("dbtpVersioning_Enter: Start loading versioning data");

                SetLanguageDbTabVersioning();

                bLoadedVersioning = true;

                // The meta objects name what the server call should include: the workflow's
                // documents, linked back to the workflow, as a version query, each with its
                // creating user. gridVersions_SelectedRowsChanged reads
                // document.UserCreated.Displayname and document.Workflow.ActualDocumentId.
                WorkflowMetaGetData metaData = new WorkflowMetaGetData();
                DocumentMetaGetData documentMetaData = metaData.Documents = new DocumentMetaGetData();
                documentMetaData.Workflow = metaData;
                documentMetaData.VersionQuery = true;
                documentMetaData.UserCreated = new UserMetaGetData();
                Workflow workflow = Plugin.ProcessFlowServer.GetWorkflowById(Plugin.CurrentDocument.WorkflowId, metaData);
                
                gridVersions.ScrollBars = GridScrollBars.Vertical | GridScrollBars.Horizontal;

                gridVersions.BeginInit();

                // One row per document of the workflow. The columns are not added by hand here;
                // the loop below styles the ones the grid holds after binding.
                gridVersions.DataSource = workflow.Documents;

                #region Columns

                lstVersionsGridAutoSize = XceedAutoSize.GetList();

                foreach (Column column in gridVersions.Columns)
                {
                    switch (column.FieldName)
                    {
                        case "RevisionNumber":
                            column.Title = Languages.Language.Number + ":";
                            column.VisibleIndex = 1;
                            column.ReadOnly = true;
                            lstVersionsGridAutoSize.Add(new XceedAutoSize(column.FieldName, 60));
                            // RevisionNumber is the one column added to the grid's sort.
                            gridVersions.SortedColumns.Add(column, false);
                            break;
                        case "DateCreated":
                            column.Title = Languages.Language.CreatedOn + ":";
                            column.VisibleIndex = 2;
                            column.ReadOnly = true;
                            lstVersionsGridAutoSize.Add(new XceedAutoSize(column.FieldName, 70));
                            break;
                        case "RevisionName":
                            column.Title = Languages.Language.Name + ":";
                            column.VisibleIndex = 3;
                            column.ReadOnly = true;
                            // RevisionName gets a third argument to XceedAutoSize that the other
                            // two columns do not.
                            lstVersionsGridAutoSize.Add(new XceedAutoSize(column.FieldName, 50, 1));
                            break;
                        default:
                            column.Visible = false;
                            column.VisibleIndex = 100;
                            break;
                    }
                }

                #endregion Columns

                gridVersions.SelectedRowsChanged += gridVersions_SelectedRowsChanged;
                gridVersions.AddingDataRow += gridVersions_AddingDataRow;

                gridVersions.SizeChanged += gridVersions_SizeChanged;

                gridVersions.EndInit();

                // Called directly so the widths are applied once even if the grid is never
                // resized.
                gridVersions_SizeChanged(null, null);
                // Selects the first row in sorted order. The detail boxes and buttons are set by
                // gridVersions_SelectedRowsChanged, which is attached above.
                gridVersions.GetSortedDataRows(false)[0].IsSelected = true;

                logger.Debug("dbtpVersioning_Enter: End loading versioning data");
            }
            else
            {
                logger.Debug("dbtpVersioning_Enter: End method without doing any loading-action");
            }
            

            Cursor.Current = Cursors.Default;
        }

        private void gridVersions_SizeChanged(object sender, EventArgs e)
        {
            XceedExtensions.AutoSize(gridVersions, lstVersionsGridAutoSize);
        }

        /// <summary>
        /// Acts only when exactly one data row is selected. Any other selection leaves the detail
        /// boxes as they were.
        /// </summary>
        private void gridVersions_SelectedRowsChanged(object sender, EventArgs e)
        {
            if (gridVersions.SelectedRows.Count == 1 && gridVersions.SelectedRows[0] is DataRow)
            {
                DataRow dataRow = (DataRow)gridVersions.SelectedRows[0];
                Document document = (Document)dataRow.SourceObject;

                lblVersionCreatedByValue.Text = document.UserCreated.Displayname;
                lblVersionCreatedOnValue.Text = document.DateCreated.ToShortDateString();

                tbVersionNumber.Text = document.RevisionNumber.ToString();
                // The document id stored in the Tag is what btnOpenVersion_Click and both create
                // buttons pass to Plugin. Before any row is selected the Tag is not an int, and
                // those buttons then do nothing.
                tbVersionNumber.Tag = document.DocumentId;
                tbVersionName.Text = document.RevisionName;
                tbVersionComment.Text = document.RevisionComment;


                // Name and comment are editable only for the workflow's actual document.
                // tbVersionName_Validated and btnOpenVersion_Click both test this ReadOnly state.
                if (document.Workflow.ActualDocumentId == document.DocumentId)
                {
                    tbVersionName.ReadOnly = false;
                    tbVersionComment.ReadOnly = false;
                }
                else
                {
                    tbVersionName.ReadOnly = true;
                    tbVersionComment.ReadOnly = true;
                }

                // The document already open in the plugin cannot be opened again, so the button is
                // disabled for its row.
                if (Plugin.DocumentId == document.DocumentId)
                {
                    btnOpenVersion.Enabled = false;
                }
                else
                {
                    btnOpenVersion.Enabled = true;
                }

                // The button shows an edit icon for the actual document and a magnifier icon for
                // older versions.
                if (document.Workflow.ActualDocumentId == document.DocumentId)
                {
                    btnOpenVersion.Image = Properties.Resources.page_white_edit;
                }
                else
                {
                    btnOpenVersion.Image = Properties.Resources.page_white_magnify;
                }
            }
        }

        /// <summary>
        /// Marks the row of the document open in the plugin in bold forest green. The bold font is
        /// built from the row's own font.
        /// </summary>
        private void gridVersions_AddingDataRow(object sender, AddingDataRowEventArgs e)
        {
            if (e.DataRow.SourceObject is Document)
            {
                Document document = (Document)e.DataRow.SourceObject;

                if (document.DocumentId == Plugin.DocumentId)
                {
                    Font boldFont = new Font(e.DataRow.Font, FontStyle.Bold);

                    e.DataRow.ForeColor = Color.ForestGreen;
                    e.DataRow.Font = boldFont;
                }
            }
        }

        #endregion dbtpVersioning_Enter

        #region tbVersionName_Validated

        private void tbVersionName_Validated(object sender, EventArgs e)
        {
            // A null RevisionName becomes an empty string, so the Equals call below can run. An
            // empty box then does not count as a change.
            if (Plugin.CurrentDocument.RevisionName == null)
            {
                Plugin.CurrentDocument.RevisionName = String.Empty;
            }

            // The document is marked Modified only when the text really differs, so leaving the
            // box unchanged does not cause a save prompt. The change is written to the current
            // document, and only while the box is editable, that is while it shows the actual
            // document; before the page is loaded and for older versions it is read-only.
            if (!tbVersionName.ReadOnly && !Plugin.CurrentDocument.RevisionName.Equals(tbVersionName.Text))
            {
                Plugin.CurrentDocument.RevisionName = tbVersionName.Text;
                Plugin.CurrentDocument.Context.State = ObjectStates.Modified;
            }
        }

        #endregion tbVersionName_Validated

        #region tbVersionComment_Validated

        /// <summary>
        /// Same rules as tbVersionName_Validated, applied to RevisionComment and tbVersionComment.
        /// A null comment becomes empty, and the document is marked Modified only when the editable
        /// box's text differs.
        /// </summary>
        private void tbVersionComment_Validated(object sender, EventArgs e)
        {
            if (Plugin.CurrentDocument.RevisionComment == null)
            {
                Plugin.CurrentDocument.RevisionComment = String.Empty;
            }

            if (!tbVersionComment.ReadOnly && !Plugin.CurrentDocument.RevisionComment.Equals(tbVersionComment.Text))
            {
                Plugin.CurrentDocument.RevisionComment = tbVersionComment.Text;
                Plugin.CurrentDocument.Context.State = ObjectStates.Modified;
            }
        }

        #endregion tbVersionComment_Validated

        #region btnOpenVersion_Click

        private void btnOpenVersion_Click(object sender, EventArgs e)
        {
            DialogResult result;

            // In read-only mode there is nothing to save, so the prompt is skipped and treated as
            // No. Yes saves the header first, No continues without saving, and Cancel stops the
            // action.
            if (!Plugin.InReadonlyMode)
            {
                result = AskToSaveHeader();
            }
            else
            {
                result = DialogResult.No;
            }

            if (result == DialogResult.Yes)
            {
                SaveHeader(false);
            }

            if (result != DialogResult.Cancel)
            {
                if (tbVersionNumber.Tag is int)
                {
                    // The last argument is true only when the version the details show is the
                    // workflow's actual document, the only one whose name box is editable.
                    if (!tbVersionName.ReadOnly)
                    {
                        // The target is the document id stored in tbVersionNumber.Tag by the
                        // selection handler, not the revision number shown in the box.
                        Plugin.OpenDocumentVersion(this, (int)tbVersionNumber.Tag, true);
                    }
                    else
                    {
                        Plugin.OpenDocumentVersion(this, (int)tbVersionNumber.Tag, false);
                    }
                }
            }
        }

        #endregion btnOpenVersion_Click

        #region btnCreateAsNewVersion_Click

        /// <summary>
        /// Follows the same save-prompt steps as btnOpenVersion_Click, then calls
        /// CreateNewDocumentVersion with the selected document id and false as the last argument.
        /// </summary>
        private void btnCreateAsNewVersion_Click(object sender, EventArgs e)
        {
            DialogResult result;

            if (!Plugin.InReadonlyMode)
            {
                result = AskToSaveHeader();
            }
            else
            {
                result = DialogResult.No;
            }

            if (result == DialogResult.Yes)
            {
                SaveHeader(false);
            }

            if (result != DialogResult.Cancel)
            {
                if (tbVersionNumber.Tag is int)
                {
                    Plugin.CreateNewDocumentVersion(this, (int)tbVersionNumber.Tag, false);
                }
            }
        }

        #endregion btnCreateAsNewVersion_Click

        #region btnCreateAsNewWorkflow_Click

        /// <summary>
        /// Identical to btnCreateAsNewVersion_Click except that it passes true as the last argument
        /// to CreateNewDocumentVersion.
        /// </summary>
        private void btnCreateAsNewWorkflow_Click(object sender, EventArgs e)
        {
            DialogResult result;

            if (!Plugin.InReadonlyMode)
            {
                result = AskToSaveHeader();
            }
            else
            {
                result = DialogResult.No;
            }

            if (result == DialogResult.Yes)
            {
                SaveHeader(false);
            }

            if (result != DialogResult.Cancel)
            {
                if (tbVersionNumber.Tag is int)
                {
                    Plugin.CreateNewDocumentVersion(this, (int)tbVersionNumber.Tag, true);
                }
            }
        }

        #endregion btnCreateAsNewWorkflow_Click

        #endregion Versioning


        #endregion Events

        #endregion Methods

    } // End of Class
}

#endregion Class MainHeader
