/*
 * Declares, as a WCF service contract with no body of its own, the operations the ProcessFlow
 * server offers: Get reads, most of them taking a MetaGetData object, Set writes, most taking a
 * MetaSetData object, and operations for document and calculation locks, version checks and local
 * product ids. No operation sets IsOneWay, so each is request-reply: the call waits for the reply,
 * and a server fault or a broken channel reaches the caller as an exception.
 */
namespace dorviMex.ProcessFlowServer
{
    /// <summary>
    /// The ProcessFlow service contract as ServiceClient calls it: one operation per ServiceClient
    /// method, with the same parameter names (they are the names on the wire). The contract name,
    /// namespace and configuration name are the same in RalveVio.ProcessFlow.UI and dorviMex, so one
    /// server serves both and both .dll.config files name it contract="ProcessFlowServer.IService".
    /// </summary>
    [System.ServiceModel.ServiceContractAttribute(Name = "IService", Namespace = "http://tempuri.org/", ConfigurationName = "ProcessFlowServer.IService")]
    public interface IService
    {
        /// <summary>
        /// The BindingList argument and the Dictionary result cross the wire as plain collections
        /// of their items; handlers attached to the caller's list are not sent, and the reply
        /// arrives as a new Dictionary.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        System.Collections.Generic.Dictionary<string, int> GetHashes(System.ComponentModel.BindingList<string> Hashes);

        /// <summary>
        /// UserMetaGetData is the MetaData type shared by the three user reads: by group id here,
        /// by user name below, and GetMyUser.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        System.ComponentModel.BindingList<Torrilix.Utilities.VCS.SCE.ProcessFlow.User> GetUserByGroup(int GroupId, Torrilix.Utilities.VCS.SCE.ProcessFlow.UserMetaGetData MetaData);

        [System.ServiceModel.OperationContractAttribute()]
        Torrilix.Utilities.VCS.SCE.ProcessFlow.User GetUserByUsername(string Username, Torrilix.Utilities.VCS.SCE.ProcessFlow.UserMetaGetData MetaData);

        /// <summary>
        /// GroupMetaGetData is likewise shared by GetGroupById, GetGroups, GetGroupByUsername and
        /// GetMyGroup.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        Torrilix.Utilities.VCS.SCE.ProcessFlow.Group GetGroupById(int GroupId, Torrilix.Utilities.VCS.SCE.ProcessFlow.GroupMetaGetData MetaData);

        [System.ServiceModel.OperationContractAttribute()]
        System.ComponentModel.BindingList<Torrilix.Utilities.VCS.SCE.ProcessFlow.Group> GetGroups(Torrilix.Utilities.VCS.SCE.ProcessFlow.GroupMetaGetData MetaData);

        [System.ServiceModel.OperationContractAttribute()]
        Torrilix.Utilities.VCS.SCE.ProcessFlow.Group GetGroupByUsername(string Username, Torrilix.Utilities.VCS.SCE.ProcessFlow.GroupMetaGetData MetaData);

        /// <summary>
        /// Column views are read by document id here and written with SetColumnUserView or
        /// SetColumnUserViews, which take a ColumnChooserUserViewMetaSetData.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        System.ComponentModel.BindingList<Torrilix.Utilities.VCS.SCE.ProcessFlow.ColumnChooserUserView> GetColumnUserViewByDocumentId(int DocumentId, Torrilix.Utilities.VCS.SCE.ProcessFlow.ColumnChooserUserViewMetaGetData MetaData);

        /// <summary>
        /// Like the other GetMy operations it names no user, group or document in its arguments;
        /// only the MetaData object is sent.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        System.ComponentModel.BindingList<Torrilix.Utilities.VCS.SCE.ProcessFlow.ColumnChooserDefaults> GetMyDefaultColumns(Torrilix.Utilities.VCS.SCE.ProcessFlow.ColumnChooserDefaultsMetaGetData MetaData);

