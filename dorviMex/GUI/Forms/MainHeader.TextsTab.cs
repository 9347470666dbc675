/*
 * Loads the Texts tab of the header form into a grid and keeps edits in ChangedTexts, a map from
 * text ID plus language code to the text. The Enter handler fills the grid once: column 0 is the
 * text ID, column 1 a second value from the same row, column 2 a language combo and column 3 the
 * text in the chosen language. Grid, combo and detail-box handlers then keep that map, the combo
 * entries' "->" markers and the large text box in step. The language chosen in column 2 decides
 * which entry column 3 reads and writes.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;

using dorviMex.Libraries;

using Torrilix.Utilities.VCS.SCE;

namespace dorviMex.GUI.Forms
{
    public partial class MainHeader : System.Windows.Forms.Form
    {
        private void tpTexts_Enter(object sender, EventArgs e)
        {
            // bLoadedTexts is set only at the end of a load that throws nothing, so the grid is
            // built on the first entry to the tab and later entries leave it as it is.
            if (!bLoadedTexts)
            {
                Cursor.Current = Cursors.WaitCursor;
                try
                {
                    SetLanguageTabTexts();
                    tbTextDetails.Enabled = false;
                    // The text manager and the basket both come from the current basket view;
                    // GetTableRows returns an object array of rows, each an object array whose
                    // items 1 and 2 fill the first two columns.
                    EAICOM.TextManager maTM = Plugin.ApplicationSCE.BasketModule.CurrentBasketView.Basket.CreateBasketTextManager();
                    EAICOM.Basket basketTM = Plugin.ApplicationSCE.BasketModule.CurrentBasketView.Basket;

                    foreach (object[] row in (object[])maTM.GetTableRows(basketTM))
                    {
                        DataGridViewRow dgvR = new DataGridViewRow();
                        DataGridViewTextBoxCell dgvtext1 = new DataGridViewTextBoxCell();
                        dgvtext1.Value = row[1];
                        dgvR.Cells.Add(dgvtext1);

                        DataGridViewTextBoxCell dgvtext2 = new DataGridViewTextBoxCell();
                        dgvtext2.Value = row[2];
                        dgvR.Cells.Add(dgvtext2);

                        DataGridViewComboBoxCell dgvcombo = new Libraries.ExtendedControls.DataGridViewComboBoxCellExtended();
                        try
                        {
                            KeyValueItem defaultLanguageItem = null;
                            // The combo's languages are those of the first package that
                            // GetPackages returns, and every row gets the same list.
                            string[] idStrings = (string[])((EAICOM.Package)((object[])Plugin.ApplicationSCE.PackageManager.GetPackages("VI", "BA"))[0]).Languages;
                            foreach (string lang in idStrings)
                            {
                                bool bChanged = false;
                                try
                                {
                                    string sText = "";
                                    // When the document header already holds texts, they alone are
                                    // used, and a language with no stored translation stays empty.
                                    // Only a header with no texts at all asks the text manager for
                                    // each language.
                                    if (sceDoc.Head.HeaderTextData.Texts.Count > 0)
                                    {
                                        sceText sT = sceDoc.Head.HeaderTextData.Texts.Where(s=>s.ID == row[1].ToString()).FirstOrDefault();
                                        if(sT != null)
                                        {
                                            sceTextTranslation ssT = sT.TextTranslations.Where(s=>s.LanguageIsoCode == lang).FirstOrDefault();
                                            if(ssT != null)
                                            {
                                                sText = ssT.Value;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        sText = maTM.GetText(Plugin.ApplicationSCE.BasketModule.CurrentBasketView, row[1].ToString(), lang);
                                    }

                                    if (!string.IsNullOrEmpty(sText))
                                    {
                                        // The key is the text ID followed by the language code
                                        // with nothing between them, so ID "0001" and language
                                        // "en" give "0001en". A non-empty text counts as present
                                        // and marks its language.
                                        ChangedTexts.Add(row[1].ToString() + lang, new Texts(row[1].ToString(), lang, sText));
                                        bChanged = true;
                                    }
                                }
                                catch(Exception)
                                {

                                }
                                string langName = Data.GetLanguageName(lang);
                                if (bChanged)
                                {
                                    // "->" in front of a language name shows in the dropdown that
                                    // the row has a text in that language.
                                    // dgvTextTable_CellValueChanged sets or clears the same marker
                                    // later.
                                    langName = "->" + langName;
                                }

                                KeyValueItem kvl = new KeyValueItem(lang, langName);
                                dgvcombo.Items.Add(kvl);
                                // The first effective product-data language becomes the combo's
                                // starting choice. If the package has no such language, the combo
                                // starts with no value.
                                if (((object[])Plugin.ApplicationSCE.Locale.GetEffectiveProductDataLanguages())[0].Equals(lang))
                                {
                                    defaultLanguageItem = kvl;
                                }
                            }
                            if (defaultLanguageItem != null)
                            {
                                // The combo cell holds the language code rather than the
                                // KeyValueItem, because ValueMember is "Key".
                                dgvcombo.Value = defaultLanguageItem.Key;
                            }
                        }
                        catch (Exception ex)
                        {
                            logger.ErrorException("Error while loading Text-Languages", ex);
                        }

                        dgvcombo.DisplayStyle = DataGridViewComboBoxDisplayStyle.DropDownButton;
                        dgvcombo.ValueMember = "Key";
                        dgvcombo.DisplayMember = "Value";
                        dgvR.Cells.Add(dgvcombo);

                        DataGridViewTextBoxCell dgvtext3 = new DataGridViewTextBoxCell();
                        string sKey = "";
                        // The combo value can be a KeyValueItem or a plain code, so both are
                        // turned into the code used to look up the row's starting text.
                        if (dgvcombo.Value is KeyValueItem)
                        {
                            sKey = ((KeyValueItem)dgvcombo.Value).Key;
                        }
                        else if (dgvcombo.Value != null)
                        {
                            sKey = dgvcombo.Value.ToString();
                        }

                        if (ChangedTexts.ContainsKey(row[1].ToString() + sKey))
                        {
                            dgvtext3.Value = ChangedTexts[row[1].ToString() + sKey].Text;
                        }
                        dgvR.Cells.Add(dgvtext3);

                        dgvTextTable.Rows.Add(dgvR);
                    }

                    // Handlers are attached after the grid is filled, so adding rows and setting
                    // values here fires none of them.
                    dgvTextTable.CellEnter += new DataGridViewCellEventHandler(dgvTextTable_CellEnter);
                    dgvTextTable.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(dgvTextTable_EditingControlShowing);
                    dgvTextTable.CellValueChanged += new DataGridViewCellEventHandler(dgvTextTable_CellValueChanged);
                    tbTextDetails.KeyUp += new KeyEventHandler(tbTextDetails_KeyUp);

                    bLoadedTexts = true;
                }
                catch (Exception ex)
                {
                    logger.ErrorException("Error while loading Text-Page", ex);
                }
                // The cursor is reset after the catch, so it is restored whether or not the load
                // failed.
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Is Eventhandler for changed values in the dgvTextTable
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgvTextTable_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Column 0 holds the text ID, column 2 the language combo and column 3 the text. Only
            // edits to the text column of a real row (not the header) whose combo has a language
            // are recorded.
            if (e.ColumnIndex == 3 && e.RowIndex > -1 && !string.IsNullOrEmpty(Convert.ToString(dgvTextTable[2, e.RowIndex].Value)))
            {
                // Column 0 holds the text ID, which forms the first part of the ChangedTexts key.
                string sText = dgvTextTable[0, e.RowIndex].Value.ToString();
                string language = "";
                if(dgvTextTable[2, e.RowIndex].Value is KeyValueItem)
                {
                    language = ((KeyValueItem)dgvTextTable[2, e.RowIndex].Value).Key;
                }
                else
                {
                    language = dgvTextTable[2, e.RowIndex].Value.ToString();
                }

                string sValue = dgvTextTable[3, e.RowIndex].Value == null ? "" : dgvTextTable[3, e.RowIndex].Value.ToString();

                // An existing entry is overwritten even with "", so clearing a text is kept. A new
                // entry is created only for a non-empty text.
                if (ChangedTexts.ContainsKey(sText + language))
                {
                    ChangedTexts[sText + language] = new Texts(sText, language, sValue);
                }
                else if (!sValue.Equals(""))
                {
                    ChangedTexts.Add(sText + language, new Texts(sText, language, sValue));
                }

                // The matching combo entry gets "->" while the language has a text and loses it
                // when the text is emptied. Refresh repaints the grid so the changed name shows.
                KeyValueItem result = ((DataGridViewComboBoxCell)dgvTextTable[2, e.RowIndex]).Items.Cast<KeyValueItem>().Where(p => p.Key.Equals(language)).FirstOrDefault();
                if (result != null)
                {
                    if (sValue == null || sValue.Equals(""))
                    {
                        result.Value = Data.GetLanguageName(language);
                    }
                    else
                    {
                        result.Value = "->" + Data.GetLanguageName(language);
                    }
                    dgvTextTable.Refresh();
                }
            }
        }

        /// <summary>
        /// Is the Eventhandler for the Text of the TextBox of the TextPanel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tbTextDetails_KeyUp(object sender, KeyEventArgs e)
        {
            // Each key, once the box has taken it, copies the large text box into the cell it was
            // opened for, which keeps the grid in step with the box.
            if (tbTextDetails.Tag is DataGridViewCell)
            {
                ((DataGridViewCell)tbTextDetails.Tag).Value = tbTextDetails.Text;
            }
        }

        /// <summary>
        /// Is Eventhandler if a cell in the dgvTextTable is clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgvTextTable_CellEnter(object sender, DataGridViewCellEventArgs e)
        {
            // Entering the text column starts editing at once and copies the cell into the large
            // box. The box's Tag then names this cell, so tbTextDetails_KeyUp writes back into it.
            if (e.ColumnIndex == 3)
            {
                DataGridViewCell dgc = dgvTextTable[e.ColumnIndex, e.RowIndex];
                dgvTextTable.CurrentCell = dgc;
                dgvTextTable.BeginEdit(false);

                tbTextDetails.Enabled = true;
                tbTextDetails.Tag = dgc;
                if (dgc.Value == null)
                {
                    tbTextDetails.Text = "";
                }
                else
                {
                    tbTextDetails.Text = dgc.Value.ToString();
                }
                
            }

            // Entering the language column starts editing at once, so the dropdown control is
            // created and dgvTextTable_EditingControlShowing can attach the combo handlers.
            if (e.ColumnIndex == 2)
            {
                DataGridViewComboBoxCell dgc = (DataGridViewComboBoxCell)dgvTextTable[e.ColumnIndex, e.RowIndex];
                dgvTextTable.CurrentCell = dgc;
                dgvTextTable.BeginEdit(false);
            }
        }

        private void dgvTextTable_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            // The grid reuses its editing control, so eventHookedUp keeps the key handlers from
            // being attached twice to the text editor.
            if (dgvTextTable.CurrentCell.ColumnIndex == 3) //Desired Column
            {
                if (!eventHookedUp)
                {
                    e.Control.KeyUp += new KeyEventHandler(Control_KeyUp);
                    e.Control.KeyPress += new KeyPressEventHandler(Cell_KeyPress);
                    eventHookedUp = true;
                }
            }
            else
            {
                // Removing handlers that are not attached has no effect. Resetting the flag lets
                // the next edit of the text column attach them again.
                e.Control.KeyPress -= new KeyPressEventHandler(Cell_KeyPress);
                e.Control.KeyUp -= new KeyEventHandler(Control_KeyUp);
                eventHookedUp = false;
            }

            if (dgvTextTable.CurrentCell.ColumnIndex == 2)
            {
                // The combo's Tag records the language cell, so the combo handlers can find the
                // row they belong to.
                ComboBox combo = (ComboBox)e.Control;
                combo.Tag = dgvTextTable.CurrentCell;
                // The grid reuses the editing combo, so the handlers are detached before they are
                // attached.
                combo.SelectedIndexChanged -= new EventHandler(combo_SelectedIndexChanged);
                combo.SelectedIndexChanged += new EventHandler(combo_SelectedIndexChanged);
                combo.Click -= new EventHandler(combo_Click);
                combo.Click += new EventHandler(combo_Click);
            }
        }

        private void Control_KeyUp(object sender, KeyEventArgs e)
        {
            // EditedFormattedValue holds the text still being typed and not yet written to the
            // cell, so the large box follows each key pressed in the grid.
            tbTextDetails.Text = dgvTextTable.Rows[dgvTextTable.CurrentCell.RowIndex].Cells[3].EditedFormattedValue.ToString();
        }

        private void combo_Click(object sender, EventArgs e)
        {
            ComboBox combo = (ComboBox)sender;
            DataGridViewCell dgvC = (DataGridViewCell)combo.Tag;

            // Without a chosen language there is nothing to store the text under.
            if (combo.SelectedItem == null)
            {
                return;
            }

            // Clicking the combo stores the row's current text under the language shown in the
            // combo.
            string sText = dgvTextTable[0, dgvC.RowIndex].Value.ToString();
            string language = ((KeyValueItem)combo.SelectedItem).Key;

            string sValue = dgvTextTable[3, dgvC.RowIndex].Value == null ? "" : dgvTextTable[3, dgvC.RowIndex].Value.ToString();

            // As in dgvTextTable_CellValueChanged, an existing entry is replaced even with an
            // empty text. The early return keeps the entry from being added a second time.
            if (ChangedTexts.ContainsKey(sText + language))
            {
                ChangedTexts[sText + language] = new Texts(sText, language, sValue);
                return;
            }

            if (!sValue.Equals(""))
            {
                ChangedTexts.Add(sText + language, new Texts(sText, language, sValue));
            }
        }

        private void combo_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBox combo = (ComboBox)sender;
            DataGridViewCell dgvC = (DataGridViewCell)combo.Tag;

            // The chosen combo item is the language being switched to. The row's text cell is then
            // loaded with that language's stored text, or "" when none is stored.
            string sText = dgvTextTable[0, dgvC.RowIndex].Value.ToString();
            string language = ((KeyValueItem)combo.SelectedItem).Key;

            // While the text cell is loaded, CellValueChanged is detached, so this load is not
            // recorded as a user edit. That handler reads the language from the column 2 cell
            // value, which can still hold the previously committed language.
            dgvTextTable.CellValueChanged -= dgvTextTable_CellValueChanged;
            if (ChangedTexts.ContainsKey(sText + language))
            {
                dgvTextTable[3, dgvC.RowIndex].Value = ChangedTexts[sText + language].Text;
            }
            else
            {
                dgvTextTable[3, dgvC.RowIndex].Value = "";         
            }
            dgvTextTable.CellValueChanged += dgvTextTable_CellValueChanged;

            // The large box is pointed at this row's text cell and shows the loaded text, so
            // typing there writes into the language now chosen.
            tbTextDetails.Tag = dgvTextTable[3, dgvC.RowIndex];
            tbTextDetails.Text = dgvTextTable[3, dgvC.RowIndex].Value.ToString(); 
        }

        private void Cell_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Character 9 is Tab. Tab in the text editor keeps the focus on the same row's text
            // cell and reopens editing instead of moving to the next cell. Handled stops the key
            // from going further.
            if (e.KeyChar == (char)9)
            {
                dgvTextTable.CurrentCell = dgvTextTable.Rows[dgvTextTable.CurrentCell.RowIndex].Cells[3];
                dgvTextTable.BeginEdit(false);
                e.Handled = true;
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // Saves and closes the dialog.
            SaveHeader(true);
        }
    }
}
