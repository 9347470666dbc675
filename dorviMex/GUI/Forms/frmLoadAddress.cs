/*
 * Lists the addresses stored in the local user database, previews the selected one with its
 * contacts, and on Accept or a double-click copies it into the address held by the AddressControl
 * given to the constructor. The database object is created, read and disconnected inside the
 * constructor's single load, so every later step works on the sceAddress objects kept as the list
 * items' keys. After copying, the address is marked Modified if it was Current or Retrieve, the
 * control reloads, and the form closes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Torrilix.Utilities.VCS.SCE;
using dorviMex.GUI.Controls;
using dorviMex.Languages;
using dorviMex.Libraries;

namespace dorviMex.GUI.Forms
{
    /// <summary>
    /// Lists the addresses of the local address database and copies the chosen one into an
    /// address page. The header dialog is disabled while this window is open and enabled again
    /// when it closes.
    /// </summary>
    public class frmLoadAddress : Form
    {
        /// <summary>
        /// Set once in the constructor; its Address is overwritten on accept, and its tab page's
        /// main form is re-enabled on close.
        /// </summary>
        private AddressControl AddressControl;

        public frmLoadAddress(AddressControl AddressControl)
        {
            InitializeComponent();
            this.AddressControl = AddressControl;

            // InitializeComponent sets no captions, so all visible texts come from the Language
            // resources here.
            this.Text = Language.LocalDB;
            lblAddresses.Text = Language.LoadAddress;
            btnAccept.Text = Language.Accept;
            btnClose.Text = Language.Close;

            LoadAddresses();
        }

        /// <summary>
        /// Clears list and details, then adds one item per stored address with the sceAddress as
        /// key and "type: Name1, Location" as text, e.g. Name1 "North Ltd" in "Riverside" shows as
        /// the type label + ": North Ltd, Riverside".
        /// </summary>
        private void LoadAddresses()
        {
            lbAddresses.Items.Clear();
            tbDetails.Text = "";

            sceUserDatabase udb = new sceUserDatabase();
            foreach (sceAddress address in udb.GetAddresses())
            {
                lbAddresses.Items.Add(new KeyValueItem(address, Data.AddressTypes[address.Type] + ": " + address.Name1 + ", " + address.Location));
            }
            udb.Disconnect();
        }

        /// <summary>
        /// Null when nothing is selected; otherwise the KeyObject of the KeyValueItem that
        /// LoadAddresses added.
        /// </summary>
        private sceAddress SelectedAddress
        {
            get { return lbAddresses.SelectedItem == null ? null : (sceAddress)((KeyValueItem)lbAddresses.SelectedItem).KeyObject; }
        }

        /// <summary>
        /// With no selection the previous preview text is left unchanged.
        /// </summary>
        private void lbAddresses_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (SelectedAddress != null)
            {
                // The assignment replaces the old preview; contacts are then appended with CRLF,
                // which a multiline TextBox needs for a line break.
                tbDetails.Text = Data.GetAddressDescription(SelectedAddress);
                foreach (sceContact contact in SelectedAddress.Contacts)
                {
                    tbDetails.Text += "\r\n" + Data.GetContactDescription(contact);
                }
            }
        }

        /// <summary>
        /// The stored fields replace those of the page's address; stored contacts of a type the
        /// address does not have yet, or has only as an empty contact, are added as new contacts.
        /// </summary>
        private void btnAccept_Click(object sender, EventArgs e)
        {
            // The list's DoubleClick is wired here too and may fire with nothing selected; then
            // nothing changes and the form stays open.
            sceAddress stored = SelectedAddress;
            if (stored == null)
            {
                return;
            }

            // Values are written into the control's existing sceAddress object rather than
            // replacing it, DatabaseID included.
            sceAddress address = AddressControl.Address;
            address.AddressNumber = stored.AddressNumber;
            address.Title = stored.Title;
            address.Name1 = stored.Name1;
            address.Name2 = stored.Name2;
            address.Street = stored.Street;
            address.StreetNo = stored.StreetNo;
            address.PostalCode = stored.PostalCode;
            address.Location = stored.Location;
            address.PostalCodePOBox = stored.PostalCodePOBox;
            address.POBox = stored.POBox;
            address.CountyCode = stored.CountyCode;
            address.CountryCode = stored.CountryCode;
            address.Country = stored.Country;
            address.DatabaseID = stored.DatabaseID;

            // A stored type the page lacks gets a clone; a type the page holds with a filled
            // contact is skipped; of two stored contacts of one type only the first is added,
            // since Any then finds it.
            foreach (sceContact storedContact in stored.Contacts)
            {
                // A contact of that type that holds nothing, such as a new address's default
                // sales contact, gives way to the stored one.
                sceContact empty = address.Contacts.FirstOrDefault(c => c.Type == storedContact.Type && string.IsNullOrEmpty(c.Firstname) && string.IsNullOrEmpty(c.Lastname) && c.Communications.All(com => string.IsNullOrEmpty(com.Value)));
                if (empty != null)
                {
                    empty.Delete();
                }
                if (!address.Contacts.Any(c => c.Type == storedContact.Type))
                {
                    sceContact contact = address.AddContact(storedContact.Clone());
                    // The state is set on the object AddContact returns.
                    contact.Context.State = sceObjectStates.New;
                }
            }

            // Other states, such as New, stay as they are.
            if (address.Context.State == sceObjectStates.Current || address.Context.State == sceObjectStates.Retrieve)
            {
                address.Context.State = sceObjectStates.Modified;
            }

            AddressControl.LoadAddress();
            Close();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Handled on FormClosed rather than in the buttons, so closing by the title bar also
        /// re-enables the main form.
        /// </summary>
        private void frmLoadAddress_FormClosed(object sender, FormClosedEventArgs e)
        {
            AddressControl.ParentAddressTabPage.MainForm.Enabled = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblAddresses = new System.Windows.Forms.Label();
            this.lbAddresses = new System.Windows.Forms.ListBox();
            this.tbDetails = new System.Windows.Forms.TextBox();
            this.btnAccept = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblAddresses
            // 
            this.lblAddresses.AutoSize = true;
            this.lblAddresses.Location = new System.Drawing.Point(12, 9);
            this.lblAddresses.Name = "lblAddresses";
            // 
            // lbAddresses
            // 
            this.lbAddresses.Location = new System.Drawing.Point(12, 28);
            this.lbAddresses.Name = "lbAddresses";
            this.lbAddresses.Size = new System.Drawing.Size(260, 264);
            this.lbAddresses.TabIndex = 0;
            this.lbAddresses.SelectedIndexChanged += new System.EventHandler(this.lbAddresses_SelectedIndexChanged);
            this.lbAddresses.DoubleClick += new System.EventHandler(this.btnAccept_Click);
            // 
            // tbDetails
            // 
            this.tbDetails.Location = new System.Drawing.Point(284, 28);
            this.tbDetails.Multiline = true;
            this.tbDetails.Name = "tbDetails";
            this.tbDetails.ReadOnly = true;
            this.tbDetails.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbDetails.Size = new System.Drawing.Size(300, 264);
            this.tbDetails.TabIndex = 1;
            // 
            // btnAccept
            // 
            this.btnAccept.Location = new System.Drawing.Point(284, 302);
            this.btnAccept.Name = "btnAccept";
            this.btnAccept.Size = new System.Drawing.Size(96, 28);
            this.btnAccept.TabIndex = 2;
            this.btnAccept.Click += new System.EventHandler(this.btnAccept_Click);
            // 
            // btnClose
            // 
            this.btnClose.Image = global::dorviMex.Properties.Resources.cancel;
            this.btnClose.Location = new System.Drawing.Point(488, 302);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(96, 28);
            this.btnClose.TabIndex = 3;
            this.btnClose.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // frmLoadAddress
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(596, 342);
            this.Controls.Add(this.lblAddresses);
            this.Controls.Add(this.lbAddresses);
            this.Controls.Add(this.tbDetails);
            this.Controls.Add(this.btnAccept);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "frmLoadAddress";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmLoadAddress_FormClosed);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblAddresses;
        private System.Windows.Forms.ListBox lbAddresses;
        private System.Windows.Forms.TextBox tbDetails;
        private System.Windows.Forms.Button btnAccept;
        private System.Windows.Forms.Button btnClose;
    }
}
