/*
 * Base plugin that keeps its actions in an ObkPluginActions collection keyed by each action's Key.
 * Subclasses implement Initialize and add actions with registerAction, and GetAction and Actions
 * expose them.
 */
namespace OBKPlugin
{
    using OBKServer;
    using System;

    public abstract class ObkBasePlugin : OBKServer.OBKPlugin, IDisposable
    {
        private ObkPluginActions mActions;

        public ObkBasePlugin()
        {
            this.mActions = new ObkPluginActions();
        }

        void IDisposable.Dispose()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public abstract void Initialize(Application pApp);
        public IAction GetAction(string pKey)
        {
            // Returns null for an unknown key; a null key throws ArgumentNullException.
            return this.mActions.Item(pKey);
        }

        public void registerAction(ObkPluginAction pAction)
        {
            this.mActions.AddAction(pAction);
        }

        public IActions Actions
        {
            get
            {
                return this.mActions;
            }
        }
    }
}