        /// <summary>
        /// The search criteria travel as one WorkflowSearch object; WorkflowMetaGetData is the same
        /// type GetWorkflowById takes.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        System.ComponentModel.BindingList<Torrilix.Utilities.VCS.SCE.ProcessFlow.Workflow> GetWorkflowsByWorkflowSearch(Torrilix.Utilities.VCS.SCE.ProcessFlow.WorkflowSearch SearchObject, Torrilix.Utilities.VCS.SCE.ProcessFlow.WorkflowMetaGetData MetaData);

        /// <summary>
        /// Both calculation reads take CalculationMetaGetData under the wire name metaCalc, unlike
        /// the MetaData name most reads use.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        System.ComponentModel.BindingList<Torrilix.Utilities.VCS.SCE.ProcessFlow.Calculation> GetCalculationsByDocumentId(int DocumentId, Torrilix.Utilities.VCS.SCE.ProcessFlow.CalculationMetaGetData metaCalc);

        [System.ServiceModel.OperationContractAttribute()]
        System.ComponentModel.BindingList<Torrilix.Utilities.VCS.SCE.ProcessFlow.Calculation> GetCalculationsById(System.ComponentModel.BindingList<int> CalculationIds, Torrilix.Utilities.VCS.SCE.ProcessFlow.CalculationMetaGetData metaCalc);

        /// <summary>
        /// The two file reads take different MetaData types: FileAssignmentTransactionMetaGetData
        /// by transaction id, FileMetaGetData by file ids.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        System.ComponentModel.BindingList<Torrilix.Utilities.VCS.SCE.ProcessFlow.File> GetFilesByTransactionId(int TransactionId, Torrilix.Utilities.VCS.SCE.ProcessFlow.FileAssignmentTransactionMetaGetData meta);

        [System.ServiceModel.OperationContractAttribute()]
        System.ComponentModel.BindingList<Torrilix.Utilities.VCS.SCE.ProcessFlow.File> GetFilesByIds(System.ComponentModel.BindingList<int> FileIds, Torrilix.Utilities.VCS.SCE.ProcessFlow.FileMetaGetData meta);

        /// <summary>
        /// Both document reads return a single Document and take DocumentMetaGetData, one keyed by
        /// workflow id, the other by document id under the name metaDoc.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        Torrilix.Utilities.VCS.SCE.ProcessFlow.Document GetDocumentByWorkflowId(int WorkflowId, Torrilix.Utilities.VCS.SCE.ProcessFlow.DocumentMetaGetData MetaData);

        [System.ServiceModel.OperationContractAttribute()]
        Torrilix.Utilities.VCS.SCE.ProcessFlow.Document GetDocumentById(int DocumentId, Torrilix.Utilities.VCS.SCE.ProcessFlow.DocumentMetaGetData metaDoc);

        [System.ServiceModel.OperationContractAttribute()]
        Torrilix.Utilities.VCS.SCE.ProcessFlow.Workflow GetWorkflowById(int WorkflowId, Torrilix.Utilities.VCS.SCE.ProcessFlow.WorkflowMetaGetData metaWorkflow);

        [System.ServiceModel.OperationContractAttribute()]
        System.ComponentModel.BindingList<Torrilix.Utilities.VCS.SCE.ProcessFlow.Product> GetProductsByDocumentId(int DocumentId, Torrilix.Utilities.VCS.SCE.ProcessFlow.ProductMetaGetData meta);

        /// <summary>
        /// Returns scePhase from the SCE namespace rather than a ProcessFlow type, and takes no
        /// MetaData object.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        System.ComponentModel.BindingList<Torrilix.Utilities.VCS.SCE.scePhase> GetPhasesByDocumentId(int DocumentId);

        /// <summary>
        /// The lock setters take only ids and return bool; their counterparts are
        /// RemoveCalculationLock, RemoveDocumentLock, IsCalculationLocked and IsDocumentLocked.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        bool SetCalculationLockById(int CalulationId);

        /// <summary>
        /// The batch form of SetCalculationLockById, sending all ids in one request.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        bool SetCalculationLocksByIds(System.ComponentModel.BindingList<int> CalulationIds);

        [System.ServiceModel.OperationContractAttribute()]
        bool SetDocumentLockById(int DocumentId);

