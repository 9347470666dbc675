/*
 * Builds the request trees that choose the related data a ProcessFlow read fills in or a write
 * stores alongside the main object. DocumentMetaGetData has one branch per Document list or
 * reference, and branches nest further: addresses to contacts, flags to rules, assignments to
 * transactions to users. A caller builds the tree it needs and passes it with the matching
 * IService operation, such as GetDocumentById or SetDocument. None of the classes marked only
 * [DataContract] has a branch that leads back to an ancestor, so no cycle runs through them.
 */
using System.Runtime.Serialization;

namespace Torrilix.Utilities.VCS.SCE.ProcessFlow
{
    // "What to load" (…MetaGetData) and "what to save" (…MetaSetData) trees sent with a request.
    // A branch that is null is not loaded / not saved. A back-reference (e.g. Flags.Document, the
    // root) asks the server to fill the parent pointer; those trees are cyclic, so their classes
    // are data contracts with IsReference.

    #region Get

    [DataContract(IsReference = true)]
    public class DocumentMetaGetData
    {
        /// <summary>Loads Document.HeaderTexts.</summary>
        [DataMember] public sceTextMetaGetData Texts { get; set; }
        [DataMember] public scePhaseMetaGetData Phases { get; set; }
        /// <summary>
        /// Loading contacts takes two levels: Addresses must be set, and Addresses.Contacts set on
        /// it too.
        /// </summary>
        [DataMember] public sceAddressMetaGetData Addresses { get; set; }
        [DataMember] public sceHistoryEntryMetaGetData HistoryEntries { get; set; }
        /// <summary>
        /// A full flag tree is f = new DocumentFlagMetaGetData { Document = this root, Rules = r }
        /// with r.Flag = f. It asks for DocumentFlag.Rules and both parent pointers.
        /// </summary>
        [DataMember] public DocumentFlagMetaGetData Flags { get; set; }
        /// <summary>
        /// Inherits IncludeContent, so File.Content is filled only when that is true on this
        /// branch.
        /// </summary>
        [DataMember] public FileDocumentMetaGetData Files { get; set; }
        [DataMember] public AssignmentDocumentMetaGetData AssignmentHistory { get; set; }
        [DataMember] public DocumentAssignmentMetaGetData Assignments { get; set; }
        /// <summary>
        /// WorkflowMetaGetData.ActualDocument may point back to this same instance, which closes a
        /// cycle through Workflow.
        /// </summary>
        [DataMember] public WorkflowMetaGetData Workflow { get; set; }
        [DataMember] public UserMetaGetData UserCreated { get; set; }

        /// <summary>Loads the documents as versions of their workflow.</summary>
        [DataMember] public bool VersionQuery { get; set; }
    }

    [DataContract(IsReference = true)]
    public class WorkflowMetaGetData
    {
        [DataMember] public DocumentMetaGetData ActualDocument { get; set; }
        [DataMember] public DocumentMetaGetData Documents { get; set; }
    }

    [DataContract(IsReference = true)]
    public class DocumentFlagMetaGetData
    {
        [DataMember] public DocumentMetaGetData Document { get; set; }
        [DataMember] public DocumentFlagRuleMetaGetData Rules { get; set; }
    }

    [DataContract(IsReference = true)]
    public class DocumentFlagRuleMetaGetData
    {
        [DataMember] public DocumentFlagMetaGetData Flag { get; set; }
    }

    [DataContract(IsReference = true)]
    public class DocumentAssignmentMetaGetData
    {
        [DataMember] public DocumentMetaGetData Document { get; set; }
        [DataMember] public GroupMetaGetData Group { get; set; }
        [DataMember] public UserMetaGetData User { get; set; }
        [DataMember] public AssignmentDocumentMetaGetData Assignment { get; set; }
    }

    /// <summary>
    /// Holds only plain branches (groups, users, transaction), so it needs no reference tracking;
    /// one instance used in two places is sent as two copies.
    /// </summary>
    [DataContract]
    public class AssignmentDocumentMetaGetData
    {
        [DataMember] public GroupMetaGetData TargetGroup { get; set; }
        [DataMember] public UserMetaGetData TargetUser { get; set; }
        [DataMember] public AssignmentTransactionMetaGetData Transaction { get; set; }
    }

