// Stands in for the ProcessFlow server: the service, reading from and writing to the in-memory store.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.ServiceModel;
using Torrilix.Utilities.VCS.SCE;
using Torrilix.Utilities.VCS.SCE.ProcessFlow;
using File = Torrilix.Utilities.VCS.SCE.ProcessFlow.File;

namespace ProcessFlowServer
{
    /// <summary>
    /// Serves the store. Reads copy the stored objects and keep the branches the meta graph asks for;
    /// a back-reference in the meta graph (e.g. Workflow.Documents.Workflow) fills the parent pointer
    /// instead of loading again. Loaded header objects (texts, phases, addresses, contacts, history
    /// entries) come Persisted, server objects Unchanged. SetDocument applies the states of what it
    /// is sent, giving new items ids.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, IncludeExceptionDetailInFaults = true)]
    public class ProcessFlowService : IService
    {
        private readonly Store store;

        public ProcessFlowService(Store store)
        {
            this.store = store;
        }

        public Document GetDocumentById(int DocumentId, DocumentMetaGetData metaDoc)
        {
            Document stored = store.FindDocument(DocumentId);
            return stored == null ? null : BuildDocument(stored, metaDoc, null);
        }

        public Workflow GetWorkflowById(int WorkflowId, WorkflowMetaGetData metaWorkflow)
        {
            Workflow stored = store.FindWorkflow(WorkflowId);
            return stored == null ? null : BuildWorkflow(stored, metaWorkflow, null);
        }

        public User GetMyUser(UserMetaGetData MetaData)
        {
            User user;
            return store.Users.TryGetValue(Environment.UserName, out user) ? Copy(user) : null;
        }

        public BindingList<File> GetFilesByTransactionId(int TransactionId, FileAssignmentTransactionMetaGetData meta)
        {
            IEnumerable<File> files = Transactions().Where(t => t.TransactionId == TransactionId).SelectMany(t => t.Files);
            return new BindingList<File>(files.Select(f => CopyFile(f, meta)).ToList());
        }

        public BindingList<File> GetFilesByIds(int[] FileIds, FileMetaGetData meta)
        {
            IEnumerable<File> files = store.Documents.SelectMany(d => d.Files).Concat(Transactions().SelectMany(t => t.Files));
            return new BindingList<File>(files.Where(f => FileIds.Contains(f.FileId)).Select(f => CopyFile(f, meta)).ToList());
        }

        public Configuration GetClientConfiguration()
        {
            return Copy(store.Configuration);
        }

        /// <summary>
        /// Stores the document's header fields when it is Modified, and each branch the meta graph
        /// names: header texts (replaced), phases, addresses (with their contacts when the
        /// Contacts branch is set), history entries, flags (with their rules when the Rules branch
        /// is set), files and the workflow's archive flag. Returns false for an unknown document.
        /// </summary>
        public bool SetDocument(Document soDocument, DocumentMetaSetData MetaData)
        {
            Document stored = store.FindDocument(soDocument.DocumentId);
            if (stored == null)
            {
                return false;
            }
            if (soDocument.Context.State == ObjectStates.Modified)
            {
                stored.ProjectNumber = soDocument.ProjectNumber;
                stored.ProjectName = soDocument.ProjectName;
                stored.ProjectNote = soDocument.ProjectNote;
                stored.ValidUntil = soDocument.ValidUntil;
                stored.Currency = soDocument.Currency;
                stored.VAT = soDocument.VAT;
                stored.RevisionName = soDocument.RevisionName;
                stored.RevisionComment = soDocument.RevisionComment;
                stored.DateModified = DateTime.Now;
            }
            if (MetaData.HeaderTexts != null)
            {
                stored.HeaderTexts = new BindingList<sceText>(soDocument.HeaderTexts.Where(t => t.Context.State != sceObjectStates.Deleted).ToList());
                foreach (sceText text in stored.HeaderTexts)
                {
                    text.Context.State = sceObjectStates.Persisted;
                }
            }
            if (MetaData.Phases != null)
            {
                ApplyItems(stored.Phases, soDocument.Phases, p => p.ProcessFlowID, (p, id) => p.ProcessFlowID = id,
                    (phase, old) => phase.ProcessFlowDocument = null);
            }
            if (MetaData.Addresses != null)
            {
                bool withContacts = MetaData.Addresses.Contacts != null;
                ApplyItems(stored.Addresses, soDocument.Addresses, a => a.ProcessFlowID, (a, id) => a.ProcessFlowID = id,
                    (address, old) => PrepareAddress(address, old, withContacts));
            }
            if (MetaData.HistoryEntries != null)
            {
                ApplyItems(stored.HistoryEntries, soDocument.HistoryEntries, h => h.ProcessFlowId, (h, id) => h.ProcessFlowId = id,
                    (entry, old) => entry.ProcessFlowDocument = null);
            }
            if (MetaData.Flags != null)
            {
                ApplyFlags(stored, soDocument.Flags, MetaData.Flags.Rules != null);
            }
            if (MetaData.Files != null)
            {
                ApplyFiles(stored, soDocument.Files);
            }
            if (MetaData.Workflow != null)
            {
                store.FindWorkflow(stored.WorkflowId).Archived = soDocument.Workflow.Archived;
            }
            return true;
        }

