/*
 * Holds one text record: an identifier, a language and the text, all set by the constructor and
 * changeable afterwards.
 */
namespace dorviMex.GUI.Forms
{
    public class Texts
    {
        public string ID { get; set; }

        public string Language { get; set; }

        public string Text { get; set; }

        public Texts(string ID, string Language, string Text)
        {
            this.ID = ID;
            this.Language = Language;
            this.Text = Text;
        }
    }
}
