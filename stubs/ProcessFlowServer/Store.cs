// Stands in for the ProcessFlow server: its database, kept in memory and seeded from Data/seed.xml.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;
using Torrilix.Utilities.VCS.SCE;
using Torrilix.Utilities.VCS.SCE.ProcessFlow;

namespace ProcessFlowServer
{
    /// <summary>
    /// The server's data: the workflows with their documents (each document with its header,
    /// attachments, flags and assignments), the users by login name and the client settings.
    /// Stored objects have no back-pointers (Document.Workflow, ProcessFlowDocument,
    /// FileDocument.Document, DocumentAssignment.Document stay null); the service hands out copies.
    /// </summary>
    public class Store
    {
        /// <summary>
        /// Ids of the seed stay below 1000; new items are numbered from there.
        /// </summary>
        private int lastId = 999;

        public Store()
        {
            Users = new Dictionary<string, User>(StringComparer.OrdinalIgnoreCase);
            Workflows = new List<Workflow>();
        }

        public Configuration Configuration { get; private set; }

        /// <summary>
        /// The users by login name.
        /// </summary>
        public Dictionary<string, User> Users { get; private set; }

        public List<Workflow> Workflows { get; private set; }

        /// <summary>
        /// Every stored document of every workflow.
        /// </summary>
        public IEnumerable<Document> Documents
        {
            get { return Workflows.SelectMany(w => w.Documents); }
        }

        /// <summary>
        /// A new id for an item being stored.
        /// </summary>
        public int NextId()
        {
            return ++lastId;
        }

        public Document FindDocument(int documentId)
        {
            return Documents.FirstOrDefault(d => d.DocumentId == documentId);
        }

        public Workflow FindWorkflow(int workflowId)
        {
            return Workflows.FirstOrDefault(w => w.WorkflowId == workflowId);
        }

        /// <summary>
        /// MD5 of the content as 32 lower-case hex digits, the form of Encryption.GetFileMD5.
        /// </summary>
        public static string HashOf(byte[] content)
        {
            using (MD5 md5 = MD5.Create())
            {
                StringBuilder text = new StringBuilder();
                foreach (byte b in md5.ComputeHash(content))
                {
                    text.Append(b.ToString("x2"));
                }
                return text.ToString();
            }
        }

        /// <summary>
        /// Reads the seed file. "%USERNAME%" in it stands for the login name of this process, so the
        /// user running the server (and its clients) is a known user. Attributes name the
        /// properties they fill; users and groups are referred to by login name and group id.
        /// </summary>
        public static Store Load(string path)
        {
            string text = System.IO.File.ReadAllText(path).Replace("%USERNAME%", Environment.UserName);
            XElement root = XElement.Parse(text);
            Store store = new Store();
            store.Configuration = new Configuration { ClientFileSizeLimit = (long)root.Attribute("ClientFileSizeLimit") };

            Dictionary<int, Group> groups = root.Elements("Group").ToDictionary(e => (int)e.Attribute("Id"), e => Fill(new Group(), e));
            foreach (XElement element in root.Elements("User"))
            {
                store.Users[(string)element.Attribute("Username")] = Fill(new User(), element);
            }
            foreach (XElement element in root.Elements("Workflow"))
            {
                Workflow workflow = Fill(new Workflow(), element);
                foreach (XElement document in element.Elements("Document"))
                {
                    workflow.Documents.Add(store.ReadDocument(document, groups));
                }
                store.Workflows.Add(workflow);
            }
            return store;
        }

