/*
 * Collection of a plugin's actions, stored in a Hashtable under each action's Key and exposed both
 * as IActions and as a plain enumerable of the actions. UpdateState sends each action's current
 * visibility to its sinks again.
 */
namespace OBKPlugin
{
    using OBKServer;
    using System;
    using System.Collections;

    internal class ObkPluginActions : IActions, IEnumerable
    {
        private Hashtable mActionsTable;

        public ObkPluginActions()
        {
            this.mActionsTable = new Hashtable();
        }

        public void AddAction(ObkPluginAction pAction)
        {
            // Hashtable.Add throws ArgumentException when another action already uses the same
            // Key.
            this.mActionsTable.Add(pAction.Key, pAction);
        }

        public IEnumerator GetEnumerator()
        {
            lock (this.mActionsTable.SyncRoot)
            {
                return this.mActionsTable.Values.GetEnumerator();
            }
        }

        public IAction Item(object pIdx)
        {
            if (pIdx == null)
            {
                throw new ArgumentNullException("pIdx");
            }
            // An unknown key yields null rather than an exception.
            return (IAction)this.mActionsTable[pIdx];
        }

        public void UpdateState()
        {
            foreach (ObkPluginAction action in this.mActionsTable.Values)
            {
                // Old and new values are both the current IsVisible, so sinks hear the present
                // state without any change.
                action.firePropertyChanged(ActionProp.ActionPropKeyVisible, action.IsVisible, action.IsVisible);
            }
        }

        public int Count
        {
            get
            {
                return this.mActionsTable.Count;
            }
        }
    }
}
