namespace dorviMex.GUI.Controls
{
    partial class AddressControl
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lblIdentificationNumber;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Label lblName1;
        private System.Windows.Forms.Label lblName2;
        private System.Windows.Forms.Label lblStreetAndNumber;
        private System.Windows.Forms.Label lblZipcodeAndCity;
        private System.Windows.Forms.Label lblZipcodeAndPOBox;
        private System.Windows.Forms.Label lblCounty;
        private System.Windows.Forms.Label lblCountry;
        private System.Windows.Forms.TabControl tabContacts;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.ImageList imageListContacts;
        private System.Windows.Forms.Button btnLoadData;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.GroupBox gbAddress;
        private System.Windows.Forms.Button btnDatabaseAdd;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.Label lblAddressType;
        private System.Windows.Forms.Button btnSaveAsDefault;
        private dorviMex.Libraries.ExtendedControls.TableLayoutPanelExtended layoutAddress;
        public System.Windows.Forms.TextBox tbIdentificationNumber;
        public System.Windows.Forms.ComboBox cbTitle;
        public System.Windows.Forms.TextBox tbName1;
        public System.Windows.Forms.TextBox tbName2;
        public System.Windows.Forms.TextBox tbStreet;
        public System.Windows.Forms.TextBox tbStreetNumber;
        public System.Windows.Forms.TextBox tbZipcode;
        public System.Windows.Forms.TextBox tbCity;
        public System.Windows.Forms.TextBox tbZipcodePOBox;
        public System.Windows.Forms.TextBox tbPOBox;
        public System.Windows.Forms.ComboBox cbCountry;
        public System.Windows.Forms.TextBox tbCounty;
        public System.Windows.Forms.ComboBox cbAddressType;

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddressControl));
            this.tabContacts = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.imageListContacts = new System.Windows.Forms.ImageList(this.components);
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.gbAddress = new System.Windows.Forms.GroupBox();
            this.layoutAddress = new dorviMex.Libraries.ExtendedControls.TableLayoutPanelExtended();
            this.cbAddressType = new System.Windows.Forms.ComboBox();
            this.tbIdentificationNumber = new System.Windows.Forms.TextBox();
            this.cbTitle = new System.Windows.Forms.ComboBox();
            this.tbName1 = new System.Windows.Forms.TextBox();
            this.tbName2 = new System.Windows.Forms.TextBox();
            this.tbStreet = new System.Windows.Forms.TextBox();
            this.tbStreetNumber = new System.Windows.Forms.TextBox();
            this.tbZipcode = new System.Windows.Forms.TextBox();
            this.tbCity = new System.Windows.Forms.TextBox();
            this.tbZipcodePOBox = new System.Windows.Forms.TextBox();
            this.tbPOBox = new System.Windows.Forms.TextBox();
            this.tbCounty = new System.Windows.Forms.TextBox();
            this.cbCountry = new System.Windows.Forms.ComboBox();
            this.lblAddressType = new System.Windows.Forms.Label();
            this.lblCountry = new System.Windows.Forms.Label();
            this.lblCounty = new System.Windows.Forms.Label();
            this.lblZipcodeAndPOBox = new System.Windows.Forms.Label();
            this.lblIdentificationNumber = new System.Windows.Forms.Label();
            this.lblTitle = new System.Windows.Forms.Label();
            this.lblName1 = new System.Windows.Forms.Label();
            this.lblZipcodeAndCity = new System.Windows.Forms.Label();
            this.lblName2 = new System.Windows.Forms.Label();
            this.lblStreetAndNumber = new System.Windows.Forms.Label();
            this.btnLoadData = new System.Windows.Forms.Button();
            this.btnDatabaseAdd = new System.Windows.Forms.Button();
            this.btnSaveAsDefault = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.tabContacts.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.gbAddress.SuspendLayout();
            this.layoutAddress.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabContacts
            // 
            this.tabContacts.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabContacts.Controls.Add(this.tabPage1);
            this.tabContacts.Controls.Add(this.tabPage2);
            this.tabContacts.ImageList = this.imageListContacts;
            this.tabContacts.Location = new System.Drawing.Point(8, 8);
            this.tabContacts.Name = "tabContacts";
            this.tabContacts.SelectedIndex = 0;
            this.tabContacts.Size = new System.Drawing.Size(433, 406);
            this.tabContacts.TabIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.Location = new System.Drawing.Point(4, 23);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(425, 379);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // tabPage2
            // 
            this.tabPage2.Location = new System.Drawing.Point(4, 23);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(425, 379);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "tabPage2";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // imageListContacts
            // 
            this.imageListContacts.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListContacts.ImageStream")));
            this.imageListContacts.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListContacts.Images.SetKeyName(0, "user_add.png");
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.gbAddress);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.tabContacts);
            this.splitContainer1.Size = new System.Drawing.Size(877, 417);
            this.splitContainer1.SplitterDistance = 422;
            this.splitContainer1.TabIndex = 0;
            // 
            // gbAddress
            // 
            this.gbAddress.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbAddress.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.gbAddress.Controls.Add(this.layoutAddress);
            this.gbAddress.Controls.Add(this.btnLoadData);
            this.gbAddress.Controls.Add(this.btnDatabaseAdd);
            this.gbAddress.Controls.Add(this.btnSaveAsDefault);
            this.gbAddress.Controls.Add(this.btnDelete);
            this.gbAddress.Location = new System.Drawing.Point(8, 8);
            this.gbAddress.Name = "gbAddress";
            this.gbAddress.Size = new System.Drawing.Size(407, 406);
            this.gbAddress.TabIndex = 0;
            this.gbAddress.TabStop = false;
            this.gbAddress.Text = "gbAddress";
            // 
            // layoutAddress
            // 
            this.layoutAddress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.layoutAddress.AutoSize = true;
            this.layoutAddress.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.layoutAddress.ColumnCount = 4;
            this.layoutAddress.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.layoutAddress.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.layoutAddress.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.layoutAddress.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 51F));
            this.layoutAddress.Controls.Add(this.cbAddressType, 1, 0);
            this.layoutAddress.Controls.Add(this.tbIdentificationNumber, 1, 1);
            this.layoutAddress.Controls.Add(this.cbTitle, 1, 2);
            this.layoutAddress.Controls.Add(this.tbName1, 1, 3);
            this.layoutAddress.Controls.Add(this.tbName2, 1, 4);
            this.layoutAddress.Controls.Add(this.tbStreet, 1, 5);
            this.layoutAddress.Controls.Add(this.tbStreetNumber, 3, 5);
            this.layoutAddress.Controls.Add(this.tbZipcode, 1, 6);
            this.layoutAddress.Controls.Add(this.tbCity, 2, 6);
            this.layoutAddress.Controls.Add(this.tbZipcodePOBox, 1, 7);
            this.layoutAddress.Controls.Add(this.tbPOBox, 2, 7);
            this.layoutAddress.Controls.Add(this.tbCounty, 1, 8);
            this.layoutAddress.Controls.Add(this.cbCountry, 1, 9);
            this.layoutAddress.Controls.Add(this.lblAddressType, 0, 0);
            this.layoutAddress.Controls.Add(this.lblCountry, 0, 9);
            this.layoutAddress.Controls.Add(this.lblCounty, 0, 8);
            this.layoutAddress.Controls.Add(this.lblZipcodeAndPOBox, 0, 7);
            this.layoutAddress.Controls.Add(this.lblIdentificationNumber, 0, 1);
            this.layoutAddress.Controls.Add(this.lblTitle, 0, 2);
            this.layoutAddress.Controls.Add(this.lblName1, 0, 3);
            this.layoutAddress.Controls.Add(this.lblZipcodeAndCity, 0, 6);
            this.layoutAddress.Controls.Add(this.lblName2, 0, 4);
            this.layoutAddress.Controls.Add(this.lblStreetAndNumber, 0, 5);
            this.layoutAddress.Location = new System.Drawing.Point(6, 19);
            this.layoutAddress.Name = "layoutAddress";
            this.layoutAddress.RowCount = 10;
            this.layoutAddress.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.layoutAddress.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.layoutAddress.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.layoutAddress.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.layoutAddress.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.layoutAddress.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.layoutAddress.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.layoutAddress.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.layoutAddress.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.layoutAddress.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.layoutAddress.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.layoutAddress.Size = new System.Drawing.Size(391, 263);
            this.layoutAddress.TabIndex = 4;
            this.layoutAddress.TabStop = true;
            // 
            // cbAddressType
            // 
            this.cbAddressType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.layoutAddress.SetColumnSpan(this.cbAddressType, 3);
            this.cbAddressType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbAddressType.FormattingEnabled = true;
            this.cbAddressType.Location = new System.Drawing.Point(173, 3);
            this.cbAddressType.Name = "cbAddressType";
            this.cbAddressType.Size = new System.Drawing.Size(215, 21);
            this.cbAddressType.TabIndex = 0;
            this.cbAddressType.SelectedIndexChanged += new System.EventHandler(this.cbAddressType_SelectedIndexChanged);
            this.cbAddressType.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FocusNext_KeyPress);
            // 
            // tbIdentificationNumber
            // 
            this.tbIdentificationNumber.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.layoutAddress.SetColumnSpan(this.tbIdentificationNumber, 3);
            this.tbIdentificationNumber.Location = new System.Drawing.Point(173, 30);
            this.tbIdentificationNumber.Name = "tbIdentificationNumber";
            this.tbIdentificationNumber.Size = new System.Drawing.Size(215, 20);
            this.tbIdentificationNumber.TabIndex = 1;
            this.tbIdentificationNumber.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FocusNext_KeyPress);
            this.tbIdentificationNumber.Validated += new System.EventHandler(this.tbIdentificationNumber_Validated);
            // 
            // cbTitle
            // 
            this.cbTitle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.layoutAddress.SetColumnSpan(this.cbTitle, 3);
            this.cbTitle.FormattingEnabled = true;
            this.cbTitle.Location = new System.Drawing.Point(173, 56);
            this.cbTitle.Name = "cbTitle";
            this.cbTitle.Size = new System.Drawing.Size(215, 21);
            this.cbTitle.TabIndex = 2;
            this.cbTitle.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FocusNext_KeyPress);
            this.cbTitle.Validated += new System.EventHandler(this.cbTitle_Validated);
            // 
            // tbName1
            // 
            this.tbName1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.layoutAddress.SetColumnSpan(this.tbName1, 3);
            this.tbName1.Location = new System.Drawing.Point(173, 83);
            this.tbName1.Name = "tbName1";
            this.tbName1.Size = new System.Drawing.Size(215, 20);
            this.tbName1.TabIndex = 3;
            this.tbName1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FocusNext_KeyPress);
            this.tbName1.Validated += new System.EventHandler(this.tbName1_Validated);
            // 
            // tbName2
            // 
            this.tbName2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.layoutAddress.SetColumnSpan(this.tbName2, 3);
            this.tbName2.Location = new System.Drawing.Point(173, 109);
            this.tbName2.Name = "tbName2";
            this.tbName2.Size = new System.Drawing.Size(215, 20);
            this.tbName2.TabIndex = 4;
            this.tbName2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FocusNext_KeyPress);
            this.tbName2.Validated += new System.EventHandler(this.tbName2_Validated);
            // 
            // tbStreet
            // 
            this.tbStreet.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.layoutAddress.SetColumnSpan(this.tbStreet, 2);
            this.tbStreet.Location = new System.Drawing.Point(173, 135);
            this.tbStreet.Name = "tbStreet";
            this.tbStreet.Size = new System.Drawing.Size(164, 20);
            this.tbStreet.TabIndex = 5;
            this.tbStreet.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FocusNext_KeyPress);
            this.tbStreet.Validated += new System.EventHandler(this.tbStreet_Validated);
            // 
            // tbStreetNumber
            // 
            this.tbStreetNumber.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tbStreetNumber.Location = new System.Drawing.Point(343, 135);
            this.tbStreetNumber.Name = "tbStreetNumber";
            this.tbStreetNumber.Size = new System.Drawing.Size(45, 20);
            this.tbStreetNumber.TabIndex = 6;
            this.tbStreetNumber.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FocusNext_KeyPress);
            this.tbStreetNumber.Validated += new System.EventHandler(this.tbStreetNumber_Validated);
            // 
            // tbZipcode
            // 
            this.tbZipcode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tbZipcode.Location = new System.Drawing.Point(173, 161);
            this.tbZipcode.Name = "tbZipcode";
            this.tbZipcode.Size = new System.Drawing.Size(79, 20);
            this.tbZipcode.TabIndex = 7;
            this.tbZipcode.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FocusNext_KeyPress);
            this.tbZipcode.Validated += new System.EventHandler(this.tbZipcode_Validated);
            // 
            // tbCity
            // 
            this.tbCity.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.layoutAddress.SetColumnSpan(this.tbCity, 2);
            this.tbCity.Location = new System.Drawing.Point(258, 161);
            this.tbCity.Name = "tbCity";
            this.tbCity.Size = new System.Drawing.Size(130, 20);
            this.tbCity.TabIndex = 8;
            this.tbCity.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FocusNext_KeyPress);
            this.tbCity.Validated += new System.EventHandler(this.tbCity_Validated);
            // 
            // tbZipcodePOBox
            // 
            this.tbZipcodePOBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tbZipcodePOBox.Location = new System.Drawing.Point(173, 187);
            this.tbZipcodePOBox.Name = "tbZipcodePOBox";
            this.tbZipcodePOBox.Size = new System.Drawing.Size(79, 20);
            this.tbZipcodePOBox.TabIndex = 9;
            this.tbZipcodePOBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FocusNext_KeyPress);
            this.tbZipcodePOBox.Validated += new System.EventHandler(this.tbZipcodePOBox_Validated);
            // 
            // tbPOBox
            // 
            this.tbPOBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.layoutAddress.SetColumnSpan(this.tbPOBox, 2);
            this.tbPOBox.Location = new System.Drawing.Point(258, 187);
            this.tbPOBox.Name = "tbPOBox";
            this.tbPOBox.Size = new System.Drawing.Size(130, 20);
            this.tbPOBox.TabIndex = 10;
            this.tbPOBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FocusNext_KeyPress);
            this.tbPOBox.Validated += new System.EventHandler(this.tbPOBox_Validated);
            // 
            // tbCounty
            // 
            this.tbCounty.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.layoutAddress.SetColumnSpan(this.tbCounty, 3);
            this.tbCounty.Location = new System.Drawing.Point(173, 213);
            this.tbCounty.Name = "tbCounty";
            this.tbCounty.Size = new System.Drawing.Size(215, 20);
            this.tbCounty.TabIndex = 12;
            this.tbCounty.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FocusNext_KeyPress);
            this.tbCounty.Validated += new System.EventHandler(this.tbCounty_Validated);
            // 
            // cbCountry
            // 
            this.cbCountry.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.layoutAddress.SetColumnSpan(this.cbCountry, 3);
            this.cbCountry.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCountry.FormattingEnabled = true;
            this.cbCountry.Location = new System.Drawing.Point(173, 239);
            this.cbCountry.Name = "cbCountry";
            this.cbCountry.Size = new System.Drawing.Size(215, 21);
            this.cbCountry.TabIndex = 13;
            this.cbCountry.SelectedIndexChanged += new System.EventHandler(this.cbCountry_SelectedIndexChanged);
            this.cbCountry.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FocusNext_KeyPress);
            // 
            // lblAddressType
            // 
            this.lblAddressType.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblAddressType.AutoSize = true;
            this.lblAddressType.Location = new System.Drawing.Point(3, 7);
            this.lblAddressType.Name = "lblAddressType";
            this.lblAddressType.Size = new System.Drawing.Size(79, 13);
            this.lblAddressType.TabIndex = 503;
            this.lblAddressType.Text = "lblAddressType";
            // 
            // lblCountry
            // 
            this.lblCountry.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblCountry.AutoSize = true;
            this.lblCountry.Location = new System.Drawing.Point(3, 243);
            this.lblCountry.Name = "lblCountry";
            this.lblCountry.Size = new System.Drawing.Size(53, 13);
            this.lblCountry.TabIndex = 22;
            this.lblCountry.Text = "lblCountry";
            // 
            // lblCounty
            // 
            this.lblCounty.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblCounty.AutoSize = true;
            this.lblCounty.Location = new System.Drawing.Point(3, 216);
            this.lblCounty.Name = "lblCounty";
            this.lblCounty.Size = new System.Drawing.Size(50, 13);
            this.lblCounty.TabIndex = 19;
            this.lblCounty.Text = "lblCounty";
            // 
            // lblZipcodeAndPOBox
            // 
            this.lblZipcodeAndPOBox.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblZipcodeAndPOBox.AutoSize = true;
            this.lblZipcodeAndPOBox.Location = new System.Drawing.Point(3, 190);
            this.lblZipcodeAndPOBox.Name = "lblZipcodeAndPOBox";
            this.lblZipcodeAndPOBox.Size = new System.Drawing.Size(108, 13);
            this.lblZipcodeAndPOBox.TabIndex = 18;
            this.lblZipcodeAndPOBox.Text = "lblZipcodeAndPOBox";
            // 
            // lblIdentificationNumber
            // 
            this.lblIdentificationNumber.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblIdentificationNumber.AutoSize = true;
            this.lblIdentificationNumber.Location = new System.Drawing.Point(3, 33);
            this.lblIdentificationNumber.Name = "lblIdentificationNumber";
            this.lblIdentificationNumber.Size = new System.Drawing.Size(114, 13);
            this.lblIdentificationNumber.TabIndex = 200;
            this.lblIdentificationNumber.Text = "lblIdentificationNumber";
            // 
            // lblTitle
            // 
            this.lblTitle.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblTitle.AutoSize = true;
            this.lblTitle.Location = new System.Drawing.Point(3, 60);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(37, 13);
            this.lblTitle.TabIndex = 500;
            this.lblTitle.Text = "lblTitle";
            // 
            // lblName1
            // 
            this.lblName1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblName1.AutoSize = true;
            this.lblName1.Location = new System.Drawing.Point(3, 86);
            this.lblName1.Name = "lblName1";
            this.lblName1.Size = new System.Drawing.Size(51, 13);
            this.lblName1.TabIndex = 14;
            this.lblName1.Text = "lblName1";
            // 
            // lblZipcodeAndCity
            // 
            this.lblZipcodeAndCity.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblZipcodeAndCity.AutoSize = true;
            this.lblZipcodeAndCity.Location = new System.Drawing.Point(3, 164);
            this.lblZipcodeAndCity.Name = "lblZipcodeAndCity";
            this.lblZipcodeAndCity.Size = new System.Drawing.Size(92, 13);
            this.lblZipcodeAndCity.TabIndex = 17;
            this.lblZipcodeAndCity.Text = "lblZipcodeAndCity";
            // 
            // lblName2
            // 
            this.lblName2.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblName2.AutoSize = true;
            this.lblName2.Location = new System.Drawing.Point(3, 112);
            this.lblName2.Name = "lblName2";
            this.lblName2.Size = new System.Drawing.Size(51, 13);
            this.lblName2.TabIndex = 15;
            this.lblName2.Text = "lblName2";
            // 
            // lblStreetAndNumber
            // 
            this.lblStreetAndNumber.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblStreetAndNumber.AutoSize = true;
            this.lblStreetAndNumber.Location = new System.Drawing.Point(3, 138);
            this.lblStreetAndNumber.Name = "lblStreetAndNumber";
            this.lblStreetAndNumber.Size = new System.Drawing.Size(101, 13);
            this.lblStreetAndNumber.TabIndex = 16;
            this.lblStreetAndNumber.Text = "lblStreetAndNumber";
            // 
            // btnLoadData
            // 
            this.btnLoadData.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnLoadData.Image = global::dorviMex.Properties.Resources.book_open;
            this.btnLoadData.Location = new System.Drawing.Point(6, 375);
            this.btnLoadData.Name = "btnLoadData";
            this.btnLoadData.Size = new System.Drawing.Size(25, 25);
            this.btnLoadData.TabIndex = 0;
            this.btnLoadData.TabStop = false;
            this.btnLoadData.UseVisualStyleBackColor = true;
            this.btnLoadData.Click += new System.EventHandler(this.btnLoadData_Click);
            this.btnLoadData.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FocusNext_KeyPress);
            // 
            // btnDatabaseAdd
            // 
            this.btnDatabaseAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnDatabaseAdd.Image = global::dorviMex.Properties.Resources.book_add;
            this.btnDatabaseAdd.Location = new System.Drawing.Point(37, 375);
            this.btnDatabaseAdd.Name = "btnDatabaseAdd";
            this.btnDatabaseAdd.Size = new System.Drawing.Size(25, 25);
            this.btnDatabaseAdd.TabIndex = 1;
            this.btnDatabaseAdd.TabStop = false;
            this.btnDatabaseAdd.UseVisualStyleBackColor = true;
            this.btnDatabaseAdd.Click += new System.EventHandler(this.btnDatabaseAdd_Click);
            this.btnDatabaseAdd.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FocusNext_KeyPress);
            // 
            // btnSaveAsDefault
            // 
            this.btnSaveAsDefault.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnSaveAsDefault.Image = global::dorviMex.Properties.Resources.book_key;
            this.btnSaveAsDefault.Location = new System.Drawing.Point(68, 375);
            this.btnSaveAsDefault.Name = "btnSaveAsDefault";
            this.btnSaveAsDefault.Size = new System.Drawing.Size(25, 25);
            this.btnSaveAsDefault.TabIndex = 2;
            this.btnSaveAsDefault.TabStop = false;
            this.btnSaveAsDefault.UseVisualStyleBackColor = true;
            this.btnSaveAsDefault.Click += new System.EventHandler(this.btnSaveAsDefault_Click);
            this.btnSaveAsDefault.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FocusNext_KeyPress);
            // 
            // btnDelete
            // 
            this.btnDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDelete.Image = global::dorviMex.Properties.Resources.house_delete;
            this.btnDelete.Location = new System.Drawing.Point(373, 375);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(25, 25);
            this.btnDelete.TabIndex = 3;
            this.btnDelete.TabStop = false;
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            this.btnDelete.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FocusNext_KeyPress);
            // 
            // AddressControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.splitContainer1);
            this.Name = "AddressControl";
            this.Size = new System.Drawing.Size(877, 417);
            this.tabContacts.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.gbAddress.ResumeLayout(false);
            this.gbAddress.PerformLayout();
            this.layoutAddress.ResumeLayout(false);
            this.layoutAddress.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
