using System.Runtime.Serialization;

namespace Torrilix.Utilities.VCS.SCE
{
    /// <summary>
    /// The quote header stored in the SCE project: the head with its sections and the printing
    /// settings. Both start empty (null) and are set with SetHead / SetPrinting.
    /// </summary>
    [DataContract]
    public class sceDocument
    {
        [DataMember]
        public sceHead Head { get; private set; }

        [DataMember]
        public scePrinting Printing { get; private set; }

        public void SetHead(sceHead head)
        {
            Head = head;
        }

        public void SetPrinting(scePrinting printing)
        {
            Printing = printing;
        }
    }

    /// <summary>
    /// The header's sections. Project, Finance, AddressData, PhasesData and HeaderTextData start
    /// empty (null) and are set with their Set methods; HistoryData and VendorCommunicationData
    /// always exist.
    /// </summary>
    [DataContract]
    public class sceHead
    {
        public sceHead()
        {
            Initialize();
        }

        [DataMember]
        public sceProject Project { get; private set; }

        [DataMember]
        public sceFinance Finance { get; private set; }

        [DataMember]
        public sceAddressData AddressData { get; private set; }

        [DataMember]
        public scePhasesData PhasesData { get; private set; }

        [DataMember]
        public sceHeaderTextData HeaderTextData { get; private set; }

        [DataMember]
        public sceHistoryData HistoryData { get; private set; }

        [DataMember]
        public sceVendorCommunicationData VendorCommunicationData { get; private set; }

        public void SetProject(sceProject project)
        {
            Project = project;
        }

        public void SetFinance(sceFinance finance)
        {
            Finance = finance;
        }

        /// <summary>
        /// Takes the address section and links it to this head (ParentHead).
        /// </summary>
        public void SetAddressData(sceAddressData addressData)
        {
            AddressData = addressData;
            if (addressData != null)
            {
                addressData.ParentHead = this;
            }
        }

        public void SetPhasesData(scePhasesData phasesData)
        {
            PhasesData = phasesData;
        }

        public void SetTextData(sceHeaderTextData headerTextData)
        {
            HeaderTextData = headerTextData;
        }

        private void Initialize()
        {
            if (HistoryData == null)
            {
                HistoryData = new sceHistoryData();
            }
            if (VendorCommunicationData == null)
            {
                VendorCommunicationData = new sceVendorCommunicationData();
            }
        }

        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            Initialize();
            SetAddressData(AddressData);
        }
    }

    /// <summary>
    /// The header's printing settings; SCE's own printing keeps them, the dialog only creates the
    /// section.
    /// </summary>
    [DataContract]
    public class scePrinting
    {
    }
}
