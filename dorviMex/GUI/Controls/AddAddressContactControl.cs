/*
 * Lets the user add a contact to one address by choosing a type and, optionally, an existing
 * contact to copy. RefreshUI fills both dropdowns from the address's contacts. A click either
 * clones the chosen template under the chosen type or builds a blank contact of that type. It then
 * adds the contact to the address and has the AddressControl add a tab and rebuild its tabs. The
 * click handler does not call RefreshUI, so the lists change only when RefreshUI is called again.
 */
namespace dorviMex.GUI.Controls
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using dorviMex.Languages;
    using dorviMex.Libraries;
    using Torrilix.Utilities.VCS.SCE;

    /// <summary>
    /// Adds a contact to one address, either blank or cloned from an existing contact of that
    /// address. Only contact types the address does not already have are offered.
    /// </summary>
    public class AddAddressContactControl : UserControl
    {
        /// <summary>
        /// The address read to fill both dropdowns and to which each new contact is added.
        /// </summary>
        private sceAddress Address;
        /// <summary>
        /// The owning control that shows each new contact and rebuilds its contact tabs.
        /// </summary>
        private AddressControl AddressControl;
        private ComboBox cbContactType;
        private ComboBox cbTemplateContact;
        private IContainer components;
        private Button btnCreate;
        private Label lblContactType;
        private Label lblTemplateContact;

        /// <summary>
        /// Both fields are set before RefreshUI runs, because it reads Address. The label texts
        /// replace the placeholders set in InitializeComponent.
        /// </summary>
        public AddAddressContactControl(sceAddress Address, AddressControl AddressControl)
        {
            this.InitializeComponent();
            this.lblContactType.Text = Language.ContactType;
            this.lblTemplateContact.Text = Language.TemplateContact;
            this.btnCreate.Text = Language.AddContact;
            this.AddressControl = AddressControl;
            this.Address = Address;
            this.RefreshUI();
        }

        private void btnCreate_Click(object sender, EventArgs e)
        {
            // A template only counts when a type is also chosen; a template alone falls through to
            // the validation message.
            if ((this.cbTemplateContact.SelectedItem is KeyValueItem) && (this.cbContactType.SelectedItem is KeyValueItem))
            {
                // The clone takes the chosen type and is marked New, so it is handled as a new
                // contact rather than as the template.
                sceContact contact = ((sceContact)((KeyValueItem)this.cbTemplateContact.SelectedItem).ValueObject).Clone();
                // The clone keeps the template's other data but takes the chosen type. While the
                // type list is current, no other contact of this address has that type.
                contact.Type = (sceContactTypes)((KeyValueItem)this.cbContactType.SelectedItem).ValueObject;
                contact.Context.State = sceObjectStates.New;
                // The contact goes into the address data first; then the UI adds its tab and
                // rebuilds the tab list.
                this.Address.AddContact(contact);
                this.AddressControl.AddContact(contact, true);
                this.AddressControl.AddNewContactTab();
                this.AddressControl.RefreshContactTabs();
            }
            else if (this.cbContactType.SelectedItem is KeyValueItem)
            {
                // The contact returned by AddContact is the one marked New and shown.
                sceContact contact = this.Address.AddContact(new sceContact((sceContactTypes)((KeyValueItem)this.cbContactType.SelectedItem).ValueObject));
                contact.Context.State = sceObjectStates.New;
                this.AddressControl.AddContact(contact, true);
                this.AddressControl.AddNewContactTab();
                this.AddressControl.RefreshContactTabs();
            }
            else
            {
                // Reached whenever no type is chosen. Nothing is added and both lists stay
                // unchanged.
                MessageBox.Show(Language.MessageContactAddValidation, Language.MessageSubjectValidation, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Both dropdowns use DropDownList, so only listed items can be picked. SelectedItem is
        /// therefore either a KeyValueItem or null, which is what the click handler tests.
        /// </summary>
        private void InitializeComponent()
        {
            this.cbTemplateContact = new ComboBox();
            this.lblTemplateContact = new Label();
            this.lblContactType = new Label();
            this.cbContactType = new ComboBox();
            this.btnCreate = new Button();
            base.SuspendLayout();
            this.cbTemplateContact.Anchor = AnchorStyles.Top;
            this.cbTemplateContact.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbTemplateContact.FormattingEnabled = true;
            this.cbTemplateContact.Location = new System.Drawing.Point(0x80, 0x2f);
            this.cbTemplateContact.Name = "cbTemplateContact";
            this.cbTemplateContact.Size = new Size(0x79, 0x15);
            this.cbTemplateContact.TabIndex = 11;
            this.lblTemplateContact.Anchor = AnchorStyles.Top;
            this.lblTemplateContact.AutoSize = true;
            this.lblTemplateContact.Location = new System.Drawing.Point(15, 50);
            this.lblTemplateContact.Name = "lblTemplateContact";
            this.lblTemplateContact.Size = new Size(0x62, 13);
            this.lblTemplateContact.TabIndex = 10;
            this.lblTemplateContact.Text = "lblTemplateContact";
            this.lblContactType.Anchor = AnchorStyles.Top;
            this.lblContactType.AutoSize = true;
            this.lblContactType.Location = new System.Drawing.Point(0x10, 20);
            this.lblContactType.Name = "lblContactType";
            this.lblContactType.Size = new Size(0x4e, 13);
            this.lblContactType.TabIndex = 9;
            this.lblContactType.Text = "lblContactType";
            this.cbContactType.Anchor = AnchorStyles.Top;
            this.cbContactType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbContactType.FormattingEnabled = true;
            this.cbContactType.Location = new System.Drawing.Point(0x80, 0x11);
            this.cbContactType.Name = "cbContactType";
            this.cbContactType.Size = new Size(0x79, 0x15);
            this.cbContactType.TabIndex = 8;
            this.btnCreate.Anchor = AnchorStyles.Top;
            this.btnCreate.Location = new System.Drawing.Point(0x41, 0x4a);
            this.btnCreate.Name = "btnCreate";
            this.btnCreate.Size = new Size(0x87, 0x17);
            this.btnCreate.TabIndex = 12;
            this.btnCreate.Text = "btnCreate";
            this.btnCreate.UseVisualStyleBackColor = true;
            this.btnCreate.Click += new EventHandler(this.btnCreate_Click);
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.btnCreate);
            base.Controls.Add(this.cbTemplateContact);
            base.Controls.Add(this.lblTemplateContact);
            base.Controls.Add(this.lblContactType);
            base.Controls.Add(this.cbContactType);
            base.Name = "AddAddressContactControl";
            base.Size = new Size(0x109, 0x6c);
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        public void RefreshUI()
        {
            // Both lists are cleared first, so repeated refreshes after an add do not list items
            // twice. The type just added then drops out of the type list.
            this.cbContactType.Items.Clear();
            this.cbTemplateContact.Items.Clear();
            List<sceContactTypes> existingTypes = new List<sceContactTypes>();
            // Each existing contact is listed as a template under its type's display name, with
            // the contact itself as the value the click handler clones.
            foreach (sceContact contact in this.Address.Contacts)
            {
                existingTypes.Add(contact.Type);
                this.cbTemplateContact.Items.Add(new KeyValueItem(Data.ContactTypes[contact.Type], contact));
            }
            foreach (string name in Enum.GetNames(typeof(sceContactTypes)))
            {
                // "None" is never offered as a type.
                if (!name.Equals("None"))
                {
                    // Example: with enum names None, A and B and one contact of type A, only B is
                    // added to the type list.
                    sceContactTypes type = (sceContactTypes)Enum.Parse(typeof(sceContactTypes), name);
                    if (!existingTypes.Contains(type))
                    {
                        this.cbContactType.Items.Add(new KeyValueItem(Data.ContactTypes[type], type));
                    }
                }
            }
        }
    }
}
