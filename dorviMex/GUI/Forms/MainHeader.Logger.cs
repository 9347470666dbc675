using System.Windows.Forms;
using NLog;
using Xceed.Grid;

using dorviMex.Libraries;
using dorviMex.Languages;

namespace dorviMex.GUI.Forms
{
    public partial class MainHeader : Form
    {
        /// <summary>
        /// initialize the logger of the header plugin
        /// </summary>
        private static Logger logger = LogManager.GetLogger("dorviMex:MainHeader");
    }
}
