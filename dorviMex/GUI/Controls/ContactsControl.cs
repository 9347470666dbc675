/*
 * Edits one sceContact inside its ContactTabPage. The constructor copies the contact into the
 * boxes. Each box's Validated handler writes its text back and moves Context.State from New or
 * Saved to Changed. The combo box offers only contact types that no other contact of the same
 * address holds, and changing it retypes the contact and makes the AddressControl rebuild its
 * tabs. Deleting removes the contact and its page, then has the AddressControl add a tab and
 * rebuild the contact tabs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Torrilix.Utilities.VCS.SCE;
using dorviMex.Libraries;
using dorviMex.GUI.Forms;

namespace dorviMex.GUI.Controls
{
    public partial class ContactsControl : UserControl
    {
        public sceContact Contact { get; set; }
        public ContactTabPage ParentContactTabPage { get; set; }
        private MainHeader MainForm
        {
            get
            {
                return this.ParentContactTabPage.AddressControl.ParentAddressTabPage.MainForm;
            }
        }

        public ContactsControl(sceContact contact, ContactTabPage ContactTabPage)
        {
            // InitializeComponent must run first, because it creates the labels, boxes and combo
            // box that the following lines fill.
            InitializeComponent();
            Contact = contact;
            ParentContactTabPage = ContactTabPage;

            lblPrintingTypeName.Text = Languages.Language.PrintingContactTypeName + ":";
            lblTitle.Text = Languages.Language.ContactTitle + ":";
            lblFirstname.Text = Languages.Language.ContactFirstname + ":";
            lblLastname.Text = Languages.Language.ContactLastname + ":";
            lblTel.Text = Languages.Language.ContactTel + ":";
            lblMobile.Text = Languages.Language.ContactMobile + ":";
            lblFax.Text = Languages.Language.ContactFax + ":";
            lblEmail.Text = Languages.Language.ContactEmail + ":";
            lblContactType.Text = Languages.Language.ContactType + ":";

            // A stored PrintTitle wins. An empty one shows the type's display name, and
            // tbPrintingTypeName_Validated turns that name back into an empty PrintTitle if it is
            // left unchanged.
            if (!string.IsNullOrEmpty(contact.PrintTitle))
            {
                this.tbPrintingTypeName.Text = contact.PrintTitle;
            }
            else
            {
                this.tbPrintingTypeName.Text = dorviMex.Libraries.Data.ContactTypes[Contact.Type];
            }
            this.tbTitle.Text = contact.Title;
            this.tbFirstname.Text = contact.Firstname;
            this.tbLastname.Text = contact.Lastname;

            // If several entries share a type, the first one fills the box, because Validated
            // compares the box with the first entry and writes to it.
            foreach (sceCommunication com in contact.Communications.Reverse())
            {
                switch (com.Type)
                {
                    case sceComTypes.Email:
                        this.tbEmail.Text = com.Value;
                        break;
                    case sceComTypes.Fax:
                        this.tbFax.Text = com.Value;
                        break;
                    case sceComTypes.Mobile:
                        this.tbMobile.Text = com.Value;
                        break;
                    case sceComTypes.Tel:
                        this.tbTel.Text = com.Value;
                        break;
                    default:
                        break;
                }
            }
            toolTip.SetToolTip(btnDelete, Languages.Language.TooltipDeleteContact);

            // Runs after tbPrintingTypeName is filled. LoadContactTypes selects with the change
            // handler detached, so a custom print name set above survives.
            this.LoadContactTypes();

            // Each field name gets the contact's hash ID as a suffix, for example "tbTel_"
            // followed by the ID. Fields of two contacts then differ in name as long as their hash
            // IDs differ.
            string id = "_" + contact.ContactHashID;
            cbContactType.Name = "cbContactType" + id;
            tbPrintingTypeName.Name = "tbPrintingTypeName" + id;
            tbTitle.Name = "tbTitle" + id;
            tbFirstname.Name = "tbFirstname" + id;
            tbLastname.Name = "tbLastname" + id;
            tbTel.Name = "tbTel" + id;
            tbEmail.Name = "tbEmail" + id;
            tbMobile.Name = "tbMobile" + id;
            tbFax.Name = "tbFax" + id;
        }

        public void LoadContactTypes()
        {
            LoadContactTypes(Contact);
        }

        /// <summary>
        /// Fills the combo box with every type except None that no contact of the same address
        /// uses, plus the contact's own type, and selects the latter. Example: with types A, B and
        /// C, and the address holding contacts of types A and B, editing the B contact lists B,
        /// then C, in enum order.
        /// </summary>
        public void LoadContactTypes(sceContact ActualContact)
        {
            this.cbContactType.Items.Clear();

            List<sceContactTypes> existingTypes = new List<sceContactTypes>();
            foreach (sceContact item in ActualContact.ParentAddress.Contacts)
            {
                existingTypes.Add(item.Type);
            }

            KeyValueItem selectedItem = null;
            foreach (string item in Enum.GetNames(typeof(sceContactTypes)))
            {
                if (!item.Equals("None"))
                {
                    sceContactTypes ctype = (sceContactTypes)Enum.Parse(typeof(sceContactTypes), item);
                    KeyValueItem kvItem = new KeyValueItem(Data.ContactTypes[ctype], ctype);
                    // Types held by any contact of the address are left out here; the contact's
                    // own type is added by the next check.
                    if (!existingTypes.Contains(ctype))
                    {
                        this.cbContactType.Items.Add(kvItem);
                    }
                    if (ctype == ActualContact.Type)
                    {
                        selectedItem = kvItem;
                        this.cbContactType.Items.Add(kvItem);
                    }
                }
            }
            // Reached when the contact's type is None, which the loop skips, or has no name in the
            // enum. The item is appended so the box can still show the current type.
            if (selectedItem == null)
            {
                selectedItem = new KeyValueItem(Data.ContactTypes[ActualContact.Type], ActualContact.Type);
                this.cbContactType.Items.Add(selectedItem);
            }
            // The handler is detached while selecting, because it would write Contact.Type,
            // rebuild the contact tabs and overwrite tbPrintingTypeName with the type's display
            // name.
            this.cbContactType.SelectedIndexChanged -= cbContactType_SelectedIndexChanged;
            this.cbContactType.SelectedItem = selectedItem;
            this.cbContactType.SelectedIndexChanged += cbContactType_SelectedIndexChanged;
        }

        /// <summary>
        /// Writes only the first communication of the given type and adds a new entry when there is
        /// none. Callers call it only when the box differs from GetCom, which returns "" for a
        /// missing type, so an empty box never creates an empty entry.
        /// </summary>
        private void ChangeCom(sceComTypes ComType, string ComValue)
        {
            IEnumerable<sceCommunication> exComL = this.Contact.Communications.Where(c => c.Type == ComType);
            if (exComL.Count() == 0)
            {
                this.Contact.AddCommunication(new sceCommunication(ComType, ComValue));
            }
            else
            {
                exComL.First().Value = ComValue;
            }
        }

        /// <summary>
        /// Returns the first value of that type, which is the entry ChangeCom writes and the
        /// constructor shows. Returns "" when the contact has none.
        /// </summary>
        private string GetCom(sceComTypes Type)
        {
            foreach (sceCommunication com in Contact.Communications)
            {
                if (com.Type == Type)
                {
                    return com.Value;
                }
            }
            return "";
        }

        /// <summary>
        /// Shared by every input and the delete button. The main form, reached through the tab
        /// page, its AddressControl and that control's address tab page, picks the next input.
        /// </summary>
        private void FocusNext_KeyPress(object sender, KeyPressEventArgs e)
        {
            this.ParentContactTabPage.AddressControl.ParentAddressTabPage.MainForm.FocusNextInputControl(sender, e);
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(dorviMex.Languages.Language.MessageDeleteContact, dorviMex.Languages.Language.MessageSubjectDelete, MessageBoxButtons.YesNo, MessageBoxIcon.Stop) == DialogResult.Yes)
            {
                Contact.Delete();

                AddressControl ac = this.ParentContactTabPage.AddressControl;
                // Another page is selected first, because Mono keeps the index of a disposed
                // selected page.
                ac.ContactTabControl.SelectedIndex = ac.ContactTabControl.TabPages.IndexOf(this.ParentContactTabPage) == 0 ? 1 : 0;
                // Selection has already moved off this page: a page at index 0 hands it to index
                // 1, and a page at any other index, such as 2, hands it to index 0.
                this.ParentContactTabPage.Dispose();
                ac.AddNewContactTab();
                ac.RefreshContactTabs();
            }
        }

        private void cbContactType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // ValueObject holds the sceContactTypes and Key its display name, as built in
            // LoadContactTypes.
            Contact.Type = (sceContactTypes)((KeyValueItem)this.cbContactType.SelectedItem).ValueObject;
            this.ParentContactTabPage.Text = dorviMex.Libraries.Data.ContactTypes[Contact.Type];
            this.ParentContactTabPage.AddressControl.RefreshContactTabs();
            // Only the box is reset to the new type's name; Contact.PrintTitle changes when the
            // box is next validated.
            this.tbPrintingTypeName.Text = ((KeyValueItem)this.cbContactType.SelectedItem).Key;        
        }

        private void tbPrintingTypeName_Validated(object sender, EventArgs e)
        {
            // Text equal to the type's display name is stored as an empty PrintTitle, so the
            // constructor shows the type's name again. Any other text is stored as typed.
            if (!dorviMex.Libraries.Data.ContactTypes[Contact.Type].Equals(this.tbPrintingTypeName.Text))
            {
                Contact.PrintTitle = this.tbPrintingTypeName.Text;
            }
            else
            {
                Contact.PrintTitle = "";
            }

            // Only New or Saved move to Changed, and any other state stays. This handler marks the
            // contact even when the text matches what is stored.
            if (Contact.Context.State == sceObjectStates.New ||
                Contact.Context.State == sceObjectStates.Saved)
            {
                Contact.Context.State = sceObjectStates.Changed;
            }
        }

        private void tbTitle_Validated(object sender, EventArgs e)
        {
            // A null or empty stored title always counts as a change, so leaving an empty box with
            // Title null assigns "" and marks the contact Changed. The first and last name
            // handlers below follow the same rule.
            if (string.IsNullOrEmpty(Contact.Title) || !Contact.Title.Equals(this.tbTitle.Text))
            {
                Contact.Title = this.tbTitle.Text;
                if (Contact.Context.State == sceObjectStates.New ||
                    Contact.Context.State == sceObjectStates.Saved)
                {
                    Contact.Context.State = sceObjectStates.Changed;
                }
            }
        }

        private void tbFirstname_Validated(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(Contact.Firstname) || !Contact.Firstname.Equals(this.tbFirstname.Text))
            {
                Contact.Firstname = this.tbFirstname.Text;
                if (Contact.Context.State == sceObjectStates.New ||
                    Contact.Context.State == sceObjectStates.Saved)
                {
                    Contact.Context.State = sceObjectStates.Changed;
                }
            }
        }

        private void tbLastname_Validated(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(Contact.Lastname) || !Contact.Lastname.Equals(this.tbLastname.Text))
            {
                Contact.Lastname = this.tbLastname.Text;
                if (Contact.Context.State == sceObjectStates.New ||
                    Contact.Context.State == sceObjectStates.Saved)
                {
                    Contact.Context.State = sceObjectStates.Changed;
                }
            }
        }

        private void tbTel_Validated(object sender, EventArgs e)
        {
            // GetCom gives "" for a missing type, so an empty box with no Tel entry counts as no
            // change. With two Tel entries, only the first is compared and written.
            string com = GetCom(sceComTypes.Tel);
            if (!com.Equals(this.tbTel.Text))
            {
                ChangeCom(sceComTypes.Tel, this.tbTel.Text);
                if (Contact.Context.State == sceObjectStates.New ||
                    Contact.Context.State == sceObjectStates.Saved)
                {
                    Contact.Context.State = sceObjectStates.Changed;
                }
            }
        }

        private void tbMobile_Validated(object sender, EventArgs e)
        {
            string com = GetCom(sceComTypes.Mobile);
            if (!com.Equals(this.tbMobile.Text))
            {
                ChangeCom(sceComTypes.Mobile, this.tbMobile.Text);
                if (Contact.Context.State == sceObjectStates.New ||
                    Contact.Context.State == sceObjectStates.Saved)
                {
                    Contact.Context.State = sceObjectStates.Changed;
                }
            }
        }

        private void tbFax_Validated(object sender, EventArgs e)
        {
            string com = GetCom(sceComTypes.Fax);
            if (!com.Equals(this.tbFax.Text))
            {
                ChangeCom(sceComTypes.Fax, this.tbFax.Text);
                if (Contact.Context.State == sceObjectStates.New ||
                    Contact.Context.State == sceObjectStates.Saved)
                {
                    Contact.Context.State = sceObjectStates.Changed;
                }
            }
        }

        private void tbEmail_Validated(object sender, EventArgs e)
        {
            // Same comparison as for Tel, Mobile and Fax: a change marks the contact Changed only
            // from New or Saved.
            string com = GetCom(sceComTypes.Email);
            if (!com.Equals(this.tbEmail.Text))
            {
                ChangeCom(sceComTypes.Email, this.tbEmail.Text);
                if (Contact.Context.State == sceObjectStates.New ||
                    Contact.Context.State == sceObjectStates.Saved)
                {
                    Contact.Context.State = sceObjectStates.Changed;
                }
            }
        }
    }
}
