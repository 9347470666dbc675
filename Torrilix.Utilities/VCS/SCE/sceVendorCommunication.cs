using System.ComponentModel;
using System.Runtime.Serialization;

namespace Torrilix.Utilities.VCS.SCE
{
    /// <summary>
    /// The supplier-order data of the header and, per vendor (manufacturer id), which header
    /// address is sent to that vendor. A change of the order data marks a stored section
    /// Modified, so the save records it in the history.
    /// </summary>
    [DataContract(IsReference = true)]
    public class sceVendorCommunicationData : sceObject
    {
        [DataMember(Name = "OrderNumber")] private string orderNumber;
        [DataMember(Name = "DocumentType")] private string documentType;
        [DataMember(Name = "DeliveryDate")] private string deliveryDate;

        public string OrderNumber { get { return orderNumber; } set { Set(ref orderNumber, value); } }

        public string DocumentType { get { return documentType; } set { Set(ref documentType, value); } }

        /// <summary>
        /// Delivery date as "year-week" text; "" when not set.
        /// </summary>
        public string DeliveryDate { get { return deliveryDate; } set { Set(ref deliveryDate, value); } }

        [DataMember]
        public BindingList<sceVendorCommunication> VendorCommunications { get; private set; }

        /// <summary>
        /// Appends a new entry for the vendor and returns it.
        /// </summary>
        public sceVendorCommunication AddVendorCommunication(string vendor, sceAddressTypes addressType)
        {
            return AddVendorCommunication(new sceVendorCommunication(vendor, addressType));
        }

        /// <summary>
        /// Appends the entry, links it to this section and returns it.
        /// </summary>
        public sceVendorCommunication AddVendorCommunication(sceVendorCommunication vendorCommunication)
        {
            vendorCommunication.Parent = this;
            VendorCommunications.Add(vendorCommunication);
            return vendorCommunication;
        }

        protected override void Initialize()
        {
            base.Initialize();
            if (VendorCommunications == null)
            {
                VendorCommunications = new BindingList<sceVendorCommunication>();
            }
        }

        protected override void Deserialized()
        {
            foreach (sceVendorCommunication vendorCommunication in VendorCommunications)
            {
                vendorCommunication.Parent = this;
            }
        }
    }

    /// <summary>
    /// Which header address (by its type) goes to one vendor. A changed address type marks a
    /// stored entry Modified; the display name is not tracked.
    /// </summary>
    [DataContract(IsReference = true)]
    public class sceVendorCommunication : sceObject
    {
        [DataMember(Name = "AddressType")] private sceAddressTypes addressType;

        public sceVendorCommunication(string vendor, sceAddressTypes addressType)
        {
            Vendor = vendor;
            this.addressType = addressType;
        }

        /// <summary>
        /// The vendor's (manufacturer's) id.
        /// </summary>
        [DataMember]
        public string Vendor { get; private set; }

        public sceAddressTypes AddressType { get { return addressType; } set { Set(ref addressType, value); } }

        /// <summary>
        /// The vendor's display name; null when unknown.
        /// </summary>
        [DataMember]
        public string VendorName { get; set; }

        internal sceVendorCommunicationData Parent { get; set; }

        /// <summary>
        /// Removes the entry from the section it was added to.
        /// </summary>
        public void Delete()
        {
            if (Parent != null)
            {
                Parent.VendorCommunications.Remove(this);
                Parent = null;
            }
        }
    }
}
