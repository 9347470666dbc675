// Stands in for the SCE application: the basket of the current project with its folders, articles
// and text manager, read from the project file's Basket element.
using System.Linq;
using System.Xml.Linq;
using EAICOM;

namespace SceHost
{
    /// <summary>
    /// The basket view, the basket and its text manager in one: the project file has one basket
    /// with one view.
    /// </summary>
    public class SceBasket : _BasketView, Basket, TextManager
    {
        private readonly XElement element;
        private readonly BasketViewItem topFolder;

        public SceBasket(XElement pBasket)
        {
            this.element = pBasket;
            this.topFolder = SceBasket.ReadItem(pBasket.Element("Folder"));
        }

        public Basket Basket
        {
            get
            {
                return this;
            }
        }

        public BasketViewItem TopFolder
        {
            get
            {
                return this.topFolder;
            }
        }

        public TextManager CreateBasketTextManager()
        {
            return this;
        }

        /// <summary>
        /// An object[] of rows, each an object[] { row number, text id, text name }.
        /// </summary>
        public object GetTableRows(Basket pBasket)
        {
            return this.element.Element("Texts").Elements("Text")
                .Select((t, i) => (object)new object[] { i + 1, (string)t.Attribute("Id"), (string)t.Attribute("Name") })
                .ToArray();
        }

        /// <summary>
        /// The text in the given language; "" when the text or the translation does not exist.
        /// </summary>
        public string GetText(_BasketView pView, string pTextId, string pLanguage)
        {
            XElement translation = this.element.Element("Texts").Elements("Text")
                .Where(t => (string)t.Attribute("Id") == pTextId)
                .Elements("Translation")
                .FirstOrDefault(t => (string)t.Attribute("Language") == pLanguage);
            return translation == null ? "" : translation.Value;
        }

        private static BasketViewItem ReadItem(XElement pItem)
        {
            if (pItem.Name == "Article")
            {
                return new SceArticle((string)pItem.Attribute("ManufacturerId"), (string)pItem.Attribute("ManufacturerName"));
            }
            return new SceFolder(pItem.Elements().Select(SceBasket.ReadItem).ToArray());
        }
    }

    /// <summary>
    /// A folder of the basket tree; Children is a BasketViewItem[].
    /// </summary>
    public class SceFolder : BasketViewItem
    {
        private readonly BasketViewItem[] children;

        public SceFolder(BasketViewItem[] pChildren)
        {
            this.children = pChildren;
        }

        public object Children
        {
            get
            {
                return this.children;
            }
        }
    }

    /// <summary>
    /// An article of the basket tree; it has no children.
    /// </summary>
    public class SceArticle : ArticleViewItem
    {
        public SceArticle(string pManufacturerId, string pManufacturerName)
        {
            this.ManufacturerId = pManufacturerId;
            this.ManufacturerName = pManufacturerName;
        }

        public string ManufacturerId { get; private set; }

        public string ManufacturerName { get; private set; }

        public object Children
        {
            get
            {
                return new BasketViewItem[0];
            }
        }
    }
}
