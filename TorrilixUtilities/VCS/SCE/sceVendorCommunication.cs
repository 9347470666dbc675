using System.ComponentModel;
using System.Runtime.Serialization;

namespace Torrilix.Utilities.VCS.SCE
{
    /// <summary>
    /// The supplier-order data of the header and, per vendor (manufacturer id), which header
    /// address is sent to that vendor.
    /// </summary>
    [DataContract]
    public class sceVendorCommunicationData
    {
        public sceVendorCommunicationData()
        {
            Initialize();
        }

        [DataMember]
        public string OrderNumber { get; set; }

        [DataMember]
        public string DocumentType { get; set; }

        /// <summary>
        /// Delivery date as "year-week" text; "" when not set.
        /// </summary>
        [DataMember]
        public string DeliveryDate { get; set; }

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

        private void Initialize()
        {
            if (VendorCommunications == null)
            {
                VendorCommunications = new BindingList<sceVendorCommunication>();
            }
        }

        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            Initialize();
            foreach (sceVendorCommunication vendorCommunication in VendorCommunications)
            {
                vendorCommunication.Parent = this;
            }
        }
    }

    /// <summary>
    /// Which header address (by its type) goes to one vendor.
    /// </summary>
    [DataContract]
    public class sceVendorCommunication
    {
        public sceVendorCommunication(string vendor, sceAddressTypes addressType)
        {
            Vendor = vendor;
            AddressType = addressType;
        }

        /// <summary>
        /// The vendor's (manufacturer's) id.
        /// </summary>
        [DataMember]
        public string Vendor { get; private set; }

        [DataMember]
        public sceAddressTypes AddressType { get; set; }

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
