using System;
using System.CodeDom;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Linq;
using OBKServer;

namespace Torrilix.Utilities.VCS.SCE
{
    /// <summary>
    /// Reads and writes the quote header stored in the current SCE project
    /// (ProjectSettings.ExternalReferenceText) and builds the history entries of a save.
    /// </summary>
    /// <remarks>
    /// The stored text is a TorrilixHeader element whose Version attribute names its format. The
    /// current format (2) wraps the DataContractSerializer form of the sceDocument; older formats
    /// are recognised and read by sceConvertHeader.
    /// </remarks>
    public static class sceStructure
    {
        internal const string RootName = "TorrilixHeader";
        internal const string VersionName = "Version";
        internal const int CurrentVersion = 2;

        /// <summary>
        /// Reads the header of the current project, in the current or an older format. Every
        /// section is present; every stored object is Persisted, so an edit marks it Modified.
        /// An empty header gives an empty document.
        /// </summary>
        public static sceDocument Read(Application application)
        {
            string text = Settings(application).ExternalReferenceText;
            bool stored = !string.IsNullOrWhiteSpace(text);

            sceDocument document = new sceDocument();
            if (stored)
            {
                XElement root = XElement.Parse(text);
                if (sceConvertHeader.IsOldHeader(root))
                {
                    document = sceConvertHeader.ReadOldHeader(root);
                }
                else
                {
                    using (XmlReader reader = root.Elements().First().CreateReader())
                    {
                        document = (sceDocument)new DataContractSerializer(typeof(sceDocument)).ReadObject(reader);
                    }
                }
            }

            CompleteSections(document);
            if (stored)
            {
                foreach (HistoryTarget target in Targets(document.Head))
                {
                    target.Object.Context.State = sceObjectStates.Persisted;
                }
                foreach (sceHistoryEntry entry in document.Head.HistoryData.HistoryEntries)
                {
                    entry.Context.State = sceObjectStates.Persisted;
                }
            }
            return document;
        }

        /// <summary>
        /// Stores the header in the current project's ExternalReferenceText, in the current format.
        /// Objects marked Deleted and links to the server document are left out; the document
        /// itself is not changed, nor is any other project setting.
        /// </summary>
        public static void Write(sceDocument document, Application application)
        {
            DataContractSerializer serializer = new DataContractSerializer(typeof(sceDocument), null, int.MaxValue, false, false, new StoredFormSurrogate());
            XDocument stored = new XDocument();
            using (XmlWriter writer = stored.CreateWriter())
            {
                serializer.WriteObject(writer, document);
            }

            XElement root = new XElement(RootName, new XAttribute(VersionName, CurrentVersion), stored.Root);
            Settings(application).ExternalReferenceText = root.ToString(SaveOptions.DisableFormatting);
        }

        /// <summary>
        /// One new history entry per header object that is Added, Modified or Deleted (history
        /// entries themselves excluded). The entries are returned, not added to the document.
        /// </summary>
        public static BindingList<sceHistoryEntry> WriteHistory(sceDocument document)
        {
            BindingList<sceHistoryEntry> entries = new BindingList<sceHistoryEntry>();
            foreach (HistoryTarget target in Targets(document.Head))
            {
                sceHistoryAction action;
                switch (target.Object.Context.State)
                {
                    case sceObjectStates.Added:
                        action = sceHistoryAction.sceHistoryAdded;
                        break;
                    case sceObjectStates.Modified:
                        action = sceHistoryAction.sceHistoryChanged;
                        break;
                    case sceObjectStates.Deleted:
                        action = sceHistoryAction.sceHistoryDeleted;
                        break;
                    default:
                        continue;
                }

                entries.Add(new sceHistoryEntry
                {
                    Source = sceHistorySource.Torrilix,
                    Area = target.Area,
                    Action = action,
                    Created = DateTime.Now,
                    Creator = Environment.UserName,
                    TargetElementType = target.Type,
                    TargetElementString = target.Text,
                    TargetElementIdentifier = target.Identifier,
                    // Only the current state is known: a deleted element's text is its old value,
                    // any other element's text its new value.
                    OldValue = action == sceHistoryAction.sceHistoryDeleted ? target.Text : null,
                    NewValue = action == sceHistoryAction.sceHistoryDeleted ? null : target.Text,
                });
            }
            return entries;
        }

        private static ProjectSettings Settings(Application application)
        {
            return ((_ProjectManager)application.ProjectManager).CurrentProject.ProjectSettings;
        }

        /// <summary>
        /// Creates the head, its missing sections and the printing settings.
        /// </summary>
        private static void CompleteSections(sceDocument document)
        {
            if (document.Head == null)
            {
                document.SetHead(new sceHead());
            }
            sceHead head = document.Head;
            if (head.Project == null)
            {
                head.SetProject(new sceProject());
            }
            if (head.Finance == null)
            {
                head.SetFinance(new sceFinance());
            }
            if (head.AddressData == null)
            {
                head.SetAddressData(new sceAddressData());
            }
            if (head.PhasesData == null)
            {
                head.SetPhasesData(new scePhasesData());
            }
            if (head.HeaderTextData == null)
            {
                head.SetTextData(new sceHeaderTextData());
            }
            if (head.HeaderTextData.Texts == null)
            {
                head.HeaderTextData.SetTexts(new BindingList<sceText>());
            }
            if (document.Printing == null)
            {
                document.SetPrinting(new scePrinting());
            }
        }