        private Document ReadDocument(XElement element, Dictionary<int, Group> groups)
        {
            Document document = Fill(new Document(), element);
            document.UserCreated = UserOf(element, "UserCreated");
            foreach (XElement textElement in element.Elements("Text"))
            {
                sceText text = Fill(new sceText(), textElement);
                foreach (XElement translation in textElement.Elements("Translation"))
                {
                    Fill(text.AddTextTranslation(), translation);
                }
                document.HeaderTexts.Add(text);
            }
            foreach (XElement phase in element.Elements("Phase"))
            {
                document.Phases.Add(Fill(new scePhase(), phase));
            }
            foreach (XElement addressElement in element.Elements("Address"))
            {
                sceAddress address = Fill(new sceAddress(), addressElement);
                foreach (XElement contactElement in addressElement.Elements("Contact"))
                {
                    sceContact contact = address.AddContact(Fill(new sceContact(), contactElement));
                    contact.ProcessFlowAddressId = address.ProcessFlowID;
                    foreach (XElement communication in contactElement.Elements("Communication"))
                    {
                        contact.AddCommunication(new sceCommunication(
                            (sceComTypes)Enum.Parse(typeof(sceComTypes), (string)communication.Attribute("Type")),
                            (string)communication.Attribute("Value")));
                    }
                }
                document.Addresses.Add(address);
            }
            foreach (XElement entry in element.Elements("HistoryEntry"))
            {
                document.HistoryEntries.Add(Fill(new sceHistoryEntry(), entry));
            }
            foreach (XElement flagElement in element.Elements("Flag"))
            {
                DocumentFlag flag = Fill(new DocumentFlag(), flagElement);
                foreach (XElement rule in flagElement.Elements("Rule"))
                {
                    flag.Rules.Add(Fill(new DocumentFlagRule { Flag = flag }, rule));
                }
                document.Flags.Add(flag);
            }
            foreach (XElement file in element.Elements("File"))
            {
                document.Files.Add(ReadFile(new FileDocument(), file));
            }
            foreach (XElement assignment in element.Elements("Assignment"))
            {
                DocumentAssignment documentAssignment = Fill(new DocumentAssignment(), assignment);
                documentAssignment.Group = groups[documentAssignment.GroupId];
                documentAssignment.Assignment = ReadAssignment(assignment, groups);
                document.Assignments.Add(documentAssignment);
            }
            foreach (XElement assignment in element.Elements("HistoryAssignment"))
            {
                document.AssignmentHistory.Add(ReadAssignment(assignment, groups));
            }
            return document;
        }

        /// <summary>
        /// An assignment: attributes TargetGroup (group id) and TargetUser (login name), and its
        /// Transaction element (UserRequested / UserApproving as login names, Classifications
        /// separated by blanks, File elements).
        /// </summary>
        private AssignmentDocument ReadAssignment(XElement element, Dictionary<int, Group> groups)
        {
            AssignmentDocument assignment = new AssignmentDocument
            {
                TargetGroup = groups[(int)element.Attribute("TargetGroup")],
                TargetUser = UserOf(element, "TargetUser"),
                TargetUsername = (string)element.Attribute("TargetUser"),
            };
            XElement transactionElement = element.Element("Transaction");
            AssignmentTransaction transaction = Fill(new AssignmentTransaction(), transactionElement);
            transaction.UserRequested = UserOf(transactionElement, "UserRequested");
            transaction.UsernameRequested = (string)transactionElement.Attribute("UserRequested");
            transaction.UserApproving = UserOf(transactionElement, "UserApproving");
            transaction.UsernameApproving = (string)transactionElement.Attribute("UserApproving");
            string classifications = (string)transactionElement.Attribute("Classifications") ?? "";
            foreach (string name in classifications.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
            {
                transaction.Classifications.Add((AssignmentClassifications)Enum.Parse(typeof(AssignmentClassifications), name));
            }
            foreach (XElement file in transactionElement.Elements("File"))
            {
                transaction.Files.Add(ReadFile(new FileAssignmentTransaction(), file));
            }
            assignment.Transaction = transaction;
            return assignment;
        }

        /// <summary>
        /// A file whose content is the element's text in base64; size and hash follow from it.
        /// </summary>
        private static File ReadFile(File file, XElement element)
        {
            Fill(file, element);
            file.Content = Convert.FromBase64String(element.Value.Trim());
            file.Size = file.Content.Length;
            file.Hash = HashOf(file.Content);
            return file;
        }

        private User UserOf(XElement element, string attribute)
        {
            string username = (string)element.Attribute(attribute);
            return username == null ? null : Users[username];
        }

        /// <summary>
        /// Sets each property named by an attribute of the element that holds a text, number,
        /// date, flag or enum value (nullable or not; object-typed properties get the text).
        /// Other attributes are left to the caller.
        /// </summary>
        private static T Fill<T>(T target, XElement element)
        {
            foreach (XAttribute attribute in element.Attributes())
            {
                PropertyInfo property = target.GetType().GetProperty(attribute.Name.LocalName);
                if (property == null || !property.CanWrite)
                {
                    continue;
                }
                Type type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                if (type.IsEnum)
                {
                    property.SetValue(target, Enum.Parse(type, attribute.Value));
                }
                else if (type == typeof(object))
                {
                    property.SetValue(target, attribute.Value);
                }
                else if (type.IsPrimitive || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime))
                {
                    property.SetValue(target, Convert.ChangeType(attribute.Value, type, CultureInfo.InvariantCulture));
                }
            }
            return target;
        }
    }
}
