namespace RalveVio.ProcessFlow.UI.ProcessFlowServer
{
    #pragma warning disable 1591

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class ServiceClient : System.ServiceModel.ClientBase<IService>, IService
    {
        public ServiceClient()
        {
        }

        public ServiceClient(string endpointConfigurationName) :
                base(endpointConfigurationName)
        {
        }

        public ServiceClient(string endpointConfigurationName, string remoteAddress) :
                base(endpointConfigurationName, remoteAddress)
        {
        }

        public ServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) :
                base(endpointConfigurationName, remoteAddress)
        {
        }

        public ServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) :
                base(binding, remoteAddress)
        {
        }
      
        public System.Collections.Generic.Dictionary<string, int> GetHashes(System.ComponentModel.BindingList<string> Hashes)
        {
            return base.Channel.GetHashes(Hashes);
        }
        
        public System.ComponentModel.BindingList<Torrilix.Utilities.VCS.SCE.ProcessFlow.User> GetUserByGroup(int GroupId, Torrilix.Utilities.VCS.SCE.ProcessFlow.UserMetaGetData MetaData)
        {
            return base.Channel.GetUserByGroup(GroupId, MetaData);
        }
        
        public Torrilix.Utilities.VCS.SCE.ProcessFlow.User GetUserByUsername(string Username, Torrilix.Utilities.VCS.SCE.ProcessFlow.UserMetaGetData MetaData)
        {
            return base.Channel.GetUserByUsername(Username, MetaData);
        }
        
        public Torrilix.Utilities.VCS.SCE.ProcessFlow.Group GetGroupById(int GroupId, Torrilix.Utilities.VCS.SCE.ProcessFlow.GroupMetaGetData MetaData)
        {
            return base.Channel.GetGroupById(GroupId, MetaData);
        }
        
        public System.ComponentModel.BindingList<Torrilix.Utilities.VCS.SCE.ProcessFlow.Group> GetGroups(Torrilix.Utilities.VCS.SCE.ProcessFlow.GroupMetaGetData MetaData)
        {
            return base.Channel.GetGroups(MetaData);
        }
        
        public Torrilix.Utilities.VCS.SCE.ProcessFlow.Group GetGroupByUsername(string Username, Torrilix.Utilities.VCS.SCE.ProcessFlow.GroupMetaGetData MetaData)
        {
            return base.Channel.GetGroupByUsername(Username, MetaData);
        }
        
        public System.ComponentModel.BindingList<Torrilix.Utilities.VCS.SCE.ProcessFlow.ColumnChooserUserView> GetColumnUserViewByDocumentId(int DocumentId, Torrilix.Utilities.VCS.SCE.ProcessFlow.ColumnChooserUserViewMetaGetData MetaData)
        {
            return base.Channel.GetColumnUserViewByDocumentId(DocumentId, MetaData);
        }
        
        public System.ComponentModel.BindingList<Torrilix.Utilities.VCS.SCE.ProcessFlow.ColumnChooserDefaults> GetMyDefaultColumns(Torrilix.Utilities.VCS.SCE.ProcessFlow.ColumnChooserDefaultsMetaGetData MetaData)
        {
            return base.Channel.GetMyDefaultColumns(MetaData);
        }
        
        public System.ComponentModel.BindingList<Torrilix.Utilities.VCS.SCE.ProcessFlow.Workflow> GetWorkflowsByWorkflowSearch(WorkflowSearch SearchObject, Torrilix.Utilities.VCS.SCE.ProcessFlow.WorkflowMetaGetData MetaData)
        {
            return base.Channel.GetWorkflowsByWorkflowSearch(SearchObject, MetaData);
        }
        
        public System.ComponentModel.BindingList<Torrilix.Utilities.VCS.SCE.ProcessFlow.Calculation> GetCalculationsByDocumentId(int DocumentId, Torrilix.Utilities.VCS.SCE.ProcessFlow.CalculationMetaGetData metaCalc)
        {
            return base.Channel.GetCalculationsByDocumentId(DocumentId, metaCalc);
        }
        
        public System.ComponentModel.BindingList<Torrilix.Utilities.VCS.SCE.ProcessFlow.Calculation> GetCalculationsById(System.ComponentModel.BindingList<int> CalculationIds, Torrilix.Utilities.VCS.SCE.ProcessFlow.CalculationMetaGetData metaCalc)
        {
            return base.Channel.GetCalculationsById(CalculationIds, metaCalc);
        }
        
        public System.ComponentModel.BindingList<Torrilix.Utilities.VCS.SCE.ProcessFlow.File> GetFilesByTransactionId(int TransactionId, Torrilix.Utilities.VCS.SCE.ProcessFlow.FileAssignmentTransactionMetaGetData meta)
        {
            return base.Channel.GetFilesByTransactionId(TransactionId, meta);
        }
        
        public System.ComponentModel.BindingList<Torrilix.Utilities.VCS.SCE.ProcessFlow.File> GetFilesByIds(int[] FileIds, Torrilix.Utilities.VCS.SCE.ProcessFlow.FileMetaGetData meta)
        {
            return base.Channel.GetFilesByIds(FileIds, meta);
        }
        
        public Torrilix.Utilities.VCS.SCE.ProcessFlow.Document GetDocumentByWorkflowId(int WorkflowId, Torrilix.Utilities.VCS.SCE.ProcessFlow.DocumentMetaGetData MetaData)
        {
            return base.Channel.GetDocumentByWorkflowId(WorkflowId, MetaData);
        }
        
        public Torrilix.Utilities.VCS.SCE.ProcessFlow.Document GetDocumentById(int DocumentId, Torrilix.Utilities.VCS.SCE.ProcessFlow.DocumentMetaGetData metaDoc)
        {
            return base.Channel.GetDocumentById(DocumentId, metaDoc);
        }

        public System.ComponentModel.BindingList<Torrilix.Utilities.VCS.SCE.ProcessFlow.Product> GetProductsByDocumentId(int DocumentId, Torrilix.Utilities.VCS.SCE.ProcessFlow.ProductMetaGetData meta)
        {
            return base.Channel.GetProductsByDocumentId(DocumentId, meta);
        }
        
        public System.ComponentModel.BindingList<Torrilix.Utilities.VCS.SCE.scePhase> GetPhasesByDocumentId(int DocumentId)
        {
            return base.Channel.GetPhasesByDocumentId(DocumentId);
        }
        
        public bool SetCalculationLockById(int CalulationId)
        {
            return base.Channel.SetCalculationLockById(CalulationId);
        }
        
        public bool SetCalculationLocksByIds(System.ComponentModel.BindingList<int> CalulationIds)
        {
            return base.Channel.SetCalculationLocksByIds(CalulationIds);
        }
        
        public bool SetDocumentLockById(int DocumentId)
        {
            return base.Channel.SetDocumentLockById(DocumentId);
        }
        
        public bool SetHistories(System.ComponentModel.BindingList<Torrilix.Utilities.VCS.SCE.sceHistoryEntry> HistoryEntries, Torrilix.Utilities.VCS.SCE.ProcessFlow.sceHistoryEntryMetaSetData MetaData)
        {
            return base.Channel.SetHistories(HistoryEntries, MetaData);
        }
        
        public System.ComponentModel.BindingList<Torrilix.Utilities.VCS.SCE.ProcessFlow.ProductAssignmentName> GetProductAssignmentsByDocumentId(int DocumentId)
        {
            return base.Channel.GetProductAssignmentsByDocumentId(DocumentId);
        }
        
        public bool IsUpdateNecessary(string Version)
        {
            return base.Channel.IsUpdateNecessary(Version);
        }
        
        public bool IsHeaderUpdateNecessary(string Version)
        {
            return base.Channel.IsHeaderUpdateNecessary(Version);
        }
        
        public int SetWorkflow(Torrilix.Utilities.VCS.SCE.ProcessFlow.Workflow soWorkflow, Torrilix.Utilities.VCS.SCE.ProcessFlow.WorkflowMetaSetData MetaData)
        {
            return base.Channel.SetWorkflow(soWorkflow, MetaData);
        }
        
        public bool SetWorklist(Torrilix.Utilities.VCS.SCE.ProcessFlow.Worklist soWorklist, Torrilix.Utilities.VCS.SCE.ProcessFlow.WorklistMetaSetData MetaData)
        {
            return base.Channel.SetWorklist(soWorklist, MetaData);
        }
        
        public bool SetNotification(Torrilix.Utilities.VCS.SCE.ProcessFlow.Notification soNotification, Torrilix.Utilities.VCS.SCE.ProcessFlow.NotificationMetaSetData MetaData)
        {
            return base.Channel.SetNotification(soNotification, MetaData);
        }
        
        public bool SetAssignmentTransaction(Torrilix.Utilities.VCS.SCE.ProcessFlow.AssignmentTransaction soAssignmentTransaction, Torrilix.Utilities.VCS.SCE.ProcessFlow.AssignmentTransactionMetaSetData MetaData)
        {
            return base.Channel.SetAssignmentTransaction(soAssignmentTransaction, MetaData);
        }
        
        public bool SetDocument(Torrilix.Utilities.VCS.SCE.ProcessFlow.Document soDocument, Torrilix.Utilities.VCS.SCE.ProcessFlow.DocumentMetaSetData MetaData)
        {
            return base.Channel.SetDocument(soDocument, MetaData);
        }
        
        public bool SetCalculation(Torrilix.Utilities.VCS.SCE.ProcessFlow.Calculation soCalculation, Torrilix.Utilities.VCS.SCE.ProcessFlow.CalculationMetaSetData MetaData)
        {
            return base.Channel.SetCalculation(soCalculation, MetaData);
        }
        
        public bool SetCalculations(System.ComponentModel.BindingList<Torrilix.Utilities.VCS.SCE.ProcessFlow.Calculation> soCalculation, Torrilix.Utilities.VCS.SCE.ProcessFlow.CalculationMetaSetData MetaData)
        {
            return base.Channel.SetCalculations(soCalculation, MetaData);
        }
        
        public bool SetColumnUserViews(System.ComponentModel.BindingList<Torrilix.Utilities.VCS.SCE.ProcessFlow.ColumnChooserUserView> UserViewFields, Torrilix.Utilities.VCS.SCE.ProcessFlow.ColumnChooserUserViewMetaSetData MetaData)
        {
            return base.Channel.SetColumnUserViews(UserViewFields, MetaData);
        }
        
        public bool SetColumnUserView(Torrilix.Utilities.VCS.SCE.ProcessFlow.ColumnChooserUserView UserViewFields, Torrilix.Utilities.VCS.SCE.ProcessFlow.ColumnChooserUserViewMetaSetData MetaData)
        {
            return base.Channel.SetColumnUserView(UserViewFields, MetaData);
        }
        
        public bool SetProductCalculations(System.ComponentModel.BindingList<Torrilix.Utilities.VCS.SCE.ProcessFlow.ProductCalculation> lstSoProductCalculation, Torrilix.Utilities.VCS.SCE.ProcessFlow.ProductCalculationMetaSetData MetaData)
        {
            return base.Channel.SetProductCalculations(lstSoProductCalculation, MetaData);
        }
        
        public bool SetProducts(System.ComponentModel.BindingList<Torrilix.Utilities.VCS.SCE.ProcessFlow.Product> lstSoProduct, Torrilix.Utilities.VCS.SCE.ProcessFlow.ProductMetaSetData MetaData)
        {
            return base.Channel.SetProducts(lstSoProduct, MetaData);
        }
        
        public bool SetProduct(Torrilix.Utilities.VCS.SCE.ProcessFlow.Product soProduct, Torrilix.Utilities.VCS.SCE.ProcessFlow.ProductMetaSetData MetaData)
        {
            return base.Channel.SetProduct(soProduct, MetaData);
        }
        
        public bool SetUser(Torrilix.Utilities.VCS.SCE.ProcessFlow.User soUser, Torrilix.Utilities.VCS.SCE.ProcessFlow.UserMetaSetData MetaData)
        {
            return base.Channel.SetUser(soUser, MetaData);
        }
        
        public bool UpdateLocalProductId(int ProductId, string LocalId)
        {
            return base.Channel.UpdateLocalProductId(ProductId, LocalId);
        }
        
        public bool UpdateLocalProductIds(System.Collections.Generic.Dictionary<int, string> ProductLocalIdMapping)
        {
            return base.Channel.UpdateLocalProductIds(ProductLocalIdMapping);
        }
        
        public bool RemoveDocumentLock(int DocumentId, Torrilix.Utilities.VCS.SCE.ProcessFlow.LockRemovalCauses RemovalCause)
        {
            return base.Channel.RemoveDocumentLock(DocumentId, RemovalCause);
        }
        
        public bool RemoveCalculationLock(int CalculationId, Torrilix.Utilities.VCS.SCE.ProcessFlow.LockRemovalCauses RemovalCause)
        {
            return base.Channel.RemoveCalculationLock(CalculationId, RemovalCause);
        }
        
        public bool IsDocumentLocked(int DocumentId)
        {
            return base.Channel.IsDocumentLocked(DocumentId);
        }
        
        public bool IsCalculationLocked(int CalculationId)
        {
            return base.Channel.IsCalculationLocked(CalculationId);
        }
        
        public System.ComponentModel.BindingList<Torrilix.Utilities.VCS.SCE.ProcessFlow.Notification> GetMyNotifications(Torrilix.Utilities.VCS.SCE.ProcessFlow.NotificationMetaGetData MetaData)
        {
            return base.Channel.GetMyNotifications(MetaData);
        }
        
        public System.ComponentModel.BindingList<Torrilix.Utilities.VCS.SCE.ProcessFlow.Worklist> GetMyWorklist(Torrilix.Utilities.VCS.SCE.ProcessFlow.WorklistMetaGetData MetaData)
        {
            return base.Channel.GetMyWorklist(MetaData);
        }
        
        public Torrilix.Utilities.VCS.SCE.ProcessFlow.Worklist GetMyGroupActiveWorklistRequest(int DocId, Torrilix.Utilities.VCS.SCE.ProcessFlow.WorklistMetaGetData MetaData)
        {
            return base.Channel.GetMyGroupActiveWorklistRequest(DocId, MetaData);
        }
        
        public Torrilix.Utilities.VCS.SCE.ProcessFlow.User GetMyUser(Torrilix.Utilities.VCS.SCE.ProcessFlow.UserMetaGetData MetaData)
        {
            return base.Channel.GetMyUser(MetaData);
        }
        
        public Torrilix.Utilities.VCS.SCE.ProcessFlow.Group GetMyGroup(Torrilix.Utilities.VCS.SCE.ProcessFlow.GroupMetaGetData MetaData)
        {
            return base.Channel.GetMyGroup(MetaData);
        }
        
        public System.ComponentModel.BindingList<Torrilix.Utilities.VCS.SCE.ProcessFlow.ColumnMapping> GetMyColumnMappings()
        {
            return base.Channel.GetMyColumnMappings();
        }
    
        public Torrilix.Utilities.VCS.SCE.ProcessFlow.Configuration GetClientConfiguration()
        {
            return base.Channel.GetClientConfiguration();
        }
    
        public void CloseClientConnection()
        {
            base.Channel.CloseClientConnection();
        }
    }
}
