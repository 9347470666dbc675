/*
 * Wraps one sceContact in a tab page titled from Data.ContactTypes for the contact's type and
 * filled by a ContactsControl for that contact. ContactsControl uses the AddressControl given here
 * to rebuild the contact tabs and, through its ParentAddressTabPage, to reach the main form.
 */
using System;
using System.Windows.Forms;

namespace dorviMex.GUI.Controls
{
    public class ContactTabPage : TabPage
    {
        private Torrilix.Utilities.VCS.SCE.sceContact _Contact;
        public Torrilix.Utilities.VCS.SCE.sceContact Contact
        {
            get
            {
                return this._Contact;
            }
            set
            {
                // Setting Contact later neither retitles the page nor rebinds the ContactsControl,
                // which keeps the contact passed to the constructor.
                this._Contact = value;
            }
        }

        public AddressControl AddressControl
        {
            get;
            set;
        }

        private ContactsControl _ContactControl;
        public ContactsControl ContactControl
        {
            get
            {
                return _ContactControl;
            }
        }

        public ContactTabPage(Torrilix.Utilities.VCS.SCE.sceContact Contact, AddressControl AddressControl)
        {
            this._Contact = Contact;
            this.AddressControl = AddressControl;
            this.Text = dorviMex.Libraries.Data.ContactTypes[Contact.Type];

            ContactsControl newContactControl = new ContactsControl(Contact, this);
            newContactControl.Dock = DockStyle.Fill;
            this.Controls.Add(newContactControl);

            this._ContactControl = newContactControl;
        }
    }
}
