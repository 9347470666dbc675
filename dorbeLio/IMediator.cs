/*
 * Declares the fixed message codes, the typed message kinds sent with a string-keyed parameter
 * map, and the routing contract; every send passes its sender so the mediator can pick the
 * receiving colleague.
 */
using System;
using System.Collections.Generic;

namespace dorbeLio
{
    public enum MediatorMessages : sbyte
    {
        HEADER_ACTIVATED = 0,
        GET_CONFIGS = 1,
        HEADER_HAS_CHANGES = 2

    }

    public enum MediatorMessageTypes
    {
        Undefined = 0,
        LoadNewDocument = 1,
        /// <summary>
        /// Takes the implicit value 2, following LoadNewDocument.
        /// </summary>
        CreateNewDocumentVersion
    }

    public abstract class IMediator
    {
        public abstract void Send(MediatorMessages message, Colleague colleague);
        public abstract void SendCustomMessage(string message, Colleague colleague);
        public abstract void Send(MediatorMessageTypes Type, Dictionary<string, Object> Params, Colleague colleague);
    }
}
