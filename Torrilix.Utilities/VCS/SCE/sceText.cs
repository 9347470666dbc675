using System.ComponentModel;
using System.Runtime.Serialization;

namespace Torrilix.Utilities.VCS.SCE
{
    /// <summary>
    /// The header texts. SetTexts keeps the list it is given (the server document's own list).
    /// </summary>
    [DataContract]
    public class sceHeaderTextData
    {
        public sceHeaderTextData()
        {
            Texts = new BindingList<sceText>();
        }

        [DataMember]
        public BindingList<sceText> Texts { get; private set; }

        public void SetTexts(BindingList<sceText> texts)
        {
            Texts = texts;
        }

        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            if (Texts == null)
            {
                Texts = new BindingList<sceText>();
            }
        }

        /// <summary>
        /// Appends a new, empty text and returns it.
        /// </summary>
        public sceText AddText()
        {
            if (Texts == null)
            {
                Texts = new BindingList<sceText>();
            }
            sceText text = new sceText();
            Texts.Add(text);
            return text;
        }
    }

    /// <summary>
    /// One header text (by its text id) with its translations.
    /// </summary>
    [DataContract(IsReference = true)]
    public class sceText : sceObject
    {
        [DataMember(Name = "ID")] private string id;

        public string ID { get { return id; } set { Set(ref id, value); } }

        [DataMember]
        public BindingList<sceTextTranslation> TextTranslations { get; private set; }

        /// <summary>
        /// Appends a new, empty translation and returns it.
        /// </summary>
        public sceTextTranslation AddTextTranslation()
        {
            sceTextTranslation translation = new sceTextTranslation();
            TextTranslations.Add(translation);
            return translation;
        }

        protected override void Initialize()
        {
            base.Initialize();
            if (TextTranslations == null)
            {
                TextTranslations = new BindingList<sceTextTranslation>();
            }
        }
    }

    /// <summary>
    /// A header text in one language.
    /// </summary>
    [DataContract(IsReference = true)]
    public class sceTextTranslation : sceObject
    {
        [DataMember(Name = "LanguageIsoCode")] private string languageIsoCode;
        [DataMember(Name = "Value")] private string value;

        public string LanguageIsoCode { get { return languageIsoCode; } set { Set(ref languageIsoCode, value); } }

        public string Value { get { return value; } set { Set(ref this.value, value); } }
    }
}
