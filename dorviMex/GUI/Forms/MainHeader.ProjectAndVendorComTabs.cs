#pragma warning disable 1591

using System;
using System.Collections.Generic;
using System.Linq;

namespace dorviMex.GUI.Forms
{
    public partial class MainHeader : System.Windows.Forms.Form
    {
        #region Properties

        private System.Collections.Generic.List<Torrilix.Utilities.XceedComponents.XceedAutoSize> lstPhasesGridAutoSize { get; set; }
        
        #endregion Properties
    
        #region Methods

        /// <summary>
        /// Fills the tab only on its first entry; later entries leave the controls and the grid
        /// handlers as they are.
        /// </summary>
        private void tpProjectInfo_Enter(object sender, System.EventArgs e)
        { 
            if (this.bLoadedProject == false)
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                this.SetLanguageTabProjectInfo();
                Torrilix.Utilities.VCS.SCE.sceProject project = this.sceDoc.Head.Project;

                this.tbProjectNo.Text = project.ProjectNumber;
                this.tbProjectName.Text = project.ProjectName;
                // DateTime.MinValue stands for "not set" and is shown as an empty label.
                if (project.CreatedOn > System.DateTime.MinValue)
                {
                    this.lblCreatedOnValue.Text = project.CreatedOn.ToShortDateString() + " - " + project.CreatedOn.ToShortTimeString();
                }
                else
                {
                    this.lblCreatedOnValue.Text = "";
                }
                if (project.EditedOn > System.DateTime.MinValue)
                {
                    this.lblEditedOnValue.Text = project.EditedOn.ToShortDateString() + " - " + project.EditedOn.ToShortTimeString();
                }
                else
                {
                    this.lblEditedOnValue.Text = "";
                }
                
                if (this.sceDoc.Head.Project != null)
                {
                    this.tbNotes.Text = this.sceDoc.Head.Project.Notes;
                    // With no usable date, the checkbox is left as it was and the picker is preset
                    // to 31 December of the current year.
                    if ((this.sceDoc.Head.Project.ValidUntil != null)
                        && this.sceDoc.Head.Project.ValidUntil > System.DateTime.MinValue)
                    {
                        this.cbValidUntilEnabled.Checked = true;
                        this.dtpValidUntil.Value = this.sceDoc.Head.Project.ValidUntil.GetValueOrDefault();
                    }
                    else
                    {
                        this.dtpValidUntil.Value = new System.DateTime(System.DateTime.Now.Year, 12, 31);
                    }
                }

                Torrilix.Utilities.VCS.SCE.sceFinance finance = this.sceDoc.Head.Finance;

                foreach (string currency in finance.Currencies)
                {
                    this.cbDocumentCurrency.Items.Add(currency);
                }
                this.cbDocumentCurrency.SelectedItem = finance.Currency;

                foreach (decimal vat in finance.VATs)
                {
                    this.cbVAT.Items.Add(vat);
                }
                // A VAT rate missing from the offered list is added, so that SelectedItem below
                // can find it. The nullable boxes to the same decimal that Contains checked, and
                // decimal equality ignores scale, so 19.0 matches 19.00.
                if (finance.VAT != null)
                {
                    if (this.cbVAT.Items.Contains(finance.VAT.Value) == false)
                    {
                        this.cbVAT.Items.Add(finance.VAT);
                    }
                }
                // A null VAT sets SelectedItem to null, which leaves no rate selected.
                this.cbVAT.SelectedItem = finance.VAT;
                // The format shows 7 as 7.00 and 19.5 as 19.50.
                this.cbVAT.FormatString = "##0.00";

                Torrilix.Utilities.VCS.SCE.scePhasesData phasesData = this.sceDoc.Head.PhasesData;
                this.gridPhases.ScrollBars = Xceed.Grid.GridScrollBars.ForcedHorizontal;

                // Columns are titled and sized between BeginInit and EndInit, so the grid lays
                // itself out once instead of after every change.
                this.gridPhases.BeginInit();
                this.gridPhases.DataSource = phasesData.Phases;
                this.lstPhasesGridAutoSize = Torrilix.Utilities.XceedComponents.XceedAutoSize.GetList();
                string sDateFormatString = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
                foreach (Xceed.Grid.Column col in this.gridPhases.Columns)
                {
                    switch(col.FieldName)
                    {
                        case "Name":
                            col.Title = Languages.Language.PhasesColName + ":";
                            col.VisibleIndex = 0;
                            // The width shares of the seven visible columns add up to 1.00: 0.25 +
                            // 0.12 + 0.12 + 0.10 + 0.17 + 0.12 + 0.12.
                            this.lstPhasesGridAutoSize.Add(new Torrilix.Utilities.XceedComponents.XceedAutoSize(col.FieldName, 0, 0.25));
                            break;
                        case "From":
                            col.Title = Languages.Language.PhasesColFrom + ":";
                            col.FormatSpecifier = sDateFormatString;
                            col.VisibleIndex = 1;
                            this.lstPhasesGridAutoSize.Add(new Torrilix.Utilities.XceedComponents.XceedAutoSize(col.FieldName, 0, 0.12));
                            break;
                        case "To":
                            col.Title = Languages.Language.PhasesColTo + ":";
                            col.FormatSpecifier = sDateFormatString;
                            col.VisibleIndex = 2;
                            this.lstPhasesGridAutoSize.Add(new Torrilix.Utilities.XceedComponents.XceedAutoSize(col.FieldName, 0, 0.12));
                            break;
                        case "Quantity":
                            col.Title = Languages.Language.PhasesColQuantity + ":";
                            col.VisibleIndex = 3;
                            this.lstPhasesGridAutoSize.Add(new Torrilix.Utilities.XceedComponents.XceedAutoSize(col.FieldName, 0, 0.10));
                            break;
                        case "QuantityUnit":
                            col.Title = Languages.Language.PhasesColUnit + ":";
                            col.VisibleIndex = 4;
                            this.lstPhasesGridAutoSize.Add(new Torrilix.Utilities.XceedComponents.XceedAutoSize(col.FieldName, 0, 0.17));

                            // The editor and the viewer use the same list and ValueMember, so the
                            // stored key shows as the same Value text while editing and while
                            // viewing.
                            Xceed.Grid.Editors.ComboBoxEditor cellEditor = new Xceed.Grid.Editors.ComboBoxEditor();
                            cellEditor.DataSource = Libraries.Data.PhaseQuantityList;
                            cellEditor.ValueMember = "KeyObject";
                            cellEditor.DisplayFormat = "%Value%";
                            foreach (Xceed.Editors.ColumnInfo columnInfo in cellEditor.Columns)
                            {
                                // In the drop-down, only the Value column stays visible.
                                if (columnInfo.Name.Equals("Value") == false)
                                {
                                    columnInfo.Visible = false;
                                }
                            }
                            cellEditor.TemplateControl.ColumnWidthAdjustment = Xceed.Editors.ColumnWidthAdjustment.FitAllInView;
                            cellEditor.TemplateControl.DropDownSize = new System.Drawing.Size(100, 100);
                            col.CellEditorManager = cellEditor;
                            Xceed.Grid.Viewers.ComboBoxViewer cellViewer = new Xceed.Grid.Viewers.ComboBoxViewer();
                            cellViewer.DataSource = Libraries.Data.PhaseQuantityList;
                            cellViewer.ValueMember = "KeyObject";
                            cellViewer.DisplayFormat = "%Value%";
                            col.CellViewerManager = cellViewer;
                            break;
                        case "Delivery":
                            col.Title = Languages.Language.PhasesColDeliveryDate + ":";
                            col.FormatSpecifier = sDateFormatString;
                            col.VisibleIndex = 5;
                            this.lstPhasesGridAutoSize.Add(new Torrilix.Utilities.XceedComponents.XceedAutoSize(col.FieldName, 0, 0.12));
                            break;
                        case "Loading":
                            col.Title = Languages.Language.PhasesColLoadingDate + ":";
                            col.FormatSpecifier = sDateFormatString;
                            col.VisibleIndex = 6;
                            this.lstPhasesGridAutoSize.Add(new Torrilix.Utilities.XceedComponents.XceedAutoSize(col.FieldName, 0, 0.12));
                            break;
                        default:
                            col.Visible = false;
                            // Hidden columns are moved to index 100 so they sort after the seven
                            // shown ones.
                            col.VisibleIndex = 100;
                            break;
                    }
                }
                
                // The handlers are attached inside the first-entry block; attaching them on every
                // entry would fire each one several times.
                this.gridPhases.DataRowTemplate.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gridPhases_DataRowTemplate_KeyDown);
                this.gridPhases.AddingDataRow += new Xceed.Grid.AddingDataRowEventHandler(this.gridPhases_AddingDataRow);
                this.insertionRow1.RowInserted += new Xceed.Grid.RowInsertedEventHandler(this.gridPhases_RowInserted);
                this.gridPhases.Leave += new System.EventHandler(this.gridPhases_Leave);
                this.gridPhases.Resize += new System.EventHandler(this.gridPhases_Resize);

