/*
 * Collects one flag rule from the user: a field picked from the values of DocumentFlagRuleFields
 * and a free-text condition. The constructor translates the labels, clears the condition box and
 * fills the field list. The caller then reads RuleString and Field after the dialog closes. Add
 * sets DialogResult to OK only when both inputs are present, and otherwise shows an error and
 * leaves the dialog open. Cancel sets DialogResult to Cancel.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Torrilix.Utilities.VCS.SCE.ProcessFlow;
using dorviMex.Libraries;

namespace dorviMex.GUI.Forms
{
    /// <summary>
    /// Modal dialog for one flag rule. Callers read RuleString and Field only after it returns OK.
    /// </summary>
    public class frmAddFlagRule : Form
    {
        MainHeader frmMainHeader;

        /// <summary>
        /// Returns the text exactly as typed, without trimming.
        /// </summary>
        public string RuleString
        {
            get { return tbCondition.Text; }
        }

        public DocumentFlagRuleFields Field
        {
            get
            {
                // Throws if no field is selected. btnAdd_Click returns OK only when a selection
                // exists.
                return (DocumentFlagRuleFields)((KeyValueItem)cbFields.SelectedItem).KeyObject;
            }
        }

        public frmAddFlagRule(MainHeader MainHeader)
        {
            InitializeComponent();
            frmMainHeader = MainHeader;

            toolTip.SetToolTip(tbCondition, Languages.Language.AddFlagRuleConditionTip);

            this.Text = Languages.Language.AddFlagRule;
            lblField.Text = Languages.Language.AddFlagRuleField;
            lblCondition.Text = Languages.Language.AddFlagRuleCondition;
            // Removes the designer placeholder text, so the empty check in btnAdd_Click applies to
            // what the user typed.
            tbCondition.Text = "";
            btnAdd.Text = Languages.Language.AddFlagRuleAdd;
            btnCancel.Text = Languages.Language.Cancel;

            // Runs after InitializeComponent because it fills cbFields. It sets no selection, so
            // SelectedIndex stays -1 until the user picks a field.
            LoadFields();
        }

        private void LoadFields()
        {
            // Enum.GetValues returns the values sorted by their underlying numbers, so the list
            // follows that order, not declaration order.
            Array enumResults = Enum.GetValues(typeof(DocumentFlagRuleFields));

            foreach (DocumentFlagRuleFields curEnum in enumResults)
            {
                // Adds one entry per enum value. The key holds the value that Field casts back,
                // and the text is the translation.
                cbFields.Items.Add(new KeyValueItem(curEnum, Helper.GetEnumTranslation(curEnum)));
            }
        }

        /// <summary>
        /// On a form shown with ShowDialog, setting DialogResult closes it and hands this value
        /// back to the caller.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }

        /// <summary>
        /// OK needs a non-empty condition and a chosen field. A condition of only spaces still
        /// passes. On failure the error box shows and the dialog stays open.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            // cbFields is a DropDownList, so the only way past the index check is picking an
            // entry.
            if (!tbCondition.Text.Equals("") && cbFields.SelectedIndex!=-1)
            {
                // Closes the dialog the same way, and the caller then reads RuleString and Field.
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
            }
            else
            {
                MessageBox.Show(Languages.Language.ErrorFlagRuleMessage, 
                    Languages.Language.ErrorFlagRuleTitle,
                    MessageBoxButtons.OK, 
                    MessageBoxIcon.Error);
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAddFlagRule));
            this.lblField = new System.Windows.Forms.Label();
            this.lblCondition = new System.Windows.Forms.Label();
            this.tbCondition = new System.Windows.Forms.TextBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.cbFields = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // lblField
            // 
            this.lblField.AutoSize = true;
            this.lblField.Location = new System.Drawing.Point(13, 11);
            this.lblField.Name = "lblField";
            this.lblField.Size = new System.Drawing.Size(39, 13);
            this.lblField.TabIndex = 0;
            this.lblField.Text = "lblField";
            // 
            // lblCondition
            // 
            this.lblCondition.AutoSize = true;
            this.lblCondition.Location = new System.Drawing.Point(13, 38);
            this.lblCondition.Name = "lblCondition";
            this.lblCondition.Size = new System.Drawing.Size(61, 13);
            this.lblCondition.TabIndex = 1;
            this.lblCondition.Text = "lblCondition";
            // 
            // tbCondition
            // 
            this.tbCondition.Location = new System.Drawing.Point(153, 35);
            this.tbCondition.Name = "tbCondition";
            this.tbCondition.Size = new System.Drawing.Size(257, 20);
            this.tbCondition.TabIndex = 5;
            this.tbCondition.Text = "tbCondition";
            // 
            // btnCancel
            // 
            this.btnCancel.Image = global::dorviMex.Properties.Resources.cancel;
            this.btnCancel.Location = new System.Drawing.Point(215, 61);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 25);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "btnCancel";
            this.btnCancel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnCancel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.Image = global::dorviMex.Properties.Resources.add;
            this.btnAdd.Location = new System.Drawing.Point(109, 61);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(100, 25);
            this.btnAdd.TabIndex = 3;
            this.btnAdd.Text = "btnAdd";
            this.btnAdd.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnAdd.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // cbFields
            // 
            this.cbFields.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbFields.DropDownWidth = 270;
            this.cbFields.FormattingEnabled = true;
            this.cbFields.Location = new System.Drawing.Point(153, 8);
            this.cbFields.Name = "cbFields";
            this.cbFields.Size = new System.Drawing.Size(257, 21);
            this.cbFields.TabIndex = 8;
            // 
            // frmAddFlagRule
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(422, 94);
            this.Controls.Add(this.cbFields);
            this.Controls.Add(this.tbCondition);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.lblCondition);
            this.Controls.Add(this.lblField);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAddFlagRule";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "frmAddFlagRule";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblField;
        private System.Windows.Forms.Label lblCondition;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.TextBox tbCondition;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.ComboBox cbFields;
    }
}
