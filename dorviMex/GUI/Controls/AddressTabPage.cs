/*
 * Wraps one sceAddress in a tab page and fills the page with an AddressControl built from that
 * address and this page. The title is the display name that Data.AddressTypes gives for the
 * address's type. ContactsControl reads MainForm through AddressControl.ParentAddressTabPage to
 * move focus between inputs.
 */
using System;
using System.Windows.Forms;
using dorviMex.GUI.Forms;

namespace dorviMex.GUI.Controls
{
    public class AddressTabPage : TabPage
    {
        private Torrilix.Utilities.VCS.SCE.sceAddress _Address;
        public Torrilix.Utilities.VCS.SCE.sceAddress Address
        {
            get
            {
                return this._Address;
            }
            set
            {
                // Replacing the address here leaves the tab title and the AddressControl as the
                // constructor set them.
                this._Address = value;
            }
        }

        public MainHeader MainForm
        {
            get;
            set;
        }

        private AddressControl _AddressControl;
        public AddressControl AddressControl
        {
            get
            {
                return _AddressControl;
            }
        }

        public AddressTabPage(Torrilix.Utilities.VCS.SCE.sceAddress Address, MainHeader frmMain)
        {
            this._Address = Address;
            this.MainForm = frmMain;
            this.Text = dorviMex.Libraries.Data.AddressTypes[Address.Type];

            AddressControl addressControl = new AddressControl(Address, this);
            addressControl.Dock = DockStyle.Fill;
            addressControl.AutoSize = true;
            addressControl.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            addressControl.TabStop = true;
            this.Controls.Add(addressControl);

            this._AddressControl = addressControl;
        }
    }
}
