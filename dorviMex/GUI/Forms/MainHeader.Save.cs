/*
 * Saves the header editor's changes. It first checks the vendor communication tab's validation
 * and, for a document with a positive database id, that the process flow service connection opens.
 * It then copies each loaded tab's values into sceDoc and the plugin's current document. Texts,
 * files and flags are compared with what was loaded and marked added, updated or deleted through
 * their context states, and local flags record which areas changed, which decides which meta sets
 * go with the request. The document is then sent with SetDocument and written locally with
 * sceStructure.Write, or only written locally when there is no current document.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using dorviMex.GUI.Controls;
using dorviMex.Languages;
using dorviMex.Libraries;
using dorbeLio;
using Torrilix.Utilities.VCS.SCE;
using Torrilix.Utilities.VCS.SCE.ProcessFlow;
using File = Torrilix.Utilities.VCS.SCE.ProcessFlow.File;

namespace dorviMex.GUI.Forms
{
    public partial class MainHeader: Form
    {
        /// <summary>
        /// bCloseForm asks for the form to close after saving. It is cleared on every failure, so
        /// the form closes only when no step failed, or when read-only mode skipped the save.
        /// </summary>
        private void SaveHeader(bool bCloseForm)
        {
            // These three flags record whether texts, flags or files changed. Each later decides
            // whether a meta set for that area is attached to the service request.
            bool bUpdateTextData = false;
            bool bUpdateFlags = false;
            bool bUpdateFiles = false;

            // Either check below can clear this. Both checks always run, so two messages can
            // appear in a row; when it is false nothing is written and the form stays open.
            bool bCanSave = true;

            // This check applies only when the vendor communication tab was loaded. On errors that
            // tab is brought to the front so the user sees what to fix.
            if (bLoadedVendorCom && !ErrorHandler.IsValid(tpVendorCom.Name))
            {
                bCanSave = false;
                tabMain.SelectedTab = tpVendorCom;
                MessageBox.Show(Language.ErrorSolveErrors,
                                Language.MessageSubjectValidation,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
            }

            // Fires the Validating events of the child controls before their values are read. The
            // bool it returns does not affect bCanSave.
            ValidateChildren();

            // The service connection is checked only for a positive DocumentId. Otherwise saving
            // goes ahead without it.
            if (Plugin.DocumentId > 0)
            {
                try
                {
                    // Any exception from Open is dropped here; the State test that follows decides
                    // whether the save may go on.
                    Plugin.ProcessFlowServer.Open();
                }
                catch (Exception) { }

                if (Plugin.ProcessFlowServer.State != System.ServiceModel.CommunicationState.Opened)
                {
                    bCanSave = false;
                    MessageBox.Show(Language.ErrorServiceConnection,
                                    Language.ErrorTitleServiceConnection,
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Error);
                }
            }

            if (bCanSave)
            {
                // The history entries this save adds are taken back when it fails, so a later save
                // does not record the same changes twice.
                int iHistoryCount = sceDoc.Head.HistoryData.HistoryEntries.Count;
                // Anything thrown in this block lands in the catch at the end, which shows the
                // error, keeps the form open and removes the added history entries.
                try
                {
                    // Each changed text is matched to a header text by ID, and texts with a null
                    // or empty ID never match. There are three cases: text and language both
                    // exist, so the value is overwritten only if it differs; the text exists but
                    // the language is new, so a translation is added; or the text is missing, so
                    // text and translation are both added.
                    if (bLoadedTexts)
                    {
                        logger.Debug("Begin to save texts to sceDocuemnt.");
                        foreach (var txt in ChangedTexts)
                        {
                            logger.Debug("Saving text: {0}", txt.Value.ID);

                            sceText HeadText = sceDoc.Head.HeaderTextData.Texts.Where(s => { return !String.IsNullOrEmpty(s.ID) && s.ID.Equals(txt.Value.ID); }).FirstOrDefault();

                            if (HeadText != null)
                            {
                                logger.Debug("Update existing text: {0}", txt.Value.ID);

                                sceTextTranslation HeadTranslation = HeadText.TextTranslations.Where(s => { return s.LanguageIsoCode.Equals(txt.Value.Language); }).FirstOrDefault();

                                if (HeadTranslation != null)
                                {
                                    logger.Debug("Text value: {0}", txt.Value.Text);

                                    // Kick out doublets
                                    if (HeadTranslation.Value != txt.Value.Text)
                                    {
                                        // The parent text, not the translation, is marked updated,
                                        // and only when the value really changed.
                                        HeadTranslation.Value = txt.Value.Text;
                                        HeadText.Context.State = sceObjectStates.objUpdated;

                                        bUpdateTextData = true;
                                    }
                                }
                                else
                                {
                                    logger.Debug("Add new language for existing text");

                                    // The new translation is objAdded, while its parent is
                                    // objUpdated because the text itself already exists.
                                    sceTextTranslation newTextTranslation = HeadText.AddTextTranslation();
                                    newTextTranslation.LanguageIsoCode = txt.Value.Language;

                                    logger.Debug("Language: {0}", txt.Value.Language);

                                    newTextTranslation.Value = txt.Value.Text;

                                    logger.Debug("Text value: {0}", txt.Value.Text);

                                    newTextTranslation.Context.State = sceObjectStates.objAdded;

                                    HeadText.Context.State = sceObjectStates.objUpdated;

                                    bUpdateTextData = true;
                                }
                            }
                            else
                            {
                                logger.Debug("Add new text: {0}", txt.Value.ID);

                                // A brand-new text and its first translation are both marked
                                // objAdded.
                                HeadText = sceDoc.Head.HeaderTextData.AddText();

                                HeadText.ID = txt.Value.ID;

                                sceTextTranslation newTextTranslation = HeadText.AddTextTranslation();
                                newTextTranslation.LanguageIsoCode = txt.Value.Language;

                                logger.Debug("Language: {0}", txt.Value.Language);

                                newTextTranslation.Value = txt.Value.Text;

                                logger.Debug("Text value: {0}", txt.Value.Text);

                                newTextTranslation.Context.State = sceObjectStates.objAdded;

                                HeadText.Context.State = sceObjectStates.objAdded;

                                bUpdateTextData = true;
                            }
                        }

                        logger.Debug("Finished saving texts to sceDocuemnt.");
                    }

                    if (bLoadedProject)
                    {
                        sceDoc.Head.Project.ProjectNumber = tbProjectNo.Text;
                        sceDoc.Head.Project.ProjectName = tbProjectName.Text;

                        // When the box is unchecked, null is stored and the date picker's value is
                        // ignored.
                        if (cbValidUntilEnabled.Checked)
                        {
                            sceDoc.Head.Project.ValidUntil = dtpValidUntil.Value;
                        }
                        else
                        {
                            sceDoc.Head.Project.ValidUntil = null;
                        }

                        sceDoc.Head.Project.Notes = tbNotes.Text;

                        sceDoc.Head.Finance.Currency = cbDocumentCurrency.Text;

                        // An empty VAT is stored as 0. Otherwise Convert.ToDecimal parses with the
                        // current culture, so "19" gives 19m. Text that is not a number throws and
                        // ends in the outer catch.
                        if (String.IsNullOrEmpty(cbVAT.Text))
                        {
                            sceDoc.Head.Finance.VAT = (decimal)0.0;
                        }
                        else
                        {
                            sceDoc.Head.Finance.VAT = Convert.ToDecimal(cbVAT.Text);
                        }
                    }

                    if (bLoadedLinks)
                    {
                        // Working on a copy keeps the deleted files added below out of the
                        // control's own list.
                        BindingList<File> myActualFiles = new BindingList<File>(FilesControl.Files.ToList());

                        // Only files in the added or updated state set bUpdateFiles; files in any
                        // other state leave it as it is.
                        foreach (var file in myActualFiles)
                        {
                            if (file.Context.State == ObjectStates.objAdded || file.Context.State == ObjectStates.objUpdated)
                            {
                                bUpdateFiles = true;
                            }
                        }

                        // Files present on the document but missing from the control's list count
                        // as removed; they are marked deleted and appended to this copy, not the
                        // control's list, so the service still receives them with that state.
                        var deletedFiles = Plugin.CurrentDocument.Files.Where(documentFile => !myActualFiles.Any(actualFile => actualFile.FileId == documentFile.FileId));

                        // Each removed file sets bUpdateFiles, even when nothing was added or
                        // updated.
                        foreach (var deletedFile in deletedFiles)
                        {
                            deletedFile.Context.State = ObjectStates.objDeleted;

                            bUpdateFiles = true;

                            myActualFiles.Add(deletedFile);
                        }

                        // The document's file list is replaced by the copy, which holds both the
                        // current files and the deleted ones, so a later save finds them again.
                        Plugin.CurrentDocument.Files = myActualFiles;
                    }

                    if (bLoadedVendorCom)
                    {
                        sceDoc.Head.VendorCommunicationData.OrderNumber = tbOrderNo.Text;

                        // The selected item's key is preferred, then the typed text. When neither
                        // is present, DocumentType keeps whatever value it had.
                        if (cbDocumentType.SelectedItem != null)
                        {
                            sceDoc.Head.VendorCommunicationData.DocumentType = ((KeyValueItem)cbDocumentType.SelectedItem).Key;
                        }
                        else if (!String.IsNullOrEmpty(cbDocumentType.Text))
                        {
                            sceDoc.Head.VendorCommunicationData.DocumentType = cbDocumentType.Text;
                        }

                        // Text equal to the delivery date description counts as no date and is
                        // stored as an empty string.
                        if (tbDeliveryDate.Text.Equals(Language.ProjectContainerDeliveryDateDescription))
                        {
                            sceDoc.Head.VendorCommunicationData.DeliveryDate = "";
                        }
                        else
                        {
                            sceDoc.Head.VendorCommunicationData.DeliveryDate = tbDeliveryDate.Text;
                        }

                        // Save the preselection data...
                        Dictionary<string, sceAddressTypes> myAddressMatches = new Dictionary<string, sceAddressTypes>();

                        // A row is used only when columns 0 and 2 both hold values. Column 0's
                        // text becomes the key and column 2 is cast to sceAddressTypes.
                        foreach (DataGridViewRow myRow in dgvVendorCom.Rows)
                        {
                            // A repeated key makes Dictionary.Add throw, which is caught here, so
                            // the first row for a key wins. A value that cannot be cast also just
                            // skips its row.
                            try
                            {
                                if (myRow.Cells[0].Value != null && myRow.Cells[2].Value != null)
                                {
                                    myAddressMatches.Add(myRow.Cells[0].Value.ToString(), (sceAddressTypes)myRow.Cells[2].Value);
                                }
                            }
                            catch { }
                        }

                        // The user database is opened only when at least one match exists, and it
                        // is disconnected right after writing.
                        if (myAddressMatches.Count > 0)
                        {
                            sceUserDatabase myUserDatabase = new sceUserDatabase();
                            myUserDatabase.SetVendorCommunication(myAddressMatches);
                            myUserDatabase.Disconnect();
                        }
                    }

                    if (bLoadedPositionSettings)
                    {
                        // This list is what goes to the service: the deleted flags from the first
                        // pass, followed by every current flag.
                        BindingList<DocumentFlag> myActualFlags = new BindingList<DocumentFlag>();
                        // myFlags is whatever AutoFlags returns; no copy is made here.
                        // BackupAutoFlags holds the flags as loaded, and the two loops compare
                        // both ways.
                        BindingList<DocumentFlag> myFlags = AutoFlags;

                        // Searching for deleted flag rules or flags
                        foreach (DocumentFlag BackupFlag in BackupAutoFlags)
                        {
                            // Flags are matched by FlagId. A backup flag with no match was removed
                            // in the editor.
                            DocumentFlag actualFlag = myFlags.Where(s => { return s.FlagId == BackupFlag.FlagId; }).FirstOrDefault();

                            if (actualFlag == null)
                            {
                                // Flag not exist => deleted
                                BackupFlag.Context.State = ObjectStates.objDeleted;

                                bUpdateFlags = true;

                                // A removed flag stays in the outgoing list with objDeleted, and
                                // each of its rules is also marked deleted with its own history
                                // entry.
                                myActualFlags.Add(BackupFlag);

                                AddHistoryEntry(sceHistoryArea.sceHistoryAutoFlags, "Flag", sceHistoryAction.sceHistoryDeleted, BackupFlag.Name, null, "Flag");

                                foreach (DocumentFlagRule rule in BackupFlag.Rules)
                                {
                                    rule.Context.State = ObjectStates.objDeleted;

                                    AddHistoryEntry(sceHistoryArea.sceHistoryAutoFlags, "FlagRule", sceHistoryAction.sceHistoryDeleted, Helper.GetEnumTranslation(rule.Field) + "=" + rule.FilterCondition, null, "FlagRule");
                                }
                            }
                            else
                            {
                                // The flag still exists, so each backup rule missing from it is
                                // marked deleted, and the flag is marked updated so the service
                                // receives its rule changes.
                                bool bAddToDelete;

                                // Asigned rules can be only deleted!
                                foreach (DocumentFlagRule r in BackupFlag.Rules)
                                {
                                    bAddToDelete = false;

                                    if (actualFlag.Rules.Where(s => { return s.RuleID == r.RuleID; }).Count() == 0)
                                    {
                                        r.Context.State = ObjectStates.objDeleted;

                                        // Set the state to updated for sending the data to the service
                                        actualFlag.Context.State = ObjectStates.objUpdated;

                                        bAddToDelete = true;
                                        bUpdateFlags = true;

                                        AddHistoryEntry(sceHistoryArea.sceHistoryAutoFlags, "FlagRule", sceHistoryAction.sceHistoryDeleted, Helper.GetEnumTranslation(r.Field) + "=" + r.FilterCondition, null, "FlagRule");
                                    }

                                    // Add the updated flag (note: the flag states are not equal)
                                    if (bAddToDelete)
                                    {
                                        // The deleted rule is put back into the current flag's
                                        // Rules so it reaches the service. In the second pass it
                                        // is looked up by RuleID in the backup flag, and the rule
                                        // found is this same object. Field, filter and order
                                        // therefore compare equal, and its objDeleted state is
                                        // kept.
                                        actualFlag.Rules.Add(r);
                                    }
                                }
                            }
                        }

                        // Searching for added or updated flag rules or flags
                        foreach (DocumentFlag actualFlag in myFlags)
                        {
                            // Second pass, over the current flags: a flag with no backup match by
                            // FlagId was created in the editor.
                            DocumentFlag backupFlag = BackupAutoFlags.Where(s => { return s.FlagId == actualFlag.FlagId; }).FirstOrDefault();

                            if (backupFlag == null)
                            {
                                // Flag not exist => new
                                actualFlag.Context.State = ObjectStates.objAdded;

                                bUpdateFlags = true;

                                // A new flag and all of its rules are marked objAdded, with one
                                // history entry for the flag and one for each rule.
                                AddHistoryEntry(sceHistoryArea.sceHistoryAutoFlags, "Flag", sceHistoryAction.sceHistoryAdded, null, actualFlag.Name, "Flag");

                                foreach (DocumentFlagRule rule in actualFlag.Rules)
                                {
                                    rule.Context.State = ObjectStates.objAdded;

                                    AddHistoryEntry(sceHistoryArea.sceHistoryAutoFlags, "FlagRule", sceHistoryAction.sceHistoryAdded, null, Helper.GetEnumTranslation(rule.Field) + "=" + rule.FilterCondition, "FlagRule");
                                }
                            }
                            else
                            {
                                // Flag exist, rule exist?
                                // In which state are the flags?
                                // Name changed?
                                if (!actualFlag.Name.Equals(backupFlag.Name))
                                {
                                    actualFlag.Context.State = ObjectStates.objUpdated;

                                    bUpdateFlags = true;

                                    AddHistoryEntry(sceHistoryArea.sceHistoryAutoFlags, "FlagName", sceHistoryAction.sceHistoryChanged, backupFlag.Name, actualFlag.Name, "StringProperty", actualFlag.FlagId.ToString());
                                }

                                if (actualFlag.StopAssignmentIfRuleApply != backupFlag.StopAssignmentIfRuleApply)
                                {
                                    actualFlag.Context.State = ObjectStates.objUpdated;

                                    bUpdateFlags = true;

                                    AddHistoryEntry(sceHistoryArea.sceHistoryAutoFlags, "FlagStopAssignment", sceHistoryAction.sceHistoryChanged, backupFlag.StopAssignmentIfRuleApply, actualFlag.StopAssignmentIfRuleApply, "BoolProperty", actualFlag.FlagId.ToString());
                                }

                                if (actualFlag.OrderNo != backupFlag.OrderNo)
                                {
                                    actualFlag.Context.State = ObjectStates.objUpdated;

                                    bUpdateFlags = true;

                                    AddHistoryEntry(sceHistoryArea.sceHistoryAutoFlags, "FlagOrderPosition", sceHistoryAction.sceHistoryChanged, backupFlag.OrderNo, actualFlag.OrderNo, "IntegerProperty", actualFlag.FlagId.ToString());
                                }
                                
                                // Now, asigned actualRules can be updated / added
                                foreach (DocumentFlagRule actualRule in actualFlag.Rules)
                                {
                                    // Rules are matched by RuleID. A rule with no backup match is
                                    // new, and it makes its flag objUpdated so the flag is sent
                                    // with it.
                                    DocumentFlagRule backupRule = backupFlag.Rules.Where(s => { return s.RuleID == actualRule.RuleID; }).FirstOrDefault();

                                    if (backupRule == null)
                                    {
                                        AddHistoryEntry(sceHistoryArea.sceHistoryAutoFlags, "FlagRule", sceHistoryAction.sceHistoryAdded, null, Helper.GetEnumTranslation(actualRule.Field) + "=" + actualRule.FilterCondition, "FlagRule");

                                        actualRule.Context.State = ObjectStates.objAdded;

                                        // Set the state to updated for sending the data to the service
                                        actualFlag.Context.State = ObjectStates.objUpdated;

                                        bUpdateFlags = true;
                                    }
                                    else
                                    {
                                        // Rule exists => changed?
                                        if (actualRule.Field != backupRule.Field)
                                        {
                                            AddHistoryEntry(sceHistoryArea.sceHistoryAutoFlags, "RuleField", sceHistoryAction.sceHistoryChanged, Helper.GetEnumTranslation(backupRule.Field), Helper.GetEnumTranslation(actualRule.Field), "ColumnField");

                                            actualRule.Context.State = ObjectStates.objUpdated;

                                            // Set the state to updated for sending the data to the service
                                            actualFlag.Context.State = ObjectStates.objUpdated;

                                            bUpdateFlags = true;
                                        }

                                        if (!actualRule.FilterCondition.Equals(backupRule.FilterCondition))
                                        {
                                            AddHistoryEntry(sceHistoryArea.sceHistoryAutoFlags, "RuleFilter", sceHistoryAction.sceHistoryChanged, backupRule.FilterCondition, actualRule.FilterCondition, "String", actualRule.RuleID.ToString());

                                            actualRule.Context.State = ObjectStates.objUpdated;

                                            // Set the state to updated for sending the data to the service
                                            actualFlag.Context.State = ObjectStates.objUpdated;

                                            bUpdateFlags = true;
                                        }

                                        if (actualRule.OrderNo != backupRule.OrderNo)
                                        {
                                            AddHistoryEntry(sceHistoryArea.sceHistoryAutoFlags, "RuleOrder", sceHistoryAction.sceHistoryChanged, backupRule.OrderNo, actualRule.OrderNo, "Int", actualRule.RuleID.ToString());

                                            actualRule.Context.State = ObjectStates.objUpdated;

                                            // Set the state to updated for sending the data to the service
                                            actualFlag.Context.State = ObjectStates.objUpdated;

                                            bUpdateFlags = true;
                                        }
                                    }
                                }
                            }
                        }

                        // The final list holds the deleted flags first, then the current flags in
                        // AutoFlags order, and it replaces the document's flags.
                        foreach (DocumentFlag flag in myFlags) myActualFlags.Add(flag);
                        Plugin.CurrentDocument.Flags = myActualFlags;
                    }

                    // Phases still in objNone are marked objAdded before the history is written
                    // and the document is saved.
                    foreach (scePhase myPhase in sceDoc.Head.PhasesData.Phases)
                    {
                        if (myPhase.Context.State == sceObjectStates.objNone)
                        {
                            myPhase.Context.State = sceObjectStates.objAdded;
                        }
                    }

                    // WriteHistory builds entries from sceDoc. They are added to the same history
                    // whose count was taken before the try, so a rollback covers them too.
                    BindingList<sceHistoryEntry> myEntries = sceStructure.WriteHistory(sceDoc);

                    sceDoc.Head.HistoryData.AddHistoryEntries(myEntries);

                    // With no current document there is nothing to send; the else branch only
                    // writes sceDoc locally.
                    if (Plugin.CurrentDocument != null)
                    {
                        logger.Debug("Saving document header. Database id: {0}", Plugin.DocumentId);

                        // In read-only mode only a message is shown and nothing is written. The
                        // mediator is still notified, and the form still closes if asked.
                        if (Plugin.InReadonlyMode)
                        {
                            MessageBox.Show(Language.MboxReadOnlyNoSaving, Language.MboxTitleCaution, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else
                        {
                            // The meta data is passed with sceDoc to CollectDataFromSCEDocument,
                            // and then area sets are attached for each area that changed.
                            DocumentMetaSetData myMetaData = new DocumentMetaSetData();

                            Plugin.CollectDataFromSCEDocument(sceDoc, myMetaData);

                            // The archive setting is sent only when the checkbox differs from the
                            // stored value; it also marks the workflow and the document updated.
                            if (Plugin.CurrentDocument.Workflow.Archived != cbArchived.Checked)
                            {
                                Plugin.CurrentDocument.Workflow.Archived = cbArchived.Checked;
                                Plugin.CurrentDocument.Workflow.Context.State = ObjectStates.objUpdated;

                                // Each area set gets a reference back to myMetaData. The flags set
                                // also gets a rules set that points back to it.
                                myMetaData.Workflow = new WorkflowMetaSetData();
                                myMetaData.Workflow.ActualDocument = myMetaData;

                                Plugin.CurrentDocument.Context.State = ObjectStates.objUpdated;
                            }

                            if (bUpdateTextData)
                            {
                                myMetaData.HeaderTexts = new sceTextMetaSetData();
                                myMetaData.HeaderTexts.Document = myMetaData;

                                Plugin.CurrentDocument.Context.State = ObjectStates.objUpdated;
                            }

                            if (bUpdateFlags)
                            {
                                myMetaData.Flags = new DocumentFlagMetaSetData();
                                myMetaData.Flags.Document = myMetaData;

                                myMetaData.Flags.Rules = new DocumentFlagRuleMetaSetData();
                                myMetaData.Flags.Rules.Flag = myMetaData.Flags;

                                Plugin.CurrentDocument.Context.State = ObjectStates.objUpdated;
                            }

                            if (bUpdateFiles)
                            {
                                myMetaData.AddFiles();
                                Plugin.CurrentDocument.Context.State = ObjectStates.objUpdated;
                            }

                            // The local structure is written only after the service accepts the
                            // document, so the local copy does not get ahead of the stored one.
                            if (Plugin.ProcessFlowServer.SetDocument(Plugin.CurrentDocument, myMetaData))
                            {
                                sceStructure.Write(sceDoc, Plugin.ApplicationSCE);
                            }
                            else
                            {
                                MessageBox.Show(Language.MBoxCouldNotSave, Language.ErrorTitleGeneric, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                // A rejected save keeps the form open and removes the history
                                // entries added in this attempt. The mediator below is still
                                // notified.
                                bCloseForm = false;
                                sceDoc.Head.HistoryData.HistoryEntries.RemoveRange(iHistoryCount, sceDoc.Head.HistoryData.HistoryEntries.Count - iHistoryCount);
                            }
                        }
                    }
                    else
                    {
                        sceStructure.Write(sceDoc, Plugin.ApplicationSCE);
                    }

                    // Every path that did not throw reaches this point, including read-only mode
                    // and a rejected save.
                    Plugin.MediatorInstance.Send(MediatorMessages.HEADER_HAS_CHANGES);
                }
                catch (Exception error)
                {
                    // The {error} placeholder in the localized text is replaced by the exception's
                    // message.
                    MessageBox.Show(Language.ErrorGeneric.Replace("{error}", error.Message),
                                    Language.ErrorTitleGeneric,
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Error);

                    logger.ErrorException("Error while saving header", error);

                    bCloseForm = false;
                    sceDoc.Head.HistoryData.HistoryEntries.RemoveRange(iHistoryCount, sceDoc.Head.HistoryData.HistoryEntries.Count - iHistoryCount);
                }

                // The form closes only when the caller asked for it and no failure cleared the
                // request.
                if (bCloseForm)
                {
                    Close();
                }
            }
        }
    }
}