        /// <summary>
        /// A copy of the stored document with the branches the meta graph asks for. A workflow
        /// given as parent is the one being built around this document (a back-reference).
        /// </summary>
        private Document BuildDocument(Document stored, DocumentMetaGetData meta, Workflow parent)
        {
            Document document = new Document
            {
                DocumentId = stored.DocumentId,
                WorkflowId = stored.WorkflowId,
                ProjectNumber = stored.ProjectNumber,
                ProjectName = stored.ProjectName,
                ProjectNote = stored.ProjectNote,
                ValidUntil = stored.ValidUntil,
                Currency = stored.Currency,
                VAT = stored.VAT,
                DateCreated = stored.DateCreated,
                DateModified = stored.DateModified,
                RevisionNumber = stored.RevisionNumber,
                RevisionName = stored.RevisionName,
                RevisionComment = stored.RevisionComment,
            };
            if (meta.UserCreated != null && stored.UserCreated != null)
            {
                document.UserCreated = Copy(stored.UserCreated);
            }
            if (meta.Texts != null)
            {
                foreach (sceText text in stored.HeaderTexts.Select(Copy))
                {
                    Persist(text);
                    foreach (sceTextTranslation translation in text.TextTranslations)
                    {
                        Persist(translation);
                    }
                    document.HeaderTexts.Add(text);
                }
            }
            if (meta.Phases != null)
            {
                foreach (scePhase phase in stored.Phases.Select(Copy))
                {
                    Persist(phase).ProcessFlowDocument = document;
                    document.Phases.Add(phase);
                    document.PhaseIds.Add(phase.ProcessFlowID);
                }
            }
            if (meta.Addresses != null)
            {
                foreach (sceAddress address in stored.Addresses.Select(Copy))
                {
                    if (meta.Addresses.Contacts == null)
                    {
                        address.Contacts.Clear();
                    }
                    foreach (sceContact contact in address.Contacts)
                    {
                        Persist(contact);
                    }
                    Persist(address).ProcessFlowDocument = document;
                    document.Addresses.Add(address);
                    document.AddressIds.Add(address.ProcessFlowID);
                }
            }
            if (meta.HistoryEntries != null)
            {
                foreach (sceHistoryEntry entry in stored.HistoryEntries.Select(Copy))
                {
                    Persist(entry).ProcessFlowDocument = document;
                    document.HistoryEntries.Add(entry);
                }
            }
            if (meta.Flags != null)
            {
                foreach (DocumentFlag flag in stored.Flags.Select(Copy))
                {
                    flag.Context.State = ObjectStates.Unchanged;
                    if (meta.Flags.Rules == null)
                    {
                        flag.Rules.Clear();
                    }
                    foreach (DocumentFlagRule rule in flag.Rules)
                    {
                        rule.Context.State = ObjectStates.Unchanged;
                    }
                    document.Flags.Add(flag);
                }
            }
            if (meta.Files != null)
            {
                foreach (File file in stored.Files)
                {
                    FileDocument copy = (FileDocument)CopyFile(file, meta.Files);
                    copy.Document = document;
                    document.Files.Add(copy);
                }
            }
            if (meta.AssignmentHistory != null)
            {
                foreach (AssignmentDocument assignment in stored.AssignmentHistory)
                {
                    document.AssignmentHistory.Add(CopyAssignment(assignment, meta.AssignmentHistory));
                }
            }
            if (meta.Assignments != null)
            {
                foreach (DocumentAssignment source in stored.Assignments)
                {
                    DocumentAssignment assignment = new DocumentAssignment
                    {
                        GroupId = source.GroupId,
                        Right = source.Right,
                        Group = meta.Assignments.Group == null ? null : Copy(source.Group),
                        Assignment = meta.Assignments.Assignment == null ? null : CopyAssignment(source.Assignment, meta.Assignments.Assignment),
                        Document = meta.Assignments.Document == null ? null : document,
                    };
                    document.Assignments.Add(assignment);
                }
            }
            if (meta.Workflow != null)
            {
                document.Workflow = parent ?? BuildWorkflow(store.FindWorkflow(stored.WorkflowId), meta.Workflow, document);
            }
            return document;
        }

