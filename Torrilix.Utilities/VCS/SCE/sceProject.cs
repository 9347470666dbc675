using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Torrilix.Utilities.VCS.SCE
{
    /// <summary>
    /// The header's project data. CreatedOn and EditedOn (DateTime.MinValue = unknown) are set only
    /// through SetCreatedOn / SetEditedOn.
    /// </summary>
    [DataContract(IsReference = true)]
    public class sceProject : sceObject
    {
        [DataMember(Name = "ProjectNumber")] private string projectNumber;
        [DataMember(Name = "ProjectName")] private string projectName;
        [DataMember(Name = "Notes")] private string notes;
        [DataMember(Name = "ValidUntil")] private DateTime? validUntil;

        public string ProjectNumber { get { return projectNumber; } set { Set(ref projectNumber, value); } }

        public string ProjectName { get { return projectName; } set { Set(ref projectName, value); } }

        public string Notes { get { return notes; } set { Set(ref notes, value); } }

        /// <summary>
        /// Null when the quote does not expire.
        /// </summary>
        public DateTime? ValidUntil { get { return validUntil; } set { Set(ref validUntil, value); } }

        [DataMember]
        public DateTime CreatedOn { get; private set; }

        [DataMember]
        public DateTime EditedOn { get; private set; }

        public void SetCreatedOn(DateTime createdOn)
        {
            CreatedOn = createdOn;
        }

        public void SetEditedOn(DateTime editedOn)
        {
            EditedOn = editedOn;
        }
    }

    /// <summary>
    /// The header's finance data: currency and VAT rate, with the choices the dialog offers.
    /// The currency in use is always among Currencies.
    /// </summary>
    [DataContract(IsReference = true)]
    public class sceFinance : sceObject
    {
        [DataMember(Name = "Currency")] private string currency;
        [DataMember(Name = "VAT")] private decimal? vat;

        public string Currency
        {
            get { return currency; }
            set
            {
                Set(ref currency, value);
                AddCurrentCurrency();
            }
        }

        /// <summary>
        /// VAT rate in percent; null when not set.
        /// </summary>
        public decimal? VAT { get { return vat; } set { Set(ref vat, value); } }

        [DataMember]
        public List<string> Currencies { get; private set; }

        [DataMember]
        public List<decimal> VATs { get; private set; }

        protected override void Initialize()
        {
            base.Initialize();
            if (Currencies == null)
            {
                Currencies = new List<string>();
            }
            if (VATs == null)
            {
                VATs = new List<decimal>();
            }
        }

        protected override void Deserialized()
        {
            AddCurrentCurrency();
        }

        private void AddCurrentCurrency()
        {
            if (!string.IsNullOrEmpty(currency) && !Currencies.Contains(currency))
            {
                Currencies.Add(currency);
            }
        }
    }
}
