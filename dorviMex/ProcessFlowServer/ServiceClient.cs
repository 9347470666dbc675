/*
 * Implements IService on the client side by deriving from WCF's ClientBase<IService> and
 * forwarding every interface method to base.Channel with the same arguments in the same order,
 * returning whatever the channel returns. No method validates, caches or catches anything, so
 * communication and fault exceptions from WCF reach the caller unchanged. The constructors only
 * pass endpoint configuration names, addresses or a binding through to ClientBase. The channel
 * itself comes from the virtual CreateChannel, which CustomProcessFlowClient overrides so that its
 * proxies use channels built from its own configuration file.
 */
namespace dorviMex.ProcessFlowServer {
    /// <remarks/>
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class ServiceClient : System.ServiceModel.ClientBase<IService>, IService {
        
        
        /// <remarks/>
        public ServiceClient() {
        }
        
        /// <remarks/>
        public ServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        /// <remarks/>
        public ServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <remarks/>
        public ServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <remarks/>
        public ServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }

        /// <remarks/>
        public System.Collections.Generic.Dictionary<string, int> GetHashes(
            System.ComponentModel.BindingList<string> Hashes) {
            // Like every member below, this reads base.Channel, which creates the channel through
            // CreateChannel on first use; the list is forwarded as is and the service's dictionary
            // is returned.
            return base.Channel.GetHashes(Hashes);
        }
        
        /// <remarks/>
        public System.ComponentModel.BindingList<Torrilix.Utilities.VCS.SCE.ProcessFlow.User> GetUserByGroup(int GroupId, Torrilix.Utilities.VCS.SCE.ProcessFlow.UserMetaGetData MetaData) {
            // GroupId and the UserMetaGetData object pass through untouched, and the returned list
            // gets no null check here.
            return base.Channel.GetUserByGroup(GroupId, MetaData);
        }

        /// <remarks/>
        public Torrilix.Utilities.VCS.SCE.ProcessFlow.User GetUserByUsername(string Username, Torrilix.Utilities.VCS.SCE.ProcessFlow.UserMetaGetData MetaData) {
            // Username goes out as given, including null or empty, since no argument checking
            // happens on this side.
            return base.Channel.GetUserByUsername(Username, MetaData);
        }

        /// <remarks/>
        public Torrilix.Utilities.VCS.SCE.ProcessFlow.Group GetGroupById(int GroupId, Torrilix.Utilities.VCS.SCE.ProcessFlow.GroupMetaGetData MetaData) {
            // Nothing here converts the reply, so a null or default Group from the service reaches
            // the caller as it is.
            return base.Channel.GetGroupById(GroupId, MetaData);
        }
        
        /// <remarks/>
        public System.ComponentModel.BindingList<Torrilix.Utilities.VCS.SCE.ProcessFlow.Group> GetGroups(Torrilix.Utilities.VCS.SCE.ProcessFlow.GroupMetaGetData MetaData) {
            // The metadata object is the only input, so what the list contains depends on it and
            // on the service alone.
            return base.Channel.GetGroups(MetaData);
        }

        /// <remarks/>
        public Torrilix.Utilities.VCS.SCE.ProcessFlow.Group GetGroupByUsername(string Username, Torrilix.Utilities.VCS.SCE.ProcessFlow.GroupMetaGetData MetaData) {
            // Forwards the same way as GetUserByUsername but returns a Group and takes
            // GroupMetaGetData instead of UserMetaGetData.
            return base.Channel.GetGroupByUsername(Username, MetaData);
        }
        
        /// <remarks/>
        public System.ComponentModel.BindingList<Torrilix.Utilities.VCS.SCE.ProcessFlow.ColumnChooserUserView> GetColumnUserViewByDocumentId(int DocumentId, Torrilix.Utilities.VCS.SCE.ProcessFlow.ColumnChooserUserViewMetaGetData MetaData) {
            // DocumentId and the ColumnChooserUserViewMetaGetData object are forwarded without
            // change.
            return base.Channel.GetColumnUserViewByDocumentId(DocumentId, MetaData);
        }
        
        /// <remarks/>
        public System.ComponentModel.BindingList<Torrilix.Utilities.VCS.SCE.ProcessFlow.ColumnChooserDefaults> GetMyDefaultColumns(Torrilix.Utilities.VCS.SCE.ProcessFlow.ColumnChooserDefaultsMetaGetData MetaData) {
            // No identifier is passed, only the metadata; the service alone decides which defaults
            // come back.
            return base.Channel.GetMyDefaultColumns(MetaData);
        }
        
