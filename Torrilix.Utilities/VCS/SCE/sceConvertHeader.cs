using System;
using System.Linq;
using System.Xml.Linq;
using OBKServer;

namespace Torrilix.Utilities.VCS.SCE
{
    /// <summary>
    /// Recognises headers stored in an older format and reads them into the current model, so
    /// that sceStructure.Write stores them in the current form.
    /// </summary>
    /// <remarks>
    /// Format 1 is a flat TorrilixHeader element (Version="1") with ProjectNumber, ProjectName,
    /// Notes, Currency and VAT elements, Address elements (attribute Type; elements Number, Name1,
    /// Name2, Street, StreetNo, PostalCode, Location, CountryCode and Contact elements with
    /// attribute Type and elements Firstname, Lastname, Phone, Email) and one Text element per
    /// translation (attributes ID and Language, the text as content).
    /// </remarks>
    public static class sceConvertHeader
    {
        /// <summary>
        /// True for a header whose format version is older than the current one.
        /// </summary>
        public static bool IsOldHeader(string headerXml)
        {
            return IsOldHeader(XElement.Parse(headerXml));
        }

        /// <summary>
        /// Reads the current project's header into the current model (sceStructure.Read
        /// recognises the older format and converts it).
        /// </summary>
        public static sceDocument UpdateHeader(Application application)
        {
            return sceStructure.Read(application);
        }

        internal static bool IsOldHeader(XElement root)
        {
            int? version = (int?)root.Attribute(sceStructure.VersionName);
            return root.Name == sceStructure.RootName && version < sceStructure.CurrentVersion;
        }

        /// <summary>
        /// Reads a format-1 header; sections it does not know stay missing.
        /// </summary>
        internal static sceDocument ReadOldHeader(XElement root)
        {
            sceDocument document = new sceDocument();
            sceHead head = new sceHead();
            document.SetHead(head);

            head.SetProject(new sceProject
            {
                ProjectNumber = (string)root.Element("ProjectNumber"),
                ProjectName = (string)root.Element("ProjectName"),
                Notes = (string)root.Element("Notes"),
            });
            head.SetFinance(new sceFinance
            {
                Currency = (string)root.Element("Currency"),
                VAT = (decimal?)root.Element("VAT"),
            });

            head.SetAddressData(new sceAddressData());
            foreach (XElement oldAddress in root.Elements("Address"))
            {
                sceAddress address = head.AddressData.AddAddress(new sceAddress(Parse<sceAddressTypes>(oldAddress))
                {
                    AddressNumber = (string)oldAddress.Element("Number"),
                    Name1 = (string)oldAddress.Element("Name1"),
                    Name2 = (string)oldAddress.Element("Name2"),
                    Street = (string)oldAddress.Element("Street"),
                    StreetNo = (string)oldAddress.Element("StreetNo"),
                    PostalCode = (string)oldAddress.Element("PostalCode"),
                    Location = (string)oldAddress.Element("Location"),
                    CountryCode = (string)oldAddress.Element("CountryCode"),
                });
                foreach (XElement oldContact in oldAddress.Elements("Contact"))
                {
                    sceContact contact = address.AddContact(new sceContact(Parse<sceContactTypes>(oldContact))
                    {
                        Firstname = (string)oldContact.Element("Firstname"),
                        Lastname = (string)oldContact.Element("Lastname"),
                    });
                    foreach (XElement phone in oldContact.Elements("Phone"))
                    {
                        contact.AddCommunication(new sceCommunication(sceComTypes.Phone, phone.Value));
                    }
                    foreach (XElement email in oldContact.Elements("Email"))
                    {
                        contact.AddCommunication(new sceCommunication(sceComTypes.Email, email.Value));
                    }
                }
            }

            head.SetTextData(new sceHeaderTextData());
            foreach (IGrouping<string, XElement> oldText in root.Elements("Text").GroupBy(element => (string)element.Attribute("ID")))
            {
                sceText text = head.HeaderTextData.AddText();
                text.ID = oldText.Key;
                foreach (XElement oldTranslation in oldText)
                {
                    sceTextTranslation translation = text.AddTextTranslation();
                    translation.LanguageIsoCode = (string)oldTranslation.Attribute("Language");
                    translation.Value = oldTranslation.Value;
                }
            }
            return document;
        }

        /// <summary>
        /// The enum value named by the element's Type attribute.
        /// </summary>
        private static T Parse<T>(XElement element)
        {
            return (T)Enum.Parse(typeof(T), (string)element.Attribute("Type"));
        }
    }
}
