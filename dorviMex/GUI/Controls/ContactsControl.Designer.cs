namespace dorviMex.GUI.Controls
{
    partial class ContactsControl
    {
        private System.ComponentModel.IContainer components = null;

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
            this.components = new System.ComponentModel.Container();
            this.lblTitle = new System.Windows.Forms.Label();
            this.tbTitle = new System.Windows.Forms.TextBox();
            this.lblFirstname = new System.Windows.Forms.Label();
            this.tbFirstname = new System.Windows.Forms.TextBox();
            this.lblLastname = new System.Windows.Forms.Label();
            this.tbLastname = new System.Windows.Forms.TextBox();
            this.lblTel = new System.Windows.Forms.Label();
            this.lblFax = new System.Windows.Forms.Label();
            this.lblEmail = new System.Windows.Forms.Label();
            this.lblMobile = new System.Windows.Forms.Label();
            this.tbTel = new System.Windows.Forms.TextBox();
            this.tbMobile = new System.Windows.Forms.TextBox();
            this.tbFax = new System.Windows.Forms.TextBox();
            this.tbEmail = new System.Windows.Forms.TextBox();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.lblContactType = new System.Windows.Forms.Label();
            this.cbContactType = new System.Windows.Forms.ComboBox();
            this.lblPrintingTypeName = new System.Windows.Forms.Label();
            this.tbPrintingTypeName = new System.Windows.Forms.TextBox();
            this.btnDelete = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Location = new System.Drawing.Point(14, 70);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(37, 13);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "lblTitle";
            // 
            // tbTitle
            // 
            this.tbTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tbTitle.Location = new System.Drawing.Point(159, 67);
            this.tbTitle.Name = "tbTitle";
            this.tbTitle.Size = new System.Drawing.Size(143, 20);
            this.tbTitle.TabIndex = 1;
            this.tbTitle.Validated += new System.EventHandler(this.tbTitle_Validated);
            this.tbTitle.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FocusNext_KeyPress);
            // 
            // lblFirstname
            // 
            this.lblFirstname.AutoSize = true;
            this.lblFirstname.Location = new System.Drawing.Point(14, 96);
            this.lblFirstname.Name = "lblFirstname";
            this.lblFirstname.Size = new System.Drawing.Size(62, 13);
            this.lblFirstname.TabIndex = 2;
            this.lblFirstname.Text = "lblFirstname";
            // 
            // tbFirstname
            // 
            this.tbFirstname.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tbFirstname.Location = new System.Drawing.Point(159, 93);
            this.tbFirstname.Name = "tbFirstname";
            this.tbFirstname.Size = new System.Drawing.Size(143, 20);
            this.tbFirstname.TabIndex = 3;
            this.tbFirstname.Validated += new System.EventHandler(this.tbFirstname_Validated);
            this.tbFirstname.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FocusNext_KeyPress);
            // 
            // lblLastname
            // 
            this.lblLastname.AutoSize = true;
            this.lblLastname.Location = new System.Drawing.Point(14, 122);
            this.lblLastname.Name = "lblLastname";
            this.lblLastname.Size = new System.Drawing.Size(63, 13);
            this.lblLastname.TabIndex = 4;
            this.lblLastname.Text = "lblLastname";
            // 
            // tbLastname
            // 
            this.tbLastname.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tbLastname.Location = new System.Drawing.Point(159, 119);
            this.tbLastname.Name = "tbLastname";
            this.tbLastname.Size = new System.Drawing.Size(143, 20);
            this.tbLastname.TabIndex = 5;
            this.tbLastname.Validated += new System.EventHandler(this.tbLastname_Validated);
            this.tbLastname.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FocusNext_KeyPress);
            // 
            // lblTel
            // 
            this.lblTel.AutoSize = true;
            this.lblTel.Location = new System.Drawing.Point(14, 148);
            this.lblTel.Name = "lblTel";
            this.lblTel.Size = new System.Drawing.Size(32, 13);
            this.lblTel.TabIndex = 6;
            this.lblTel.Text = "lblTel";
            // 
            // lblFax
            // 
            this.lblFax.AutoSize = true;
            this.lblFax.Location = new System.Drawing.Point(14, 200);
            this.lblFax.Name = "lblFax";
            this.lblFax.Size = new System.Drawing.Size(34, 13);
            this.lblFax.TabIndex = 7;
            this.lblFax.Text = "lblFax";
            // 
            // lblEmail
            // 
            this.lblEmail.AutoSize = true;
            this.lblEmail.Location = new System.Drawing.Point(14, 226);
            this.lblEmail.Name = "lblEmail";
            this.lblEmail.Size = new System.Drawing.Size(42, 13);
            this.lblEmail.TabIndex = 8;
            this.lblEmail.Text = "lblEmail";
            // 
            // lblMobile
            // 
            this.lblMobile.AutoSize = true;
            this.lblMobile.Location = new System.Drawing.Point(14, 174);
            this.lblMobile.Name = "lblMobile";
            this.lblMobile.Size = new System.Drawing.Size(48, 13);
            this.lblMobile.TabIndex = 9;
            this.lblMobile.Text = "lblMobile";
            // 
            // tbTel
            // 
            this.tbTel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tbTel.Location = new System.Drawing.Point(159, 145);
            this.tbTel.Name = "tbTel";
            this.tbTel.Size = new System.Drawing.Size(143, 20);
            this.tbTel.TabIndex = 10;
            this.tbTel.Validated += new System.EventHandler(this.tbTel_Validated);
            this.tbTel.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FocusNext_KeyPress);
            // 
            // tbMobile
            // 
            this.tbMobile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tbMobile.Location = new System.Drawing.Point(159, 171);
            this.tbMobile.Name = "tbMobile";
            this.tbMobile.Size = new System.Drawing.Size(143, 20);
            this.tbMobile.TabIndex = 11;
            this.tbMobile.Validated += new System.EventHandler(this.tbMobile_Validated);
            this.tbMobile.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FocusNext_KeyPress);
            // 
            // tbFax
            // 
            this.tbFax.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tbFax.Location = new System.Drawing.Point(159, 197);
            this.tbFax.Name = "tbFax";
            this.tbFax.Size = new System.Drawing.Size(143, 20);
            this.tbFax.TabIndex = 12;
            this.tbFax.Validated += new System.EventHandler(this.tbFax_Validated);
            this.tbFax.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FocusNext_KeyPress);
            // 
            // tbEmail
            // 
            this.tbEmail.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tbEmail.Location = new System.Drawing.Point(159, 223);
            this.tbEmail.Name = "tbEmail";
            this.tbEmail.Size = new System.Drawing.Size(143, 20);
            this.tbEmail.TabIndex = 13;
            this.tbEmail.Validated += new System.EventHandler(this.tbEmail_Validated);
            this.tbEmail.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FocusNext_KeyPress);
            // 
            // lblContactType
            // 
            this.lblContactType.AutoSize = true;
            this.lblContactType.Location = new System.Drawing.Point(14, 17);
            this.lblContactType.Name = "lblContactType";
            this.lblContactType.Size = new System.Drawing.Size(78, 13);
            this.lblContactType.TabIndex = 15;
            this.lblContactType.Text = "lblContactType";
            // 
            // cbContactType
            // 
            this.cbContactType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.cbContactType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbContactType.FormattingEnabled = true;
            this.cbContactType.Location = new System.Drawing.Point(159, 14);
            this.cbContactType.Name = "cbContactType";
            this.cbContactType.Size = new System.Drawing.Size(143, 21);
            this.cbContactType.TabIndex = 16;
            this.cbContactType.SelectedIndexChanged += new System.EventHandler(this.cbContactType_SelectedIndexChanged);
            this.cbContactType.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FocusNext_KeyPress);
            // 
            // lblPrintingTypeName
            // 
            this.lblPrintingTypeName.AutoSize = true;
            this.lblPrintingTypeName.Location = new System.Drawing.Point(14, 44);
            this.lblPrintingTypeName.Name = "lblPrintingTypeName";
            this.lblPrintingTypeName.Size = new System.Drawing.Size(104, 13);
            this.lblPrintingTypeName.TabIndex = 17;
            this.lblPrintingTypeName.Text = "lblPrintingTypeName";
            // 
            // tbPrintingTypeName
            // 
            this.tbPrintingTypeName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tbPrintingTypeName.Location = new System.Drawing.Point(159, 41);
            this.tbPrintingTypeName.Name = "tbPrintingTypeName";
            this.tbPrintingTypeName.Size = new System.Drawing.Size(143, 20);
            this.tbPrintingTypeName.TabIndex = 18;
            this.tbPrintingTypeName.Validated += new System.EventHandler(this.tbPrintingTypeName_Validated);
            this.tbPrintingTypeName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FocusNext_KeyPress);
            // 
            // btnDelete
            // 
            this.btnDelete.Image = global::dorviMex.Properties.Resources.user_delete;
            this.btnDelete.Location = new System.Drawing.Point(17, 251);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(25, 25);
            this.btnDelete.TabIndex = 14;
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            this.btnDelete.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FocusNext_KeyPress);
            // 
            // ContactsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblPrintingTypeName);
            this.Controls.Add(this.cbContactType);
            this.Controls.Add(this.tbPrintingTypeName);
            this.Controls.Add(this.tbTitle);
            this.Controls.Add(this.tbFirstname);
            this.Controls.Add(this.tbLastname);
            this.Controls.Add(this.tbTel);
            this.Controls.Add(this.tbMobile);
            this.Controls.Add(this.tbFax);
            this.Controls.Add(this.tbEmail);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.lblContactType);
            this.Controls.Add(this.lblMobile);
            this.Controls.Add(this.lblEmail);
            this.Controls.Add(this.lblFax);
            this.Controls.Add(this.lblTel);
            this.Controls.Add(this.lblLastname);
            this.Controls.Add(this.lblFirstname);
            this.Controls.Add(this.lblTitle);
            this.Name = "ContactsControl";
            this.Size = new System.Drawing.Size(321, 284);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.TextBox tbTitle;
        private System.Windows.Forms.Label lblFirstname;
        private System.Windows.Forms.TextBox tbFirstname;
        private System.Windows.Forms.Label lblLastname;
        private System.Windows.Forms.TextBox tbLastname;
        private System.Windows.Forms.Label lblTel;
        private System.Windows.Forms.Label lblFax;
        private System.Windows.Forms.Label lblEmail;
        private System.Windows.Forms.Label lblMobile;
        private System.Windows.Forms.TextBox tbTel;
        private System.Windows.Forms.TextBox tbMobile;
        private System.Windows.Forms.TextBox tbFax;
        private System.Windows.Forms.TextBox tbEmail;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.Label lblContactType;
        private System.Windows.Forms.ComboBox cbContactType;
        private System.Windows.Forms.Label lblPrintingTypeName;
        private System.Windows.Forms.TextBox tbPrintingTypeName;
    }
}