                Torrilix.Utilities.XceedComponents.XceedExtensions.RestoreGridDefaultBehavior(this.gridPhases);
                this.gridPhases.EndInit();
                // Sizes the columns once now, since no Resize may come until the user changes the
                // window. The handler does not read its arguments, so nulls are passed.
                this.gridPhases_Resize(null, null);
                if (Plugin.CurrentDocument != null)
                {
                    // Only set when a ProcessFlow document is current; otherwise the checkbox
                    // keeps its state.
                    this.cbArchived.Checked = Plugin.CurrentDocument.Workflow.Archived;
                }
                this.bLoadedProject = true;
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }

        /// <summary>
        /// Commits the cell being edited when focus leaves the grid, so the value reaches the bound
        /// scePhase before anything reads it.
        /// </summary>
        private void gridPhases_Leave(object sender, System.EventArgs e)
        {
            if (this.gridPhases.CurrentCell.ParentRow is Xceed.Grid.InsertionRow)
            {
                Xceed.Grid.InsertionRow insertionRow = (Xceed.Grid.InsertionRow)this.gridPhases.CurrentCell.ParentRow;
                insertionRow.EndEdit();
            }
            else if (this.gridPhases.CurrentCell.ParentRow is Xceed.Grid.DataRow)
            {
                Xceed.Grid.DataRow dataRow = (Xceed.Grid.DataRow)this.gridPhases.CurrentCell.ParentRow;
                dataRow.EndEdit();
            }
        }