        /// <remarks/>
        public System.ComponentModel.BindingList<Torrilix.Utilities.VCS.SCE.ProcessFlow.Workflow> GetWorkflowsByWorkflowSearch(Torrilix.Utilities.VCS.SCE.ProcessFlow.WorkflowSearch SearchObject, Torrilix.Utilities.VCS.SCE.ProcessFlow.WorkflowMetaGetData MetaData) {
            // The WorkflowSearch object is serialized into the request, so changes made to it on
            // the service side do not flow back into SearchObject.
            return base.Channel.GetWorkflowsByWorkflowSearch(SearchObject, MetaData);
        }
        
        /// <remarks/>
        public System.ComponentModel.BindingList<Torrilix.Utilities.VCS.SCE.ProcessFlow.Calculation> GetCalculationsByDocumentId(int DocumentId, Torrilix.Utilities.VCS.SCE.ProcessFlow.CalculationMetaGetData metaCalc) {
            // The metadata parameter here is named metaCalc instead of MetaData; it is forwarded
            // in the same second position.
            return base.Channel.GetCalculationsByDocumentId(DocumentId, metaCalc);
        }
        
        /// <remarks/>
        public System.ComponentModel.BindingList<Torrilix.Utilities.VCS.SCE.ProcessFlow.Calculation> GetCalculationsById(System.ComponentModel.BindingList<int> CalculationIds, Torrilix.Utilities.VCS.SCE.ProcessFlow.CalculationMetaGetData metaCalc) {
            // CalculationIds is sent whole in one call; an empty list is forwarded too, as no
            // length check happens here.
            return base.Channel.GetCalculationsById(CalculationIds, metaCalc);
        }
        
        /// <remarks/>
        public System.ComponentModel.BindingList<Torrilix.Utilities.VCS.SCE.ProcessFlow.File> GetFilesByTransactionId(int TransactionId, Torrilix.Utilities.VCS.SCE.ProcessFlow.FileAssignmentTransactionMetaGetData meta) {
            // meta is a FileAssignmentTransactionMetaGetData, not the FileMetaGetData of
            // GetFilesByIds, though both calls return File lists.
            return base.Channel.GetFilesByTransactionId(TransactionId, meta);
        }
        
        /// <remarks/>
        public System.ComponentModel.BindingList<Torrilix.Utilities.VCS.SCE.ProcessFlow.File> GetFilesByIds(System.ComponentModel.BindingList<int> FileIds, Torrilix.Utilities.VCS.SCE.ProcessFlow.FileMetaGetData meta) {
            // FileIds goes over in one message, with duplicates and order left as the caller
            // supplied them.
            return base.Channel.GetFilesByIds(FileIds, meta);
        }
        
        /// <remarks/>
        public Torrilix.Utilities.VCS.SCE.ProcessFlow.Document GetDocumentByWorkflowId(int WorkflowId, Torrilix.Utilities.VCS.SCE.ProcessFlow.DocumentMetaGetData MetaData) {
            // The Document returned is a deserialized copy, not an object shared with the service.
            return base.Channel.GetDocumentByWorkflowId(WorkflowId, MetaData);
        }
        
        /// <remarks/>
        public Torrilix.Utilities.VCS.SCE.ProcessFlow.Document GetDocumentById(int DocumentId, Torrilix.Utilities.VCS.SCE.ProcessFlow.DocumentMetaGetData metaDoc) {
            // Same return type as GetDocumentByWorkflowId, but keyed by DocumentId and with the
            // metadata parameter named metaDoc.
            return base.Channel.GetDocumentById(DocumentId, metaDoc);
        }
        
        /// <remarks/>
        public Torrilix.Utilities.VCS.SCE.ProcessFlow.Workflow GetWorkflowById(int WorkflowId, Torrilix.Utilities.VCS.SCE.ProcessFlow.WorkflowMetaGetData metaWorkflow) {
            // metaWorkflow has the same WorkflowMetaGetData type that GetWorkflowsByWorkflowSearch
            // takes.
            return base.Channel.GetWorkflowById(WorkflowId, metaWorkflow);
        }
        