        /// <summary>
        /// A copy of the stored workflow with the branches the meta graph asks for. A document given
        /// as child is the one being built around this workflow; it is used, not built again.
        /// </summary>
        private Workflow BuildWorkflow(Workflow stored, WorkflowMetaGetData meta, Document child)
        {
            Workflow workflow = new Workflow
            {
                WorkflowId = stored.WorkflowId,
                Archived = stored.Archived,
                ActualDocumentId = stored.ActualDocumentId,
            };
            if (meta.Documents != null)
            {
                foreach (Document document in stored.Documents)
                {
                    workflow.Documents.Add(child != null && child.DocumentId == document.DocumentId
                        ? child
                        : BuildDocument(document, meta.Documents, workflow));
                }
            }
            if (meta.ActualDocument != null)
            {
                workflow.ActualDocument = workflow.Documents.FirstOrDefault(d => d.DocumentId == stored.ActualDocumentId);
                if (workflow.ActualDocument == null)
                {
                    workflow.ActualDocument = child != null && child.DocumentId == stored.ActualDocumentId
                        ? child
                        : BuildDocument(store.FindDocument(stored.ActualDocumentId), meta.ActualDocument, workflow);
                }
            }
            return workflow;
        }

        /// <summary>
        /// A copy of a stored assignment with the branches the meta graph asks for; the
        /// transaction's files are loaded by GetFilesByTransactionId, not here.
        /// </summary>
        private static AssignmentDocument CopyAssignment(AssignmentDocument stored, AssignmentDocumentMetaGetData meta)
        {
            AssignmentDocument assignment = Copy(stored);
            if (meta.TargetGroup == null)
            {
                assignment.TargetGroup = null;
            }
            if (meta.TargetUser == null)
            {
                assignment.TargetUser = null;
            }
            if (meta.Transaction == null)
            {
                assignment.Transaction = null;
            }
            else
            {
                assignment.Transaction.Files.Clear();
                if (meta.Transaction.UserRequested == null)
                {
                    assignment.Transaction.UserRequested = null;
                }
                if (meta.Transaction.UserApproving == null)
                {
                    assignment.Transaction.UserApproving = null;
                }
            }
            return assignment;
        }

        /// <summary>
        /// A copy of a stored file, with its content only when the meta asks for it.
        /// </summary>
        private static File CopyFile(File stored, FileMetaGetData meta)
        {
            File file = Copy(stored);
            file.Context.State = ObjectStates.Unchanged;
            if (meta == null || !meta.IncludeContent)
            {
                file.Content = null;
            }
            return file;
        }

        private IEnumerable<AssignmentTransaction> Transactions()
        {
            return store.Documents
                .SelectMany(d => d.Assignments.Select(a => a.Assignment).Concat(d.AssignmentHistory))
                .Where(a => a != null && a.Transaction != null)
                .Select(a => a.Transaction);
        }

        /// <summary>
        /// Applies the states of sent header objects to a stored list: Deleted removes the stored
        /// item with the same id; Added, or Modified without an id, stores the item under a new id;
        /// Modified replaces the stored item. Persisted and Unchanged items are left alone.
        /// prepare(item, replaced item or null) cleans the item before it is stored.
        /// </summary>
        private void ApplyItems<T>(IList<T> stored, IEnumerable<T> sent, Func<T, int> getId, Action<T, int> setId, Action<T, T> prepare)
            where T : sceObject
        {
            foreach (T item in sent.ToList())
            {
                sceObjectStates state = item.Context.State;
                int id = getId(item);
                T old = id == 0 ? null : stored.FirstOrDefault(s => getId(s) == id);
                if (state == sceObjectStates.Deleted)
                {
                    if (old != null)
                    {
                        stored.Remove(old);
                    }
                }
                else if (state == sceObjectStates.Added || (state == sceObjectStates.Modified && id == 0))
                {
                    setId(item, store.NextId());
                    prepare(item, null);
                    stored.Add(Persist(item));
                }
                else if (state == sceObjectStates.Modified && old != null)
                {
                    prepare(item, old);
                    stored[stored.IndexOf(old)] = Persist(item);
                }
            }
        }

        /// <summary>
        /// Detaches a sent address from the document and settles its contacts: the sent ones
        /// (without deletion markers, new ones numbered) when contacts are saved or the address is
        /// new, otherwise the stored address's contacts.
        /// </summary>
        private void PrepareAddress(sceAddress address, sceAddress old, bool withContacts)
        {
            address.ProcessFlowDocument = null;
            address.DeletedContactsIds.Clear();
            List<sceContact> contacts = (withContacts || old == null ? address.Contacts : old.Contacts)
                .Where(c => c.Context.State != sceObjectStates.Deleted)
                .ToList();
            address.Contacts.Clear();
            foreach (sceContact contact in contacts)
            {
                if (contact.ProcessFlowID == 0)
                {
                    contact.ProcessFlowID = store.NextId();
                }
                contact.ProcessFlowAddressId = address.ProcessFlowID;
                address.AddContact(Persist(contact));
            }
        }