        /// <summary>
        /// The entries are SCE sceHistoryEntry objects, while their MetaSetData type lives in the
        /// ProcessFlow namespace.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        bool SetHistories(System.ComponentModel.BindingList<Torrilix.Utilities.VCS.SCE.sceHistoryEntry> HistoryEntries, Torrilix.Utilities.VCS.SCE.ProcessFlow.sceHistoryEntryMetaSetData MetaData);

        [System.ServiceModel.OperationContractAttribute()]
        System.ComponentModel.BindingList<Torrilix.Utilities.VCS.SCE.ProcessFlow.ProductAssignmentName> GetProductAssignmentsByDocumentId(int DocumentId);

        /// <summary>
        /// Both checks send a version string and get a bool back; the header has its own check,
        /// separate from IsUpdateNecessary.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        bool IsUpdateNecessary(string Version);

        [System.ServiceModel.OperationContractAttribute()]
        bool IsHeaderUpdateNecessary(string Version);

        /// <summary>
        /// The only Set operation whose result is an int; every other Set operation returns bool.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        int SetWorkflow(Torrilix.Utilities.VCS.SCE.ProcessFlow.Workflow soWorkflow, Torrilix.Utilities.VCS.SCE.ProcessFlow.WorkflowMetaSetData MetaData);

        /// <summary>
        /// Worklist, notification and assignment transaction are each written as one object with
        /// its own MetaSetData type.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        bool SetWorklist(Torrilix.Utilities.VCS.SCE.ProcessFlow.Worklist soWorklist, Torrilix.Utilities.VCS.SCE.ProcessFlow.WorklistMetaSetData MetaData);

        [System.ServiceModel.OperationContractAttribute()]
        bool SetNotification(Torrilix.Utilities.VCS.SCE.ProcessFlow.Notification soNotification, Torrilix.Utilities.VCS.SCE.ProcessFlow.NotificationMetaSetData MetaData);

        [System.ServiceModel.OperationContractAttribute()]
        bool SetAssignmentTransaction(Torrilix.Utilities.VCS.SCE.ProcessFlow.AssignmentTransaction soAssignmentTransaction, Torrilix.Utilities.VCS.SCE.ProcessFlow.AssignmentTransactionMetaSetData MetaData);

        [System.ServiceModel.OperationContractAttribute()]
        bool SetDocument(Torrilix.Utilities.VCS.SCE.ProcessFlow.Document soDocument, Torrilix.Utilities.VCS.SCE.ProcessFlow.DocumentMetaSetData MetaData);

        [System.ServiceModel.OperationContractAttribute()]
        bool SetCalculation(Torrilix.Utilities.VCS.SCE.ProcessFlow.Calculation soCalculation, Torrilix.Utilities.VCS.SCE.ProcessFlow.CalculationMetaSetData MetaData);

        /// <summary>
        /// Batch form of SetCalculation; both take the same CalculationMetaSetData type.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        bool SetCalculations(System.ComponentModel.BindingList<Torrilix.Utilities.VCS.SCE.ProcessFlow.Calculation> soCalculation, Torrilix.Utilities.VCS.SCE.ProcessFlow.CalculationMetaSetData MetaData);

        [System.ServiceModel.OperationContractAttribute()]
        bool SetColumnUserViews(System.ComponentModel.BindingList<Torrilix.Utilities.VCS.SCE.ProcessFlow.ColumnChooserUserView> UserViewFields, Torrilix.Utilities.VCS.SCE.ProcessFlow.ColumnChooserUserViewMetaSetData MetaData);

        [System.ServiceModel.OperationContractAttribute()]
        bool SetColumnUserView(Torrilix.Utilities.VCS.SCE.ProcessFlow.ColumnChooserUserView UserViewFields, Torrilix.Utilities.VCS.SCE.ProcessFlow.ColumnChooserUserViewMetaSetData MetaData);

        /// <summary>
        /// Product calculations are written only as a list; this contract has no single-item
        /// variant.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        bool SetProductCalculations(System.ComponentModel.BindingList<Torrilix.Utilities.VCS.SCE.ProcessFlow.ProductCalculation> lstSoProductCalculation, Torrilix.Utilities.VCS.SCE.ProcessFlow.ProductCalculationMetaSetData MetaData);