        /// <remarks/>
        public System.ComponentModel.BindingList<Torrilix.Utilities.VCS.SCE.ProcessFlow.Product> GetProductsByDocumentId(int DocumentId, Torrilix.Utilities.VCS.SCE.ProcessFlow.ProductMetaGetData meta) {
            // The Product list for DocumentId is forwarded together with meta and is not converted
            // here.
            return base.Channel.GetProductsByDocumentId(DocumentId, meta);
        }
        
        /// <remarks/>
        public System.ComponentModel.BindingList<Torrilix.Utilities.VCS.SCE.scePhase> GetPhasesByDocumentId(int DocumentId) {
            // One of the few calls without a metadata object; only DocumentId is sent, and the
            // list holds scePhase items from the SCE namespace.
            return base.Channel.GetPhasesByDocumentId(DocumentId);
        }
        
        /// <remarks/>
        public bool SetCalculationLockById(int CalulationId) {
            // Forwards the id under the name CalulationId; a false reply raises no exception here,
            // so the caller must check the bool.
            return base.Channel.SetCalculationLockById(CalulationId);
        }
        
        /// <remarks/>
        public bool SetCalculationLocksByIds(System.ComponentModel.BindingList<int> CalulationIds) {
            // All ids go in one request and a single bool comes back, so outcomes for individual
            // ids are not reported here.
            return base.Channel.SetCalculationLocksByIds(CalulationIds);
        }

        /// <remarks/>
        public bool SetDocumentLockById(int DocumentId) {
            // This class keeps no lock state, so pairing this with RemoveDocumentLock or
            // IsDocumentLocked is left to callers.
            return base.Channel.SetDocumentLockById(DocumentId);
        }

        /// <remarks/>
        public bool SetHistories(System.ComponentModel.BindingList<Torrilix.Utilities.VCS.SCE.sceHistoryEntry> HistoryEntries, Torrilix.Utilities.VCS.SCE.ProcessFlow.sceHistoryEntryMetaSetData MetaData) {
            // HistoryEntries are sceHistoryEntry items from the SCE namespace, while MetaData is
            // sceHistoryEntryMetaSetData from ProcessFlow; both go in one request.
            return base.Channel.SetHistories(HistoryEntries, MetaData);
        }
        
        /// <remarks/>
        public System.ComponentModel.BindingList<Torrilix.Utilities.VCS.SCE.ProcessFlow.ProductAssignmentName> GetProductAssignmentsByDocumentId(int DocumentId) {
            // Like GetPhasesByDocumentId, this takes only DocumentId and no metadata object.
            return base.Channel.GetProductAssignmentsByDocumentId(DocumentId);
        }
        
        /// <remarks/>
        public bool IsUpdateNecessary(string Version) {
            // Version is sent as a string; any comparison happens on the service side and its bool
            // comes back unchanged.
            return base.Channel.IsUpdateNecessary(Version);
        }
        
        /// <remarks/>
        public bool IsHeaderUpdateNecessary(string Version) {
            // Same shape as IsUpdateNecessary, taking a string Version and returning the service's
            // bool.
            return base.Channel.IsHeaderUpdateNecessary(Version);
        }
        
        /// <remarks/>
        public int SetWorkflow(Torrilix.Utilities.VCS.SCE.ProcessFlow.Workflow soWorkflow, Torrilix.Utilities.VCS.SCE.ProcessFlow.WorkflowMetaSetData MetaData) {
            // Unlike the other Set calls, this returns an int from the service rather than a bool.
            return base.Channel.SetWorkflow(soWorkflow, MetaData);
        }
        
        /// <remarks/>
        public bool SetWorklist(Torrilix.Utilities.VCS.SCE.ProcessFlow.Worklist soWorklist, Torrilix.Utilities.VCS.SCE.ProcessFlow.WorklistMetaSetData MetaData) {
            // soWorklist and its metadata go in one request, and the bool reply is returned as
            // received.
            return base.Channel.SetWorklist(soWorklist, MetaData);
        }
        
        /// <remarks/>
        public bool SetNotification(Torrilix.Utilities.VCS.SCE.ProcessFlow.Notification soNotification, Torrilix.Utilities.VCS.SCE.ProcessFlow.NotificationMetaSetData MetaData) {
            // Forwards soNotification with NotificationMetaSetData; no local copy of the
            // notification is kept.
            return base.Channel.SetNotification(soNotification, MetaData);
        }
        
