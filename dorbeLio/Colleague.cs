/*
 * Defines the three handler shapes used to raise received plain, text and typed messages, plus a
 * base class that keeps the mediator each colleague sends through.
 */
using System;
using System.Collections.Generic;

namespace dorbeLio
{
    public delegate void SendCommunicationEventDelegate(object sender, MediatorMessages msg);
    public delegate void SendCommunicationCustomEventDelegate(object sender, string msg);
    public delegate void SendCommunicationTypeEventDelegate(object sender, MediatorMessageTypes Type, Dictionary<string, object> Params);

    public abstract class Colleague
    {
        protected IMediator mediator;
        public Colleague(IMediator mediator)
        {
            this.mediator = mediator;
        }
    }
}
