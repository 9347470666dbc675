/*
 * Shows the assignment history of Plugin.CurrentDocument in a read-only grid. The constructor sets
 * the title and then calls PopulateGrid. PopulateGrid binds the document's list and adds six
 * columns, which the AddingDataRow handler fills from each AssignmentDocument's transaction and
 * targets. It also titles and orders those columns and hides every other bound field. The width
 * list built there is applied once after EndInit and again on every SizeChanged. Rows are sorted
 * by approval date, newest first, and cannot be selected.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Xceed.Grid;
using Torrilix.Utilities.XceedComponents;
using Torrilix.Utilities.VCS.SCE.ProcessFlow;

namespace dorviMex.GUI.Forms
{
    /// <summary>
    /// Read-only list of the current document's assignment-rights requests and approvals.
    /// </summary>
    public class frmAssignmentRightsHistory : Form
    {
        /// <summary>
        /// Field names with widths for the six shown columns, filled only by PopulateGrid and read
        /// by every AutoSize call.
        /// </summary>
        List<XceedAutoSize> lstColSizes;

        /// <summary>
        /// Takes no document, since the history always comes from Plugin.CurrentDocument.
        /// </summary>
        public frmAssignmentRightsHistory()
        {
            InitializeComponent();
            this.LoadLanguages();
            // Runs after InitializeComponent because it needs gridHistory. It reads
            // Plugin.CurrentDocument once, at construction.
            this.PopulateGrid();
        }

        /// <summary>
        /// Only the window title is translated, and the close button keeps the text set in
        /// InitializeComponent.
        /// </summary>
        private void LoadLanguages()
        {
            this.Text = Languages.Language.AssignmentRightsHistoryTitle;
        }

        /// <summary>
        /// Closing does no saving, because every column is read-only and nothing here writes back
        /// to the list.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Plugin.CurrentDocument must be non-null when this runs, or reading AssignmentHistory
        /// throws.
        /// </summary>
        private void PopulateGrid()
        {
            BindingList<AssignmentDocument> blAssignmentHistory = Plugin.CurrentDocument.AssignmentHistory;
            lstColSizes = new List<XceedAutoSize>();

            // BeginInit defers the grid's updates until EndInit, so the columns, titles, handlers
            // and sort are applied together.
            gridHistory.BeginInit();

            gridHistory.DataSource = blAssignmentHistory;

            // These six columns are filled by gridHistory_AddingDataRow from nested objects, the
            // approval date as a date so that it sorts by time. Any other bound field falls to the
            // hidden default case.
            gridHistory.Columns.Add(new Xceed.Grid.Column("Requestor"));
            gridHistory.Columns.Add(new Xceed.Grid.Column("Approver"));
            gridHistory.Columns.Add(new Xceed.Grid.Column("DateSent"));
            gridHistory.Columns.Add(new Xceed.Grid.Column("DateApproved", typeof(DateTime)));
            gridHistory.Columns.Add(new Xceed.Grid.Column("ReceivingGroup"));
            gridHistory.Columns.Add(new Xceed.Grid.Column("ReceivingUser"));

            // Visible indexes run from 1 to 6 for the shown columns, and hidden ones take 100, so
            // they come after all of them.
            foreach (Column curColumn in gridHistory.Columns)
            {
                switch (curColumn.FieldName)
                {
                    case "Requestor":
                        curColumn.Title = Languages.Language.AssignmentHistoryGridColRequestor + ":";
                        curColumn.VisibleIndex = 1;
                        curColumn.ReadOnly = true;
                        // Each shown column registers its width under its field name. The list is
                        // built only here and reused on every resize, so a new visible column
                        // needs an entry too.
                        lstColSizes.Add(new XceedAutoSize(curColumn.FieldName, 105));
                        break;
                    case "Approver":
                        curColumn.Title = Languages.Language.AssignmentHistoryGridColApprover + ":";
                        curColumn.VisibleIndex = 2;
                        curColumn.ReadOnly = true;
                        lstColSizes.Add(new XceedAutoSize(curColumn.FieldName, 105));
                        break;
                    // DateSent is filled with DateRequested.ToString(), so it holds text in the
                    // current culture, and sorting by it orders by that text, not by time.
                    case "DateSent":
                        curColumn.Title = Languages.Language.AssignmentHistoryGridColDateSent + ":";
                        curColumn.VisibleIndex = 3;
                        curColumn.ReadOnly = true;
                        lstColSizes.Add(new XceedAutoSize(curColumn.FieldName, 130));
                        break;
                    case "DateApproved":
                        curColumn.Title = Languages.Language.AssignmentHistoryGridColDateApproved + ":";
                        curColumn.VisibleIndex = 4;
                        curColumn.ReadOnly = true;
                        lstColSizes.Add(new XceedAutoSize(curColumn.FieldName, 130));
                        break;
                    case "ReceivingGroup":
                        curColumn.Title = Languages.Language.AssignmentHistoryGridColReceivingGroup + ":";
                        curColumn.VisibleIndex = 5;
                        curColumn.ReadOnly = true;
                        lstColSizes.Add(new XceedAutoSize(curColumn.FieldName, 120));
                        break;
                    case "ReceivingUser":
                        curColumn.Title = Languages.Language.AssignmentHistoryGridColReceivingUser + ":";
                        curColumn.VisibleIndex = 6;
                        curColumn.ReadOnly = true;
                        lstColSizes.Add(new XceedAutoSize(curColumn.FieldName, 105));
                        break;
                    default:
                        curColumn.Visible = false;
                        curColumn.VisibleIndex = 100;
                        break;
                }
            }

            gridHistory.AddingDataRow += new AddingDataRowEventHandler(gridHistory_AddingDataRow);
            // Reapplies the same column sizes whenever the grid is resized.
            gridHistory.SizeChanged += new EventHandler(gridHistory_SizeChanged);

            // Sort by the approval date, newest first
            gridHistory.Columns["DateApproved"].SortDirection = SortDirection.Descending;
            gridHistory.EndInit();

            // Initial sizing, done once the grid has finished initializing.
            XceedExtensions.AutoSize(gridHistory, lstColSizes);
        }

        /// <summary>
        /// Passes the same list each time, so the widths come from PopulateGrid and never change
        /// after it.
        /// </summary>
        void gridHistory_SizeChanged(object sender, EventArgs e)
        {
            XceedExtensions.AutoSize(gridHistory, lstColSizes);
        }

        /// <summary>
        /// Transaction and both of its users must be non-null, or this throws. Only the target
        /// group, the target user and the approval date may be missing, and each missing one shows
        /// empty.
        /// </summary>
        private void gridHistory_AddingDataRow(object sender, AddingDataRowEventArgs e)
        {
            // Rows whose source is not an AssignmentDocument keep all six added cells unset.
            if (e.DataRow.SourceObject is AssignmentDocument)
            {
                AssignmentDocument curAssignDoc = (AssignmentDocument)e.DataRow.SourceObject;

                e.DataRow.Cells["ReceivingGroup"].Value = 
                    curAssignDoc.TargetGroup == null ? "" : curAssignDoc.TargetGroup.Name;
                e.DataRow.Cells["ReceivingUser"].Value = 
                    curAssignDoc.TargetUser == null ? "" : curAssignDoc.TargetUser.Displayname;
                e.DataRow.Cells["Requestor"].Value = curAssignDoc.Transaction.UserRequested.Displayname;
                e.DataRow.Cells["Approver"].Value = curAssignDoc.Transaction.UserApproving.Displayname;
                // DateRequested is turned into text here with the current culture, unlike
                // DateApproved, which keeps its own type.
                e.DataRow.Cells["DateSent"].Value = curAssignDoc.Transaction.DateRequested.ToString();
                e.DataRow.Cells["DateApproved"].Value = curAssignDoc.Transaction.DateApproved;

                // Rows cannot be selected because this list is view-only.
                e.DataRow.CanBeSelected = false;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Unlike the anchored grid of HistoryGridControl, gridHistory and gbHistoryContent keep
        /// their default anchor, so resizing the form does not resize them.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAssignmentRightsHistory));
            this.gridHistory = new Xceed.Grid.GridControl();
            this.dataRowTemplate1 = new Xceed.Grid.DataRow();
            this.groupByRow1 = new Xceed.Grid.GroupByRow();
            this.columnManagerRow1 = new Xceed.Grid.ColumnManagerRow();
            this.gbHistoryContent = new System.Windows.Forms.GroupBox();
            this.btnClose = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.gridHistory)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnManagerRow1)).BeginInit();
            this.gbHistoryContent.SuspendLayout();
            this.SuspendLayout();
            // 
            // gridHistory
            // 
            this.gridHistory.DataRowTemplate = this.dataRowTemplate1;
            this.gridHistory.FixedHeaderRows.Add(this.groupByRow1);
            this.gridHistory.FixedHeaderRows.Add(this.columnManagerRow1);
            this.gridHistory.Location = new System.Drawing.Point(6, 12);
            this.gridHistory.Name = "gridHistory";
            this.gridHistory.Size = new System.Drawing.Size(725, 385);
            this.gridHistory.TabIndex = 0;
            this.gridHistory.UIStyle = Xceed.UI.UIStyle.System;
            // 
            // gbHistoryContent
            // 
            this.gbHistoryContent.Controls.Add(this.gridHistory);
            this.gbHistoryContent.Location = new System.Drawing.Point(12, 12);
            this.gbHistoryContent.Name = "gbHistoryContent";
            this.gbHistoryContent.Size = new System.Drawing.Size(737, 403);
            this.gbHistoryContent.TabIndex = 1;
            this.gbHistoryContent.TabStop = false;
            // 
            // btnClose
            // 
            this.btnClose.Image = global::dorviMex.Properties.Resources.cancel;
            this.btnClose.Location = new System.Drawing.Point(647, 421);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(96, 28);
            this.btnClose.TabIndex = 2;
            this.btnClose.Text = "Close";
            this.btnClose.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnClose.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // frmAssignmentRightsHistory
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(761, 461);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.gbHistoryContent);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmAssignmentRightsHistory";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "frmAssignmentRightsHistory";
            ((System.ComponentModel.ISupportInitialize)(this.gridHistory)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnManagerRow1)).EndInit();
            this.gbHistoryContent.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.ComponentModel.IContainer components = null;
        private Xceed.Grid.GridControl gridHistory;
        private Xceed.Grid.DataRow dataRowTemplate1;
        private Xceed.Grid.GroupByRow groupByRow1;
        private Xceed.Grid.ColumnManagerRow columnManagerRow1;
        private System.Windows.Forms.GroupBox gbHistoryContent;
        private System.Windows.Forms.Button btnClose;
    }
}