        /// <summary>
        /// SetProducts and SetProduct share ProductMetaSetData.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        bool SetProducts(System.ComponentModel.BindingList<Torrilix.Utilities.VCS.SCE.ProcessFlow.Product> lstSoProduct, Torrilix.Utilities.VCS.SCE.ProcessFlow.ProductMetaSetData MetaData);

        [System.ServiceModel.OperationContractAttribute()]
        bool SetProduct(Torrilix.Utilities.VCS.SCE.ProcessFlow.Product soProduct, Torrilix.Utilities.VCS.SCE.ProcessFlow.ProductMetaSetData MetaData);

        /// <summary>
        /// Users are read with UserMetaGetData and written only here, with UserMetaSetData.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        bool SetUser(Torrilix.Utilities.VCS.SCE.ProcessFlow.User soUser, Torrilix.Utilities.VCS.SCE.ProcessFlow.UserMetaSetData MetaData);

        /// <summary>
        /// Maps one product id to a local id string; the Dictionary form below is keyed by product
        /// id, so each product appears at most once per call.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        bool UpdateLocalProductId(int ProductId, string LocalId);

        [System.ServiceModel.OperationContractAttribute()]
        bool UpdateLocalProductIds(System.Collections.Generic.Dictionary<int, string> ProductLocalIdMapping);

        /// <summary>
        /// LockRemovalCauses is serialized by member name, so client and server must define the
        /// same enum members or the message fails to deserialize.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        bool RemoveDocumentLock(int DocumentId, Torrilix.Utilities.VCS.SCE.ProcessFlow.LockRemovalCauses RemovalCause);

        [System.ServiceModel.OperationContractAttribute()]
        bool RemoveCalculationLock(int CalculationId, Torrilix.Utilities.VCS.SCE.ProcessFlow.LockRemovalCauses RemovalCause);

        [System.ServiceModel.OperationContractAttribute()]
        bool IsDocumentLocked(int DocumentId);

        [System.ServiceModel.OperationContractAttribute()]
        bool IsCalculationLocked(int CalculationId);

        /// <summary>
        /// Notifications and the worklist are read with no ids; GetMyGroupActiveWorklistRequest
        /// adds a document id and returns a single Worklist, with the same WorklistMetaGetData
        /// type.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        System.ComponentModel.BindingList<Torrilix.Utilities.VCS.SCE.ProcessFlow.Notification> GetMyNotifications(Torrilix.Utilities.VCS.SCE.ProcessFlow.NotificationMetaGetData MetaData);

        [System.ServiceModel.OperationContractAttribute()]
        System.ComponentModel.BindingList<Torrilix.Utilities.VCS.SCE.ProcessFlow.Worklist> GetMyWorklist(Torrilix.Utilities.VCS.SCE.ProcessFlow.WorklistMetaGetData MetaData);

        [System.ServiceModel.OperationContractAttribute()]
        Torrilix.Utilities.VCS.SCE.ProcessFlow.Worklist GetMyGroupActiveWorklistRequest(int DocId, Torrilix.Utilities.VCS.SCE.ProcessFlow.WorklistMetaGetData MetaData);

        [System.ServiceModel.OperationContractAttribute()]
        Torrilix.Utilities.VCS.SCE.ProcessFlow.User GetMyUser(Torrilix.Utilities.VCS.SCE.ProcessFlow.UserMetaGetData MetaData);

        [System.ServiceModel.OperationContractAttribute()]
        Torrilix.Utilities.VCS.SCE.ProcessFlow.Group GetMyGroup(Torrilix.Utilities.VCS.SCE.ProcessFlow.GroupMetaGetData MetaData);

        /// <summary>
        /// The last two operations take no arguments at all and return a ColumnMapping list and a
        /// Configuration object.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        System.ComponentModel.BindingList<Torrilix.Utilities.VCS.SCE.ProcessFlow.ColumnMapping> GetMyColumnMappings();

        [System.ServiceModel.OperationContractAttribute()]
        Torrilix.Utilities.VCS.SCE.ProcessFlow.Configuration GetClientConfiguration();
    }
}
