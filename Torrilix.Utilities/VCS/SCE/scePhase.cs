using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using Torrilix.Utilities.VCS.SCE.ProcessFlow;

namespace Torrilix.Utilities.VCS.SCE
{
    /// <summary>
    /// The header's delivery phases. Phases is the phase grid's data source; SetPhases keeps the
    /// list it is given (the server document's own list).
    /// </summary>
    [DataContract]
    public class scePhasesData
    {
        public scePhasesData()
        {
            Initialize();
        }

        [DataMember]
        public BindingList<scePhase> Phases { get; private set; }

        public void SetPhases(BindingList<scePhase> phases)
        {
            Phases = phases ?? new BindingList<scePhase>();
        }

        /// <summary>
        /// Takes a phase out of the list (for a phase that never reached the server).
        /// </summary>
        public void RemovePhase(scePhase phase)
        {
            Phases.Remove(phase);
        }

        private void Initialize()
        {
            if (Phases == null)
            {
                Phases = new BindingList<scePhase>();
            }
        }

        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            Initialize();
        }
    }

    /// <summary>
    /// One delivery phase. Its data properties are the phase grid's columns; dates are null when
    /// not set.
    /// </summary>
    [DataContract(IsReference = true)]
    public class scePhase : sceObject
    {
        [DataMember(Name = "Name")] private string name;
        [DataMember(Name = "From")] private DateTime? from;
        [DataMember(Name = "To")] private DateTime? to;
        [DataMember(Name = "Quantity")] private int quantity;
        [DataMember(Name = "QuantityUnit")] private scePhaseQuantityUnit quantityUnit;
        [DataMember(Name = "Delivery")] private DateTime? delivery;
        [DataMember(Name = "Loading")] private DateTime? loading;

        public string Name { get { return name; } set { Set(ref name, value); } }

        public DateTime? From { get { return from; } set { Set(ref from, value); } }

        public DateTime? To { get { return to; } set { Set(ref to, value); } }

        public int Quantity { get { return quantity; } set { Set(ref quantity, value); } }

        public scePhaseQuantityUnit QuantityUnit { get { return quantityUnit; } set { Set(ref quantityUnit, value); } }

        public DateTime? Delivery { get { return delivery; } set { Set(ref delivery, value); } }

        public DateTime? Loading { get { return loading; } set { Set(ref loading, value); } }

        /// <summary>
        /// The phase's id on the ProcessFlow server; 0 when it is not stored there.
        /// </summary>
        [DataMember]
        public int ProcessFlowID { get; set; }

        /// <summary>
        /// The server document the phase belongs to, when it is sent to the server.
        /// </summary>
        [DataMember]
        public Document ProcessFlowDocument { get; set; }
    }
}