        /// <remarks/>
        public bool SetAssignmentTransaction(Torrilix.Utilities.VCS.SCE.ProcessFlow.AssignmentTransaction soAssignmentTransaction, Torrilix.Utilities.VCS.SCE.ProcessFlow.AssignmentTransactionMetaSetData MetaData) {
            // soAssignmentTransaction and its metadata are forwarded in that order, matching the
            // IService signature.
            return base.Channel.SetAssignmentTransaction(soAssignmentTransaction, MetaData);
        }
        
        /// <remarks/>
        public bool SetDocument(Torrilix.Utilities.VCS.SCE.ProcessFlow.Document soDocument, Torrilix.Utilities.VCS.SCE.ProcessFlow.DocumentMetaSetData MetaData) {
            // soDocument is serialized into the request, so nothing the service changes is written
            // back into the caller's object; only the bool returns.
            return base.Channel.SetDocument(soDocument, MetaData);
        }
        
        /// <remarks/>
        public bool SetCalculation(Torrilix.Utilities.VCS.SCE.ProcessFlow.Calculation soCalculation, Torrilix.Utilities.VCS.SCE.ProcessFlow.CalculationMetaSetData MetaData) {
            // Single-item counterpart of SetCalculations; both take CalculationMetaSetData.
            return base.Channel.SetCalculation(soCalculation, MetaData);
        }
        
        /// <remarks/>
        public bool SetCalculations(System.ComponentModel.BindingList<Torrilix.Utilities.VCS.SCE.ProcessFlow.Calculation> soCalculation, Torrilix.Utilities.VCS.SCE.ProcessFlow.CalculationMetaSetData MetaData) {
            // The list parameter is named soCalculation although it holds many Calculation items;
            // the whole list goes in one request.
            return base.Channel.SetCalculations(soCalculation, MetaData);
        }
        
        /// <remarks/>
        public bool SetColumnUserViews(System.ComponentModel.BindingList<Torrilix.Utilities.VCS.SCE.ProcessFlow.ColumnChooserUserView> UserViewFields, Torrilix.Utilities.VCS.SCE.ProcessFlow.ColumnChooserUserViewMetaSetData MetaData) {
            // List counterpart of SetColumnUserView; both name their data parameter
            // UserViewFields.
            return base.Channel.SetColumnUserViews(UserViewFields, MetaData);
        }
        
        /// <remarks/>
        public bool SetColumnUserView(Torrilix.Utilities.VCS.SCE.ProcessFlow.ColumnChooserUserView UserViewFields, Torrilix.Utilities.VCS.SCE.ProcessFlow.ColumnChooserUserViewMetaSetData MetaData) {
            // Takes a single ColumnChooserUserView despite the plural parameter name
            // UserViewFields.
            return base.Channel.SetColumnUserView(UserViewFields, MetaData);
        }
        
        /// <remarks/>
        public bool SetProductCalculations(System.ComponentModel.BindingList<Torrilix.Utilities.VCS.SCE.ProcessFlow.ProductCalculation> lstSoProductCalculation, Torrilix.Utilities.VCS.SCE.ProcessFlow.ProductCalculationMetaSetData MetaData) {
            // lstSoProductCalculation is forwarded whole with its ProductCalculationMetaSetData.
            return base.Channel.SetProductCalculations(lstSoProductCalculation, MetaData);
        }
        
        /// <remarks/>
        public bool SetProducts(System.ComponentModel.BindingList<Torrilix.Utilities.VCS.SCE.ProcessFlow.Product> lstSoProduct, Torrilix.Utilities.VCS.SCE.ProcessFlow.ProductMetaSetData MetaData) {
            // List counterpart of SetProduct; both take ProductMetaSetData.
            return base.Channel.SetProducts(lstSoProduct, MetaData);
        }
        
        /// <remarks/>
        public bool SetProduct(Torrilix.Utilities.VCS.SCE.ProcessFlow.Product soProduct, Torrilix.Utilities.VCS.SCE.ProcessFlow.ProductMetaSetData MetaData) {
            // Forwards one Product, and the service's bool is the result.
            return base.Channel.SetProduct(soProduct, MetaData);
        }
        
        /// <remarks/>
        public bool SetUser(Torrilix.Utilities.VCS.SCE.ProcessFlow.User soUser, Torrilix.Utilities.VCS.SCE.ProcessFlow.UserMetaSetData MetaData) {
            // soUser and UserMetaSetData are forwarded; this class holds no user state to update.
            return base.Channel.SetUser(soUser, MetaData);
        }
        
