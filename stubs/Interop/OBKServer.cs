// Stand-in for SCE's OBKServer type library (the host's plug-in interface). SCE cannot be had here;
// these are the interfaces, enums and delegates exactly as the plug-in uses them, so that the
// stand-in host (stubs/SceHost) and the tests can implement them.
using System.Runtime.InteropServices;

namespace OBKServer
{
    public interface OBKPlugin
    {
        void Initialize(Application pApp);
        IAction GetAction(string pKey);
        IActions Actions { get; }
    }

    public interface IAction
    {
        string Key { get; }
        bool IsEnabled { get; }
        bool IsVisible { get; }
        bool IsOn { get; }
        void Activated();
        void Toggled(bool pOn);
    }

    public interface IActions
    {
        IAction Item(object pIdx);
        int Count { get; }
        void UpdateState();
    }

    public enum ActionProp
    {
        ActionPropKeyEnabled,
        ActionPropKeyVisible,
        ActionPropKeyOn
    }

    /// <summary>
    /// The sink the host advises on each action's connection point.
    /// </summary>
    [Guid("6B2C3E1A-5D4F-4A8B-9C7E-2F1D0A3B4C5D")]
    public interface IActionEvents
    {
        void PropertyChanged(string pKey, ActionProp pProp, object pOldValue, object pNewValue);
    }

    public interface Application
    {
        _BasketModule BasketModule { get; }
        object ProjectManager { get; }
        PackageManager PackageManager { get; }
        Locale Locale { get; }
    }

    public delegate void OBSApplicationEvents_VetoableActionEventHandler(EAICOM.VetoableActionInfo pInfo);

    public interface OBSApplicationEvents_Event
    {
        event OBSApplicationEvents_VetoableActionEventHandler VetoableAction;
    }

    public interface OBSApplication : Application, OBSApplicationEvents_Event
    {
    }

    public interface _BasketModule
    {
        EAICOM._BasketView CurrentBasketView { get; }
    }

    public interface PackageManager
    {
        object GetPackages(string pType, string pSubType);
    }

    public interface Locale
    {
        string Language { get; }
        object GetEffectiveProductDataLanguages();
    }

    public interface _ProjectManager
    {
        Project CurrentProject { get; }
    }

    public delegate void ProjectManagerEvents_ProjectLoadedEventHandler(Project pProject);

    public interface ProjectManagerEvents_Event
    {
        event ProjectManagerEvents_ProjectLoadedEventHandler ProjectLoaded;
    }

    public interface Project
    {
        ProjectSettings ProjectSettings { get; }
    }

    public interface ProjectSettings
    {
        string ExternalReferenceText { get; set; }
        string ExternalReferenceNumber { get; set; }
    }
}