        /// <summary>
        /// Every state-carrying object of the head except the history entries, with how a history
        /// entry names it. The head's sections must all be present.
        /// </summary>
        private static IEnumerable<HistoryTarget> Targets(sceHead head)
        {
            sceProject project = head.Project;
            yield return new HistoryTarget(project, sceHistoryArea.sceHistoryProject, "Project", project.ProjectName, project.ProjectNumber);

            sceFinance finance = head.Finance;
            yield return new HistoryTarget(finance, sceHistoryArea.sceHistoryFinance, "Finance", (finance.Currency + " " + finance.VAT).Trim(), "Finance");

            foreach (sceAddress address in head.AddressData.Addresses)
            {
                yield return new HistoryTarget(address, sceHistoryArea.sceHistoryAddresses, "Address", address.Name1, address.Type.ToString());
                foreach (sceContact contact in address.Contacts)
                {
                    yield return new HistoryTarget(contact, sceHistoryArea.sceHistoryContacts, "Contact", (contact.Firstname + " " + contact.Lastname).Trim(), address.Type + "/" + contact.Type);
                }
            }

            foreach (scePhase phase in head.PhasesData.Phases)
            {
                yield return new HistoryTarget(phase, sceHistoryArea.sceHistoryPhases, "Phase", phase.Name, phase.Name);
            }

            foreach (sceText text in head.HeaderTextData.Texts)
            {
                yield return new HistoryTarget(text, sceHistoryArea.sceHistoryTexts, "Text", text.ID, text.ID);
                foreach (sceTextTranslation translation in text.TextTranslations)
                {
                    yield return new HistoryTarget(translation, sceHistoryArea.sceHistoryTexts, "TextTranslation", translation.Value, text.ID + "/" + translation.LanguageIsoCode);
                }
            }

            sceVendorCommunicationData vendorData = head.VendorCommunicationData;
            yield return new HistoryTarget(vendorData, sceHistoryArea.sceHistoryVendorCommunication, "VendorCommunicationData", vendorData.OrderNumber, "VendorCommunicationData");
            foreach (sceVendorCommunication vendorCommunication in vendorData.VendorCommunications)
            {
                yield return new HistoryTarget(vendorCommunication, sceHistoryArea.sceHistoryVendorCommunication, "VendorCommunication", vendorCommunication.AddressType.ToString(), vendorCommunication.Vendor);
            }
        }

        /// <summary>
        /// A header object and how its history entry names it.
        /// </summary>
        private class HistoryTarget
        {
            public HistoryTarget(sceObject obj, sceHistoryArea area, string type, string text, string identifier)
            {
                Object = obj;
                Area = area;
                Type = type;
                Text = text;
                Identifier = identifier;
            }

            public sceObject Object { get; private set; }

            public sceHistoryArea Area { get; private set; }

            public string Type { get; private set; }

            public string Text { get; private set; }

            public string Identifier { get; private set; }
        }

        /// <summary>
        /// Gives the serializer the stored form of the header: lists without their Deleted
        /// objects, and phases, addresses and history entries without the server document they
        /// point to (shallow copies, so the header's objects stay as they are).
        /// </summary>
        private class StoredFormSurrogate : IDataContractSurrogate
        {
            public object GetObjectToSerialize(object obj, Type targetType)
            {
                IList list = obj as IList;
                if (list != null && list.OfType<sceObject>().Any(IsDeleted))
                {
                    IList kept = (IList)Activator.CreateInstance(obj.GetType());
                    foreach (object item in list)
                    {
                        sceObject headerObject = item as sceObject;
                        if (headerObject == null || !IsDeleted(headerObject))
                        {
                            kept.Add(item);
                        }
                    }
                    return kept;
                }

                scePhase phase = obj as scePhase;
                if (phase != null && phase.ProcessFlowDocument != null)
                {
                    phase = (scePhase)phase.ShallowCopy();
                    phase.ProcessFlowDocument = null;
                    return phase;
                }
                sceAddress address = obj as sceAddress;
                if (address != null && address.ProcessFlowDocument != null)
                {
                    address = (sceAddress)address.ShallowCopy();
                    address.ProcessFlowDocument = null;
                    return address;
                }
                sceHistoryEntry entry = obj as sceHistoryEntry;
                if (entry != null && entry.ProcessFlowDocument != null)
                {
                    entry = (sceHistoryEntry)entry.ShallowCopy();
                    entry.ProcessFlowDocument = null;
                    return entry;
                }
                return obj;
            }

            private static bool IsDeleted(sceObject headerObject)
            {
                return headerObject.Context.State == sceObjectStates.Deleted;
            }

            public Type GetDataContractType(Type type)
            {
                return type;
            }

            public object GetDeserializedObject(object obj, Type targetType)
            {
                return obj;
            }

            public object GetCustomDataToExport(MemberInfo memberInfo, Type dataContractType)
            {
                return null;
            }

            public object GetCustomDataToExport(Type clrType, Type dataContractType)
            {
                return null;
            }

            public void GetKnownCustomDataTypes(Collection<Type> customDataTypes)
            {
            }

            public Type GetReferencedTypeOnImport(string typeName, string typeNamespace, object customData)
            {
                return null;
            }

            public CodeTypeDeclaration ProcessImportedType(CodeTypeDeclaration typeDeclaration, CodeCompileUnit compileUnit)
            {
                return typeDeclaration;
            }
        }
    }
}