        /// <summary>
        /// Marks a phase added through the insertion row as NEW, which is what lets Delete drop it
        /// outright instead of marking it DELETED.
        /// </summary>
        private void gridPhases_RowInserted(object sender, Xceed.Grid.RowInsertedEventArgs e)
        {
            Xceed.Grid.DataRow dRow = e.DataRow;
            Torrilix.Utilities.VCS.SCE.scePhase phase = (Torrilix.Utilities.VCS.SCE.scePhase)dRow.SourceObject;
            phase.Context.State = Torrilix.Utilities.VCS.SCE.sceObjectStates.NEW;
        }

        /// <summary>
        /// DELETED phases stay in the bound list (their state has to persist) and are only hidden
        /// here.
        /// </summary>
        private void gridPhases_AddingDataRow(object sender, Xceed.Grid.AddingDataRowEventArgs e)
        {
            Xceed.Grid.DataRow row = e.DataRow;
            Torrilix.Utilities.VCS.SCE.scePhase phase = (Torrilix.Utilities.VCS.SCE.scePhase)row.SourceObject;
            if (phase.Context.State == Torrilix.Utilities.VCS.SCE.sceObjectStates.DELETED)
            {
                row.Visible = false;
            }
        }

        private void gridPhases_DataRowTemplate_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if ((e.KeyData == System.Windows.Forms.Keys.Delete) && (sender is Xceed.Grid.DataRow))
            {
                Xceed.Grid.DataRow row = (Xceed.Grid.DataRow)sender;
                Torrilix.Utilities.VCS.SCE.scePhase phase = (Torrilix.Utilities.VCS.SCE.scePhase)row.SourceObject;
                row.Visible = false;
                // A NEW phase was never stored, so it is taken out of the list. Any other phase is
                // only marked DELETED and hidden, so the deletion stays in the document's data.
                if (phase.Context.State == Torrilix.Utilities.VCS.SCE.sceObjectStates.NEW)
                {
                    this.sceDoc.Head.PhasesData.RemovePhase(phase);
                }
                else
                {
                    phase.Context.State = Torrilix.Utilities.VCS.SCE.sceObjectStates.DELETED;
                }
            }
        }

        private void gridPhases_Resize(object sender, System.EventArgs e)
        {
            Torrilix.Utilities.XceedComponents.XceedExtensions.AutoSize(this.gridPhases, this.lstPhasesGridAutoSize);
        }

        private void tpVendorCom_Enter(object sender, System.EventArgs e)
        {
            if (this.bLoadedVendorCom == false)
            {
                // Set before loading, so that a nested Enter raised during the work returns at
                // once. If loading throws, the tab still counts as loaded.
                this.bLoadedVendorCom = true;
                if (this.bLoadedAddresses == false)
                {
                    // The Addresses tab is loaded first, because the rows below read
                    // AddressData.Addresses for the address-type choices and the customer numbers.
                    this.tpAddresses_Enter(null, null);
                }
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                this.SetLanguageTabVendorCom();

                this.cbDocumentType.Items.Clear();
                this.cbDocumentType.ValueMember = "Value";
                string types = dorviMex.Languages.Language.ProjectDocumentTypes;
                string[] typeArray = types.Split(new string[] { "][" }, StringSplitOptions.None);
                foreach (string type in typeArray)
                {
                    string[] keyValue = type.Split(new string[] { "=" }, StringSplitOptions.None);
                    // Entries are separated by "][" and split on "=". Each one needs at least two
                    // "=" so that index 2 exists, otherwise this throws IndexOutOfRangeException.
                    // Only the first and third parts are used.
                    this.cbDocumentType.Items.Add(new dorviMex.Libraries.KeyValueItem(keyValue[0], keyValue[2]));
                }

                this.tbOrderNo.Text = this.sceDoc.Head.VendorCommunicationData.OrderNumber;
                this.tbDeliveryDate.Text = this.sceDoc.Head.VendorCommunicationData.DeliveryDate;
                                
                // Offers "year-week" strings for weeks 1 to 52 of this year and next, 104 entries
                // in all. Week 7 is padded, giving "-07".
                for (int year = DateTime.Now.Year; year <= (DateTime.Now.Year + 1); year++)
                {
                    for (int week = 1; week <= 52; week++)
                    {
                        this.tbDeliveryDate.AutoCompleteCustomSource.Add(year + "-" + week.ToString().PadLeft(2, '0'));
                    }
                }
                this.tbDeliveryDate_Leave(null, null);

                // A stored type missing from the language list is added with its key as display
                // text, so it stays shown and selected rather than being lost.
                if (String.IsNullOrEmpty(this.sceDoc.Head.VendorCommunicationData.DocumentType) == false)
                {
                    var cmbBoxItems = this.cbDocumentType.Items.Cast<dorviMex.Libraries.KeyValueItem>();
                    var selectedItems = cmbBoxItems.Where(d => d.Key.Equals(this.sceDoc.Head.VendorCommunicationData.DocumentType));
                    dorviMex.Libraries.KeyValueItem valueItem = null;
                    if (selectedItems.Count() == 0)
                    {
                        valueItem = new dorviMex.Libraries.KeyValueItem(this.sceDoc.Head.VendorCommunicationData.DocumentType, this.sceDoc.Head.VendorCommunicationData.DocumentType);
                        this.cbDocumentType.Items.Add(valueItem);
                    }
                    else
                    {
                        valueItem = selectedItems.FirstOrDefault();
                    }
                    this.cbDocumentType.SelectedItem = valueItem;
                }

                this.dgvVendorCom.Rows.Clear();

                Dictionary<string, string> vendors = new Dictionary<string, string>();
                this.ReadBasketItem(((OBKServer.OBSApplication)Plugin.ApplicationSCE).BasketModule.CurrentBasketView.TopFolder, vendors);

                Torrilix.Utilities.VCS.SCE.sceUserDatabase sceUdb = new Torrilix.Utilities.VCS.SCE.sceUserDatabase();

                foreach (KeyValuePair<string, string> vendor in vendors)
                {
                    Torrilix.Utilities.VCS.SCE.sceVendorCommunication sceCom = null;
                    var vendorComs = this.sceDoc.Head.VendorCommunicationData.VendorCommunications;
                    // Lookup order: this document's entry, then the user database, then a new
                    // entry with address type None. Every listed vendor ends up with one entry.
                    sceCom = vendorComs.Where(p => p.Vendor.Equals(vendor.Key)).FirstOrDefault();
                    if (sceCom == null)
                    {
                        sceCom = sceUdb.GetVendorCommunication(vendor.Key);
                        if (sceCom != null)
                        {
                            this.sceDoc.Head.VendorCommunicationData.AddVendorCommunication(sceCom);
                        }
                    }
                    if (sceCom == null)
                    {
                        sceCom = this.sceDoc.Head.VendorCommunicationData.AddVendorCommunication(new Torrilix.Utilities.VCS.SCE.sceVendorCommunication(vendor.Key, Torrilix.Utilities.VCS.SCE.sceAddressTypes.None));
                    }
                    System.Windows.Forms.DataGridViewCellStyle cellStyle = new System.Windows.Forms.DataGridViewCellStyle(this.dgvVendorCom.DefaultCellStyle);
                    cellStyle.ForeColor = System.Drawing.Color.DarkGray;

                    System.Windows.Forms.DataGridViewRow dataRow = new System.Windows.Forms.DataGridViewRow();

                    System.Windows.Forms.DataGridViewTextBoxCell shortCell = new System.Windows.Forms.DataGridViewTextBoxCell();
                    shortCell.Value = vendor.Key;
                    dataRow.Cells.Add(shortCell);

                    System.Windows.Forms.DataGridViewTextBoxCell vendorCell = new System.Windows.Forms.DataGridViewTextBoxCell();
                    vendorCell.Value = vendor.Value;
                    dataRow.Cells.Add(vendorCell);

                    System.Windows.Forms.DataGridViewComboBoxCell typeCell = new dorviMex.Libraries.ExtendedControls.DataGridViewComboBoxCellExtended();
                    List<dorviMex.Libraries.KeyValueItem> comboBoxItems = this.sceDoc.Head.AddressData.Addresses.Select(a => new dorviMex.Libraries.KeyValueItem(a.Type, dorviMex.Libraries.Data.AddressTypes[a.Type])).ToList();
                    comboBoxItems.Add(new dorviMex.Libraries.KeyValueItem(Torrilix.Utilities.VCS.SCE.sceAddressTypes.None, String.Empty));
                    typeCell.DataSource = comboBoxItems;
                    typeCell.DisplayMember = "Value";
                    typeCell.ValueMember = "KeyObject";
                    // If the vendor's address type is not among the document's addresses, the cell
                    // shows None; sceCom.AddressType itself is left unchanged.
                    if (comboBoxItems.Where(a => (Torrilix.Utilities.VCS.SCE.sceAddressTypes)a.KeyObject == sceCom.AddressType).Select(a => a.KeyObject).Count() <= 0)
                    {
                        typeCell.Value = Torrilix.Utilities.VCS.SCE.sceAddressTypes.None;
                    }
                    else
                    {
                        typeCell.Value = sceCom.AddressType;
                    }
                    dataRow.Cells.Add(typeCell);

                    System.Windows.Forms.DataGridViewTextBoxCell custNoCell = new System.Windows.Forms.DataGridViewTextBoxCell();
                    Torrilix.Utilities.VCS.SCE.sceAddress sceAddress = this.sceDoc.Head.AddressData.Addresses.Where(s => s.Type == sceCom.AddressType).FirstOrDefault();
                    // Customer numbers are kept per address in SpecialAddressNumbers, keyed by the
                    // vendor's short name from column 0.
                    if (sceAddress != null && sceAddress.SpecialAddressNumbers.ContainsKey(sceCom.Vendor))
                    {
                        custNoCell.Value = sceAddress.SpecialAddressNumbers[sceCom.Vendor];
                    }
                    else
                    {
                        custNoCell.Value = "";
                    }
                    dataRow.Cells.Add(custNoCell);

                    // The name from the basket overwrites the stored vendor name each time the tab
                    // is loaded.
                    sceCom.VendorName = vendor.Value;

                    this.dgvVendorCom.Rows.Add(dataRow);
                }

                sceUdb.Disconnect();

                var sceComs = this.sceDoc.Head.VendorCommunicationData.VendorCommunications;
                // Entries for vendors no longer in the basket are deleted. Stepping i back keeps
                // the next entry from being skipped when Delete takes the current one out of this
                // list.
                for (int i = 0; i < sceComs.Count; i++)
                {
                    if (vendors.ContainsKey(sceComs[i].Vendor) == false)
                    {
                        sceComs[i].Delete();
                        i--;
                        continue;
                    }
                }
                
                this.LoadAddresses();
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                return;
            }
            // On later entries the rows are only refreshed, because addresses may have been added
            // or edited on the Addresses tab since.
            foreach (System.Windows.Forms.DataGridViewRow row in this.dgvVendorCom.Rows)
            {
                if (row.Cells[this.colVendorComAddressType.Name].Value != null)
                {
                    if ((Torrilix.Utilities.VCS.SCE.sceAddressTypes)row.Cells[this.colVendorComAddressType.Name].Value != Torrilix.Utilities.VCS.SCE.sceAddressTypes.None)
                    {
                        Torrilix.Utilities.VCS.SCE.sceAddress sceAddress = this.sceDoc.Head.AddressData.Addresses.Where(s => s.Type == (Torrilix.Utilities.VCS.SCE.sceAddressTypes)row.Cells[this.colVendorComAddressType.Name].Value).FirstOrDefault();

                        if (sceAddress != null && sceAddress.SpecialAddressNumbers.ContainsKey(row.Cells[this.colVendorComShort.Name].Value.ToString()))
                        {
                            row.Cells[this.colVendorCustomerNumber.Name].Value = sceAddress.SpecialAddressNumbers[row.Cells[this.colVendorComShort.Name].Value.ToString()];
                        }
                    }
                }

                // In case the combobox has just been created or was not active last time (vendor was not registered in address list) update the data source for the combox boxes again)
                var comboBoxItems = this.sceDoc.Head.AddressData.Addresses.Select(a => new dorviMex.Libraries.KeyValueItem(a.Type, dorviMex.Libraries.Data.AddressTypes[a.Type])).ToList();
                comboBoxItems.Add(new dorviMex.Libraries.KeyValueItem(Torrilix.Utilities.VCS.SCE.sceAddressTypes.None, String.Empty));
                ((System.Windows.Forms.DataGridViewComboBoxCell)row.Cells[this.colVendorComAddressType.Name]).DataSource = comboBoxItems;
            }
        }

        /// <summary>
        /// Columns 2 and 3 are the address-type and customer-number cells, in the order the rows
        /// are built above. The grid reuses its editing control, so each handler is removed before
        /// it is added; otherwise every edit would attach it again.
        /// </summary>
        private void dgvVendorCom_EditingControlShowing(object sender, System.Windows.Forms.DataGridViewEditingControlShowingEventArgs e)
        {

            // Changed event handler of the address type combobox (3rd column) for vendor comm.
            if (this.dgvVendorCom.CurrentCell.ColumnIndex == 2 &&
                this.dgvVendorCom.CurrentCell.RowIndex > -1 &&
                e.Control is System.Windows.Forms.ComboBox)
            {
                System.Windows.Forms.ComboBox cb = e.Control as System.Windows.Forms.ComboBox;
                cb.SelectedIndexChanged -= new EventHandler(VendorAddressTypeComboBox_SelectedIndexChanged);
                cb.SelectedIndexChanged += new EventHandler(VendorAddressTypeComboBox_SelectedIndexChanged);
            }
            else if (this.dgvVendorCom.CurrentCell.ColumnIndex == 3 &&
                this.dgvVendorCom.CurrentCell.RowIndex > -1 &&
                e.Control is System.Windows.Forms.TextBox)
            {
                System.Windows.Forms.TextBox tb = e.Control as System.Windows.Forms.TextBox;
                tb.TextChanged -= new EventHandler(VendorAddressCustomerNumber_TextChanged);
                tb.TextChanged += new EventHandler(VendorAddressCustomerNumber_TextChanged);
            }
        }

        /// <summary>
        /// Stores the typed number on the address whose type is chosen in the current row. If no
        /// address has that type (for example None), the text is not stored anywhere.
        /// </summary>
        private void VendorAddressCustomerNumber_TextChanged(object sender, System.EventArgs e)
        {
            System.Windows.Forms.TextBox tb = (System.Windows.Forms.TextBox)sender;
            int iRow = this.dgvVendorCom.CurrentCell.RowIndex;
            string vendor = this.dgvVendorCom[0, iRow].Value.ToString();
            Torrilix.Utilities.VCS.SCE.sceAddressTypes type = (Torrilix.Utilities.VCS.SCE.sceAddressTypes)this.dgvVendorCom[2, iRow].Value;
            Torrilix.Utilities.VCS.SCE.sceAddress sceAddress = this.sceDoc.Head.AddressData.Addresses.Where(s => s.Type == type).FirstOrDefault();
            if (sceAddress != null)
            {
                if (sceAddress.SpecialAddressNumbers.ContainsKey(vendor))
                {
                    // The indexer overwrites an existing number; Add is used only for a new key,
                    // since Add on an existing key would throw.
                    sceAddress.SpecialAddressNumbers[vendor] = tb.Text;
                }
                else
                {
                    sceAddress.SpecialAddressNumbers.Add(vendor, tb.Text);
                }
            }
        }
        #endregion Methods
    }
}
#pragma warning restore 1591
