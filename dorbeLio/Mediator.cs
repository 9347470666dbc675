using System;
using System.Collections.Generic;

namespace dorbeLio
{
    /// <summary>
    /// Routes between exactly two colleagues. Any further colleague can only send, and its messages
    /// reach the process-flow side.
    /// </summary>
    public class Mediator : IMediator
    {
        private ColleagueProcessFlowClient _colleagueProcessFlowClient;     //reference to the ProcessFlowClient Colleague
        private ColleagueHeader _colleagueHeader;       //Reference to the Header Colleague

        /// <summary>
        /// Created lazily on first access to Instance.
        /// </summary>
        private static Mediator _Instance;
        private Mediator()
        {

        }

        public static Mediator Instance     //provide access to the single instance of the mediator
        {
            get
            {
                if (_Instance == null)
                    _Instance = new Mediator();
                return _Instance;
            }
        }

        /// <summary>
        /// These properties are write-only. Both must be set before anything is delivered, and
        /// reassigning one replaces the earlier colleague.
        /// </summary>
        public ColleagueProcessFlowClient ColleagueProcessFlowClient
        {
            set { _colleagueProcessFlowClient = value; }
        }

        public ColleagueHeader ColleagueHeader
        {
            set {_colleagueHeader = value; } 
        }

        /// <summary>
        /// sends a message to the other Colleagues. They will be informed if they shoud pay attention to the message
        /// </summary>
        /// <param name="message">message to send</param>
        /// <param name="colleague">Colleague which sends the message</param>
        public override void Send(MediatorMessages message, Colleague colleague)
        {
            // If either side is not yet registered, the message is dropped without error. A sender
            // that is neither registered colleague still reaches the process-flow side.
            if (colleague == null || _colleagueProcessFlowClient == null || _colleagueHeader == null)
                return;
            //Call out to the colleague(s)
            if (colleague == this._colleagueProcessFlowClient)
                _colleagueHeader.Notify(message);
            else
                _colleagueProcessFlowClient.Notify(message);
        }

        public override void Send(MediatorMessageTypes Type, Dictionary<string, Object> Params, Colleague colleague)
        {
            // The same routing as the enum overload: both sides must be registered, and only the
            // process-flow instance reaches the header.
            if (colleague == null || _colleagueProcessFlowClient == null || _colleagueHeader == null)
                return;
            //Call out to the colleague(s)
            if (colleague == this._colleagueProcessFlowClient)
                _colleagueHeader.Notify(Type, Params);
            else
                _colleagueProcessFlowClient.Notify(Type, Params);
        }

        /// <summary>
        /// sends a message to the other Colleagues. They will be informed if they shoud pay attention to the message
        /// </summary>
        /// <param name="message">message to send</param>
        /// <param name="colleague">Colleague which sends the message</param>
        public override void SendCustomMessage(string message, Colleague colleague)
        {
            // A null message string is still forwarded. Only a null sender or a missing colleague
            // stops delivery.
            if (colleague == null || _colleagueProcessFlowClient == null || _colleagueHeader == null)
                return;
            //Call out to the colleague(s)
            if (colleague == this._colleagueProcessFlowClient)
                _colleagueHeader.NotifyCustom(message);
            else
                _colleagueProcessFlowClient.NotifyCustom(message);
        }
    }
}
