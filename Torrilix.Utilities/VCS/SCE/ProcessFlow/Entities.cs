using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Torrilix.Utilities.VCS.SCE.ProcessFlow
{
    /// <summary>
    /// The state holder of a server object (its Context).
    /// </summary>
    [DataContract]
    public class ObjectContext
    {
        [DataMember]
        public ObjectStates State { get; set; }
    }

    /// <summary>
    /// Base of the server objects that carry a save state. Context is never null: the constructor
    /// and deserialisation create it, as they create the derived classes' lists (Initialize).
    /// </summary>
    /// <remarks>
    /// The documents, workflows, files and flags point at each other (Workflow.Documents /
    /// Document.Workflow, FileDocument.Document, DocumentFlagRule.Flag, ...), so they are data
    /// contracts with IsReference.
    /// </remarks>
    [DataContract(IsReference = true)]
    public abstract class ProcessFlowObject
    {
        protected ProcessFlowObject()
        {
            Initialize();
        }

        [DataMember]
        public ObjectContext Context { get; private set; }

        /// <summary>
        /// Creates every member that must never be null; keeps the ones that exist. Runs in the
        /// constructor, before deserialisation and again after it (for members sent as nil).
        /// </summary>
        protected virtual void Initialize()
        {
            if (Context == null)
            {
                Context = new ObjectContext();
            }
        }

        [OnDeserializing]
        private void OnDeserializing(StreamingContext context)
        {
            Initialize();
        }

        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            Initialize();
        }
    }

    /// <summary>
    /// A quote document on the server: its header fields, the header's texts, addresses, phases and
    /// history (the same sce* objects as the SCE header), attachments, position flags and
    /// assignments, and its place in the workflow's versions.
    /// </summary>
    [DataContract(IsReference = true)]
    public class Document : ProcessFlowObject
    {
        [DataMember] public int DocumentId { get; set; }
        [DataMember] public int WorkflowId { get; set; }
        [DataMember] public Workflow Workflow { get; set; }

        [DataMember] public string ProjectNumber { get; set; }
        [DataMember] public string ProjectName { get; set; }
        [DataMember] public string ProjectNote { get; set; }
        [DataMember] public DateTime? ValidUntil { get; set; }
        [DataMember] public string Currency { get; set; }
        [DataMember] public decimal? VAT { get; set; }

        [DataMember] public DateTime DateCreated { get; set; }
        [DataMember] public DateTime? DateModified { get; set; }
        [DataMember] public User UserCreated { get; set; }

        [DataMember] public int RevisionNumber { get; set; }
        [DataMember] public string RevisionName { get; set; }
        [DataMember] public string RevisionComment { get; set; }

        [DataMember] public BindingList<sceText> HeaderTexts { get; set; }
        [DataMember] public BindingList<sceAddress> Addresses { get; set; }
        [DataMember] public List<sceHistoryEntry> HistoryEntries { get; set; }
        [DataMember] public BindingList<scePhase> Phases { get; set; }

        /// <summary>
        /// Server ids of the document's phases, to find the ones deleted in the header.
        /// </summary>
        [DataMember] public List<int> PhaseIds { get; set; }

        /// <summary>
        /// Server ids of the document's addresses, to find the ones deleted in the header.
        /// </summary>
        [DataMember] public List<int> AddressIds { get; set; }

        [DataMember] public BindingList<File> Files { get; set; }
        [DataMember] public BindingList<DocumentFlag> Flags { get; set; }
        [DataMember] public BindingList<DocumentAssignment> Assignments { get; set; }
        [DataMember] public BindingList<AssignmentDocument> AssignmentHistory { get; set; }

        protected override void Initialize()
        {
            base.Initialize();
            if (HeaderTexts == null) HeaderTexts = new BindingList<sceText>();
            if (Addresses == null) Addresses = new BindingList<sceAddress>();
            if (HistoryEntries == null) HistoryEntries = new List<sceHistoryEntry>();
            if (Phases == null) Phases = new BindingList<scePhase>();
            if (PhaseIds == null) PhaseIds = new List<int>();
            if (AddressIds == null) AddressIds = new List<int>();
            if (Files == null) Files = new BindingList<File>();
            if (Flags == null) Flags = new BindingList<DocumentFlag>();
            if (Assignments == null) Assignments = new BindingList<DocumentAssignment>();
            if (AssignmentHistory == null) AssignmentHistory = new BindingList<AssignmentDocument>();
        }
    }

    /// <summary>
    /// A workflow: the versions of one quote, ActualDocumentId being the current one.
    /// </summary>
    [DataContract(IsReference = true)]
    public class Workflow : ProcessFlowObject
    {
        [DataMember] public int WorkflowId { get; set; }
        [DataMember] public bool Archived { get; set; }
        [DataMember] public int ActualDocumentId { get; set; }
        [DataMember] public Document ActualDocument { get; set; }
        [DataMember] public BindingList<Document> Documents { get; set; }

        protected override void Initialize()
        {
            base.Initialize();
            if (Documents == null) Documents = new BindingList<Document>();
        }
    }

    [DataContract]
    public class User
    {
        [DataMember] public string Displayname { get; set; }
        [DataMember] public int GroupId { get; set; }
    }

    [DataContract]
    public class Group
    {
        [DataMember] public string Name { get; set; }
    }

    /// <summary>
    /// A group's right on a document, with the assignment that gave it.
    /// </summary>
    [DataContract]
    public class DocumentAssignment
    {
        [DataMember] public int GroupId { get; set; }
        [DataMember] public Group Group { get; set; }
        [DataMember] public AssignmentRights Right { get; set; }
        [DataMember] public AssignmentDocument Assignment { get; set; }

        /// <summary>
        /// The document this assignment belongs to.
        /// </summary>
        [DataMember] public Document Document { get; set; }
    }

    /// <summary>
    /// An assignment: who it went to and the transaction that requested it.
    /// </summary>
    [DataContract]
    [KnownType(typeof(AssignmentDocument))]
    public class Assignment
    {
        [DataMember] public User TargetUser { get; set; }

        /// <summary>
        /// The target user's name, when TargetUser is not loaded.
        /// </summary>
        [DataMember] public string TargetUsername { get; set; }

        [DataMember] public Group TargetGroup { get; set; }
        [DataMember] public AssignmentTransaction Transaction { get; set; }
    }

    /// <summary>
    /// An assignment of a document.
    /// </summary>
    [DataContract]
    public class AssignmentDocument : Assignment
    {
    }

    /// <summary>
    /// The request/approval of an assignment, with its files and message.
    /// </summary>
    [DataContract(IsReference = true)]
    public class AssignmentTransaction
    {
        public AssignmentTransaction()
        {
            Initialize();
        }

        [DataMember] public int TransactionId { get; set; }
        [DataMember] public AssignmentTransactionStatuses Status { get; set; }
        [DataMember] public DateTime DateRequested { get; set; }
        [DataMember] public DateTime? DateApproved { get; set; }
        [DataMember] public DateTime? DateDeadline { get; set; }
        [DataMember] public User UserRequested { get; set; }
        [DataMember] public User UserApproving { get; set; }

        /// <summary>
        /// The requesting user's name, when UserRequested is not loaded.
        /// </summary>
        [DataMember] public string UsernameRequested { get; set; }

        /// <summary>
        /// The approving user's name, when UserApproving is not loaded.
        /// </summary>
        [DataMember] public string UsernameApproving { get; set; }

        [DataMember] public BindingList<AssignmentClassifications> Classifications { get; set; }
        [DataMember] public BindingList<File> Files { get; set; }
        [DataMember] public string MessageTarget { get; set; }

        private void Initialize()
        {
            if (Classifications == null) Classifications = new BindingList<AssignmentClassifications>();
            if (Files == null) Files = new BindingList<File>();
        }

        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            Initialize();
        }
    }

    /// <summary>
    /// An attached file. Content is loaded only on request (FileMetaGetData.IncludeContent); Hash is
    /// the MD5 of the content in the form of Encryption.GetFileMD5.
    /// </summary>
    [DataContract(IsReference = true)]
    [KnownType(typeof(FileDocument))]
    [KnownType(typeof(FileAssignmentTransaction))]
    public class File : ProcessFlowObject
    {
        [DataMember] public int FileId { get; set; }
        [DataMember] public string Filename { get; set; }

        /// <summary>
        /// The local path the file was added from (client side only, not sent).
        /// </summary>
        public string UserFullFilename { get; set; }

        [DataMember] public byte[] Content { get; set; }
        [DataMember] public string Hash { get; set; }
        [DataMember] public FileTypes Filetype { get; set; }
        [DataMember] public FileSources Sourcetype { get; set; }

        /// <summary>
        /// Size of the content in bytes.
        /// </summary>
        [DataMember] public int Size { get; set; }

        [DataMember] public string Comment { get; set; }
    }

    /// <summary>
    /// A file attached to a document.
    /// </summary>
    [DataContract(IsReference = true)]
    public class FileDocument : File
    {
        [DataMember] public Document Document { get; set; }
    }

    /// <summary>
    /// A file attached to an assignment transaction.
    /// </summary>
    [DataContract(IsReference = true)]
    public class FileAssignmentTransaction : File
    {
        [DataMember] public AssignmentTransaction Transaction { get; set; }
    }

    /// <summary>
    /// An automatic position flag: positions matching one of its rules get the flag.
    /// </summary>
    [DataContract(IsReference = true)]
    public class DocumentFlag : ProcessFlowObject
    {
        [DataMember] public int FlagId { get; set; }
        [DataMember] public string Name { get; set; }
        [DataMember] public int OrderNo { get; set; }
        [DataMember] public bool StopAssignmentIfRuleApply { get; set; }
        [DataMember] public BindingList<DocumentFlagRule> Rules { get; set; }

        /// <summary>
        /// A deep copy: a new flag with the same values and state, and new rules with the same
        /// values and state that point to the copy.
        /// </summary>
        public DocumentFlag GetClone()
        {
            DocumentFlag clone = new DocumentFlag
            {
                FlagId = FlagId,
                Name = Name,
                OrderNo = OrderNo,
                StopAssignmentIfRuleApply = StopAssignmentIfRuleApply,
            };
            clone.Context.State = Context.State;
            foreach (DocumentFlagRule rule in Rules)
            {
                DocumentFlagRule ruleClone = new DocumentFlagRule
                {
                    RuleID = rule.RuleID,
                    Field = rule.Field,
                    FilterCondition = rule.FilterCondition,
                    OrderNo = rule.OrderNo,
                    Flag = clone,
                };
                ruleClone.Context.State = rule.Context.State;
                clone.Rules.Add(ruleClone);
            }
            return clone;
        }

        protected override void Initialize()
        {
            base.Initialize();
            if (Rules == null) Rules = new BindingList<DocumentFlagRule>();
        }
    }

    /// <summary>
    /// One rule of a flag: the position field and the condition its value must meet.
    /// </summary>
    [DataContract(IsReference = true)]
    public class DocumentFlagRule : ProcessFlowObject
    {
        /// <summary>
        /// The rule's server id; 0 for a new rule.
        /// </summary>
        [DataMember] public int RuleID { get; set; }

        [DataMember] public DocumentFlagRuleFields Field { get; set; }
        [DataMember] public string FilterCondition { get; set; }
        [DataMember] public int OrderNo { get; set; }
        [DataMember] public DocumentFlag Flag { get; set; }
    }

    /// <summary>
    /// Settings the server gives its clients.
    /// </summary>
    [DataContract]
    public class Configuration
    {
        /// <summary>
        /// Largest attachment in bytes.
        /// </summary>
        [DataMember] public long ClientFileSizeLimit { get; set; }
    }

    /// <summary>
    /// A user's column choice for a grid (only named here).
    /// </summary>
    [DataContract]
    public class ColumnChooserUserView
    {
    }
}