    [DataContract]
    public class AssignmentTransactionMetaGetData
    {
        [DataMember] public UserMetaGetData UserApproving { get; set; }
        [DataMember] public UserMetaGetData UserRequested { get; set; }
    }

    /// <summary>
    /// Has no members: only whether an instance or null is passed carries meaning, so new
    /// UserMetaGetData() is how a user branch is requested.
    /// </summary>
    [DataContract]
    public class UserMetaGetData
    {
    }

    [DataContract]
    public class GroupMetaGetData
    {
    }

    [DataContract]
    [KnownType(typeof(FileDocumentMetaGetData))]
    [KnownType(typeof(FileAssignmentTransactionMetaGetData))]
    public class FileMetaGetData
    {
        /// <summary>Loads File.Content too.</summary>
        [DataMember] public bool IncludeContent { get; set; }
    }

    [DataContract]
    public class FileDocumentMetaGetData : FileMetaGetData
    {
    }

    [DataContract]
    public class FileAssignmentTransactionMetaGetData : FileMetaGetData
    {
    }

    [DataContract]
    public class sceTextMetaGetData
    {
    }

    [DataContract]
    public class scePhaseMetaGetData
    {
    }

    [DataContract]
    public class sceAddressMetaGetData
    {
        [DataMember] public sceContactMetaGetData Contacts { get; set; }
    }

    [DataContract]
    public class sceContactMetaGetData
    {
    }

    [DataContract]
    public class sceHistoryEntryMetaGetData
    {
    }

    #endregion

    #region Set

    /// <summary>
    /// What a SetDocument saves besides the document's own fields. The Add… methods register a
    /// branch (a new one each time).
    /// </summary>
    [DataContract(IsReference = true)]
    public class DocumentMetaSetData
    {
        [DataMember] public WorkflowMetaSetData Workflow { get; set; }
        [DataMember] public sceTextMetaSetData HeaderTexts { get; set; }
        [DataMember] public DocumentFlagMetaSetData Flags { get; set; }
        [DataMember] public sceAddressMetaSetData Addresses { get; set; }
        [DataMember] public scePhaseMetaSetData Phases { get; set; }
        [DataMember] public sceHistoryEntryMetaSetData HistoryEntries { get; set; }
        [DataMember] public FileDocumentMetaSetData Files { get; set; }

        public void AddPhases()
        {
            Phases = new scePhaseMetaSetData();
        }

        public void AddHistoryEntries()
        {
            HistoryEntries = new sceHistoryEntryMetaSetData();
        }

        /// <summary>
        /// Replaces any existing branch with an empty one: after Addresses.Contacts is set, calling
        /// AddAddresses leaves Contacts null again. Call it before filling in Contacts.
        /// </summary>
        public void AddAddresses()
        {
            Addresses = new sceAddressMetaSetData();
        }

        public void AddFiles()
        {
            Files = new FileDocumentMetaSetData();
        }
    }

    [DataContract(IsReference = true)]
    public class WorkflowMetaSetData
    {
        [DataMember] public DocumentMetaSetData ActualDocument { get; set; }
    }

    [DataContract(IsReference = true)]
    public class DocumentFlagMetaSetData
    {
        [DataMember] public DocumentMetaSetData Document { get; set; }
        [DataMember] public DocumentFlagRuleMetaSetData Rules { get; set; }
    }

    [DataContract(IsReference = true)]
    public class DocumentFlagRuleMetaSetData
    {
        [DataMember] public DocumentFlagMetaSetData Flag { get; set; }
    }

    [DataContract(IsReference = true)]
    public class sceTextMetaSetData
    {
        [DataMember] public DocumentMetaSetData Document { get; set; }
    }

    /// <summary>
    /// Contacts and Address point at each other (c.Address = a with a.Contacts = c), which is why
    /// both classes keep references.
    /// </summary>
    [DataContract(IsReference = true)]
    public class sceAddressMetaSetData
    {
        [DataMember] public sceContactMetaSetData Contacts { get; set; }
    }

    [DataContract(IsReference = true)]
    public class sceContactMetaSetData
    {
        [DataMember] public sceAddressMetaSetData Address { get; set; }
    }

    [DataContract]
    public class scePhaseMetaSetData
    {
    }

    [DataContract]
    public class sceHistoryEntryMetaSetData
    {
    }

    [DataContract]
    public class FileDocumentMetaSetData
    {
    }

    #endregion
}
