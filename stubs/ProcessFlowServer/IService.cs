// Stands in for the ProcessFlow server: the service contract it serves.
using System.ComponentModel;
using System.ServiceModel;
using Torrilix.Utilities.VCS.SCE.ProcessFlow;

namespace ProcessFlowServer
{
    /// <summary>
    /// The operations of the ProcessFlow service that the header plug-in and the files table call.
    /// Contract name, namespace and parameter names (the names on the wire) are the clients' ones.
    /// </summary>
    [ServiceContract(Name = "IService", Namespace = "http://tempuri.org/", ConfigurationName = "ProcessFlowServer.IService")]
    public interface IService
    {
        /// <summary>
        /// The document with the branches the meta graph asks for.
        /// </summary>
        [OperationContract]
        Document GetDocumentById(int DocumentId, DocumentMetaGetData metaDoc);

        /// <summary>
        /// Stores the document's changes in the branches the meta graph names.
        /// </summary>
        [OperationContract]
        bool SetDocument(Document soDocument, DocumentMetaSetData MetaData);

        /// <summary>
        /// The user the calling process runs as.
        /// </summary>
        [OperationContract]
        User GetMyUser(UserMetaGetData MetaData);

        /// <summary>
        /// The workflow with the branches the meta graph asks for.
        /// </summary>
        [OperationContract]
        Workflow GetWorkflowById(int WorkflowId, WorkflowMetaGetData metaWorkflow);

        /// <summary>
        /// The files of an assignment transaction.
        /// </summary>
        [OperationContract]
        BindingList<File> GetFilesByTransactionId(int TransactionId, FileAssignmentTransactionMetaGetData meta);

        /// <summary>
        /// The files with the given ids (RalveVio.ProcessFlow.UI sends int[], dorviMex
        /// BindingList&lt;int&gt;: both are ArrayOfint).
        /// </summary>
        [OperationContract]
        BindingList<File> GetFilesByIds(int[] FileIds, FileMetaGetData meta);

        /// <summary>
        /// The settings the clients take from the server.
        /// </summary>
        [OperationContract]
        Configuration GetClientConfiguration();
    }
}
