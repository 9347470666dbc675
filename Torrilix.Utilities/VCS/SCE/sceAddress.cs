using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Threading;
using Torrilix.Utilities.VCS.SCE.ProcessFlow;

namespace Torrilix.Utilities.VCS.SCE
{
    /// <summary>
    /// The header's addresses. SetAddresses keeps the list it is given (the server document's own
    /// list), so additions and removals reach that document.
    /// </summary>
    [DataContract]
    public class sceAddressData
    {
        public sceAddressData()
        {
            Initialize();
        }

        [DataMember]
        public BindingList<sceAddress> Addresses { get; private set; }

        /// <summary>
        /// The head this section belongs to; set by sceHead.SetAddressData.
        /// </summary>
        public sceHead ParentHead { get; internal set; }

        /// <summary>
        /// Uses the given list as this section's list and links each address to this section.
        /// </summary>
        public void SetAddresses(BindingList<sceAddress> addresses)
        {
            Addresses = addresses ?? new BindingList<sceAddress>();
            foreach (sceAddress address in Addresses)
            {
                address.ParentAddressData = this;
            }
        }

        /// <summary>
        /// Appends the address and links it to this section.
        /// </summary>
        public sceAddress AddAddress(sceAddress address)
        {
            address.ParentAddressData = this;
            Addresses.Add(address);
            return address;
        }

