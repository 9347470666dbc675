// Stand-in for SCE's EAICOM type library (basket, texts and packages of the host). SCE cannot be
// had here; these are the interfaces exactly as the plug-in uses them, implemented by the stand-in
// host (stubs/SceHost) and the tests.
namespace EAICOM
{
    public interface VetoableActionInfo
    {
    }

    public interface _BasketView
    {
        Basket Basket { get; }
        BasketViewItem TopFolder { get; }
    }

    public interface Basket
    {
        TextManager CreateBasketTextManager();
    }

    public interface TextManager
    {
        /// <summary>
        /// An object[] of rows, each an object[] of cells: [1] the text id, [2] the text name.
        /// </summary>
        object GetTableRows(Basket pBasket);
        string GetText(_BasketView pView, string pTextId, string pLanguage);
    }

    public interface Package
    {
        /// <summary>
        /// A string[] of language ISO codes.
        /// </summary>
        object Languages { get; }
    }

    public interface BasketViewItem
    {
        /// <summary>
        /// A non-null array of BasketViewItem; empty for an article.
        /// </summary>
        object Children { get; }
    }

    public interface ArticleViewItem : BasketViewItem
    {
        string ManufacturerId { get; }
        string ManufacturerName { get; }
    }
}
