// Stands in for the SCE application: the application object and the project manager that SCE hands
// to its plug-ins, over the stand-in's project files (see SceProject.cs).
using OBKServer;

namespace SceHost
{
    /// <summary>
    /// The application object passed to the plug-in's Initialize. The basket module, package
    /// manager and locale are those of the current project, because the sample project file
    /// carries them.
    /// </summary>
    public class SceApplication : OBSApplication
    {
        /// <summary>
        /// Never raised: the stand-in has no vetoable actions of its own.
        /// </summary>
        public event OBSApplicationEvents_VetoableActionEventHandler VetoableAction;

        public SceApplication()
        {
            this.ProjectManager = new SceProjectManager();
        }

        public SceProjectManager ProjectManager { get; private set; }

        object OBKServer.Application.ProjectManager
        {
            get
            {
                return this.ProjectManager;
            }
        }

        public _BasketModule BasketModule
        {
            get
            {
                return this.ProjectManager.CurrentProject;
            }
        }

        public PackageManager PackageManager
        {
            get
            {
                return this.ProjectManager.CurrentProject;
            }
        }

        public Locale Locale
        {
            get
            {
                return this.ProjectManager.CurrentProject;
            }
        }
    }

    /// <summary>
    /// Holds the current project and raises ProjectLoaded when a project file is opened.
    /// </summary>
    public class SceProjectManager : _ProjectManager, ProjectManagerEvents_Event
    {
        public event ProjectManagerEvents_ProjectLoadedEventHandler ProjectLoaded;

        /// <summary>
        /// Null until a project is opened.
        /// </summary>
        public SceProject CurrentProject { get; private set; }

        Project _ProjectManager.CurrentProject
        {
            get
            {
                return this.CurrentProject;
            }
        }

        /// <summary>
        /// Reads the project file, makes it the current project and tells the plug-ins.
        /// </summary>
        public void Open(string pPath)
        {
            this.CurrentProject = SceProject.Load(pPath);
            if (this.ProjectLoaded != null)
            {
                this.ProjectLoaded(this.CurrentProject);
            }
        }
    }
}
