/*
 * Handles events for several tabs of a header editor form: a vendor communication grid, keyboard
 * focus movement, VAT and delivery-week validation, lazily built history and attachment tabs, and
 * an editor for ordered document flags and their rules. The history, links and position-settings
 * Enter handlers each build their content once, guarded by the bLoaded fields. Flag editing works
 * directly on the DocumentFlag objects stored as KeyObject in the lbFlags items. CurrentAutoFlag
 * reads the selected flag, AutoFlags collects every flag in list order, and BackupAutoFlags keeps
 * clones taken when the tab first loads. History entries are appended to the history data in
 * sceDoc's head.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using RalveVio.ProcessFlow.UI.Controls;
using Torrilix.Utilities.VCS.SCE;
using Torrilix.Utilities.VCS.SCE.ProcessFlow;
using System.Linq;
using System.ComponentModel;
using Xceed.Grid;
using dorviMex.Libraries;
using dorviMex.GUI.Controls;
using dorviMex.Languages;
using Torrilix.Utilities.XceedComponents;
using Torrilix.Utilities.WinControls;
using System.Text.RegularExpressions;
using Xceed.Grid.Collections;
using System.Drawing;

namespace dorviMex.GUI.Forms
{
    public partial class MainHeader : Form
    {

        //#############################################################################################################

        private void VendorAddressTypeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Runs when the address type combo used in the vendor grid changes; with no selected
            // item nothing is written.
            ComboBox cb = (ComboBox)sender;
            if (cb.SelectedItem != null)
            {
                // The row comes from the grid's current cell, so the combo must be editing the
                // current row, and a current cell must exist. Column 0 holds the vendor key that
                // links the row to its vendor communication.
                int iRow = this.dgvVendorCom.CurrentCell.RowIndex;
                string vendor = this.dgvVendorCom[0, iRow].Value.ToString();
                sceAddressTypes addresstype = (sceAddressTypes)((KeyValueItem)cb.SelectedItem).KeyObject;

                // VendorCommunication Hinzufügen oder AddressType ändern
                sceVendorCommunication vc = this.sceDoc.Head.VendorCommunicationData.VendorCommunications.Where(p => p.Vendor.Equals(vendor)).FirstOrDefault();
                // Only the first communication whose Vendor equals the key is used. If none
                // exists, one is created with the chosen type; otherwise its type is overwritten,
                // so a vendor keeps a single entry.
                if (vc == null)
                {
                    vc = this.sceDoc.Head.VendorCommunicationData.AddVendorCommunication(vendor, addresstype);
                }
                else
                {
                    vc.AddressType = addresstype;
                }

                // Debitorennummer aus Addresse holen
                sceAddress adr = this.sceDoc.Head.AddressData.Addresses.Where(s => s.Type == addresstype).FirstOrDefault();
                // Column 3 shows the special address number stored for this vendor on the first
                // address of the chosen type, or an empty string when the vendor key is missing or
                // maps to null. When no address has that type, column 3 keeps its previous value.
                if (adr != null)
                {
                    if (adr.SpecialAddressNumbers.ContainsKey(vendor) && adr.SpecialAddressNumbers[vendor] != null)
                    {
                        this.dgvVendorCom[3, iRow].Value = adr.SpecialAddressNumbers[vendor];
                    }
                    else
                    {
                        this.dgvVendorCom[3, iRow].Value = "";
                    }
                }
            }
        }

        private void dgvVendorCom_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
        }

        private void dgvVendorCom_CellEnter(object sender, DataGridViewCellEventArgs e)
        {
            // Entering column 2 switches the cell straight into edit mode, so one click opens the
            // editor instead of first selecting the cell.
            if (e.ColumnIndex == 2)
            {
                DataGridViewCell dgvCell = this.dgvVendorCom[e.ColumnIndex, e.RowIndex];
                this.dgvVendorCom.CurrentCell = dgvCell;
                this.dgvVendorCom.BeginEdit(true);
            }
        }

        private void dgvVendorCom_Leave(object sender, EventArgs e)
        {
            LoadAddresses();
        }

        //#############################################################################################################

        /// <summary>
        /// Manufacturer aus der Preisanfrage holen
        /// </summary>
        private void ReadBasketItem(EAICOM.BasketViewItem BasketViewItm, Dictionary<string, string> Manufacturer)
        {
            // Every child is first tried as an article and then recursed into when it is a basket.
            // Children that are not articles are skipped by the empty catch, and children that are
            // not baskets are not recursed into.
            foreach (object itm in (object[])BasketViewItm.Children)
            {
                try
                {
                    EAICOM.ArticleViewItem item = (EAICOM.ArticleViewItem)itm;

                    // Empty manufacturer ids are skipped, and the first name seen for an id wins.
                    // For example, if "M1" appears in two nested baskets, only the name from the
                    // first visited article is kept.
                    if (!item.ManufacturerId.Equals("") && !Manufacturer.ContainsKey(item.ManufacturerId))
                    {
                        Manufacturer.Add(item.ManufacturerId, item.ManufacturerName);
                    }
                }
                catch
                { }
                if (itm is EAICOM.BasketViewItem)
                {
                    ReadBasketItem((EAICOM.BasketViewItem)itm, Manufacturer);
                }
            }
        }

        /// <summary>
        /// Key Event für die "allgemeine" Übersicht
        /// </summary>
        private void FocusNext_KeyPress(object sender, KeyPressEventArgs e)
        {
            FocusNextInputControl(sender, e);
        }

        public void FocusNextInputControl(object sender, KeyPressEventArgs e)
        {
            // Handles Tab on any Button, or Tab/Enter on an enabled TextBox, ComboBox,
            // DateTimePicker or CheckBox. Enter on a Button is left to the button. The sender must
            // have a parent.
            if ((e.KeyChar == '\t' && sender is Button) ||
                ((e.KeyChar == '\t' || e.KeyChar == '\r') &&
                (sender is TextBox || sender is ComboBox || sender is DateTimePicker || sender is CheckBox)
                && ((Control)sender).Enabled))
            {
                int i = 0;
                Control parent = ((Control)sender).Parent;
                i = parent.Controls.IndexOf(((Control)sender));

                if (i >= 0)
                {
                    // Walks the parent's Controls collection order, not TabIndex, to the next
                    // enabled TextBox, ComboBox, DateTimePicker or Button. CheckBoxes are never
                    // targets. Example: siblings [TextBox A, Label, disabled TextBox, ComboBox]
                    // with A at index 0 skip indexes 1 and 2 and focus the ComboBox at 3.
                    while (i + 1 < parent.Controls.Count && ((!(parent.Controls[i + 1] is TextBox) && !(parent.Controls[i + 1] is ComboBox) && !(parent.Controls[i + 1] is DateTimePicker) && !(parent.Controls[i + 1] is Button)) || !parent.Controls[i + 1].Enabled))
                    {
                        i++;
                    }
                    // If no later sibling qualifies, focus stays where it is.
                    if (i + 1 < parent.Controls.Count)
                    {
                        parent.Controls[i + 1].Focus();
                    }
                }
                // The key is marked handled even when focus did not move, so the control does not
                // process Tab or Enter itself.
                e.Handled = true;
            }
        }

        /// <summary>
        /// VAT Eingabe auf Richtigkeit prüfen
        /// </summary>
        private void cbVAT_Leave(object sender, EventArgs e)
        {
            decimal iVat = 0.0m;
            // Parses with the current culture's number rules. Empty or invalid text shows the
            // error and puts focus back. The parsed value is only used as a check and is not
            // stored here.
            if (!decimal.TryParse(cbVAT.Text, out iVat))
            {
                MessageBox.Show(Language.MessageValidateNumber, Language.MessageSubjectValidation, MessageBoxButtons.OK, MessageBoxIcon.Error);
                cbVAT.Focus();
            }
        }

        /// <summary>
        /// Eingabe auf Korrektheit prüfen
        /// </summary>
        private void tbDeliveryDate_Leave(object sender, EventArgs e)
        {
            // The box uses the gray description text as a placeholder. Leaving it empty, or still
            // showing the placeholder, restores the placeholder and clears any delivery-date
            // error, so an empty date is accepted.
            if (tbDeliveryDate.Text.Equals(Language.ProjectContainerDeliveryDateDescription) || tbDeliveryDate.Text.Equals(string.Empty))
            {
                tbDeliveryDate.ForeColor = Color.Gray;
                tbDeliveryDate.Text = Language.ProjectContainerDeliveryDateDescription;
                ErrorHandler.Remove(tbDeliveryDate, tpVendorCom.Name, tbDeliveryDate.Name);
            }
            else
            {
                // Accepts year-week for the current or next year only. With current year Y, "Y-7",
                // "Y-07" and "(Y+1)-53" match, while "Y-0", "Y-00", "Y-54" and "(Y-1)-10" fail. An
                // invalid entry is flagged and selected, but focus is not forced back.
                if (!Regex.IsMatch(tbDeliveryDate.Text, "^(" + DateTime.Now.Year + "|" + (DateTime.Now.Year + 1) + ")-([1-4][0-9]|5[0-3]|0{0,1}[1-9])$"))
                {
                    ErrorHandler.Add(tbDeliveryDate, tpVendorCom.Name, tbDeliveryDate.Name, Language.ErrorDeliveryDate);
                    tbDeliveryDate.SelectAll();
                }
                else
                {
                    ErrorHandler.Remove(tbDeliveryDate, tpVendorCom.Name, tbDeliveryDate.Name);
                }
            }
        }

        private void tbDeliveryDate_Enter(object sender, EventArgs e)
        {
            // Gray text marks the placeholder set by tbDeliveryDate_Leave, so entering clears it
            // and switches to black for real input.
            if (tbDeliveryDate.ForeColor == Color.Gray)
            {
                tbDeliveryDate.Text = "";
                tbDeliveryDate.ForeColor = Color.Black;
            }
        }

        /// <summary>
        /// Adressen anzeigen
        /// </summary>
        private void tpAddresses_Enter(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            // Forwards to the address tab's own Enter handler, with tabAddresses as the sender,
            // under a wait cursor.
            this.tabAddresses_Enter(this.tabAddresses, new EventArgs());
            Cursor.Current = Cursors.Default;
        }

        private void cbValidUntilEnabled_CheckedChanged(object sender, EventArgs e)
        {
            // The valid-until date picker is editable only while the checkbox is checked.
            if (cbValidUntilEnabled.Checked)
            {
                dtpValidUntil.Enabled = true;
            }
            else
            {
                dtpValidUntil.Enabled = false;
            }
        }

        private void tpHistory_Enter(object sender, EventArgs e)
        {
            // bLoadedHistory stops the grid from being created and added again on later visits.
            // The grid is built from the live HistoryEntries list of the document head.
            if (!bLoadedHistory)
            {
                Cursor.Current = Cursors.WaitCursor;

                SetLanguageTabHistory();

                List<sceHistoryEntry> hisList = sceDoc.Head.HistoryData.HistoryEntries;

                HistoryGridControl histCtrl = new HistoryGridControl(hisList, typeof(sceHistoryEntry));
                histCtrl.Dock = DockStyle.Fill;
                this.tpHistory.Controls.Add(histCtrl);

                bLoadedHistory = true;
                Cursor.Current = Cursors.Default;
            }
        }

        public void AddHistoryEntryControl(sceHistoryArea Area, string Element, sceHistoryAction Action, object OldValue, object NewValue, Control Control)
        {
            // Records the control's runtime type name as the target type and its Name as the
            // identifier.
            AddHistoryEntry(Area, Element, Action, OldValue, NewValue, Control.GetType().Name, Control.Name);
        }

        public void AddHistoryEntry(sceHistoryArea Area, string TargetElementString, sceHistoryAction Action, object OldValue, object NewValue, string TargetElementType, string TargetElementIdentifier = null)
        {
            // Each call appends a new entry stamped with local time and the plugin user. The
            // identifier stays null when the caller omits it.
            var historyEntry = sceDoc.Head.HistoryData.AddHistoryEntry();
            historyEntry.Source = sceHistorySource.Torrilix;
            historyEntry.Area = Area;
            historyEntry.Created = DateTime.Now;
            historyEntry.Creator = Plugin.Username;
            historyEntry.Action = Action;
            historyEntry.OldValue = OldValue;
            historyEntry.NewValue = NewValue;
            historyEntry.TargetElementType = TargetElementType;
            historyEntry.TargetElementString = TargetElementString;
            historyEntry.TargetElementIdentifier = TargetElementIdentifier;
        }

        private void tpLinks_Enter(object sender, EventArgs e)
        {
            // FilesControl is created here from the current document's files. The attachment add
            // and delete buttons call it, so they depend on this tab having been entered first.
            if (!bLoadedLinks)
            {
                this.lblDocuments.Text = Language.Documents + ":";

                FilesControl = new FilesTable(Plugin.CurrentDocument.Files);
                FilesControl.Dock = DockStyle.Fill;
                this.pnlAttachments.Controls.Add(FilesControl);


                bLoadedLinks = true;
            }
        }

        private void btnAttachmentAdd_Click(object sender, EventArgs e)
        {
            FilesControl.AddFile(Plugin.CurrentDocument, Plugin.ClientConfiguration);
        }

        private void btnAttachmentDelete_Click(object sender, EventArgs e)
        {
            FilesControl.DeleteSelected(false);
        }

        /// <summary>
        /// Auswahlkriterien für die automatische Klassifizierung laden und anzeigen
        /// </summary>
        private void dbtpPositionSettings_Enter(object sender, EventArgs e)
        {
            // Loads once, and never while the page is being disposed. A null Flags collection on
            // the document is replaced by an empty list, so later code can enumerate it.
            if (bLoadedPositionSettings == false && !dbtpPositionSettings.Disposing && !dbtpPositionSettings.IsDisposed)
            {
                Cursor.Current = Cursors.WaitCursor;

                SetLanguageDbTabPositionSettings();

                this.BackupAutoFlags = new BindingList<DocumentFlag>();

                if (Plugin.CurrentDocument.Flags == null) Plugin.CurrentDocument.Flags = new BindingList<DocumentFlag>();

                // Items are listed by OrderNo with their rule count, for example "Urgent (3)".
                // BackupAutoFlags receives clones in the same order, taken before any edit in this
                // tab.
                foreach (DocumentFlag dFlag in Plugin.CurrentDocument.Flags.OrderBy(o => o.OrderNo))
                {
                    lbFlags.Items.Add(new KeyValueItem(dFlag, dFlag.Name + " (" + dFlag.Rules.Count + ")"));
                    this.BackupAutoFlags.Add(dFlag.GetClone());
                }

                bLoadedPositionSettings = true;
                Cursor.Current = Cursors.Default;
            }
        }

        private void LoadFlagDetails(DocumentFlag Flag)
        {
            this.tbFlagDetailName.Text = Flag.Name;
            this.cbStopFurtherDetection.Checked = Flag.StopAssignmentIfRuleApply;

            // Rebinding and column set-up sit between BeginInit and EndInit so the grid applies
            // them together.
            this.gridFlagDetailRules.BeginInit();
            this.gridFlagDetailRules.DataSource = Flag.Rules;

            // Adds an unbound column for the translated field name, which
            // gridFlagDetailRules_AddingDataRow fills in for every row. LoadFlagDetails runs on
            // every selection change, so the column is added only once and the handler is
            // detached before it is attached.
            if (this.gridFlagDetailRules.Columns["ColumnName"] == null)
            {
                this.gridFlagDetailRules.Columns.Add(new Column("ColumnName"));
            }

            this.gridFlagDetailRules.AddingDataRow -= new AddingDataRowEventHandler(gridFlagDetailRules_AddingDataRow);
            this.gridFlagDetailRules.AddingDataRow += new AddingDataRowEventHandler(gridFlagDetailRules_AddingDataRow);

            // The size list is rebuilt on each call and has entries only for the two visible
            // columns, ColumnName and FilterCondition.
            this.lstColSizesFlagRules = new List<XceedAutoSize>();

            foreach (Column oCol in this.gridFlagDetailRules.Columns)
            {
                switch (oCol.FieldName)
                {
                    case ("ColumnName"):
                        oCol.Title = Language.PositionFlagColName + ":";
                        oCol.VisibleIndex = 0;
                        oCol.ReadOnly = true;
                        this.lstColSizesFlagRules.Add(new XceedAutoSize(oCol.FieldName, 100, 0.0d));
                        break;
                    case ("FilterCondition"):
                        oCol.Title = Language.PositionFlagColCondition + ":";
                        oCol.VisibleIndex = 1;
                        oCol.ReadOnly = true;
                        this.lstColSizesFlagRules.Add(new XceedAutoSize(oCol.FieldName, 0, 1.0d));
                        break;
                    // Every other bound column is hidden and pushed to visible index 100, behind
                    // the two shown columns.
                    default:
                        oCol.Visible = false;
                        oCol.VisibleIndex = 100;
                        break;
                }
            }
            XceedExtensions.RestoreGridDefaultBehavior(this.gridFlagDetailRules);
            this.gridFlagDetailRules.EndInit();

            XceedExtensions.AutoSize(this.gridFlagDetailRules, this.lstColSizesFlagRules);

        }

        private void gridFlagDetailRules_AddingDataRow(object sender, AddingDataRowEventArgs e)
        {
            // Fills the unbound ColumnName cell with the translation of the row's Field enum
            // value. The Field cell must hold a DocumentFlagRuleFields value.
            e.DataRow.Cells["ColumnName"].Value = Libraries.Helper.GetEnumTranslation<DocumentFlagRuleFields>((DocumentFlagRuleFields)e.DataRow.Cells["Field"].Value);
        }

        private void btnAddFlag_Click(object sender, EventArgs e)
        {
            // An empty name is ignored. OrderNo is the last list item's OrderNo plus one: if the
            // last flag has 4, the new one gets 5; the first flag gets 1.
            if (!this.tbNewFlag.Text.Equals(""))
            {
                DocumentFlag newFlag = new DocumentFlag();
                newFlag.Name = this.tbNewFlag.Text;

                if (this.lbFlags.Items.Count > 0)
                {
                    newFlag.OrderNo = ((DocumentFlag)((KeyValueItem)this.lbFlags.Items[this.lbFlags.Items.Count - 1]).KeyObject).OrderNo + 1;
                }
                else
                {
                    newFlag.OrderNo = 1;
                }

                // The new flag is added only to lbFlags, not to the document's Flags, so AutoFlags
                // is what reflects it.
                newFlag.Rules = new BindingList<DocumentFlagRule>();

                KeyValueItem kvItem = new KeyValueItem(newFlag, newFlag.Name + " (" + newFlag.Rules.Count + ")");
                int newIndex = this.lbFlags.Items.Add(kvItem);
                // The list allows several selected flags; the new flag alone is selected.
                this.lbFlags.ClearSelected();
                // Setting SelectedIndex raises lbFlags_SelectedIndexChanged, which enables the
                // detail box and loads the new flag's empty details.
                this.lbFlags.SelectedIndex = newIndex;
            }
        }

        private void btnRemoveFlag_Click(object sender, EventArgs e)
        {
            if (this.lbFlags.SelectedItems.Count > 0)
            {
                // Selected items are copied first, because removing items while enumerating
                // SelectedItems would change that collection during the loop.
                List<KeyValueItem> toRemove = new List<KeyValueItem>();
                foreach (KeyValueItem item in this.lbFlags.SelectedItems)
                {
                    toRemove.Add(item);
                }
                foreach (KeyValueItem item in toRemove)
                {
                    this.lbFlags.Items.Remove(item);
                }

                // With the flags removed, the detail fields are cleared and the rules grid is
                // unbound, so no removed flag stays editable.
                this.tbFlagDetailName.Text = string.Empty;
                this.cbStopFurtherDetection.Checked = false;

                this.gridFlagDetailRules.BeginInit();
                this.gridFlagDetailRules.DataSource = null;
                XceedExtensions.RestoreGridDefaultBehavior(this.gridFlagDetailRules);
                this.gridFlagDetailRules.EndInit();
            }
        }

        private void lbFlags_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The detail group box is enabled only while a flag is selected, since its rule
            // buttons work on the selected flag. Details load only for a real selection.
            this.gbFlagDetails.Enabled = this.lbFlags.SelectedIndex > -1;
            if (this.lbFlags.SelectedIndex > -1)
            {
                DocumentFlag oFlag = this.CurrentAutoFlag;
                LoadFlagDetails(oFlag);
            }
        }

        private void btnAddFlagRule_Click(object sender, EventArgs e)
        {
            // The dialog receives this form. Its Field and RuleString are read only when it
            // returns OK, and it is disposed in either case.
            frmAddFlagRule frmFlagRule = new frmAddFlagRule(this);
            DialogResult res = frmFlagRule.ShowDialog();
            if (res == DialogResult.OK)
            {
                DocumentFlag oFlag = this.CurrentAutoFlag;
                DocumentFlagRule newFlagRule = new DocumentFlagRule();
                newFlagRule.Field = frmFlagRule.Field;
                newFlagRule.Flag = oFlag;
                newFlagRule.FilterCondition = frmFlagRule.RuleString;
                // Rules are numbered after the current count: a flag with 2 rules gets OrderNo 3.
                // RuleID 0 marks the rule as newly created here.
                newFlagRule.OrderNo = oFlag.Rules.Count + 1;
                newFlagRule.RuleID = 0;
                oFlag.Rules.Add(newFlagRule);
                // Replacing the list item refreshes the rule count in its text, because the
                // displayed text is fixed when the KeyValueItem is built.
                this.lbFlags.Items[this.lbFlags.SelectedIndex] = new KeyValueItem(oFlag, oFlag.Name + " (" + oFlag.Rules.Count + ")");
            }
            frmFlagRule.Dispose();
        }

        private void btnRemoveFlagRule_Click(object sender, EventArgs e)
        {
            if (this.gridFlagDetailRules.SelectedRows.Count > 0)
            {
                DocumentFlag oFlag = this.CurrentAutoFlag;
                // Only the first selected grid row is removed, through the DocumentFlagRule it is
                // bound to.
                oFlag.Rules.Remove((DocumentFlagRule)((DataRow)this.gridFlagDetailRules.SelectedRows[0]).SourceObject);
                this.lbFlags.Items[this.lbFlags.SelectedIndex] = new KeyValueItem(oFlag, oFlag.Name + " (" + oFlag.Rules.Count + ")");
            }
        }

        /// <summary>
        /// Null when nothing is selected or the item does not wrap a DocumentFlag. With several
        /// items selected, SelectedItem gives the first selected one.
        /// </summary>
        private DocumentFlag CurrentAutoFlag
        {
            get
            {
                if (this.lbFlags.SelectedItem is KeyValueItem && ((KeyValueItem)this.lbFlags.SelectedItem).KeyObject is DocumentFlag)
                    return (DocumentFlag)((KeyValueItem)this.lbFlags.SelectedItem).KeyObject;
                else
                    return null;
            }
        }

        /// <summary>
        /// Builds a new list on every read, in display order. Changing the returned list does not
        /// change lbFlags.
        /// </summary>
        private BindingList<DocumentFlag> AutoFlags
        {
            get
            {
                BindingList<DocumentFlag> lstFlags = new BindingList<DocumentFlag>();
                foreach (object item in lbFlags.Items)
                {
                    if (item is KeyValueItem && ((KeyValueItem)item).KeyObject is DocumentFlag)
                    {
                        lstFlags.Add((DocumentFlag)((KeyValueItem)item).KeyObject);
                    }
                }
                return lstFlags;
            }
        }

        private void cbStopFurtherDetection_CheckedChanged(object sender, EventArgs e)
        {
            // Writes straight into the selected flag; there is no separate save step in this
            // handler.
            if (this.CurrentAutoFlag != null) this.CurrentAutoFlag.StopAssignmentIfRuleApply = this.cbStopFurtherDetection.Checked;
        }

        private void tbFlagDetailName_Validated(object sender, EventArgs e)
        {
            // Validated runs after focus leaves and validation succeeds. A changed name is stored
            // on the flag, and the list item is rebuilt so its text shows the new name and rule
            // count.
            if (this.CurrentAutoFlag != null && !this.CurrentAutoFlag.Name.Equals(this.tbFlagDetailName.Text))
            {
                this.CurrentAutoFlag.Name = this.tbFlagDetailName.Text;
                this.lbFlags.Items[this.lbFlags.SelectedIndex] = new KeyValueItem(this.CurrentAutoFlag, this.CurrentAutoFlag.Name + " (" + this.CurrentAutoFlag.Rules.Count + ")");
            }
        }

    }
}
