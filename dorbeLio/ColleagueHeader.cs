using System;
using System.Collections.Generic;
using System.Linq;

namespace dorbeLio
{
    /// <summary>
    /// The header side. Any sender that is not the registered process-flow colleague is routed to
    /// the process-flow side, not to this one.
    /// </summary>
    public class ColleagueHeader : Colleague
    {
        public event SendCommunicationEventDelegate SendEvent;      //This event is invoked when a message is received from the other Colleague
        public event SendCommunicationCustomEventDelegate SendCustomEvent;      //This event is invoked when a Custommessage is received from the other Colleague
        public event SendCommunicationTypeEventDelegate SendTypeEvent;      //This event is invoked when a typed message is received from the other Colleague

        public ColleagueHeader(IMediator mediator) : base(mediator)
        {
        }

        /// <summary>
        /// Drops silently unless both colleagues are registered with the mediator.
        /// </summary>
        public void Send(MediatorMessages message)      //sends a message to the mediator. The mediator will send the message to the other Colleagues.
        {
            this.mediator.Send(message, this);
        }

        public void SendCustom(string message)      //sends a message to the mediator. The mediator will send the message to the other Colleagues.
        {
            this.mediator.SendCustomMessage(message, this);
        }

        /// <summary>
        /// With no SendEvent subscriber the message is lost.
        /// </summary>
        public void Notify(MediatorMessages message)     //methode the mediator calls to notify the colleagues when they need to react.
        {
            if (SendEvent != null)
                SendEvent(this, message);
        }

        /// <summary>
        /// With no SendCustomEvent subscriber the message is lost.
        /// </summary>
        public void NotifyCustom(string message)     //methode the mediator calls to notify the colleagues when they need to react.
        {
            if (SendCustomEvent != null)
                SendCustomEvent(this, message);
        }

        /// <summary>
        /// Params is shared by reference with the receiving side's handlers.
        /// </summary>
        public void Send(MediatorMessageTypes Type, Dictionary<string, Object> Params)      //sends a message to the mediator. The mediator will send the message to the other Colleagues.
        {
            this.mediator.Send(Type, Params, this);
        }

        /// <summary>
        /// With no SendTypeEvent subscriber the message is discarded.
        /// </summary>
        public void Notify(MediatorMessageTypes Type, Dictionary<string, Object> Params)     //methode the mediator calls to notify the colleagues when they need to react.
        {
            if (SendTypeEvent != null)
                SendTypeEvent(this, Type, Params);
        }
    }
}
