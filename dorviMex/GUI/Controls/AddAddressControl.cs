/*
 * Lets the user add an address to a header by choosing an address type and, optionally, an
 * existing address to copy. RefreshUI fills both dropdowns from the header's addresses. A click
 * either clones the template, copied contacts included, under the chosen type, or builds a blank
 * address with Source "User". It then adds the address to the header data and has the main form
 * add and rebuild its address tabs. The click handler does not call RefreshUI, so the lists change
 * only when RefreshUI is called again.
 */
namespace dorviMex.GUI.Controls
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using dorviMex.GUI.Forms;
    using dorviMex.Languages;
    using dorviMex.Libraries;
    using dorviMex.Properties;
    using Torrilix.Utilities.VCS.SCE;

    /// <summary>
    /// Adds an address to a header, either blank or cloned from an existing address. Only address
    /// types the header does not already have are offered.
    /// </summary>
    public class AddAddressControl : UserControl
    {
        private ComboBox cbAddressType;
        private ComboBox cbTemplateAddress;
        private IContainer components;
        /// <summary>
        /// The header whose AddressData supplies the templates and receives each new address.
        /// </summary>
        private sceHead Head;
        private MainHeader frmMain;
        private Button btnCreate;
        private Label lblAddressType;
        private Label lblTemplateAddress;

        /// <summary>
        /// Both fields are set before RefreshUI runs, because it reads Head. The labels get a colon
        /// appended to their localized text.
        /// </summary>
        public AddAddressControl(sceHead Head, MainHeader frmMain)
        {
            this.InitializeComponent();
            this.btnCreate.Text = Language.AddAddress;
            this.lblAddressType.Text = Language.AddressType + ":";
            this.lblTemplateAddress.Text = Language.TemplateAddress + ":";
            this.Head = Head;
            this.frmMain = frmMain;
            this.RefreshUI();
        }

        private void btnCreate_Click(object sender, EventArgs e)
        {
            // A template only counts when a type is also chosen; a template alone falls through to
            // the validation message.
            if ((this.cbTemplateAddress.SelectedItem is KeyValueItem) && (this.cbAddressType.SelectedItem is KeyValueItem))
            {
                sceAddress address = ((sceAddress)((KeyValueItem)this.cbTemplateAddress.SelectedItem).ValueObject).Clone();
                // The clone keeps the template's other data, its contacts included, but takes the
                // chosen type.
                address.Type = (sceAddressTypes)((KeyValueItem)this.cbAddressType.SelectedItem).ValueObject;
                address.Context.State = sceObjectStates.New;
                // The copied contacts are marked New as well, so they are handled as new along
                // with the copied address rather than as the template's own contacts.
                foreach (sceContact contact in address.Contacts)
                {
                    contact.Context.State = sceObjectStates.New;
                }
                // The address goes into the header data first; then the main form adds its tab and
                // rebuilds the tab list.
                this.Head.AddressData.AddAddress(address);
                this.frmMain.AddAddress(address, true);
                this.frmMain.AddNewAddressTab();
                this.frmMain.RefreshAddressTabs();
            }
            else if (this.cbAddressType.SelectedItem is KeyValueItem)
            {
                sceAddress address = new sceAddress((sceAddressTypes)((KeyValueItem)this.cbAddressType.SelectedItem).ValueObject);
                // Only blank addresses get Source set here; a clone keeps whatever Clone gives it.
                address.Source = "User";
                address.Context.State = sceObjectStates.New;
                this.Head.AddressData.AddAddress(address);
                this.frmMain.AddAddress(address, true);
                this.frmMain.AddNewAddressTab();
                this.frmMain.RefreshAddressTabs();
            }
            else
            {
                // Reached whenever no type is chosen. It shows the same validation text as the
                // contact control and adds nothing.
                MessageBox.Show(Language.MessageContactAddValidation, Language.MessageSubjectValidation, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// The designer container is disposed only on an explicit Dispose, not from the finalizer.
        /// The base call runs in both cases.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Both dropdowns use DropDownList, so SelectedItem is either a listed KeyValueItem or
        /// null. The button shows the house_add image before its right-aligned text.
        /// </summary>
        private void InitializeComponent()
        {
            this.cbTemplateAddress = new ComboBox();
            this.lblTemplateAddress = new Label();
            this.lblAddressType = new Label();
            this.cbAddressType = new ComboBox();
            this.btnCreate = new Button();
            base.SuspendLayout();
            this.cbTemplateAddress.Anchor = AnchorStyles.Top;
            this.cbTemplateAddress.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbTemplateAddress.FormattingEnabled = true;
            this.cbTemplateAddress.Location = new System.Drawing.Point(0x84, 0x2e);
            this.cbTemplateAddress.Name = "cbTemplateAddress";
            this.cbTemplateAddress.Size = new Size(0x79, 0x15);
            this.cbTemplateAddress.TabIndex = 7;
            this.lblTemplateAddress.Anchor = AnchorStyles.Top;
            this.lblTemplateAddress.AutoSize = true;
            this.lblTemplateAddress.Location = new System.Drawing.Point(0x13, 0x31);
            this.lblTemplateAddress.Name = "lblTemplateAddress";
            this.lblTemplateAddress.Size = new Size(0x63, 13);
            this.lblTemplateAddress.TabIndex = 6;
            this.lblTemplateAddress.Text = "lblTemplateAddress";
            this.lblAddressType.Anchor = AnchorStyles.Top;
            this.lblAddressType.AutoSize = true;
            this.lblAddressType.Location = new System.Drawing.Point(20, 0x13);
            this.lblAddressType.Name = "lblAddressType";
            this.lblAddressType.Size = new Size(0x4f, 13);
            this.lblAddressType.TabIndex = 5;
            this.lblAddressType.Text = "lblAddressType";
            this.cbAddressType.Anchor = AnchorStyles.Top;
            this.cbAddressType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbAddressType.FormattingEnabled = true;
            this.cbAddressType.Location = new System.Drawing.Point(0x84, 0x10);
            this.cbAddressType.Name = "cbAddressType";
            this.cbAddressType.Size = new Size(0x79, 0x15);
            this.cbAddressType.TabIndex = 4;
            this.btnCreate.Anchor = AnchorStyles.Top;
            this.btnCreate.Image = Resources.house_add;
            this.btnCreate.Location = new System.Drawing.Point(0x4a, 0x49);
            this.btnCreate.Name = "btnCreate";
            this.btnCreate.Size = new Size(0x87, 0x19);
            this.btnCreate.TabIndex = 8;
            this.btnCreate.Text = "btnCreate";
            this.btnCreate.TextAlign = ContentAlignment.MiddleRight;
            this.btnCreate.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.btnCreate.UseVisualStyleBackColor = true;
            this.btnCreate.Click += new EventHandler(this.btnCreate_Click);
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.btnCreate);
            base.Controls.Add(this.cbTemplateAddress);
            base.Controls.Add(this.lblTemplateAddress);
            base.Controls.Add(this.lblAddressType);
            base.Controls.Add(this.cbAddressType);
            base.Name = "AddAddressControl";
            base.Size = new Size(280, 0x76);
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        public void RefreshUI()
        {
            // Both lists are cleared first, so repeated refreshes do not list items twice. After
            // an add, the used type drops out of the type list and the new address becomes
            // available as a template.
            this.cbAddressType.Items.Clear();
            this.cbTemplateAddress.Items.Clear();
            List<sceAddressTypes> existingTypes = new List<sceAddressTypes>();
            foreach (sceAddress address in this.Head.AddressData.Addresses)
            {
                existingTypes.Add(address.Type);
                // Each address is listed under its type's display name, with the address itself as
                // the value the click handler clones.
                this.cbTemplateAddress.Items.Add(new KeyValueItem(Data.AddressTypes[address.Type], address));
            }
            foreach (string name in Enum.GetNames(typeof(sceAddressTypes)))
            {
                // "None" is never offered as a type.
                if (!name.Equals("None"))
                {
                    // Example: with enum names None, A and B and one address of type B, only A is
                    // added to the type list.
                    sceAddressTypes type = (sceAddressTypes)Enum.Parse(typeof(sceAddressTypes), name);
                    if (!existingTypes.Contains(type))
                    {
                        this.cbAddressType.Items.Add(new KeyValueItem(Data.AddressTypes[type], type));
                    }
                }
            }
        }
    }
}