        /// <remarks/>
        public bool UpdateLocalProductId(int ProductId, string LocalId) {
            // Sends one ProductId and LocalId pair; UpdateLocalProductIds sends many pairs in one
            // request.
            return base.Channel.UpdateLocalProductId(ProductId, LocalId);
        }
        
        /// <remarks/>
        public bool UpdateLocalProductIds(System.Collections.Generic.Dictionary<int, string> ProductLocalIdMapping) {
            // The dictionary maps int product ids to string local ids, and Dictionary keys are
            // unique, so one id cannot carry two local ids.
            return base.Channel.UpdateLocalProductIds(ProductLocalIdMapping);
        }
        
        /// <remarks/>
        public bool RemoveDocumentLock(int DocumentId, Torrilix.Utilities.VCS.SCE.ProcessFlow.LockRemovalCauses RemovalCause) {
            // RemovalCause is a LockRemovalCauses value sent along with DocumentId.
            return base.Channel.RemoveDocumentLock(DocumentId, RemovalCause);
        }
        
        /// <remarks/>
        public bool RemoveCalculationLock(int CalculationId, Torrilix.Utilities.VCS.SCE.ProcessFlow.LockRemovalCauses RemovalCause) {
            // Mirrors RemoveDocumentLock for calculations, taking the same LockRemovalCauses type.
            return base.Channel.RemoveCalculationLock(CalculationId, RemovalCause);
        }
        
        /// <remarks/>
        public bool IsDocumentLocked(int DocumentId) {
            // Every call goes to the service and the answer is not cached, so two calls can differ
            // if the lock changes between them.
            return base.Channel.IsDocumentLocked(DocumentId);
        }
        
        /// <remarks/>
        public bool IsCalculationLocked(int CalculationId) {
            // The same uncached query as IsDocumentLocked, but for CalculationId.
            return base.Channel.IsCalculationLocked(CalculationId);
        }
        
        /// <remarks/>
        public System.ComponentModel.BindingList<Torrilix.Utilities.VCS.SCE.ProcessFlow.Notification> GetMyNotifications(Torrilix.Utilities.VCS.SCE.ProcessFlow.NotificationMetaGetData MetaData) {
            // Only the metadata is sent; the service decides which notifications come back.
            return base.Channel.GetMyNotifications(MetaData);
        }
        
        /// <remarks/>
        public System.ComponentModel.BindingList<Torrilix.Utilities.VCS.SCE.ProcessFlow.Worklist> GetMyWorklist(Torrilix.Utilities.VCS.SCE.ProcessFlow.WorklistMetaGetData MetaData) {
            // Returns a list of Worklist items, while GetMyGroupActiveWorklistRequest returns a
            // single Worklist.
            return base.Channel.GetMyWorklist(MetaData);
        }
        
        /// <remarks/>
        public Torrilix.Utilities.VCS.SCE.ProcessFlow.Worklist GetMyGroupActiveWorklistRequest(int DocId, Torrilix.Utilities.VCS.SCE.ProcessFlow.WorklistMetaGetData MetaData) {
            // DocId is forwarded together with WorklistMetaGetData.
            return base.Channel.GetMyGroupActiveWorklistRequest(DocId, MetaData);
        }
        
        /// <remarks/>
        public Torrilix.Utilities.VCS.SCE.ProcessFlow.User GetMyUser(Torrilix.Utilities.VCS.SCE.ProcessFlow.UserMetaGetData MetaData) {
            // No user name is passed; only UserMetaGetData goes to the service.
            return base.Channel.GetMyUser(MetaData);
        }
        
        /// <remarks/>
        public Torrilix.Utilities.VCS.SCE.ProcessFlow.Group GetMyGroup(Torrilix.Utilities.VCS.SCE.ProcessFlow.GroupMetaGetData MetaData) {
            // Group counterpart of GetMyUser, taking GroupMetaGetData.
            return base.Channel.GetMyGroup(MetaData);
        }
        
        /// <remarks/>
        public System.ComponentModel.BindingList<Torrilix.Utilities.VCS.SCE.ProcessFlow.ColumnMapping> GetMyColumnMappings() {
            // Takes no arguments at all, and the list of ColumnMapping items is returned as sent.
            return base.Channel.GetMyColumnMappings();
        }
        
        /// <remarks/>
        public Torrilix.Utilities.VCS.SCE.ProcessFlow.Configuration GetClientConfiguration() {
            // Takes no arguments like GetMyColumnMappings, but returns a single Configuration
            // object rather than a list.
            return base.Channel.GetClientConfiguration();
        }
    }
}
