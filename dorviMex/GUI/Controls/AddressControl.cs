#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Torrilix.Utilities.VCS.SCE;
using dorviMex.GUI.Forms;
using dorviMex.Languages;
using dorviMex.Libraries;
using dorviMex.Libraries.ExtendedControls;
using dorviMex.Properties;

#endregion

namespace dorviMex.GUI.Controls
{
    public partial class AddressControl : UserControl
    {
        public sceAddress Address { get; set; }

        public AddressTabPage ParentAddressTabPage { get; set; }

        /// <summary>
        /// Gets the main header form.
        /// </summary>
        /// <value>The main form.</value>
        private MainHeader MainForm
        {
            get { return ParentAddressTabPage.MainForm; }
        }

        /// <summary>
        /// Gets or sets the contact tab control.
        /// </summary>
        /// <value>The contact tab control.</value>
        public TabControl ContactTabControl
        {
            get { return tabContacts; }
            set { tabContacts = value; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AddressControl"/> class.
        /// </summary>
        /// <param name="Address">The address.</param>
        /// <param name="AddressTabPage">The address tab page.</param>
        public AddressControl(sceAddress Address, AddressTabPage AddressTabPage)
        {
            InitializeComponent();
            ParentAddressTabPage = AddressTabPage;
            // An empty first entry allows "no country" to be selected and is the match for an
            // empty country code.
            cbCountry.Items.Add(new KeyValueItem("", ""));
            cbCountry.Items.AddRange(Data.CountryList);

            lblAddressType.Text = Language.AddressType + ":";

            // The identification number field is shown only when a non-empty label text exists for
            // this address type.
            if (Data.AddressNumbers.ContainsKey(Address.Type) && !Data.AddressNumbers[Address.Type].Equals(string.Empty))
            {
                lblIdentificationNumber.Text = Data.AddressNumbers[Address.Type] + ":";
                tbIdentificationNumber.Visible = true;
                lblIdentificationNumber.Visible = true;
            }
            else
            {
                lblIdentificationNumber.Text = string.Empty;
                lblIdentificationNumber.Visible = false;
                tbIdentificationNumber.Visible = false;
            }

            lblTitle.Text = Language.AddressTitle + ":";
            lblName1.Text = Language.AddressName1 + ":";
            lblName2.Text = Language.AddressName2 + ":";
            lblStreetAndNumber.Text = Language.AddressStreetAndNumber + ":";
            lblZipcodeAndCity.Text = Language.AddressZipcodeCity + ":";
            lblZipcodeAndPOBox.Text = Language.AddressZipcodeAndPOBox + ":";
            lblCounty.Text = Language.AddressCounty + ":";
            lblCountry.Text = Language.AddressCountry + ":";


            gbAddress.Text = Data.AddressTypes[Address.Type];
            // The localized title list is pipe-separated; each part becomes one choice.
            cbTitle.Items.AddRange(Language.AddressTitles.Split('|'));

            // Address must be set before LoadAddress, which reads the property rather than the
            // parameter.
            this.Address = Address;
            LoadAddress();
            LoadAddressTypes(Address);

            toolTip.SetToolTip(btnLoadData, Language.TooltipOpenAddressDB);
            toolTip.SetToolTip(btnDatabaseAdd, Language.TooltipSaveAddress);
            toolTip.SetToolTip(btnDelete, Language.TooltipeDeleteAddress);
            toolTip.SetToolTip(btnSaveAsDefault, Language.TooltipSaveAddressDefault);
        }

        /// <summary>
        /// Loads the address types.
        /// </summary>
        public void LoadAddressTypes()
        {
            LoadAddressTypes(Address);
        }

        /// <summary>
        /// Loads the address types.
        /// </summary>
        /// <param name="ActualAddress">The actual address.</param>
        public void LoadAddressTypes(sceAddress ActualAddress)
        {
            cbAddressType.Items.Clear();
            List<sceAddressTypes> ExistingAddressTypes = new List<sceAddressTypes>();

            // All types already used by addresses of the same header are collected. Those types
            // are not offered again, so two addresses cannot share a type through this combo box.
            foreach (sceAddress address in ActualAddress.ParentAddressData.Addresses)
            {
                ExistingAddressTypes.Add(address.Type);
            }

            KeyValueItem Selected = null;
            foreach (string type in Enum.GetNames(typeof(sceAddressTypes)))
            {
                // "None" is never offered as a choice.
                if (!type.Equals("None"))
                {
                    sceAddressTypes t = (sceAddressTypes) Enum.Parse(typeof(sceAddressTypes), type);
                    KeyValueItem item = new KeyValueItem(Data.AddressTypes[t], t);

                    if (!ExistingAddressTypes.Contains(t))
                    {
                        cbAddressType.Items.Add(item);
                    }

                    // The address's own type is always added even though it appears in the used
                    // list, so it can stay selected.
                    if (t == ActualAddress.Type)
                    {
                        Selected = item;
                        cbAddressType.Items.Add(item);
                    }
                }
            }


            // If the own type was not matched in the loop, for example when it is None, an extra
            // item is added so the combo box still shows it.
            if (Selected == null)
            {
                Selected = new KeyValueItem(Data.AddressTypes[ActualAddress.Type], ActualAddress.Type);
                cbAddressType.Items.Add(Selected);
            }

            
            // The handler is detached while the current type is preselected. Otherwise, setting
            // SelectedItem would run cbAddressType_SelectedIndexChanged during loading. That would
            // rewrite Address.Type, could mark the address Modified, and would refresh every
            // address tab.
            EventHandler ev = cbAddressType_SelectedIndexChanged;
            cbAddressType.SelectedIndexChanged -= ev;
            cbAddressType.SelectedItem = Selected;
            cbAddressType.SelectedIndexChanged += ev;
        }

        /// <summary>
        /// Loads the address.
        /// </summary>
        public void LoadAddress()
        {
            tbIdentificationNumber.Text = Address.AddressNumber;

            IEnumerable<sceVendorCommunication> VendorComms = Address.ParentAddressData.ParentHead.VendorCommunicationData.VendorCommunications.Where(
               s =>
               s.AddressType == Address.Type);
            int VendorCommCount = VendorComms.Count();

            // Vendor rows are only added when at least one vendor communication uses this address
            // type. With none, the designer layout stays as it is.
            if (VendorCommCount > 0)
            {
                // The panel stays hidden while its controls are collected, removed and re-added,
                // so the intermediate states are not shown.
                layoutAddress.Visible = false;
                List<TableLayoutControl> Controls = new List<TableLayoutControl>();

                // Each control's row, column and span is recorded so the whole grid can be rebuilt
                // with shifted rows.
                foreach (Control c in layoutAddress.Controls)
                {
                    Controls.Add(new TableLayoutControl(c, layoutAddress.GetRow(c), layoutAddress.GetColumn(c), layoutAddress.GetColumnSpan(c)));
                }

                // Vendor customer number rows go directly below the identification number row. In
                // the designer layout that row is 1, so actRow starts at 2.
                int actRow = layoutAddress.GetRow(tbIdentificationNumber) + 1;

                // Every control at or below the insertion row moves down by one row per vendor
                // that has no row yet; the rows of an earlier load are kept. For example, with
                // two new vendors, rows 2 to 9 become rows 4 to 11, and the vendor rows take rows
                // 2 and 3.
                var controlsToMove = Controls.Where(s => s.RowIndex >= actRow);
                int NewVendorCommCount = VendorComms.Count(v => !Controls.Any(c => c.Control is TextBox && v.Vendor.Equals(c.Control.Tag)));

                foreach (TableLayoutControl c in controlsToMove)
                {
                    c.RowIndex = c.RowIndex + NewVendorCommCount;
                }

                foreach (sceVendorCommunication VendorCom in VendorComms)
                {
                    // A text box tagged with this vendor is already in the layout when LoadAddress
                    // runs again. In that case no new row is built, and only its text is refreshed
                    // from SpecialAddressNumbers.
                    if (Controls.Where(c => c.Control is TextBox && c.Control.Tag is string && c.Control.Tag.Equals(VendorCom.Vendor)).FirstOrDefault() == null)
                    {
                        Label lblTxt = new Label();
                        lblTxt.AutoSize = true;
                        // The label falls back to the vendor key when no vendor name is set.
                        lblTxt.Text = Language.VendorColCustNo + " " + (VendorCom.VendorName ?? VendorCom.Vendor) + ":";
                        lblTxt.Anchor = AnchorStyles.Left;
                        Controls.Add(new TableLayoutControl(lblTxt, actRow, 0, 1));

                        TextBox tbSpecialNumber = new TextBox();
                        // The vendor key is kept in Tag; tbVendorCustNo_LostFocus reads it to know
                        // which dictionary entry to write.
                        tbSpecialNumber.Tag = VendorCom.Vendor;
                        // A vendor without a stored number shows an empty box.
                        tbSpecialNumber.Text = (Address.SpecialAddressNumbers.ContainsKey(VendorCom.Vendor) ? Address.SpecialAddressNumbers[VendorCom.Vendor] : "");
                        // The name carries the vendor key so the box can be found again with
                        // Controls.Find on a later load.
                        tbSpecialNumber.Name = "tbSpecialNumber" + VendorCom.Vendor;
                        tbSpecialNumber.LostFocus += tbVendorCustNo_LostFocus;
                        tbSpecialNumber.Anchor = AnchorStyles.Left | AnchorStyles.Right;
                        tbSpecialNumber.KeyPress += FocusNext_KeyPress;
                        Controls.Insert(actRow, new TableLayoutControl(tbSpecialNumber, actRow, 1, 3));
                        actRow++;
                    }
                    else
                    {
                        Control[] ctrls = layoutAddress.Controls.Find("tbSpecialNumber" + VendorCom.Vendor, false);
                        if (ctrls.Length > 0)
                        {
                            ctrls[0].Text = (Address.SpecialAddressNumbers.ContainsKey(VendorCom.Vendor) ? Address.SpecialAddressNumbers[VendorCom.Vendor] : "");
                        }
                    }
                }
                // All controls and row styles are removed so the recorded positions can be applied
                // fresh. Adding them back without clearing would keep the old cell assignments.
                layoutAddress.Controls.Clear();
                layoutAddress.RowStyles.Clear();
                layoutAddress.RowCount = 0;

                foreach (TableLayoutControl c in Controls)
                {
                    layoutAddress.Controls.Add(c.Control, c.ColIndex, c.RowIndex);

                    // One AutoSize row style is added and RowCount is raised for every control,
                    // not for every row. The grid therefore always has at least as many rows as
                    // the highest row index used.
                    layoutAddress.RowStyles.Add(new RowStyle(SizeType.AutoSize));
                    layoutAddress.RowCount++;
                    // Column spans are reapplied because removing a control from the panel drops
                    // its span.
                    if (c.ColSpan > 1)
                    {
                        layoutAddress.SetColumnSpan(c.Control, c.ColSpan);
                    }
                }
                layoutAddress.Visible = true;
            }

            cbTitle.Text = Address.Title;
            tbName1.Text = Address.Name1;
            tbName2.Text = Address.Name2;
            tbStreet.Text = Address.Street;
            tbStreetNumber.Text = Address.StreetNo;
            tbZipcode.Text = Address.PostalCode;
            tbCity.Text = Address.Location;
            tbZipcodePOBox.Text = Address.PostalCodePOBox;
            tbPOBox.Text = Address.POBox;
            tbCounty.Text = Address.CountyCode;

            if (Address.CountryCode != null)
            {
                // Country keys are compared against the lower-cased country code. A code with no
                // matching key leaves the selection at null.
                KeyValueItem country = cbCountry.Items.Cast<KeyValueItem>().Where(c => c.Key.Equals(Address.CountryCode.ToLower())).SingleOrDefault();
                cbCountry.SelectedItem = country;
            }

            // The address hash suffix keeps control names distinct when several address tabs are
            // open, so name-based lookups across the form find the right field.
            string hash = "_" + Address.AddressHashID;
            cbAddressType.Name = "cbAddressType" + hash;
            tbIdentificationNumber.Name = "tbIdentificationNumber" + hash;
            tbName1.Name = "tbName1" + hash;
            tbName2.Name = "tbName2" + hash;
            tbStreet.Name = "tbStreet" + hash;
            tbStreetNumber.Name = "tbStreetNumber" + hash;
            tbZipcode.Name = "tbZipcode" + hash;
            tbCity.Name = "tbCity" + hash;
            tbZipcode.Name = "tbZipcode" + hash;
            tbPOBox.Name = "tbPOBox" + hash;
            tbCounty.Name = "tbCounty" + hash;
            cbCountry.Name = "cbCountry" + hash;

            LoadContacts();
        }

        /// <summary>
        /// The vendor customer number is written when the box loses focus. The entry is added on
        /// the first edit and overwritten after that.
        /// </summary>
        private void tbVendorCustNo_LostFocus(object sender, EventArgs e)
        {
            TextBox tb = (TextBox)sender;
            string vendorID = tb.Tag.ToString();
            if (tb.Text != null)
            {
                if (Address.SpecialAddressNumbers.ContainsKey(vendorID))
                {
                    Address.SpecialAddressNumbers[vendorID] = tb.Text;
                }
                else
                {
                    Address.SpecialAddressNumbers.Add(vendorID, tb.Text);
                }
                
            }
        }

        /// <summary>
        /// Loads the contacts.
        /// </summary>
        public void LoadContacts()
        {
            LoadContacts(null);
        }

        /// <summary>
        /// Loads the contacts.
        /// </summary>
        /// <param name="SelectedContact">The selected contact.</param>
        public void LoadContacts(sceContact SelectedContact)
        {
            tabContacts.TabPages.Clear();

            // An address always gets at least one contact. When it has none, a default contact
            // marked New is created so one contact tab exists.
            if (Address.Contacts.Count == 0)
            {
                sceContact c = new sceContact(sceContactTypes.Default);
                c.Context.State = sceObjectStates.New;
                Address.AddContact(c);
            }

            List<ContactTabPage> ContactTabPages = new List<ContactTabPage>();

            foreach (sceContact c in Address.Contacts)
            {
                ContactTabPages.Add(AddContact(c));
            }

            // Contact types are loaded only after all tabs exist, so each tab can see which types
            // the other contacts already use.
            foreach (ContactTabPage c in ContactTabPages)
            {
                c.ContactControl.LoadContactTypes();
            }

            tabContacts.SelectedIndex = 0;

            // The "add contact" tab is rebuilt last so it sits after all contact tabs.
            AddNewContactTab();
        }

        public void RefreshContactTabs()
        {
            // Any tab that is not a ContactTabPage is expected to host an AddAddressContactControl
            // as its first control.
            foreach (var cTab in ContactTabControl.TabPages)
            {
                if (cTab is ContactTabPage)
                {
                    ((ContactTabPage)cTab).ContactControl.LoadContactTypes();
                }
                else if (cTab is TabPage)
                {
                    ((AddAddressContactControl)((TabPage)cTab).Controls[0]).RefreshUI();
                }
            }
        }

        /// <summary>
        /// Handles the Click event of the btnDelete control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            DialogResult result = MessageBox.Show(Language.MessageDeleteAddress, Language.MessageSubjectDelete, MessageBoxButtons.YesNo, MessageBoxIcon.Hand);

            if (result == DialogResult.Yes)
            {
                // The address is removed from the header data first. Then its tab is disposed, and
                // the main form adds a new-address tab and refreshes the remaining tabs.
                Address.ParentAddressData.Addresses.Remove(Address);
                // Another page is selected first, because Mono keeps the index of a disposed
                // selected page.
                TabControl tabAddresses = (TabControl)ParentAddressTabPage.Parent;
                tabAddresses.SelectedIndex = tabAddresses.TabPages.IndexOf(ParentAddressTabPage) == 0 ? 1 : 0;
                ParentAddressTabPage.Dispose();
                MainForm.AddNewAddressTab();
                MainForm.RefreshAddressTabs();
            }
        }

        /// <summary>
        /// Gets the number of contact tabs.
        /// </summary>
        /// <returns>The number of contact tabs.</returns>
        public int GetContactTabCount()
        {
            int count = 0;
            foreach (TabPage tabPage in tabContacts.TabPages)
            {
                // A tab page without child controls throws on Controls[0]; such pages are skipped
                // and not counted.
                try
                {
                    if (tabPage.Controls[0] is ContactsControl)
                    {
                        count++;
                    }
                }
                catch
                {
                }
            }

            return count;
        }

        /// <summary>
        /// Adds the contact.
        /// </summary>
        /// <param name="c">The c.</param>
        /// <returns></returns>
        public ContactTabPage AddContact(sceContact c, bool bSelectTab)
        {
            ContactTabPage contactTabPage = new ContactTabPage(c, this);
            tabContacts.TabPages.Add(contactTabPage);
            contactTabPage.Name = "Contact_" + c.ContactHashID;

            if (bSelectTab)
            {
                tabContacts.SelectedTab = contactTabPage;
            }

            return contactTabPage;
        }

        /// <summary>
        /// Adds the contact.
        /// </summary>
        /// <param name="c">The c.</param>
        /// <returns></returns>
        public ContactTabPage AddContact(sceContact c)
        {
            return AddContact(c, false);
        }

        /// <summary>
        /// Adds the new contact tab.
        /// </summary>
        public void AddNewContactTab()
        {
            // The None member is subtracted, leaving the number of usable contact types. For
            // example, an enum with four members allows three contact tabs.
            int ContactTypes = Enum.GetValues(typeof(sceContactTypes)).Length - 1; //None-Typ immer vorhanden

            int TabCount = 0;
            // A copy is walked, since disposing the "add contact" tab takes it out of the
            // collection; Mono would then skip the tab after it.
            foreach (TabPage tabPage in tabContacts.TabPages.Cast<TabPage>().ToList())
            {
                try
                {
                    if (tabPage.Controls[0] is ContactsControl)
                    {
                        TabCount++;
                    }
                    if (tabPage.Controls[0] is AddAddressContactControl)
                    {
                        // Any existing "add contact" tab is disposed so only one ever exists after
                        // this call.
                        tabPage.Dispose();
                    }
                }
                catch
                {
                }
            }

            // The "add contact" tab is offered only while fewer contacts exist than usable types.
            // With three types and three contacts, it is not shown.
            if (TabCount < ContactTypes)
            {
                TabPage tabPage = new TabPage(Language.AddContact);
                AddAddressContactControl uc = new AddAddressContactControl(Address, this);
                uc.Dock = DockStyle.Fill;

                tabPage.ImageIndex = 0;
                tabPage.Controls.Add(uc);
                tabContacts.TabPages.Add(tabPage);
            }
        }

        /// <summary>
        /// Handles the btnLoadData_Click event of the UC control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void btnLoadData_Click(object sender, EventArgs e)
        {
            // The main form stays disabled while the address lookup window is open; Show does not
            // block.
            ParentAddressTabPage.MainForm.Enabled = false;
            frmLoadAddress frmLoadAddress = new frmLoadAddress(this);
            frmLoadAddress.Show();
        }

        /// <summary>
        /// Handles the tbIdentificationNumber_Validated event of the UC control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void tbIdentificationNumber_Validated(object sender, EventArgs e)
        {
            if (!Address.AddressNumber.Equals(tbIdentificationNumber.Text))
            {
                Address.AddressNumber = tbIdentificationNumber.Text;

                // Unlike the other fields, this one marks any state other than New as Modified,
                // not only Current or Retrieve.
                if (Address.Context.State != sceObjectStates.New)
                {
                    Address.Context.State = sceObjectStates.Modified;
                }
            }
        }

        /// <summary>
        /// Handles the tbName1_Validated event of the UC control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void tbName1_Validated(object sender, EventArgs e)
        {
            if (!Address.Name1.Equals(tbName1.Text))
            {
                Address.Name1 = tbName1.Text;

                // Only Current or Retrieve addresses become Modified; a New address keeps its New
                // state so it is still created on save.
                if (Address.Context.State == sceObjectStates.Current || Address.Context.State == sceObjectStates.Retrieve)
                {
                    Address.Context.State = sceObjectStates.Modified;
                }
            }
        }

        /// <summary>
        /// Handles the cbTitle_Validated event of the UC control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void cbTitle_Validated(object sender, EventArgs e)
        {
            if (!Address.Title.Equals(cbTitle.Text))
            {
                Address.Title = cbTitle.Text;

                if (Address.Context.State == sceObjectStates.Current || Address.Context.State == sceObjectStates.Retrieve)
                {
                    Address.Context.State = sceObjectStates.Modified;
                }
            }
        }

        /// <summary>
        /// Handles the tbName2_Validated event of the UC control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void tbName2_Validated(object sender, EventArgs e)
        {
            if (!Address.Name2.Equals(tbName2.Text))
            {
                Address.Name2 = tbName2.Text;

                if (Address.Context.State == sceObjectStates.Current || Address.Context.State == sceObjectStates.Retrieve)
                {
                    Address.Context.State = sceObjectStates.Modified;
                }
            }
        }

        /// <summary>
        /// Handles the tbStreet_Validated event of the UC control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void tbStreet_Validated(object sender, EventArgs e)
        {
            if (!Address.Street.Equals(tbStreet.Text))
            {
                Address.Street = tbStreet.Text;

                if (Address.Context.State == sceObjectStates.Current || Address.Context.State == sceObjectStates.Retrieve)
                {
                    Address.Context.State = sceObjectStates.Modified;
                }
            }
        }

        /// <summary>
        /// Handles the tbStreetNumber_Validated event of the UC control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void tbStreetNumber_Validated(object sender, EventArgs e)
        {
            if (!Address.StreetNo.Equals(tbStreetNumber.Text))
            {
                Address.StreetNo = tbStreetNumber.Text;

                if (Address.Context.State == sceObjectStates.Current || Address.Context.State == sceObjectStates.Retrieve)
                {
                    Address.Context.State = sceObjectStates.Modified;
                }
            }
        }

        /// <summary>
        /// Handles the tbZipcode_Validated event of the UC control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void tbZipcode_Validated(object sender, EventArgs e)
        {
            if (!Address.PostalCode.Equals(tbZipcode.Text))
            {
                Address.PostalCode = tbZipcode.Text;

                if (Address.Context.State == sceObjectStates.Current || Address.Context.State == sceObjectStates.Retrieve)
                {
                    Address.Context.State = sceObjectStates.Modified;
                }
            }
        }

        /// <summary>
        /// Handles the tbCity_Validated event of the UC control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void tbCity_Validated(object sender, EventArgs e)
        {
            if (!Address.Location.Equals(tbCity.Text))
            {
                Address.Location = tbCity.Text;

                if (Address.Context.State == sceObjectStates.Current || Address.Context.State == sceObjectStates.Retrieve)
                {
                    Address.Context.State = sceObjectStates.Modified;
                }
            }
        }

        /// <summary>
        /// Handles the tbZipcodePOBox_Validated event of the UC control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void tbZipcodePOBox_Validated(object sender, EventArgs e)
        {
            if (!Address.PostalCodePOBox.Equals(tbZipcodePOBox.Text))
            {
                Address.PostalCodePOBox = tbZipcodePOBox.Text;

                if (Address.Context.State == sceObjectStates.Current || Address.Context.State == sceObjectStates.Retrieve)
                {
                    Address.Context.State = sceObjectStates.Modified;
                }
            }
        }

        /// <summary>
        /// Handles the tbPOBox_Validated event of the UC control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void tbPOBox_Validated(object sender, EventArgs e)
        {
            if (!Address.POBox.Equals(tbPOBox.Text))
            {
                Address.POBox = tbPOBox.Text;

                if (Address.Context.State == sceObjectStates.Current || Address.Context.State == sceObjectStates.Retrieve)
                {
                    Address.Context.State = sceObjectStates.Modified;
                }
            }
        }

        /// <summary>
        /// Handles the tbCounty_Validated event of the UC control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void tbCounty_Validated(object sender, EventArgs e)
        {
            if (!Address.CountyCode.Equals(tbCounty.Text))
            {
                Address.CountyCode = tbCounty.Text;

                if (Address.Context.State == sceObjectStates.Current || Address.Context.State == sceObjectStates.Retrieve)
                {
                    Address.Context.State = sceObjectStates.Modified;
                }
            }
        }

        private void FocusNext_KeyPress(object sender, KeyPressEventArgs e)
        {
            ParentAddressTabPage.MainForm.FocusNextInputControl(sender, e);
        }

        /// <summary>
        /// Handles the Click event of the btnDatabaseAdd control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void btnDatabaseAdd_Click(object sender, EventArgs e)
        {
            sceUserDatabase udb = new sceUserDatabase();

            sceAddress DBAdress = null;

            // The stored copy is first looked up by database ID. If that fails and an
            // identification number is entered, it is looked up by that number together with the
            // address type.
            DBAdress = udb.GetAddress(Address.DatabaseID);

            if (DBAdress == null && !string.IsNullOrEmpty(tbIdentificationNumber.Text))
            {
                DBAdress = udb.GetAddress(tbIdentificationNumber.Text, Address.Type);
            }

            if (DBAdress == null)
            {
                if (udb.CreateAddress(Address))
                {
                    MessageBox.Show(Language.MessageSaveSuccess, Language.MessageSubjectSuccess, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            else
            {
                DialogResult dialogResult = MessageBox.Show(Language.MessageReplaceAddress, Language.MessageSubjectReplace, MessageBoxButtons.OKCancel, MessageBoxIcon.Question);

                if (dialogResult == DialogResult.OK)
                {
                    // Replacing means deleting the stored copy and creating it again. The original
                    // CreatedOn is carried over so the record keeps its creation time.
                    udb.DeleteAddress(DBAdress);

                    Address.ModifiedOn = DateTime.Now;
                    Address.CreatedOn = DBAdress.CreatedOn;

                    if (udb.CreateAddress(Address))
                    {
                        MessageBox.Show(Language.MessageSaveSuccess, Language.MessageSubjectSuccess, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }

            // The database connection is closed on every path that does not throw, including when
            // the user cancels.
            udb.Disconnect();
        }

        /// <summary>
        /// Handles the Click event of the btnSaveAsDefault control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void btnSaveAsDefault_Click(object sender, EventArgs e)
        {
            // IsDefault stays set on the address even if the following save is cancelled or fails.
            Address.IsDefault = true;

            btnDatabaseAdd_Click(sender, e);
        }

        /// <summary>
        /// Handles the SelectedIndexChanged event of the cbAddressType control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void cbAddressType_SelectedIndexChanged(object sender, EventArgs e)
        {
            MainHeader m = ParentAddressTabPage.MainForm;
            // Changing the type renames this tab and refreshes all address tabs, because the set
            // of free types for the other tabs changes.
            Address.Type = (sceAddressTypes) ((KeyValueItem) cbAddressType.SelectedItem).ValueObject;
            if (Address.Context.State == sceObjectStates.Current || Address.Context.State == sceObjectStates.Retrieve)
            {
                Address.Context.State = sceObjectStates.Modified;
            }

            ParentAddressTabPage.Text = Data.AddressTypes[Address.Type];
            m.RefreshAddressTabs();
        }

        /// <summary>
        /// Handles the SelectedIndexChanged event of the cbCountry control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void cbCountry_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The selection can be null after a country code with no matching key, so the type is
            // checked before use.
            if (cbCountry.SelectedItem is KeyValueItem)
            {
                string countryCode = ((KeyValueItem) cbCountry.SelectedItem).Key;

                if (!countryCode.Equals(Address.CountryCode))
                {
                    Address.CountryCode = countryCode;
                    // The country code and the country name are updated together so they stay
                    // consistent.
                    Address.Country = ((KeyValueItem) cbCountry.SelectedItem).Value;

                    if (Address.Context.State == sceObjectStates.Current || Address.Context.State == sceObjectStates.Retrieve)
                    {
                        Address.Context.State = sceObjectStates.Modified;
                    }
                }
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
    }
}