        private void Initialize()
        {
            if (Addresses == null)
            {
                Addresses = new BindingList<sceAddress>();
            }
        }

        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            SetAddresses(Addresses);
        }
    }

    /// <summary>
    /// One address of the header with its contacts. Text fields read "" when unset.
    /// </summary>
    [DataContract(IsReference = true)]
    public class sceAddress : sceObject
    {
        private static int lastHashId;

        [DataMember(Name = "Type")] private sceAddressTypes type;
        [DataMember(Name = "AddressNumber")] private string addressNumber;
        [DataMember(Name = "Title")] private string title;
        [DataMember(Name = "Name1")] private string name1;
        [DataMember(Name = "Name2")] private string name2;
        [DataMember(Name = "Street")] private string street;
        [DataMember(Name = "StreetNo")] private string streetNo;
        [DataMember(Name = "PostalCode")] private string postalCode;
        [DataMember(Name = "Location")] private string location;
        [DataMember(Name = "PostalCodePOBox")] private string postalCodePOBox;
        [DataMember(Name = "POBox")] private string poBox;
        [DataMember(Name = "CountyCode")] private string countyCode;
        [DataMember(Name = "CountryCode")] private string countryCode;
        [DataMember(Name = "Country")] private string country;
        private int addressHashId;

        public sceAddress()
        {
        }

        public sceAddress(sceAddressTypes type)
        {
            this.type = type;
        }

        public sceAddressTypes Type { get { return type; } set { Set(ref type, value); } }

        public string AddressNumber { get { return addressNumber ?? ""; } set { Set(ref addressNumber, value); } }

        public string Title { get { return title ?? ""; } set { Set(ref title, value); } }

        public string Name1 { get { return name1 ?? ""; } set { Set(ref name1, value); } }

        public string Name2 { get { return name2 ?? ""; } set { Set(ref name2, value); } }

        public string Street { get { return street ?? ""; } set { Set(ref street, value); } }

        public string StreetNo { get { return streetNo ?? ""; } set { Set(ref streetNo, value); } }

        public string PostalCode { get { return postalCode ?? ""; } set { Set(ref postalCode, value); } }

        public string Location { get { return location ?? ""; } set { Set(ref location, value); } }

        public string PostalCodePOBox { get { return postalCodePOBox ?? ""; } set { Set(ref postalCodePOBox, value); } }

        public string POBox { get { return poBox ?? ""; } set { Set(ref poBox, value); } }

        public string CountyCode { get { return countyCode ?? ""; } set { Set(ref countyCode, value); } }

        /// <summary>
        /// Country key as in the country list (lower case, e.g. "de").
        /// </summary>
        public string CountryCode { get { return countryCode ?? ""; } set { Set(ref countryCode, value); } }

        /// <summary>
        /// Country name shown for CountryCode.
        /// </summary>
        public string Country { get { return country ?? ""; } set { Set(ref country, value); } }

        /// <summary>
        /// The customer number of this address at each vendor (manufacturer id → number).
        /// </summary>
        [DataMember]
        public Dictionary<string, string> SpecialAddressNumbers { get; private set; }

        [DataMember]
        public BindingList<sceContact> Contacts { get; private set; }

        /// <summary>
        /// Server ids of contacts deleted from this address (by sceContact.Delete), so the save can
        /// send deletion markers for them.
        /// </summary>
        [DataMember]
        public List<int> DeletedContactsIds { get; private set; }

        /// <summary>
        /// The section holding this address; set by sceAddressData.AddAddress / SetAddresses.
        /// </summary>
        public sceAddressData ParentAddressData { get; internal set; }

        /// <summary>
        /// A number unique to this instance in the process (clones get their own), used to give
        /// the address's controls distinct names. Not stored.
        /// </summary>
        public int AddressHashID { get { return addressHashId; } }

        /// <summary>
        /// Id of the address in the local address database; 0 when it was never stored there.
        /// </summary>
        [DataMember]
        public int DatabaseID { get; set; }

        /// <summary>
        /// DateTime.MinValue when unset.
        /// </summary>
        [DataMember]
        public DateTime CreatedOn { get; set; }

        /// <summary>
        /// DateTime.MinValue when unset.
        /// </summary>
        [DataMember]
        public DateTime ModifiedOn { get; set; }

        [DataMember]
        public bool IsDefault { get; set; }

        /// <summary>
        /// Where the address came from, e.g. "User" for one created blank in the dialog.
        /// </summary>
        [DataMember]
        public string Source { get; set; }

        /// <summary>
        /// The address's id on the ProcessFlow server; 0 when it is not stored there.
        /// </summary>
        [DataMember]
        public int ProcessFlowID { get; set; }

        /// <summary>
        /// The server document the address belongs to, when it is sent to the server.
        /// </summary>
        [DataMember]
        public Document ProcessFlowDocument { get; set; }

        /// <summary>
        /// Appends the contact and links it to this address; returns the same contact.
        /// </summary>
        public sceContact AddContact(sceContact contact)
        {
            contact.ParentAddress = this;
            Contacts.Add(contact);
            return contact;
        }

        /// <summary>
        /// A deep copy as a new address: the same data and copies of the contacts, but no server or
        /// database identity (ProcessFlowID, ProcessFlowDocument, DatabaseID, DeletedContactsIds)
        /// and no parent; the state is copied.
        /// </summary>
        public sceAddress Clone()
        {
            sceAddress clone = new sceAddress(type)
            {
                addressNumber = addressNumber,
                title = title,
                name1 = name1,
                name2 = name2,
                street = street,
                streetNo = streetNo,
                postalCode = postalCode,
                location = location,
                postalCodePOBox = postalCodePOBox,
                poBox = poBox,
                countyCode = countyCode,
                countryCode = countryCode,
                country = country,
                CreatedOn = CreatedOn,
                ModifiedOn = ModifiedOn,
                IsDefault = IsDefault,
                Source = Source,
            };
            clone.Context.State = Context.State;
            foreach (KeyValuePair<string, string> number in SpecialAddressNumbers)
            {
                clone.SpecialAddressNumbers.Add(number.Key, number.Value);
            }
            foreach (sceContact contact in Contacts)
            {
                clone.AddContact(contact.Clone());
            }
            return clone;
        }

        protected override void Initialize()
        {
            base.Initialize();
            if (SpecialAddressNumbers == null)
            {
                SpecialAddressNumbers = new Dictionary<string, string>();
            }
            if (Contacts == null)
            {
                Contacts = new BindingList<sceContact>();
            }
            if (DeletedContactsIds == null)
            {
                DeletedContactsIds = new List<int>();
            }
            if (addressHashId == 0)
            {
                addressHashId = Interlocked.Increment(ref lastHashId);
            }
        }

        protected override void Deserialized()
        {
            foreach (sceContact contact in Contacts)
            {
                contact.ParentAddress = this;
            }
        }
    }

    /// <summary>
    /// A contact person of an address.
    /// </summary>
    [DataContract(IsReference = true)]
    public class sceContact : sceObject
    {
        private static int lastHashId;

        [DataMember(Name = "Type")] private sceContactTypes type;
        [DataMember(Name = "PrintTitle")] private string printTitle;
        [DataMember(Name = "Title")] private string title;
        [DataMember(Name = "Firstname")] private string firstname;
        [DataMember(Name = "Lastname")] private string lastname;
        private int contactHashId;

        public sceContact()
        {
        }

        public sceContact(sceContactTypes type)
        {
            this.type = type;
        }

        public sceContactTypes Type { get { return type; } set { Set(ref type, value); } }

        /// <summary>
        /// The label printed for the contact; empty means the contact type's name.
        /// </summary>
        public string PrintTitle { get { return printTitle; } set { Set(ref printTitle, value); } }

        public string Title { get { return title; } set { Set(ref title, value); } }

        public string Firstname { get { return firstname; } set { Set(ref firstname, value); } }

        public string Lastname { get { return lastname; } set { Set(ref lastname, value); } }

        [DataMember]
        public BindingList<sceCommunication> Communications { get; private set; }

        /// <summary>
        /// A number unique to this instance in the process (clones get their own), used to give
        /// the contact's controls distinct names. Not stored.
        /// </summary>
        public int ContactHashID { get { return contactHashId; } }

        /// <summary>
        /// The address holding this contact; set by sceAddress.AddContact.
        /// </summary>
        public sceAddress ParentAddress { get; internal set; }

        /// <summary>
        /// The contact's id on the ProcessFlow server; 0 when it is not stored there.
        /// </summary>
        [DataMember]
        public int ProcessFlowID { get; set; }

        /// <summary>
        /// The server id of the contact's address (set on deletion markers).
        /// </summary>
        [DataMember]
        public int ProcessFlowAddressId { get; set; }

        public void AddCommunication(sceCommunication communication)
        {
            Communications.Add(communication);
        }

        /// <summary>
        /// A copy as a new contact: the same data and copies of the communications, without server
        /// id and parent; the state is copied.
        /// </summary>
        public sceContact Clone()
        {
            sceContact clone = new sceContact(type)
            {
                printTitle = printTitle,
                title = title,
                firstname = firstname,
                lastname = lastname,
            };
            clone.Context.State = Context.State;
            foreach (sceCommunication communication in Communications)
            {
                clone.AddCommunication(new sceCommunication(communication.Type, communication.Value));
            }
            return clone;
        }

        /// <summary>
        /// Removes the contact from its address and marks it Deleted; a contact stored on the
        /// server (ProcessFlowID != 0) has its id recorded in the address's DeletedContactsIds.
        /// </summary>
        public void Delete()
        {
            Context.State = sceObjectStates.Deleted;
            if (ParentAddress == null)
            {
                return;
            }
            ParentAddress.Contacts.Remove(this);
            if (ProcessFlowID != 0 && !ParentAddress.DeletedContactsIds.Contains(ProcessFlowID))
            {
                ParentAddress.DeletedContactsIds.Add(ProcessFlowID);
            }
        }

        protected override void Initialize()
        {
            base.Initialize();
            if (Communications == null)
            {
                Communications = new BindingList<sceCommunication>();
            }
            if (contactHashId == 0)
            {
                contactHashId = Interlocked.Increment(ref lastHashId);
            }
        }
    }

    /// <summary>
    /// One phone number, e-mail address etc. of a contact.
    /// </summary>
    [DataContract]
    public class sceCommunication
    {
        public sceCommunication(sceComTypes type, string value)
        {
            Type = type;
            Value = value;
        }

        [DataMember]
        public sceComTypes Type { get; private set; }

        [DataMember]
        public string Value { get; set; }
    }
}
