/*
 * Builds and fills the project header dialog: a tab control with pages for project data,
 * addresses, texts, vendor communication, history and linked documents, and, when the project has
 * a server document, position flags, assignments and versioning. The constructor first creates
 * every control through InitializeComponent, which lays out each page in its own Initialize method
 * and wires the page handlers. It then reads the header with the server data merged into sceDoc
 * and sets the main captions. Pages fill only when they are entered, and a per-page flag such as
 * bLoadedAddresses stops a second load; the first page is loaded from the Load event instead. The
 * address page holds a nested tab control with one AddressTabPage per header address, plus one
 * page for adding an address, and the controls on those pages are given this form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using RalveVio.ProcessFlow.UI.Controls;
using Torrilix.Utilities.VCS.SCE;
using Torrilix.Utilities.VCS.SCE.ProcessFlow;
using Torrilix.Utilities.WinControls;
using Torrilix.Utilities.XceedComponents;
using dorviMex.GUI.Controls;
using dorviMex.Languages;

namespace dorviMex.GUI.Forms
{
    /// <summary>
    /// The header dialog's construction: its controls, the loading of the header and the server
    /// document, the captions and the address tabs.
    /// </summary>
    public partial class MainHeader : Form
    {
        #region Data

        /// <summary>
        /// The header of the current project, with the server document's data merged in.
        /// </summary>
        private sceDocument sceDoc;

        /// <summary>
        /// Texts entered on the texts tab, keyed by text ID followed by the language code.
        /// </summary>
        private Dictionary<string, Texts> ChangedTexts;

        /// <summary>
        /// Created new in the constructor, so each dialog has its own instance.
        /// </summary>
        private ErrorHandler ErrorHandler;
        private User currentUser;
        private BindingList<DocumentFlag> BackupAutoFlags;
        private FilesTable FilesControl;

        private List<XceedAutoSize> lstColSizesAdmins;
        private List<XceedAutoSize> lstColSizesEditors;
        private List<XceedAutoSize> lstColSizesViewers;
        private List<XceedAutoSize> lstColSizesFlagRules;

        /// <summary>
        /// Load guards named after the pages. bLoadedAddresses shows the pattern:
        /// tabAddresses_Enter builds the address tabs only while the flag is false and then sets
        /// it, so returning to the page does not add the tabs a second time.
        /// </summary>
        private bool bLoadedProject;
        private bool bLoadedTexts;
        private bool bLoadedAddresses;
        private bool bLoadedVendorCom;
        private bool bLoadedHistory;
        private bool bLoadedLinks;
        private bool bLoadedPositionSettings;
        private bool bLoadedAssignments;
        private bool bLoadedVersioning;
        private bool bFoundCurrent;
        private bool eventHookedUp;

        #endregion Data

        /// <summary>
        /// Loads the server document of the project, if it has one, and the header it is merged
        /// into. The pages that need the server document are removed when there is none.
        /// </summary>
        public MainHeader()
        {
            // This must run first, because every control the later steps touch, such as cbArchived
            // and the four tab pages, is created in it; before this call those fields are still
            // null.
            InitializeComponent();

            Plugin.AttachDocument();
            // Reads the structure from the application object and merges the server document's
            // data into it. The result is the sceDoc that the pages and the address tabs read
            // from, including sceDoc.Head for the address count.
            sceDoc = Plugin.UpdateDataToSCEDocument(sceStructure.Read(Plugin.ApplicationSCE));
            // Starts empty for every dialog, so entries from an earlier dialog are never carried
            // into this one.
            ChangedTexts = new Dictionary<string, Texts>();
            ErrorHandler = new ErrorHandler();

            // Only the title, page captions and bottom buttons are set here; the controls on each
            // page get their texts from the SetLanguage methods for that page.
            SetLanguageMainWindow();

            // With no server document, the pages that depend on one are taken out. Disposing a
            // TabPage also removes it from tabMain, so the links, position, assignment and
            // versioning pages drop out of the dialog entirely rather than staying empty. Their
            // captions were already set in SetLanguageMainWindow, which touches them before this
            // check.
            if (Plugin.CurrentDocument == null)
            {
                // The archived box is only hidden, not disposed, so the cbArchived field still
                // refers to a live control on the project page.
                cbArchived.Visible = false;
                tpLinks.Dispose();
                dbtpPositionSettings.Dispose();
                dbtpAssignments.Dispose();
                dbtpVersioning.Dispose();
            }
        }

        #region Captions

        private void SetLanguageMainWindow()
        {
            // The read-only note is added in parentheses only while the plugin is in read-only
            // mode. In that case the title reads the MainWindow text, then " (", the ReadOnlyMode
            // text and ")"; otherwise nothing is appended.
            Text = Language.MainWindow + (Plugin.InReadonlyMode ? " (" + Language.ReadOnlyMode + ")" : "");
            tpProjectInfo.Text = Language.tabProjectInfo;
            tpAddresses.Text = Language.tabAddresses;
            tpTexts.Text = Language.tabTexts;
            tpVendorCom.Text = Language.tabVendorCom;
            tpHistory.Text = Language.tabHistory;
            // The links page is captioned with the general Documents text rather than a tab text
            // of its own.
            tpLinks.Text = Language.Documents;
            dbtpPositionSettings.Text = Language.tabPositionSettings;
            dbtpAssignments.Text = Language.tabAssignments;
            dbtpVersioning.Text = Language.Versioning;
            btnSave.Text = Language.Save;
            btnClose.Text = Language.Close;
            // The attachment buttons sit on the links page but are captioned here together with
            // the main window, not in a page method.
            btnAttachmentAdd.Text = Language.AddFlagRuleAdd;
            btnAttachmentDelete.Text = Language.Delete;
        }

        /// <summary>
        /// Captions for the project page. Each field label gets a colon after its language text,
        /// while the archived check box carries its own text with no colon, because it has no
        /// separate label.
        /// </summary>
        private void SetLanguageTabProjectInfo()
        {
            lblProjectNo.Text = Language.ProjectNo + ":";
            lblProjectName.Text = Language.ProjectName + ":";
            lblCreatedOn.Text = Language.CreatedOn + ":";
            lblEditedOn.Text = Language.EditedOn + ":";
            lblValidUntil.Text = Language.ValidUntil + ":";
            lblNotes.Text = Language.ProjectNotes + ":";
            lblDocumentCurrency.Text = Language.DocumentCurrency + ":";
            lblVAT.Text = Language.VAT + ":";
            cbArchived.Text = Language.Archived;
            lblPhases.Text = Language.Phases + ":";
        }

        /// <summary>
        /// Sets the headers of the four text grid columns. The details label reuses the details
        /// column text, followed by a colon.
        /// </summary>
        private void SetLanguageTabTexts()
        {
            colTextId.HeaderText = Language.TextsColID;
            colTextName.HeaderText = Language.TextsColName;
            colTextLanguage.HeaderText = Language.TextsColLanguage;
            colText.HeaderText = Language.TextsColDetails;
            lblTextDetails.Text = Language.TextsColDetails + ":";
        }

        /// <summary>
        /// Captions for the vendor page: the container group box, its three field labels, the
        /// description line and the four vendor grid headers.
        /// </summary>
        private void SetLanguageTabVendorCom()
        {
            gbContainerInformation.Text = Language.ProjectContainerInformation;
            lblOrderNo.Text = Language.OrderNo + ":";
            lblDocumentType.Text = Language.DocumentType + ":";
            lblDeliveryDate.Text = Language.DeliveryDate + ":";
            lblVendorComDescription.Text = Language.VendorComDescription;
            colVendorComShort.HeaderText = Language.VendorColShort;
            colVendorComName.HeaderText = Language.VendorColName;
            colVendorComAddressType.HeaderText = Language.VendorColAddressType;
            colVendorCustomerNumber.HeaderText = Language.VendorColCustNo;
        }

        /// <summary>
        /// Sets only the page caption, which SetLanguageMainWindow also sets.
        /// </summary>
        private void SetLanguageTabHistory()
        {
            tpHistory.Text = Language.tabHistory;
        }

        /// <summary>
        /// Captions for the position flag page, covering the flag list, the new-flag field, the
        /// detail group and the add and remove buttons for flags and flag rules. The arrow buttons
        /// keep the glyphs they get in InitializePositionSettings.
        /// </summary>
        private void SetLanguageDbTabPositionSettings()
        {
            lblAvailableFlags.Text = Language.PositionAvailableFlags + ":";
            lblNewFlag.Text = Language.PositionNewFlag + ":";
            btnAddFlag.Text = Language.AddFlagRuleAdd;
            btnRemoveFlag.Text = Language.Delete;
            gbFlagDetails.Text = Language.PositionFlagDetails;
            lblFlagDetailName.Text = Language.PositionFlagName + ":";
            cbStopFurtherDetection.Text = Language.PositionStopFurtherFlagDetection;
            lblFlagRules.Text = Language.PositionFlagRules + ":";
            btnAddFlagRule.Text = Language.AddFlagRule;
            btnRemoveFlagRule.Text = Language.Delete;
        }

        /// <summary>
        /// Captions for the assignment page labels and the history button. The value labels beside
        /// them get no caption here, because they show data rather than text.
        /// </summary>
        private void SetLanguageDbTabAssignments()
        {
            lblTarget.Text = Language.AssignmentsTarget + ":";
            lblApprovedOn.Text = Language.AssignmentsApprovedOn + ":";
            lblDeadlineDate.Text = Language.AssignmentsDeadlineDate + ":";
            lblRequestingUser.Text = Language.AssignmentsRequestingUser + ":";
            lblApprovingUser.Text = Language.AssignmentsApprovingUser + ":";
            lblClassifications.Text = Language.AssignmentsClassifications + ":";
            gbFiles.Text = Language.AssignmentsAttachedFiles;
            lblMessage.Text = Language.AssignmentsMessage + ":";
            lblAdmins.Text = Language.AssignmentsAdmins + ":";
            lblEditors.Text = Language.AssignmentsEditors + ":";
            lblViewers.Text = Language.AssignmentsViewers + ":";
            btnHistory.Text = Language.AssignmentsBtnHistory;
        }

        /// <summary>
        /// Captions for the versioning page: the grid label, the information group with its five
        /// field labels, and the three action buttons.
        /// </summary>
        private void SetLanguageDbTabVersioning()
        {
            lblVersions.Text = Language.Versions + ":";
            gbVersionInformation.Text = Language.VersionInformation;
            lblVersionCreatedBy.Text = Language.CreatedBy + ":";
            lblVersionCreatedOn.Text = Language.CreatedOn + ":";
            lblVersionNumber.Text = Language.VersionNumber + ":";
            lblVersionName.Text = Language.Name + ":";
            lblVersionComment.Text = Language.Comment + ":";
            btnOpenVersion.Text = Language.OpenVersion;
            btnCreateAsNewVersion.Text = Language.CreateAsNewVersion;
            btnCreateAsNewWorkflow.Text = Language.CreateAsNewWorkflow;
        }

        #endregion Captions

        #region Addresses

        /// <summary>
        /// Builds one tab per header address and the tab for a new address, once per form.
        /// </summary>
        private void tabAddresses_Enter(object sender, EventArgs e)
        {
            // Without this guard, each visit to the page would append another AddressTabPage for
            // every header address. The new-address tab alone would not multiply, because
            // AddNewAddressTab replaces it.
            if (!bLoadedAddresses)
            {
                // Header addresses are added in list order and none is selected, so the selection
                // is not moved from tab to tab while the batch loads.
                foreach (sceAddress address in sceDoc.Head.AddressData.Addresses)
                {
                    AddAddress(address, false);
                }
                // Called after the loop, so the new-address tab sits after all address tabs.
                AddNewAddressTab();
                bLoadedAddresses = true;
            }
        }

        /// <summary>
        /// Wraps one address in an AddressTabPage that is given this form, and appends it to
        /// tabAddresses. If the new-address tab already exists, the new page lands after it;
        /// calling AddNewAddressTab afterwards disposes that tab and adds it again, which puts it
        /// back at the end. When bSelectTab is true, the new page is brought to the front.
        /// </summary>
        public void AddAddress(sceAddress Address, bool bSelectTab)
        {
            AddressTabPage addressTabPage = new AddressTabPage(Address, this);
            tabAddresses.TabPages.Add(addressTabPage);

            if (bSelectTab)
            {
                tabAddresses.SelectedTab = addressTabPage;
            }
        }

        /// <summary>
        /// Replaces the tab for a new address, which is offered only while an address type is
        /// still free.
        /// </summary>
        public void AddNewAddressTab()
        {
            // The pages are copied into a new list first, because disposing a page removes it from
            // tabAddresses.TabPages, and enumerating that collection directly while it changes
            // would fail. Every page that is not an AddressTabPage is dropped; the only such page
            // added in this form is an earlier new-address tab.
            foreach (TabPage tabPage in new List<TabPage>(tabAddresses.TabPages.Cast<TabPage>()))
            {
                if (!(tabPage is AddressTabPage))
                {
                    tabPage.Dispose();
                }
            }

            // None is never an address type of its own.
            if (sceDoc.Head.AddressData.Addresses.Count < Enum.GetNames(typeof(sceAddressTypes)).Length - 1)
            {
                // The new-address page is offered only while there are fewer addresses than the
                // enum's names minus one. For example, if the enum has five names, the page is
                // shown for zero to three addresses and left out once a fourth exists.
                TabPage tabPage = new TabPage(Language.AddAddress);
                // The control gets sceDoc.Head and this form. It is the only control on its page,
                // and RefreshAddressTabs relies on that when it reads Controls[0].
                AddAddressControl uc = new AddAddressControl(sceDoc.Head, this);
                uc.Dock = DockStyle.Fill;
                tabPage.Controls.Add(uc);
                tabAddresses.TabPages.Add(tabPage);
            }
        }

        /// <summary>
        /// Updates every page in tabAddresses: each address page reloads its list of address types,
        /// and any other page is treated as the new-address page. The cast needs each non-address
        /// page's first control to be an AddAddressControl, which holds as long as AddNewAddressTab
        /// is the only thing that adds such pages.
        /// </summary>
        public void RefreshAddressTabs()
        {
            foreach (TabPage tabPage in tabAddresses.TabPages)
            {
                if (tabPage is AddressTabPage)
                {
                    ((AddressTabPage)tabPage).AddressControl.LoadAddressTypes();
                }
                else
                {
                    ((AddAddressControl)tabPage.Controls[0]).RefreshUI();
                }
            }
        }

        /// <summary>
        /// Reloads every address tab, so the customer number rows follow the vendor grid.
        /// </summary>
        private void LoadAddresses()
        {
            // Only the address pages reload their address from the header. The new-address page
            // has no loaded address, so the type check skips it.
            foreach (TabPage tabPage in tabAddresses.TabPages)
            {
                if (tabPage is AddressTabPage)
                {
                    ((AddressTabPage)tabPage).AddressControl.LoadAddress();
                }
            }
        }

        #endregion Addresses

        /// <summary>
        /// Asks a Yes/No/Cancel question using the save-header message texts and returns the button
        /// the user chose unchanged; the caller decides what each answer does.
        /// </summary>
        private DialogResult AskToSaveHeader()
        {
            return MessageBox.Show(Language.MessageSaveHeaderChangesBody, Language.MessageSaveHeaderChangesSubject, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
        }

        /// <summary>
        /// Runs once, when the form is first shown.
        /// </summary>
        private void MainHeader_Load(object sender, EventArgs e)
        {
            // The first page is shown without an Enter event, so it is loaded here.
            tpProjectInfo_Enter(sender, e);
        }

        /// <summary>
        /// Only closes the form; nothing is saved in this handler.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Releases the component container along with the form. The child controls, including the
        /// tab pages still in tabMain, are disposed by base.Dispose as part of the standard Control
        /// disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region View

        /// <summary>
        /// Set by InitializeComponent; Dispose checks it for null before releasing it.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Creates the pages of the dialog and wires the handlers of the partial files.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.tabMain = new TabControl();
            this.pnlButtons = new Panel();
            this.btnSave = new Button();
            this.btnClose = new Button();
            this.tpProjectInfo = new TabPage();
            this.tpAddresses = new TabPage();
            this.tpTexts = new TabPage();
            this.tpVendorCom = new TabPage();
            this.tpHistory = new TabPage();
            this.tpLinks = new TabPage();
            this.dbtpPositionSettings = new TabPage();
            this.dbtpAssignments = new TabPage();
            this.dbtpVersioning = new TabPage();
            this.SuspendLayout();
            // 
            // tabMain
            // 
            this.tabMain.Dock = DockStyle.Fill;
            this.tabMain.Name = "tabMain";
            this.tabMain.TabPages.AddRange(new TabPage[] { this.tpProjectInfo, this.tpAddresses, this.tpTexts, this.tpVendorCom, this.tpHistory, this.tpLinks, this.dbtpPositionSettings, this.dbtpAssignments, this.dbtpVersioning });
            this.tabMain.TabIndex = 0;
            foreach (TabPage tabPage in this.tabMain.TabPages)
            {
                // The pages get their final size only when shown; the anchored controls are
                // placed for this one.
                tabPage.Size = new Size(812, 554);
            }
            // 
            // pnlButtons
            // 
            this.pnlButtons.Controls.Add(this.btnSave);
            this.pnlButtons.Controls.Add(this.btnClose);
            this.pnlButtons.Dock = DockStyle.Bottom;
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new Size(820, 40);
            this.pnlButtons.TabIndex = 1;
            this.btnSave.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnSave.Location = new Point(608, 7);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new Size(96, 26);
            this.btnSave.TabIndex = 0;
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            this.btnClose.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnClose.Image = Properties.Resources.cancel;
            this.btnClose.Location = new Point(712, 7);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(96, 26);
            this.btnClose.TabIndex = 1;
            this.btnClose.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.btnClose.Click += new EventHandler(this.btnClose_Click);

            InitializeProjectInfo();
            InitializeAddresses();
            InitializeTexts();
            InitializeVendorCom();
            InitializeHistoryAndLinks();
            InitializePositionSettings();
            InitializeAssignments();
            InitializeVersioning();
            // 
            // MainHeader
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(820, 620);
            this.Controls.Add(this.tabMain);
            this.Controls.Add(this.pnlButtons);
            this.MinimumSize = new Size(700, 500);
            this.Name = "MainHeader";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Load += new EventHandler(this.MainHeader_Load);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Places a label and its control on a page; Tab and Enter move on from the control.
        /// </summary>
        private void AddField(Control Page, Label Label, Control Field, int X, int Y, int Width)
        {
            // The label sizes itself to its text, so a longer translated caption is not cut off.
            Label.AutoSize = true;
            // The label is moved 3 px down so its text lines up with the text inside the field
            // beside it, which keeps the given Y.
            Label.Location = new Point(X, Y + 3);
            Page.Controls.Add(Label);
            // When Field is null, only the label is placed.
            if (Field != null)
            {
                // Each field starts 130 px to the right of its label, so X = 12 puts the field at
                // 142 and X = 420 puts it at 550. This lines up the fields of each label column on
                // a page.
                Field.Location = new Point(X + 130, Y);
                // Only the width is set here, so the height stays at the control's default unless
                // the caller changes it afterwards, as happens for tbNotes, lbClassifications and
                // tbVersionComment.
                Field.Width = Width;
                // The key handler is attached to whatever control is passed in, including value
                // labels such as lblCreatedOnValue and lblTargetValue.
                Field.KeyPress += new KeyPressEventHandler(this.FocusNext_KeyPress);
                Page.Controls.Add(Field);
            }
        }

        /// <summary>
        /// Lays out the project page in two columns: labels at x 12 with fields at 142, and labels
        /// at x 420 with fields at 550. Rows are 26 px apart, starting at y 12, and the phase grid
        /// sits below the notes box.
        /// </summary>
        private void InitializeProjectInfo()
        {
            this.lblProjectNo = new Label();
            this.tbProjectNo = new TextBox();
            this.lblProjectName = new Label();
            this.tbProjectName = new TextBox();
            this.lblValidUntil = new Label();
            this.cbValidUntilEnabled = new CheckBox();
            this.dtpValidUntil = new DateTimePicker();
            this.lblCreatedOn = new Label();
            this.lblCreatedOnValue = new Label();
            this.lblEditedOn = new Label();
            this.lblEditedOnValue = new Label();
            this.lblDocumentCurrency = new Label();
            this.cbDocumentCurrency = new ComboBox();
            this.lblVAT = new Label();
            this.cbVAT = new ComboBox();
            this.cbArchived = new CheckBox();
            this.lblNotes = new Label();
            this.tbNotes = new TextBox();
            this.lblPhases = new Label();
            this.gridPhases = new Xceed.Grid.GridControl();
            this.insertionRow1 = new Xceed.Grid.InsertionRow();

            this.tpProjectInfo.Name = "tpProjectInfo";
            this.tpProjectInfo.Enter += new EventHandler(this.tpProjectInfo_Enter);
            AddField(this.tpProjectInfo, this.lblProjectNo, this.tbProjectNo, 12, 12, 250);
            AddField(this.tpProjectInfo, this.lblProjectName, this.tbProjectName, 12, 38, 250);
            // The valid-until row uses an 18 px check box as its field. The date picker is then
            // placed by hand just after it, at x 164, which is 142 + 18 + 4.
            AddField(this.tpProjectInfo, this.lblValidUntil, this.cbValidUntilEnabled, 12, 64, 18);
            // The date picker starts disabled; the check box in front of it gets
            // cbValidUntilEnabled_CheckedChanged a few lines further down.
            this.dtpValidUntil.Enabled = false;
            this.dtpValidUntil.Location = new Point(164, 64);
            this.dtpValidUntil.Name = "dtpValidUntil";
            this.dtpValidUntil.Width = 198;
            // The picker is placed without AddField, so it is given the same key handler by hand
            // to move focus like the other fields.
            this.dtpValidUntil.KeyPress += new KeyPressEventHandler(this.FocusNext_KeyPress);
            this.tpProjectInfo.Controls.Add(this.dtpValidUntil);
            // Notes span 526 px, from x 142 to 668, starting at y 116 below the valid-until and
            // archived rows. Later in this method the box becomes multiline and 60 px high, so its
            // bottom is at 176.
            AddField(this.tpProjectInfo, this.lblNotes, this.tbNotes, 12, 116, 526);
            // Currency and VAT share the right-hand column with the created and edited dates, on
            // rows 64 and 90 below the dates at 12 and 38; their fields run from 550 to 670.
            AddField(this.tpProjectInfo, this.lblDocumentCurrency, this.cbDocumentCurrency, 420, 64, 120);
            AddField(this.tpProjectInfo, this.lblVAT, this.cbVAT, 420, 90, 120);
            // The created and edited values are labels, so they are shown but cannot be edited.
            AddField(this.tpProjectInfo, this.lblCreatedOn, this.lblCreatedOnValue, 420, 12, 200);
            AddField(this.tpProjectInfo, this.lblEditedOn, this.lblEditedOnValue, 420, 38, 200);
            this.cbValidUntilEnabled.CheckedChanged += new EventHandler(this.cbValidUntilEnabled_CheckedChanged);
            // The VAT box is handled by a Leave handler, which runs when focus leaves it.
            this.cbVAT.Leave += new EventHandler(this.cbVAT_Leave);
            this.cbArchived.AutoSize = true;
            // The archived box has no label. It sits in the field column at x 142, under the
            // valid-until row, and is added without AddField because there is no label to place.
            this.cbArchived.Location = new Point(142, 92);
            this.cbArchived.KeyPress += new KeyPressEventHandler(this.FocusNext_KeyPress);
            this.tpProjectInfo.Controls.Add(this.cbArchived);
            this.tbNotes.Multiline = true;
            this.tbNotes.Height = 60;
            // Anchored left and right, the notes box grows with the width of the dialog.
            this.tbNotes.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblPhases.AutoSize = true;
            // The phase label sits 10 px under the notes box, which ends at 176.
            this.lblPhases.Location = new Point(12, 186);
            this.tpProjectInfo.Controls.Add(this.lblPhases);
            // 
            // gridPhases
            // 
            this.gridPhases.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            // The Xceed insertion row in the fixed header gives the phase grid a row at its top
            // for entering new phases.
            this.gridPhases.FixedHeaderRows.Add(this.insertionRow1);
            this.gridPhases.Location = new Point(12, 205);
            this.gridPhases.Name = "gridPhases";
            // At 320 px high from y 205, the grid ends at 525 inside the 554 px page size set in
            // InitializeComponent; the four-way anchor then stretches it together with the page.
            this.gridPhases.Size = new Size(780, 320);
            this.tpProjectInfo.Controls.Add(this.gridPhases);
        }

        /// <summary>
        /// The address page holds only the nested tab control, which fills the page; its tabs are
        /// added later by AddAddress and AddNewAddressTab.
        /// </summary>
        private void InitializeAddresses()
        {
            this.tabAddresses = new TabControl();
            this.tpAddresses.Name = "tpAddresses";
            this.tpAddresses.Enter += new EventHandler(this.tpAddresses_Enter);
            this.tabAddresses.Dock = DockStyle.Fill;
            this.tabAddresses.Name = "tabAddresses";
            this.tpAddresses.Controls.Add(this.tabAddresses);
        }

        /// <summary>
        /// The texts page: a grid of texts above a multiline details box, with the details label
        /// between them.
        /// </summary>
        private void InitializeTexts()
        {
            this.dgvTextTable = new DataGridView();
            this.colTextId = new DataGridViewTextBoxColumn();
            this.colTextName = new DataGridViewTextBoxColumn();
            this.colTextLanguage = new DataGridViewComboBoxColumn();
            this.colText = new DataGridViewTextBoxColumn();
            this.lblTextDetails = new Label();
            this.tbTextDetails = new TextBox();

            this.tpTexts.Name = "tpTexts";
            this.tpTexts.Enter += new EventHandler(this.tpTexts_Enter);
            // The ID and name columns are read-only, so only the language combo and the text
            // column can be edited in the grid.
            this.colTextId.ReadOnly = true;
            this.colTextId.Width = 80;
            this.colTextName.ReadOnly = true;
            this.colTextName.Width = 180;
            this.colTextLanguage.Width = 140;
            // The text column takes whatever width is left after the 80, 180 and 140 px columns
            // before it.
            this.colText.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            // Users cannot add or delete rows, so the grid keeps exactly the rows that are loaded
            // into it.
            this.dgvTextTable.AllowUserToAddRows = false;
            this.dgvTextTable.AllowUserToDeleteRows = false;
            this.dgvTextTable.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dgvTextTable.Columns.AddRange(new DataGridViewColumn[] { this.colTextId, this.colTextName, this.colTextLanguage, this.colText });
            this.dgvTextTable.Location = new Point(12, 12);
            this.dgvTextTable.Name = "dgvTextTable";
            this.dgvTextTable.RowHeadersVisible = false;
            this.dgvTextTable.Size = new Size(780, 330);
            // The label and the details box are anchored to the bottom and the grid to all four
            // sides, so any extra height from resizing goes to the grid.
            this.lblTextDetails.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.lblTextDetails.AutoSize = true;
            this.lblTextDetails.Location = new Point(12, 352);
            this.tbTextDetails.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            // The details box starts disabled.
            this.tbTextDetails.Enabled = false;
            this.tbTextDetails.Location = new Point(12, 370);
            this.tbTextDetails.Multiline = true;
            this.tbTextDetails.Name = "tbTextDetails";
            this.tbTextDetails.ScrollBars = ScrollBars.Vertical;
            this.tbTextDetails.Size = new Size(780, 150);
            this.tpTexts.Controls.Add(this.dgvTextTable);
            this.tpTexts.Controls.Add(this.lblTextDetails);
            this.tpTexts.Controls.Add(this.tbTextDetails);
        }

        /// <summary>
        /// The vendor page: a group box of container fields, a description line under it, and a
        /// vendor grid below that.
        /// </summary>
        private void InitializeVendorCom()
        {
            this.gbContainerInformation = new GroupBox();
            this.lblOrderNo = new Label();
            this.tbOrderNo = new TextBox();
            this.lblDocumentType = new Label();
            this.cbDocumentType = new ComboBox();
            this.lblDeliveryDate = new Label();
            this.tbDeliveryDate = new TextBox();
            this.lblVendorComDescription = new Label();
            this.dgvVendorCom = new DataGridView();
            this.colVendorComShort = new DataGridViewTextBoxColumn();
            this.colVendorComName = new DataGridViewTextBoxColumn();
            this.colVendorComAddressType = new DataGridViewComboBoxColumn();
            this.colVendorCustomerNumber = new DataGridViewTextBoxColumn();

            this.tpVendorCom.Name = "tpVendorCom";
            this.tpVendorCom.Enter += new EventHandler(this.tpVendorCom_Enter);
            this.gbContainerInformation.Location = new Point(12, 6);
            this.gbContainerInformation.Size = new Size(780, 104);
            this.gbContainerInformation.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            // Fields inside the group box use the group's own coordinates, so x 12 is measured
            // from the group's left edge rather than from the page.
            AddField(this.gbContainerInformation, this.lblOrderNo, this.tbOrderNo, 12, 20, 250);
            AddField(this.gbContainerInformation, this.lblDocumentType, this.cbDocumentType, 12, 46, 250);
            AddField(this.gbContainerInformation, this.lblDeliveryDate, this.tbDeliveryDate, 12, 72, 250);
            // SuggestAppend with a custom source both drops down matching entries and completes
            // the typed text, taking both from the box's AutoCompleteCustomSource list.
            this.tbDeliveryDate.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            this.tbDeliveryDate.AutoCompleteSource = AutoCompleteSource.CustomSource;
            this.tbDeliveryDate.Name = "tbDeliveryDate";
            this.tbDeliveryDate.Enter += new EventHandler(this.tbDeliveryDate_Enter);
            this.tbDeliveryDate.Leave += new EventHandler(this.tbDeliveryDate_Leave);
            this.lblVendorComDescription.Location = new Point(12, 116);
            this.lblVendorComDescription.Size = new Size(780, 30);
            this.lblVendorComDescription.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            // The columns are given names so they can be found by name in dgvVendorCom.Columns.
            // The short and name columns are read-only, while the address type and customer number
            // columns stay editable.
            this.colVendorComShort.Name = "colVendorComShort";
            this.colVendorComShort.ReadOnly = true;
            this.colVendorComName.Name = "colVendorComName";
            this.colVendorComName.ReadOnly = true;
            this.colVendorComName.Width = 200;
            this.colVendorComAddressType.Name = "colVendorComAddressType";
            this.colVendorComAddressType.Width = 180;
            this.colVendorCustomerNumber.Name = "colVendorCustomerNumber";
            // The customer number column fills the width left after the other three columns.
            this.colVendorCustomerNumber.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.dgvVendorCom.AllowUserToAddRows = false;
            this.dgvVendorCom.AllowUserToDeleteRows = false;
            this.dgvVendorCom.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dgvVendorCom.Columns.AddRange(new DataGridViewColumn[] { this.colVendorComShort, this.colVendorComName, this.colVendorComAddressType, this.colVendorCustomerNumber });
            this.dgvVendorCom.Location = new Point(12, 150);
            this.dgvVendorCom.Name = "dgvVendorCom";
            this.dgvVendorCom.RowHeadersVisible = false;
            this.dgvVendorCom.Size = new Size(780, 370);
            // Four grid events are wired: entering a cell, a committed value change, the editing
            // control being shown, and focus leaving the grid.
            this.dgvVendorCom.CellEnter += new DataGridViewCellEventHandler(this.dgvVendorCom_CellEnter);
            this.dgvVendorCom.CellValueChanged += new DataGridViewCellEventHandler(this.dgvVendorCom_CellValueChanged);
            this.dgvVendorCom.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(this.dgvVendorCom_EditingControlShowing);
            this.dgvVendorCom.Leave += new EventHandler(this.dgvVendorCom_Leave);
            this.tpVendorCom.Controls.Add(this.gbContainerInformation);
            this.tpVendorCom.Controls.Add(this.lblVendorComDescription);
            this.tpVendorCom.Controls.Add(this.dgvVendorCom);
        }

        /// <summary>
        /// The history page only gets its Enter handler here. The links page gets a label, a panel
        /// covering most of the page, and add and delete buttons along its bottom.
        /// </summary>
        private void InitializeHistoryAndLinks()
        {
            this.lblDocuments = new Label();
            this.pnlAttachments = new Panel();
            this.btnAttachmentAdd = new Button();
            this.btnAttachmentDelete = new Button();

            this.tpHistory.Name = "tpHistory";
            this.tpHistory.Enter += new EventHandler(this.tpHistory_Enter);
            this.tpLinks.Name = "tpLinks";
            this.tpLinks.Enter += new EventHandler(this.tpLinks_Enter);
            this.lblDocuments.AutoSize = true;
            this.lblDocuments.Location = new Point(12, 12);
            // The panel stretches with the page on all sides, while the buttons below it stay
            // pinned to the bottom-left corner.
            this.pnlAttachments.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.pnlAttachments.Location = new Point(12, 32);
            this.pnlAttachments.Size = new Size(780, 450);
            this.btnAttachmentAdd.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnAttachmentAdd.Image = Properties.Resources.add;
            // The buttons at y 490 sit 8 px below the panel, which ends at 482; the delete button
            // follows at x 130, 8 px after the add button's 110 px width.
            this.btnAttachmentAdd.Location = new Point(12, 490);
            this.btnAttachmentAdd.Size = new Size(110, 26);
            this.btnAttachmentAdd.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.btnAttachmentAdd.Click += new EventHandler(this.btnAttachmentAdd_Click);
            this.btnAttachmentDelete.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnAttachmentDelete.Image = Properties.Resources.cancel;
            this.btnAttachmentDelete.Location = new Point(130, 490);
            this.btnAttachmentDelete.Size = new Size(110, 26);
            this.btnAttachmentDelete.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.btnAttachmentDelete.Click += new EventHandler(this.btnAttachmentDelete_Click);
            this.tpLinks.Controls.Add(this.lblDocuments);
            this.tpLinks.Controls.Add(this.pnlAttachments);
            this.tpLinks.Controls.Add(this.btnAttachmentAdd);
            this.tpLinks.Controls.Add(this.btnAttachmentDelete);
        }

        /// <summary>
        /// The flag page: on the left, a flag list with move-up, move-down, add and remove
        /// controls; on the right, a detail group at x 300 for a flag's name, stop option and
        /// rules.
        /// </summary>
        private void InitializePositionSettings()
        {
            this.lblAvailableFlags = new Label();
            this.lbFlags = new ListBox();
            this.btnUp = new Button();
            this.btnDown = new Button();
            this.lblNewFlag = new Label();
            this.tbNewFlag = new TextBox();
            this.btnAddFlag = new Button();
            this.btnRemoveFlag = new Button();
            this.gbFlagDetails = new GroupBox();
            this.lblFlagDetailName = new Label();
            this.tbFlagDetailName = new TextBox();
            this.cbStopFurtherDetection = new CheckBox();
            this.lblFlagRules = new Label();
            this.gridFlagDetailRules = new Xceed.Grid.GridControl();
            this.btnAddFlagRule = new Button();
            this.btnRemoveFlagRule = new Button();

            this.dbtpPositionSettings.Name = "dbtpPositionSettings";
            this.dbtpPositionSettings.Enter += new EventHandler(this.dbtpPositionSettings_Enter);
            this.lblAvailableFlags.AutoSize = true;
            this.lblAvailableFlags.Location = new Point(12, 12);
            this.lbFlags.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            this.lbFlags.Location = new Point(12, 32);
            this.lbFlags.Name = "lbFlags";
            // MultiExtended lets the user select several flags with Shift and Ctrl, so
            // SelectedIndices can hold more than one index.
            this.lbFlags.SelectionMode = SelectionMode.MultiExtended;
            this.lbFlags.Size = new Size(240, 400);
            this.lbFlags.SelectedIndexChanged += new EventHandler(this.lbFlags_SelectedIndexChanged);
            this.btnUp.Location = new Point(258, 32);
            this.btnUp.Size = new Size(30, 26);
            // The arrow buttons get fixed glyph captions instead of language texts.
            this.btnUp.Text = "\u25B2";
            this.btnUp.Click += new EventHandler(this.btnUp_Click);
            this.btnDown.Location = new Point(258, 62);
            this.btnDown.Size = new Size(30, 26);
            this.btnDown.Text = "\u25BC";
            this.btnDown.Click += new EventHandler(this.btnDown_Click);
            // The new-flag label, text box and buttons are anchored to the bottom, so they keep
            // their distance from the page's bottom edge while the list stretches above them.
            this.lblNewFlag.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.lblNewFlag.AutoSize = true;
            this.lblNewFlag.Location = new Point(12, 442);
            this.tbNewFlag.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.tbNewFlag.Location = new Point(12, 460);
            this.tbNewFlag.Size = new Size(240, 20);
            this.btnAddFlag.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnAddFlag.Image = Properties.Resources.add;
            this.btnAddFlag.Location = new Point(12, 488);
            this.btnAddFlag.Size = new Size(116, 26);
            this.btnAddFlag.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.btnAddFlag.Click += new EventHandler(this.btnAddFlag_Click);
            this.btnRemoveFlag.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnRemoveFlag.Image = Properties.Resources.cancel;
            this.btnRemoveFlag.Location = new Point(136, 488);
            this.btnRemoveFlag.Size = new Size(116, 26);
            this.btnRemoveFlag.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.btnRemoveFlag.Click += new EventHandler(this.btnRemoveFlag_Click);
            // 
            // gbFlagDetails
            // 
            this.gbFlagDetails.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            // The detail group starts disabled, and so does everything inside it, until the group
            // is enabled.
            this.gbFlagDetails.Enabled = false;
            this.gbFlagDetails.Location = new Point(300, 12);
            this.gbFlagDetails.Size = new Size(492, 502);
            // Inside the group, the name field lands at x 142 of the group, which is itself placed
            // at x 300 of the page.
            AddField(this.gbFlagDetails, this.lblFlagDetailName, this.tbFlagDetailName, 12, 22, 340);
            // The name is handled on Validated, which fires after focus leaves the box and
            // validation has passed, not on each keystroke.
            this.tbFlagDetailName.Validated += new EventHandler(this.tbFlagDetailName_Validated);
            this.cbStopFurtherDetection.AutoSize = true;
            this.cbStopFurtherDetection.Location = new Point(142, 50);
            this.cbStopFurtherDetection.CheckedChanged += new EventHandler(this.cbStopFurtherDetection_CheckedChanged);
            this.lblFlagRules.AutoSize = true;
            this.lblFlagRules.Location = new Point(12, 78);
            this.gridFlagDetailRules.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.gridFlagDetailRules.Location = new Point(12, 96);
            this.gridFlagDetailRules.Name = "gridFlagDetailRules";
            // At 468 px wide, the grid leaves 12 px on each side within the 492 px group; starting
            // at y 96 and 360 px high, it ends at 456, 10 px above the rule buttons at 466.
            this.gridFlagDetailRules.Size = new Size(468, 360);
            this.btnAddFlagRule.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnAddFlagRule.Image = Properties.Resources.add;
            this.btnAddFlagRule.Location = new Point(12, 466);
            this.btnAddFlagRule.Size = new Size(130, 26);
            this.btnAddFlagRule.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.btnAddFlagRule.Click += new EventHandler(this.btnAddFlagRule_Click);
            this.btnRemoveFlagRule.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnRemoveFlagRule.Image = Properties.Resources.cancel;
            this.btnRemoveFlagRule.Location = new Point(150, 466);
            this.btnRemoveFlagRule.Size = new Size(130, 26);
            this.btnRemoveFlagRule.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.btnRemoveFlagRule.Click += new EventHandler(this.btnRemoveFlagRule_Click);
            this.gbFlagDetails.Controls.Add(this.cbStopFurtherDetection);
            this.gbFlagDetails.Controls.Add(this.lblFlagRules);
            this.gbFlagDetails.Controls.Add(this.gridFlagDetailRules);
            this.gbFlagDetails.Controls.Add(this.btnAddFlagRule);
            this.gbFlagDetails.Controls.Add(this.btnRemoveFlagRule);
            this.dbtpPositionSettings.Controls.Add(this.lblAvailableFlags);
            this.dbtpPositionSettings.Controls.Add(this.lbFlags);
            this.dbtpPositionSettings.Controls.Add(this.btnUp);
            this.dbtpPositionSettings.Controls.Add(this.btnDown);
            this.dbtpPositionSettings.Controls.Add(this.lblNewFlag);
            this.dbtpPositionSettings.Controls.Add(this.tbNewFlag);
            this.dbtpPositionSettings.Controls.Add(this.btnAddFlag);
            this.dbtpPositionSettings.Controls.Add(this.btnRemoveFlag);
            this.dbtpPositionSettings.Controls.Add(this.gbFlagDetails);
        }

        /// <summary>
        /// The assignment page: read-only value labels on the left, a files group and message box
        /// on the right, and three user grids stacked below, with a history button under them.
        /// </summary>
        private void InitializeAssignments()
        {
            this.lblTarget = new Label();
            this.lblTargetValue = new Label();
            this.lblApprovedOn = new Label();
            this.lblApprovedOnValue = new Label();
            this.lblDeadlineDate = new Label();
            this.lblDeadlineDateValue = new Label();
            this.lblRequestingUser = new Label();
            this.lblRequestingUserValue = new Label();
            this.lblApprovingUser = new Label();
            this.lblApprovingUserValue = new Label();
            this.lblClassifications = new Label();
            this.lbClassifications = new ListBox();
            this.gbFiles = new GroupBox();
            this.lblMessage = new Label();
            this.tbMessage = new TextBox();
            this.lblAdmins = new Label();
            this.gridAdmins = new Xceed.Grid.GridControl();
            this.lblEditors = new Label();
            this.gridEditors = new Xceed.Grid.GridControl();
            this.lblViewers = new Label();
            this.gridViewers = new Xceed.Grid.GridControl();
            this.btnHistory = new Button();

            this.dbtpAssignments.Name = "dbtpAssignments";
            this.dbtpAssignments.Enter += new EventHandler(this.dbtpAssignments_Enter);
            // These rows step 20 px, from 12 to 92, and the values beside the labels are shown as
            // labels.
            AddField(this.dbtpAssignments, this.lblTarget, this.lblTargetValue, 12, 12, 250);
            AddField(this.dbtpAssignments, this.lblApprovedOn, this.lblApprovedOnValue, 12, 32, 250);
            AddField(this.dbtpAssignments, this.lblDeadlineDate, this.lblDeadlineDateValue, 12, 52, 250);
            AddField(this.dbtpAssignments, this.lblRequestingUser, this.lblRequestingUserValue, 12, 72, 250);
            AddField(this.dbtpAssignments, this.lblApprovingUser, this.lblApprovingUserValue, 12, 92, 250);
            // The classification list is placed through AddField too and then made 60 px high, so
            // it ends at 176.
            AddField(this.dbtpAssignments, this.lblClassifications, this.lbClassifications, 12, 116, 250);
            this.lbClassifications.Height = 60;
            // The files group and the message box start at x 410, to the right of the value
            // column, which ends at 142 + 250 = 392.
            this.gbFiles.Location = new Point(410, 6);
            this.gbFiles.Size = new Size(382, 110);
            this.gbFiles.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblMessage.AutoSize = true;
            this.lblMessage.Location = new Point(410, 122);
            this.tbMessage.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.tbMessage.Location = new Point(410, 140);
            this.tbMessage.Multiline = true;
            // The message box is read-only, so the message can be read and scrolled but not
            // edited.
            this.tbMessage.ReadOnly = true;
            this.tbMessage.Size = new Size(382, 40);
            this.dbtpAssignments.Controls.Add(this.gbFiles);
            this.dbtpAssignments.Controls.Add(this.lblMessage);
            this.dbtpAssignments.Controls.Add(this.tbMessage);
            // y holds the top of the next label-and-grid block.
            int y = 190;
            // Each pass places a label at y and its grid 18 px under it, 80 px high, then moves y
            // down by 104 (18 + 80 + a 6 px gap). The blocks therefore start at 190, 294 and 398,
            // and the button after the loop lands at 502.
            foreach (KeyValuePair<Label, Xceed.Grid.GridControl> grid in new Dictionary<Label, Xceed.Grid.GridControl> { { this.lblAdmins, this.gridAdmins }, { this.lblEditors, this.gridEditors }, { this.lblViewers, this.gridViewers } })
            {
                grid.Key.AutoSize = true;
                grid.Key.Location = new Point(12, y);
                grid.Value.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                grid.Value.Location = new Point(12, y + 18);
                grid.Value.Size = new Size(780, 80);
                this.dbtpAssignments.Controls.Add(grid.Key);
                this.dbtpAssignments.Controls.Add(grid.Value);
                y += 104;
            }
            this.btnHistory.Location = new Point(12, y);
            this.btnHistory.Size = new Size(110, 26);
            // The history button starts hidden.
            this.btnHistory.Visible = false;
            this.btnHistory.Click += new EventHandler(this.btnHistory_Click);
            this.dbtpAssignments.Controls.Add(this.btnHistory);
        }

        /// <summary>
        /// The versioning page: a version grid at the top and an information group under it with
        /// the version's fields, above a row of three action buttons.
        /// </summary>
        private void InitializeVersioning()
        {
            this.lblVersions = new Label();
            this.gridVersions = new Xceed.Grid.GridControl();
            this.gbVersionInformation = new GroupBox();
            this.lblVersionCreatedBy = new Label();
            this.lblVersionCreatedByValue = new Label();
            this.lblVersionCreatedOn = new Label();
            this.lblVersionCreatedOnValue = new Label();
            this.lblVersionNumber = new Label();
            this.tbVersionNumber = new TextBox();
            this.lblVersionName = new Label();
            this.tbVersionName = new TextBox();
            this.lblVersionComment = new Label();
            this.tbVersionComment = new TextBox();
            this.btnOpenVersion = new Button();
            this.btnCreateAsNewVersion = new Button();
            this.btnCreateAsNewWorkflow = new Button();

            this.dbtpVersioning.Name = "dbtpVersioning";
            this.dbtpVersioning.Enter += new EventHandler(this.dbtpVersioning_Enter);
            this.lblVersions.AutoSize = true;
            this.lblVersions.Location = new Point(12, 12);
            this.gridVersions.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.gridVersions.Location = new Point(12, 30);
            this.gridVersions.Name = "gridVersions";
            this.gridVersions.Size = new Size(780, 250);
            // The information group is anchored to the bottom, so any extra height goes to the
            // version grid above it.
            this.gbVersionInformation.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.gbVersionInformation.Location = new Point(12, 290);
            this.gbVersionInformation.Size = new Size(780, 190);
            AddField(this.gbVersionInformation, this.lblVersionCreatedBy, this.lblVersionCreatedByValue, 12, 22, 250);
            AddField(this.gbVersionInformation, this.lblVersionCreatedOn, this.lblVersionCreatedOnValue, 12, 44, 250);
            // The version number field gets 100 px, and the name and comment fields get 500 px
            // each, all starting at x 142 inside the group.
            AddField(this.gbVersionInformation, this.lblVersionNumber, this.tbVersionNumber, 12, 66, 100);
            AddField(this.gbVersionInformation, this.lblVersionName, this.tbVersionName, 12, 92, 500);
            AddField(this.gbVersionInformation, this.lblVersionComment, this.tbVersionComment, 12, 118, 500);
            // All three version fields start read-only. The name and comment boxes carry Validated
            // handlers, which run after focus leaves them and validation has passed.
            this.tbVersionNumber.ReadOnly = true;
            this.tbVersionName.ReadOnly = true;
            this.tbVersionName.Validated += new EventHandler(this.tbVersionName_Validated);
            this.tbVersionComment.Multiline = true;
            this.tbVersionComment.Height = 60;
            this.tbVersionComment.ReadOnly = true;
            this.tbVersionComment.Validated += new EventHandler(this.tbVersionComment_Validated);
            this.btnOpenVersion.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            // The three buttons sit in a row at y 490, spanning 12 to 162, 170 to 350 and 358 to
            // 538, with 8 px between them.
            this.btnOpenVersion.Location = new Point(12, 490);
            this.btnOpenVersion.Size = new Size(150, 26);
            this.btnOpenVersion.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.btnOpenVersion.Click += new EventHandler(this.btnOpenVersion_Click);
            this.btnCreateAsNewVersion.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnCreateAsNewVersion.Location = new Point(170, 490);
            this.btnCreateAsNewVersion.Size = new Size(180, 26);
            this.btnCreateAsNewVersion.Click += new EventHandler(this.btnCreateAsNewVersion_Click);
            this.btnCreateAsNewWorkflow.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnCreateAsNewWorkflow.Location = new Point(358, 490);
            this.btnCreateAsNewWorkflow.Size = new Size(180, 26);
            this.btnCreateAsNewWorkflow.Click += new EventHandler(this.btnCreateAsNewWorkflow_Click);
            this.dbtpVersioning.Controls.Add(this.lblVersions);
            this.dbtpVersioning.Controls.Add(this.gridVersions);
            this.dbtpVersioning.Controls.Add(this.gbVersionInformation);
            this.dbtpVersioning.Controls.Add(this.btnOpenVersion);
            this.dbtpVersioning.Controls.Add(this.btnCreateAsNewVersion);
            this.dbtpVersioning.Controls.Add(this.btnCreateAsNewWorkflow);
        }

        /// <summary>
        /// The nine main pages, added to tabMain in this order. The links page and the three pages
        /// whose names start with db are the ones the constructor disposes when there is no server
        /// document.
        /// </summary>
        private TabControl tabMain;
        private Panel pnlButtons;
        private Button btnSave;
        private Button btnClose;
        private TabPage tpProjectInfo;
        private TabPage tpAddresses;
        private TabPage tpTexts;
        private TabPage tpVendorCom;
        private TabPage tpHistory;
        private TabPage tpLinks;
        private TabPage dbtpPositionSettings;
        private TabPage dbtpAssignments;
        private TabPage dbtpVersioning;

        /// <summary>
        /// Controls of the project page, created and placed in InitializeProjectInfo.
        /// </summary>
        private Label lblProjectNo;
        private TextBox tbProjectNo;
        private Label lblProjectName;
        private TextBox tbProjectName;
        private Label lblValidUntil;
        private CheckBox cbValidUntilEnabled;
        private DateTimePicker dtpValidUntil;
        private Label lblCreatedOn;
        private Label lblCreatedOnValue;
        private Label lblEditedOn;
        private Label lblEditedOnValue;
        private Label lblDocumentCurrency;
        private ComboBox cbDocumentCurrency;
        private Label lblVAT;
        private ComboBox cbVAT;
        private CheckBox cbArchived;
        private Label lblNotes;
        private TextBox tbNotes;
        private Label lblPhases;
        /// <summary>
        /// gridPhases holds insertionRow1 among its fixed header rows.
        /// </summary>
        private Xceed.Grid.GridControl gridPhases;
        private Xceed.Grid.InsertionRow insertionRow1;

        /// <summary>
        /// Holds one AddressTabPage per loaded or added address, and, while an address type is
        /// still free, the new-address page.
        /// </summary>
        private TabControl tabAddresses;

        /// <summary>
        /// Controls of the texts page, created in InitializeTexts.
        /// </summary>
        private DataGridView dgvTextTable;
        private DataGridViewTextBoxColumn colTextId;
        private DataGridViewTextBoxColumn colTextName;
        private DataGridViewComboBoxColumn colTextLanguage;
        private DataGridViewTextBoxColumn colText;
        private Label lblTextDetails;
        private TextBox tbTextDetails;

        /// <summary>
        /// Controls of the vendor page, created in InitializeVendorCom.
        /// </summary>
        private GroupBox gbContainerInformation;
        private Label lblOrderNo;
        private TextBox tbOrderNo;
        private Label lblDocumentType;
        private ComboBox cbDocumentType;
        private Label lblDeliveryDate;
        private TextBox tbDeliveryDate;
        private Label lblVendorComDescription;
        private DataGridView dgvVendorCom;
        private DataGridViewTextBoxColumn colVendorComShort;
        private DataGridViewTextBoxColumn colVendorComName;
        private DataGridViewComboBoxColumn colVendorComAddressType;
        private DataGridViewTextBoxColumn colVendorCustomerNumber;

        /// <summary>
        /// Controls of the links page, created in InitializeHistoryAndLinks.
        /// </summary>
        private Label lblDocuments;
        private Panel pnlAttachments;
        private Button btnAttachmentAdd;
        private Button btnAttachmentDelete;

        /// <summary>
        /// Controls of the position flag page, created in InitializePositionSettings; the detail
        /// group holds the name box, the stop option, the rule grid and the rule buttons.
        /// </summary>
        private Label lblAvailableFlags;
        private ListBox lbFlags;
        private Button btnUp;
        private Button btnDown;
        private Label lblNewFlag;
        private TextBox tbNewFlag;
        private Button btnAddFlag;
        private Button btnRemoveFlag;
        private GroupBox gbFlagDetails;
        private Label lblFlagDetailName;
        private TextBox tbFlagDetailName;
        private CheckBox cbStopFurtherDetection;
        private Label lblFlagRules;
        private Xceed.Grid.GridControl gridFlagDetailRules;
        private Button btnAddFlagRule;
        private Button btnRemoveFlagRule;

        /// <summary>
        /// Controls of the assignment page, created in InitializeAssignments; each label ending in
        /// Value sits beside the label of the same name and shows its data.
        /// </summary>
        private Label lblTarget;
        private Label lblTargetValue;
        private Label lblApprovedOn;
        private Label lblApprovedOnValue;
        private Label lblDeadlineDate;
        private Label lblDeadlineDateValue;
        private Label lblRequestingUser;
        private Label lblRequestingUserValue;
        private Label lblApprovingUser;
        private Label lblApprovingUserValue;
        private Label lblClassifications;
        private ListBox lbClassifications;
        private GroupBox gbFiles;
        private Label lblMessage;
        private TextBox tbMessage;
        private Label lblAdmins;
        private Xceed.Grid.GridControl gridAdmins;
        private Label lblEditors;
        private Xceed.Grid.GridControl gridEditors;
        private Label lblViewers;
        private Xceed.Grid.GridControl gridViewers;
        private Button btnHistory;

        /// <summary>
        /// Controls of the versioning page, created in InitializeVersioning; the information group
        /// holds the created, number, name and comment fields.
        /// </summary>
        private Label lblVersions;
        private Xceed.Grid.GridControl gridVersions;
        private GroupBox gbVersionInformation;
        private Label lblVersionCreatedBy;
        private Label lblVersionCreatedByValue;
        private Label lblVersionCreatedOn;
        private Label lblVersionCreatedOnValue;
        private Label lblVersionNumber;
        private TextBox tbVersionNumber;
        private Label lblVersionName;
        private TextBox tbVersionName;
        private Label lblVersionComment;
        private TextBox tbVersionComment;
        private Button btnOpenVersion;
        private Button btnCreateAsNewVersion;
        private Button btnCreateAsNewWorkflow;

        #endregion View
    }
}
