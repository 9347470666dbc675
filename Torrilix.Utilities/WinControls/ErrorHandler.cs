using System.Collections.Generic;
using System.Windows.Forms;

namespace Torrilix.Utilities.WinControls
{
    /// <summary>
    /// Collects the input errors of a form per page: each error is shown beside its control and
    /// blocks the page until it is removed again.
    /// </summary>
    public class ErrorHandler
    {
        private ErrorProvider errorProvider = new ErrorProvider();
        private Dictionary<string, HashSet<string>> errors = new Dictionary<string, HashSet<string>>();

        /// <summary>
        /// A page is valid while none of its errors is left.
        /// </summary>
        public bool IsValid(string page)
        {
            return !errors.ContainsKey(page) || errors[page].Count == 0;
        }

        public void Add(Control control, string page, string key, string message)
        {
            if (!errors.ContainsKey(page))
            {
                errors.Add(page, new HashSet<string>());
            }
            errors[page].Add(key);
            errorProvider.SetError(control, message);
        }

        public void Remove(Control control, string page, string key)
        {
            if (errors.ContainsKey(page))
            {
                errors[page].Remove(key);
            }
            errorProvider.SetError(control, "");
        }
    }
}
