/*
 * A COM-visible plug-in for the host application that links the host's current project to a
 * document on a process-flow server. Initialize keeps the host application in a static field,
 * joins the mediator and subscribes to host events; every member that touches the host needs it to
 * have run first. AttachDocument loads the server document whose id is stored in the project
 * settings. UpdateDataToSCEDocument copies that document into an sceDocument structure, and
 * CollectDataFromSCEDocument copies edits back, flagging changed, new and deleted parts for
 * saving. Both do nothing while CurrentDocument is null, so AttachDocument must come first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.ServiceModel;
using System.Windows.Forms;
using EAICOM;
using NLog;
using OBKServer;
using OBKPlugin;
using Torrilix.Utilities.VCS.SCE;
using Torrilix.Utilities.VCS.SCE.ProcessFlow;
using dorviMex.GUI.Forms;
using dorviMex.Libraries;
using dorviMex.Languages;
using dorbeLio;

namespace dorviMex /// OBK - OLE object for SCE
{
    /// <summary>
    /// All state lives in static members, so every instance created through the ProgId shares one
    /// host application, one current document and one server client.
    /// </summary>
    [ComVisible(true)]
    [ProgId("OBKPlugin.torrilix_header")]
    public class Plugin : ObkBasePlugin
    {
        /**
         * 
         * Logger
         * 
         */
        private static Logger logger = LogManager.GetLogger("dorviMex:Plugin");

        /**
         * 
         * Containers
         * 
         */
        private static BindingList<sceHistoryEntry> _CachedHistoryEntries = new BindingList<sceHistoryEntry>();

        /**
         * 
         * Properties and statics
         * 
         */
        public static ColleagueHeader MediatorInstance;

        /// <summary>
        /// Created lazily by ProcessFlowServer and replaced by ChannelFactory_Faulted; no other
        /// member assigns it.
        /// </summary>
        private static CustomProcessFlowClient _ProcessFlowServer;
        public static CustomProcessFlowClient ProcessFlowServer
        {
            get
            {
                // The client reads its endpoint settings from the config file beside the assembly:
                // for an assembly named dorviMex in folder "D:\Plugins\" this is
                // "D:\Plugins\dorviMex.dll.config".
                if (_ProcessFlowServer == null)
                {
                    _ProcessFlowServer = new CustomProcessFlowClient(
                        Plugin.Folder + Plugin.Name + ".dll.config");
                    // Only this first client's factory gets the Faulted handler; the State check
                    // below still catches a faulted client on every read of the property.
                    _ProcessFlowServer.ChannelFactory.Faulted += new EventHandler(ChannelFactory_Faulted);
                }

                // A faulted WCF client cannot be used again, so it is swapped for a fresh one
                // before the open step.
                if (_ProcessFlowServer.State == CommunicationState.Faulted)
                {
                    ChannelFactory_Faulted(null, null);
                }
                // A new or replaced client is in the Created state and is opened here, so callers
                // always get an opened client or an exception from Open.
                if (_ProcessFlowServer.State != CommunicationState.Opened)
                {
                    _ProcessFlowServer.Open();
                }

                return _ProcessFlowServer;
            }
        }

        /// <summary>
        /// Aborts the faulted client, releasing its channel and factory, and builds a new one from
        /// the same config file; the caller opens it.
        /// </summary>
        private static void ChannelFactory_Faulted(object sender, EventArgs e)
        {
            // Abort is used instead of Close, because Close on a faulted communication object
            // throws.
            _ProcessFlowServer.Abort();
            _ProcessFlowServer = new CustomProcessFlowClient(
                        Plugin.Folder + Plugin.Name + ".dll.config");
        }
        /// <summary>
        /// Null until the host calls Initialize; nothing else assigns it.
        /// </summary>
        protected static OBKServer.Application _ApplicationSCE;
        public static OBKServer.Application ApplicationSCE
        {
            get
            {
                return _ApplicationSCE;
            }
        }

        /// <summary>
        /// The same COM object cast to its events interface; Initialize uses it to subscribe to
        /// VetoableAction.
        /// </summary>
        public static OBSApplicationEvents_Event ApplicationEventsSCE
        {
            get
            {
                return (OBSApplicationEvents_Event)_ApplicationSCE;
            }
        }

        /// <summary>
        /// Reads and writes go straight to the settings of the host's current project with no
        /// caching, so they need an open project.
        /// </summary>
        public static string SCE_HeaderXml
        {
            get
            {
                var projectManager = (_ProjectManager)_ApplicationSCE.ProjectManager;
                return projectManager.CurrentProject.ProjectSettings.ExternalReferenceText;
            }
            set
            {
                var projectManager = (_ProjectManager)_ApplicationSCE.ProjectManager;
                projectManager.CurrentProject.ProjectSettings.ExternalReferenceText = value;
            }
        }

        public static String Username
        {
            get
            {
                // A name such as "CORP\jdoe" splits into { "CORP", "jdoe" } and yields "jdoe". A
                // bare "jdoe" gives one element, so index 1 throws and the catch returns "jdoe".
                string[] username = WindowsIdentity.GetCurrent().Name.Split('\\');

                try
                {
                    return username[1];
                }
                catch (Exception exc)
                {
                    logger.InfoException("No domain specified", exc);
                    return username[0];
                }
            }
        }

        public static String Domain
        {
            get
            {
                string[] username = WindowsIdentity.GetCurrent().Name.Split('\\');

                // Anything other than exactly one backslash counts as no domain and yields an
                // empty string; "CORP\jdoe" yields "CORP".
                if (username.Length != 2)
                {
                    logger.Info("No domain specified");
                    return "";
                }

                return username[0];
            }
        }

        public static int DocumentId
        {
            get
            {
                // get and parse external reference number
                int documentId = 0;
                // TryParse leaves 0 for a null, empty, non-numeric or out-of-range reference, so
                // "42" gives 42 and "abc" gives 0. Every read asks the host again, and 0 means the
                // project has no linked document.
                int.TryParse(((_ProjectManager)_ApplicationSCE.ProjectManager).CurrentProject.ProjectSettings.ExternalReferenceNumber,
                    out documentId);

                return documentId;
            }
        }
        private static Document _CurrentDocument
        {
            get;
            set;
        }
        public static Document CurrentDocument
        {
            get
            {
                // A stored document is hidden whenever the current project has no positive id, so
                // switching to an unlinked project makes this null without clearing the backing
                // value.
                if (DocumentId > 0)
                {
                    return _CurrentDocument;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                _CurrentDocument = value;
            }
        }

        /**
         * 
         * Methods
         * 
         */

        /// <summary>
        /// Called once by the host after it created the plug-in: keeps the application, joins the
        /// mediator and the host's events, and registers the actions the host shows.
        /// </summary>
        public override void Initialize(OBKServer.Application pApp)
        {
            logger.Debug("Initialize: plug-in {0} starts", Plugin.Name);
            _ApplicationSCE = pApp;

            // Registers a new colleague with the mediator singleton; its custom events carry the
            // client file size limit handled below.
            MediatorInstance = new ColleagueHeader(Mediator.Instance);
            Mediator.Instance.ColleagueHeader = MediatorInstance;
            MediatorInstance.SendCustomEvent += MediatorInstance_SendCustomEvent;

            ((ProjectManagerEvents_Event)pApp.ProjectManager).ProjectLoaded += ProjectManager_ProjectLoaded;
            // The VetoableAction handler is empty, so subscribing never vetoes an action.
            ApplicationEventsSCE.VetoableAction += ApplicationEventsSCE_VetoableAction;

            // Both actions are registered with the base class here, the only registration shown.
            registerAction(new PluginAction());
            registerAction(new HelpAction());
        }
         
        /// <summary>
        /// Null until the first custom mediator event arrives; each event replaces it with a new
        /// object.
        /// </summary>
        public static Torrilix.Utilities.VCS.SCE.ProcessFlow.Configuration ClientConfiguration;
        private void MediatorInstance_SendCustomEvent(object sender, string msg)
        {
            ClientConfiguration = new Torrilix.Utilities.VCS.SCE.ProcessFlow.Configuration();
            try
            {
                // The message text is taken as the file size limit: "1048576" gives 1048576, while
                // non-numeric or overflowing text falls to -1.
                ClientConfiguration.ClientFileSizeLimit = long.Parse(msg);
            }
            catch (Exception)
            {
                ClientConfiguration.ClientFileSizeLimit = -1;
            }
        }
        public static bool AttachDocument()
        {
            try
            {
                // If GetDocumentById throws, CurrentDocument is never assigned and keeps its
                // earlier value; the user sees a warning box and the method returns false.
                if (DocumentId > 0)
                {
                    logger.Debug("AttachDocument: Start attaching document with id {0} to database", DocumentId);

                    // Define the metaData overhead, we need it to get the attached files for the document 
                    DocumentMetaGetData documentMetaGetData = new DocumentMetaGetData();

                    // Builds the meta description passed to GetDocumentById. Texts, phases,
                    // addresses with contacts, history, flags with rules, files, assignments and
                    // workflow each get their own object, and several point back to their parent
                    // description.
                    documentMetaGetData.Texts = new sceTextMetaGetData();
                    documentMetaGetData.Phases = new scePhaseMetaGetData();
                    documentMetaGetData.Addresses = new sceAddressMetaGetData();
                    documentMetaGetData.Addresses.Contacts = new sceContactMetaGetData();
                    documentMetaGetData.HistoryEntries = new sceHistoryEntryMetaGetData();
                    documentMetaGetData.Flags = new DocumentFlagMetaGetData();
                    documentMetaGetData.Flags.Document = documentMetaGetData;
                    documentMetaGetData.Flags.Rules = new DocumentFlagRuleMetaGetData();
                    documentMetaGetData.Flags.Rules.Flag = documentMetaGetData.Flags;
                    documentMetaGetData.Files = new FileDocumentMetaGetData();
                    documentMetaGetData.AssignmentHistory = new AssignmentDocumentMetaGetData();
                    documentMetaGetData.AssignmentHistory.TargetGroup = new GroupMetaGetData();
                    documentMetaGetData.AssignmentHistory.TargetUser = new UserMetaGetData();
                    documentMetaGetData.AssignmentHistory.Transaction = new AssignmentTransactionMetaGetData();
                    documentMetaGetData.AssignmentHistory.Transaction.UserApproving = new UserMetaGetData();
                    documentMetaGetData.AssignmentHistory.Transaction.UserRequested = new UserMetaGetData();
                    documentMetaGetData.Assignments = new DocumentAssignmentMetaGetData();
                    documentMetaGetData.Assignments.Document = documentMetaGetData;
                    documentMetaGetData.Assignments.Group = new GroupMetaGetData();
                    documentMetaGetData.Assignments.User = new UserMetaGetData();
                    documentMetaGetData.Assignments.Assignment = new AssignmentDocumentMetaGetData();
                    documentMetaGetData.Assignments.Assignment.TargetUser = new UserMetaGetData();
                    documentMetaGetData.Assignments.Assignment.TargetGroup = new GroupMetaGetData();
                    documentMetaGetData.Assignments.Assignment.Transaction = new AssignmentTransactionMetaGetData();
                    documentMetaGetData.Assignments.Assignment.Transaction.UserApproving = new UserMetaGetData();
                    documentMetaGetData.Assignments.Assignment.Transaction.UserRequested = new UserMetaGetData();

                    documentMetaGetData.Workflow = new WorkflowMetaGetData();
                    documentMetaGetData.Workflow.ActualDocument = documentMetaGetData;
                    
                    // Getting the document by application intern id and receiving meta values
                    CurrentDocument = ProcessFlowServer.GetDocumentById(DocumentId, documentMetaGetData);

                    logger.Debug("AttachDocument: Ended attaching database document with id: {0}", DocumentId);
                    return true;
                }
                else
                {
                    logger.Debug("AttachDocument: DocumentId={0}; Nothing to attach", DocumentId);
                    // A project without a valid reference clears any earlier document, so Update
                    // and Collect then return early.
                    CurrentDocument = null;
                    return false;
                }
            }
            catch (Exception e)
            {
                logger.ErrorException("AttachDocument: Error ocurred while loading data", e);
                MessageBox.Show(Language.MboxConnectionProblem, Language.MboxTitleCaution, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
        }

        public static sceDocument UpdateDataToSCEDocument(sceDocument sceDocument)
        {
            // Without an attached document the input comes back as given, possibly null.
            if (CurrentDocument == null)
            {
                return sceDocument;
            }

            // check if the header written data is null
            if (sceDocument == null)
            {
                // create a new data holder
                sceDocument = new sceDocument();
            }

            // Check if there is no head object inside the document, create it if necessary
            if (sceDocument.Head == null)
            {
                // Missing head, project, finance, address, phase and text containers and printing
                // are created before the copy below, so the assignments do not meet null
                // containers.
                sceDocument.SetHead(new sceHead());
            }
            if (sceDocument.Head.Project == null)
            {
                sceDocument.Head.SetProject(new sceProject());
            }
            if (sceDocument.Head.Finance == null)
            {
                sceDocument.Head.SetFinance(new sceFinance());
            }
            if (sceDocument.Head.AddressData == null)
            {
                sceDocument.Head.SetAddressData(new sceAddressData());
            }
            if (sceDocument.Head.PhasesData == null)
            {
                sceDocument.Head.SetPhasesData(new scePhasesData());
            }
            if (sceDocument.Head.HeaderTextData == null)
            {
                sceDocument.Head.SetTextData(new sceHeaderTextData());
            }
            if (sceDocument.Head.HeaderTextData.Texts == null)
            {
                sceDocument.Head.HeaderTextData.SetTexts(new BindingList<sceText>());
            }
            if (sceDocument.Printing == null)
            {
                sceDocument.SetPrinting(new scePrinting());
            }

            // update the header
            sceDocument.Head.Project.Context.State = sceObjectStates.Unchanged;
            sceDocument.Head.Project.ProjectNumber = CurrentDocument.ProjectNumber;
            sceDocument.Head.Project.ProjectName = CurrentDocument.ProjectName;
            sceDocument.Head.Project.ValidUntil = CurrentDocument.ValidUntil;
            sceDocument.Head.Project.Notes = CurrentDocument.ProjectNote;
            sceDocument.Head.Project.SetCreatedOn(CurrentDocument.DateCreated);
            // DateModified is nullable; when it is null, the edited-on value already in the
            // structure stays.
            if (CurrentDocument.DateModified != null)
            {
                sceDocument.Head.Project.SetEditedOn((DateTime)CurrentDocument.DateModified);
            }
            // The project part ends as Persisted, marking it as matching the loaded database
            // document.
            sceDocument.Head.Project.Context.State = sceObjectStates.Persisted;

            // update the finance
            sceDocument.Head.Finance.Context.State = sceObjectStates.Unchanged;
            sceDocument.Head.Finance.Currency = CurrentDocument.Currency;
            sceDocument.Head.Finance.VAT = CurrentDocument.VAT;
            // The finance part follows the same pattern and ends as Persisted.
            sceDocument.Head.Finance.Context.State = sceObjectStates.Persisted;

            // update the header texts
            sceDocument.Head.HeaderTextData.SetTexts(CurrentDocument.HeaderTexts);

            // update the addresses
            sceDocument.Head.AddressData.SetAddresses(CurrentDocument.Addresses);

            // update the history entries
            sceDocument.Head.HistoryData.SetHistoryEntries(CurrentDocument.HistoryEntries);

            // update the phases
            sceDocument.Head.PhasesData.SetPhases(CurrentDocument.Phases);

            return sceDocument;
        }

        /// <summary>
        /// With no meta data, the document and its parts still get change flags, but no meta parts
        /// are added.
        /// </summary>
        public static void CollectDataFromSCEDocument(sceDocument sceDocument)
        {
            CollectDataFromSCEDocument(sceDocument, null);
        }

        /// <summary>
        /// Expects sceDocument and its head, project, finance, text, phase, history and address
        /// containers to be non-null. The input lists are changed too: deleted phases and addresses
        /// are appended as placeholders.
        /// </summary>
        public static void CollectDataFromSCEDocument(sceDocument sceDocument, DocumentMetaSetData metaSetData)
        {
            // Do not collect anything if there is no current document from the database
            if (CurrentDocument == null)
            {
                return;
            }

            // Check if the header data changed
            if (CurrentDocument.Context.State == ObjectStates.Unchanged)
            {
                // The header is compared before it is overwritten below, since afterwards both
                // sides would be equal. A VAT edited from 19 to 7 marks the document Modified; a
                // document already Modified is not compared.
                if (CurrentDocument.ProjectNumber != sceDocument.Head.Project.ProjectNumber ||
                    CurrentDocument.ProjectName != sceDocument.Head.Project.ProjectName ||
                    CurrentDocument.ValidUntil != sceDocument.Head.Project.ValidUntil ||
                    CurrentDocument.ProjectNote != sceDocument.Head.Project.Notes ||
                    CurrentDocument.Currency != sceDocument.Head.Finance.Currency ||
                    CurrentDocument.VAT != sceDocument.Head.Finance.VAT)
                {
                    CurrentDocument.Context.State = ObjectStates.Modified;
                }
            }

            // update the document
            CurrentDocument.ProjectNumber = sceDocument.Head.Project.ProjectNumber;
            // Header fields are copied back whether or not they changed.
            CurrentDocument.ProjectName = sceDocument.Head.Project.ProjectName;
            CurrentDocument.ValidUntil = sceDocument.Head.Project.ValidUntil;
            CurrentDocument.ProjectNote = sceDocument.Head.Project.Notes;
            CurrentDocument.Currency = sceDocument.Head.Finance.Currency;
            CurrentDocument.VAT = sceDocument.Head.Finance.VAT;

            // update the header texts
            CurrentDocument.HeaderTexts = sceDocument.Head.HeaderTextData.Texts;

            #region Phases
            // update the phases
            bool phasesChanged = false;

            // search for new phases
            foreach (scePhase sceDocumentPhase in sceDocument.Head.PhasesData.Phases)
            {
                // check if the phase got saved already
                if (sceDocumentPhase.Context.State != sceObjectStates.Persisted)
                {
                    // Every phase not in the Persisted state counts as a change, including
                    // Unchanged, Added, Modified and Deleted ones.
                    phasesChanged = true;
                }

                // the phase does not have a corresponding database phase. Create a new one.
                if (sceDocumentPhase.Context.State == sceObjectStates.Unchanged && sceDocumentPhase.ProcessFlowID == 0)
                {
                    // Mark the phase as added
                    sceDocumentPhase.Context.State = sceObjectStates.Added;
                    // An Unchanged phase with ProcessFlowID 0 has no server row yet, so it becomes
                    // Added and is linked to the current document.
                    sceDocumentPhase.ProcessFlowDocument = CurrentDocument;

                    // mark the document as changed
                    phasesChanged = true;
                }
            }

            // search for deleted phases
            foreach (int deletedPhaseId in (
                from phaseId in CurrentDocument.PhaseIds
                where !(from s in sceDocument.Head.PhasesData.Phases select s.ProcessFlowID).Any(id => id == phaseId)
                select phaseId
                ))
            {
                // For each server phase id with no matching ProcessFlowID in the list, a
                // placeholder carrying only the id, the document and the Deleted state is
                // appended. With PhaseIds {3, 5} and list ids {3, 0}, only 5 gets a placeholder. A
                // second call finds that id in the list and adds no duplicate.
                scePhase sceDeletedPhase = new scePhase();
                sceDeletedPhase.ProcessFlowID = deletedPhaseId;
                sceDeletedPhase.ProcessFlowDocument = CurrentDocument;
                sceDeletedPhase.Context.State = sceObjectStates.Deleted;

                // mark the phases as changed
                phasesChanged = true;

                // mark the phase as deleted for updating the document
                sceDocument.Head.PhasesData.Phases.Add(sceDeletedPhase);
            }

            if (phasesChanged)
            {
                CurrentDocument.Context.State = ObjectStates.Modified;

                // add changed phases to the meta data
                if (metaSetData != null)
                {
                    metaSetData.AddPhases();
                }
            }
            #endregion

            #region HistoryEntries
            // Unlike phases, only Modified or Added entries set the flag, apart from the new-entry
            // case below; there is no search for deleted history entries.
            bool historyEntriesChanged = false;

            // update the history entries
            foreach (sceHistoryEntry sceHistoryEntry in sceDocument.Head.HistoryData.HistoryEntries)
            {
                // check if the history entry got changed
                if (sceHistoryEntry.Context.State == sceObjectStates.Modified || sceHistoryEntry.Context.State == sceObjectStates.Added)
                {
                    historyEntriesChanged = true;
                }

                // the history entry does not have a corresponding database entry. Create a new one.
                if (sceHistoryEntry.Context.State == sceObjectStates.Unchanged && sceHistoryEntry.ProcessFlowId == 0)
                {
                    // Mark the history entry as added
                    sceHistoryEntry.Context.State = sceObjectStates.Added;
                    sceHistoryEntry.ProcessFlowDocument = CurrentDocument;
                    historyEntriesChanged = true;
                }
            }

            // Apply data to the document
            if (historyEntriesChanged)
            {
                CurrentDocument.Context.State = ObjectStates.Modified;

                // add changed historyentries to the meta data
                if (metaSetData != null)
                {
                    metaSetData.AddHistoryEntries();
                }
            }     
            #endregion

            #region Addresses
            // update the addresses
            bool addressesChanged = false;
            // Each call site checks metaSetData.Addresses for null first, so AddAddresses runs at
            // most once per call.
            foreach (sceAddress sceAddress in sceDocument.Head.AddressData.Addresses)
            {
                // check if the address got changed
                if (sceAddress.Context.State == sceObjectStates.Modified || sceAddress.Context.State == sceObjectStates.Added)
                {
                    if (metaSetData != null && metaSetData.Addresses == null)
                    {
                        metaSetData.AddAddresses();
                    }
                    // A newly added address without a document is linked to the current one; an
                    // existing link is kept.
                    if (sceAddress.Context.State == sceObjectStates.Added && sceAddress.ProcessFlowDocument == null)
                    {
                        sceAddress.ProcessFlowDocument = CurrentDocument;
                    }
                    addressesChanged = true;
                }

                // Check contacts
                bool sceAddressContactsChange = false;
                foreach (sceContact sceContact in sceAddress.Contacts)
                {
                    // Check if a contact was added or modified
                    if (sceContact.Context.State == sceObjectStates.Modified 
                        || sceContact.Context.State == sceObjectStates.Added)
                    {
                        if (!sceAddressContactsChange)
                        {
                            sceAddressContactsChange = true;
                        }
                    }
                }

                // handle deleted contacts
                foreach (int sceDeletedContactsId in sceAddress.DeletedContactsIds)
                {
                    // Every id in DeletedContactsIds becomes a Deleted placeholder contact that
                    // carries its own id and the parent address id, attached to that address.
                    sceContact sceDeletedContact = new sceContact();
                    sceDeletedContact.ProcessFlowID = sceDeletedContactsId;
                    sceDeletedContact.ProcessFlowAddressId = sceAddress.ProcessFlowID;
                    sceDeletedContact.Context.State = sceObjectStates.Deleted;
                    sceAddressContactsChange = true;
                    sceAddress.AddContact(sceDeletedContact);
                }

                // Only if an address contact changed
                if (sceAddressContactsChange)
                {
                    // A contact change turns a Persisted address into Modified; an Added or
                    // Modified address keeps its state.
                    if (sceAddress.Context.State == sceObjectStates.Persisted)
                    {
                        sceAddress.Context.State = sceObjectStates.Modified;
                    }

                    // mark address container as changed
                    addressesChanged = true;

                    // add changed contacts to the meta data
                    if (metaSetData != null)
                    {
                        if (metaSetData.Addresses == null)
                        {
                            metaSetData.AddAddresses();
                        }

                        // The contact meta part is built again for each address with contact
                        // changes, linked back to the address meta part.
                        metaSetData.Addresses.Contacts = new sceContactMetaSetData();
                        metaSetData.Addresses.Contacts.Address = metaSetData.Addresses;
                    }
                }
            }

            // search for deleted addresses
            foreach (int deletedAddressId in (
                from addressId in CurrentDocument.AddressIds
                where !(from s in sceDocument.Head.AddressData.Addresses select s.ProcessFlowID).Any(id => id == addressId)
                select addressId
                ))
            {
                // Deleted addresses are found like deleted phases: a server id with no matching
                // ProcessFlowID gets a Deleted placeholder appended to the list.
                sceAddress sceDeletedAddress = new sceAddress();
                sceDeletedAddress.ProcessFlowID = deletedAddressId;
                sceDeletedAddress.ProcessFlowDocument = CurrentDocument;
                sceDeletedAddress.Context.State = sceObjectStates.Deleted;

                // mark the addresses as changed
                addressesChanged = true;

                // mark the address as deleted for updating the document
                sceDocument.Head.AddressData.Addresses.Add(sceDeletedAddress);
            }

            if (addressesChanged)
            {
                CurrentDocument.Context.State = ObjectStates.Modified;

                // add changed addresses to the meta data
                if (metaSetData != null && metaSetData.Addresses == null)
                {
                    metaSetData.AddAddresses();
                }
            }

            #endregion
        }


        /**
         *
         * Actions
         *
         */
        public static bool OpenDocumentVersion(Form CloseForm, Int32 DocumentId, Boolean bEditable)
        {
            try
            {
                // The form is closed before the load request is sent, so it stays closed even if
                // sending fails. Any exception only returns false and is not logged.
                CloseForm.Close();

                Dictionary<string, object> optionalData = new Dictionary<string, object>();
                optionalData.Add("DocumentId", DocumentId);
                optionalData.Add("ClearProductCacheModifications", true);
                optionalData.Add("Editable", bEditable);

                MediatorInstance.Send(MediatorMessageTypes.LoadNewDocument, optionalData);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static bool CreateNewDocumentVersion(Form CloseForm, Int32 DocumentId, bool NewWorkflow)
        {
            try
            {
                CloseForm.Close();

                // get workflow
                int workflowId = 0;
                // A new workflow is requested with id 0. Otherwise the current document's workflow
                // is used, and a null CurrentDocument throws here; the catch returns false after
                // the form has already closed.
                if (!NewWorkflow)
                    workflowId = CurrentDocument.WorkflowId;

                Dictionary<string, object> optionalData = new Dictionary<string, object>();
                optionalData.Add("WorkflowId", workflowId);
                optionalData.Add("DocumentId", DocumentId);
                optionalData.Add("ClearProductCacheModifications", true);

                MediatorInstance.Send(MediatorMessageTypes.CreateNewDocumentVersion, optionalData);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static bool InReadonlyMode
        {
            get
            {
                try
                {
                    scePluginCommunication scePluginCommunication = new scePluginCommunication(Plugin.Name);
                    string inReadonlyMode = scePluginCommunication.GetInstanceData(sceCommunicationStandards.InReadonlyMode);
                    // Boolean.Parse accepts "True" or "false" in any case; null, other text or a
                    // communication failure all fall to false.
                    return Boolean.Parse(inReadonlyMode);
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// The cache is cleared only after Write returns, so if the read or write throws, the
        /// entries stay cached for the next call.
        /// </summary>
        public static void SaveHistoryCache()
        {
            // read the current document from sce
            sceDocument sceDocument = sceStructure.Read(_ApplicationSCE);

            // add new entries from our history cache
            sceDocument.Head.HistoryData.AddHistoryEntries(_CachedHistoryEntries);

            // update the document in sce
            sceStructure.Write(sceDocument, _ApplicationSCE);

            // clear the cache
            _CachedHistoryEntries.Clear();
        }

        /**
         * 
         * Event handlers
         * 
         */

        private void ApplicationEventsSCE_VetoableAction(EAICOM.VetoableActionInfo pInfo)
        {
        }

        private void ProjectManager_ProjectLoaded(Project pProject)
        {
            // An empty header is skipped; a header in the old format is converted from the
            // application and written back when the project loads.
            if (SCE_HeaderXml != "" && sceConvertHeader.IsOldHeader(SCE_HeaderXml))
            {
                sceStructure.Write(sceConvertHeader.UpdateHeader(ApplicationSCE), ApplicationSCE);
            }
        }

        /**
         * 
         * Path convenience methods and properties
         * 
         */
        public static string Name
        {
            get
            {
                // The plug-in's assembly name; it is used for the config file name, the user
                // folder and the plug-in communication key.
                return Assembly.GetExecutingAssembly().GetName().Name;
            }
        }

        public static string UserFolder
        {
            get
            {
                // The roaming application data folder, then fixed subfolders and the plug-in name,
                // joined with literal backslashes and ending in one.
                return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)
                    + "\\Torrilix\\SCE\\" + Plugin.Name + "\\";
            }
        }

        public static string Folder
        {
            get
            {
                // CodeBase holds the assembly's load location as a URI; it is turned into a local
                // directory path with a trailing separator, so Folder plus a file name forms a
                // full path.
                return new System.IO.FileInfo(new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath).DirectoryName + System.IO.Path.DirectorySeparatorChar;
            }
        }
    }
}
