// Stands in for the SCE application: a project as SCE keeps it, read from and saved to a plain XML
// project file of the stand-in's own shape (see Projects/Sample.xml).
using System.Linq;
using System.Xml.Linq;
using OBKServer;

namespace SceHost
{
    /// <summary>
    /// One project file. Besides the project settings it carries what SCE keeps elsewhere (the
    /// basket, the installed package's languages, the locale), so the project also serves as the
    /// application's basket module, package manager and locale.
    /// </summary>
    public class SceProject : Project, ProjectSettings, _BasketModule, PackageManager, Locale
    {
        private readonly string path;
        private readonly XDocument document;
        private readonly SceBasket basket;

        private SceProject(string pPath)
        {
            this.path = pPath;
            this.document = XDocument.Load(pPath);
            this.basket = new SceBasket(this.document.Root.Element("Basket"));
        }

        public static SceProject Load(string pPath)
        {
            return new SceProject(pPath);
        }

        public ProjectSettings ProjectSettings
        {
            get
            {
                return this;
            }
        }

        /// <summary>
        /// The header XML; setting it saves the project file, as SCE does when a plug-in writes it.
        /// </summary>
        public string ExternalReferenceText
        {
            get
            {
                return this.Setting("ExternalReferenceText").Value;
            }
            set
            {
                this.Setting("ExternalReferenceText").Value = value ?? "";
                this.document.Save(this.path);
            }
        }

        /// <summary>
        /// The server document id as text; "" or "0" means none.
        /// </summary>
        public string ExternalReferenceNumber
        {
            get
            {
                return this.Setting("ExternalReferenceNumber").Value;
            }
            set
            {
                this.Setting("ExternalReferenceNumber").Value = value ?? "";
                this.document.Save(this.path);
            }
        }

        public EAICOM._BasketView CurrentBasketView
        {
            get
            {
                return this.basket;
            }
        }

        /// <summary>
        /// The packages of the given type and subtype as an object[] of Package.
        /// </summary>
        public object GetPackages(string pType, string pSubType)
        {
            return this.document.Root.Element("Packages").Elements("Package")
                .Where(p => (string)p.Attribute("Type") == pType && (string)p.Attribute("SubType") == pSubType)
                .Select(p => (object)new ScePackage(p.Elements("Language").Select(l => l.Value).ToArray()))
                .ToArray();
        }

        public string Language
        {
            get
            {
                return (string)this.document.Root.Element("Locale").Attribute("Language");
            }
        }

        /// <summary>
        /// An object[] of language ISO codes, the first the one product data is shown in.
        /// </summary>
        public object GetEffectiveProductDataLanguages()
        {
            return this.document.Root.Element("Locale").Elements("ProductDataLanguage").Select(l => (object)l.Value).ToArray();
        }

        private XElement Setting(string pName)
        {
            return this.document.Root.Element("ProjectSettings").Element(pName);
        }
    }

    /// <summary>
    /// An installed package; Languages is a string[].
    /// </summary>
    public class ScePackage : EAICOM.Package
    {
        private readonly string[] languages;

        public ScePackage(string[] pLanguages)
        {
            this.languages = pLanguages;
        }

        public object Languages
        {
            get
            {
                return this.languages;
            }
        }
    }
}