        /// <summary>
        /// Deleted flags are removed, added ones stored with new ids for them and their rules,
        /// modified ones take the sent name, order and stop setting, and (when rules are saved)
        /// the states of the sent rules.
        /// </summary>
        private void ApplyFlags(Document stored, IEnumerable<DocumentFlag> sent, bool withRules)
        {
            foreach (DocumentFlag flag in sent.ToList())
            {
                DocumentFlag old = flag.FlagId == 0 ? null : stored.Flags.FirstOrDefault(f => f.FlagId == flag.FlagId);
                ObjectStates state = flag.Context.State;
                if (state == ObjectStates.Deleted)
                {
                    if (old != null)
                    {
                        stored.Flags.Remove(old);
                    }
                }
                else if (state == ObjectStates.Added || flag.FlagId == 0)
                {
                    DocumentFlag added = new DocumentFlag
                    {
                        FlagId = store.NextId(),
                        Name = flag.Name,
                        OrderNo = flag.OrderNo,
                        StopAssignmentIfRuleApply = flag.StopAssignmentIfRuleApply,
                    };
                    ApplyRules(added, flag.Rules);
                    stored.Flags.Add(added);
                }
                else if (state == ObjectStates.Modified && old != null)
                {
                    old.Name = flag.Name;
                    old.OrderNo = flag.OrderNo;
                    old.StopAssignmentIfRuleApply = flag.StopAssignmentIfRuleApply;
                    if (withRules)
                    {
                        ApplyRules(old, flag.Rules);
                    }
                }
            }
        }

        private void ApplyRules(DocumentFlag stored, IEnumerable<DocumentFlagRule> sent)
        {
            foreach (DocumentFlagRule rule in sent.ToList())
            {
                DocumentFlagRule old = rule.RuleID == 0 ? null : stored.Rules.FirstOrDefault(r => r.RuleID == rule.RuleID);
                ObjectStates state = rule.Context.State;
                if (state == ObjectStates.Deleted)
                {
                    if (old != null)
                    {
                        stored.Rules.Remove(old);
                    }
                }
                else if (state == ObjectStates.Added || rule.RuleID == 0)
                {
                    stored.Rules.Add(new DocumentFlagRule
                    {
                        RuleID = store.NextId(),
                        Field = rule.Field,
                        FilterCondition = rule.FilterCondition,
                        OrderNo = rule.OrderNo,
                        Flag = stored,
                    });
                }
                else if (state == ObjectStates.Modified && old != null)
                {
                    old.Field = rule.Field;
                    old.FilterCondition = rule.FilterCondition;
                    old.OrderNo = rule.OrderNo;
                }
            }
        }

        /// <summary>
        /// Deleted files are removed, added ones stored with a new id, their size and hash;
        /// modified ones take the sent name and comment.
        /// </summary>
        private void ApplyFiles(Document stored, IEnumerable<File> sent)
        {
            foreach (File file in sent.ToList())
            {
                File old = file.FileId == 0 ? null : stored.Files.FirstOrDefault(f => f.FileId == file.FileId);
                ObjectStates state = file.Context.State;
                if (state == ObjectStates.Deleted)
                {
                    if (old != null)
                    {
                        stored.Files.Remove(old);
                    }
                }
                else if (state == ObjectStates.Added)
                {
                    stored.Files.Add(new FileDocument
                    {
                        FileId = store.NextId(),
                        Filename = file.Filename,
                        Filetype = file.Filetype,
                        Sourcetype = file.Sourcetype,
                        Comment = file.Comment,
                        Content = file.Content,
                        Size = file.Content.Length,
                        Hash = Store.HashOf(file.Content),
                    });
                }
                else if (state == ObjectStates.Modified && old != null)
                {
                    old.Filename = file.Filename;
                    old.Comment = file.Comment;
                }
            }
        }

        private static T Persist<T>(T item) where T : sceObject
        {
            item.Context.State = sceObjectStates.Persisted;
            return item;
        }

        /// <summary>
        /// A deep copy through the data contract serializer.
        /// </summary>
        private static T Copy<T>(T item)
        {
            DataContractSerializer serializer = new DataContractSerializer(typeof(T));
            using (MemoryStream stream = new MemoryStream())
            {
                serializer.WriteObject(stream, item);
                stream.Position = 0;
                return (T)serializer.ReadObject(stream);
            }
        }
    }
}
