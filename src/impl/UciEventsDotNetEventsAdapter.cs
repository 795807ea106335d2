/*
 * Turns receiver-interface notifications into ordinary .NET events: the four interface methods are
 * implemented explicitly, and each raises the public event of the same name only when a handler is
 * subscribed, so with no subscribers a notification is dropped. Because the implementations are
 * explicit, notifiers reach them only through the interface type, while listeners see only the
 * events.
 */
using System;
using System.Collections.Generic;
using de.cyteren.integration.uci.net.v210.events;
using de.cyteren.integration.uci.net.v210.events.interfaces;
using de.cyteren.integration.uci.net.v21.client.events;
using de.cyteren.integration.uci.net.v21.client.events.interfaces;

namespace de.cyteren.integration.uci.net.v21.client.impl
{
    public class UciEventsDotNetEventsAdapter : de.cyteren.integration.uci.net.v21.client.events.interfaces.UciEvents, de.cyteren.integration.uci.net.v21.client.events.UciEvents
    {
        /// <summary>
        /// Handlers run synchronously on the notifying thread in subscription order, and one that
        /// throws stops the handlers after it and sends the exception back to the notifier.
        /// </summary>
        public event ReceiveCallStateDlg ReceiveCallState;
        public event ReceiveFaxStateDlg ReceiveFaxState;
        public event ReceiveConnectionStateDlg ReceiveConnectionState;
        public event ReceiveConnectionErrorDlg ReceiveConnectionError;

        void de.cyteren.integration.uci.net.v210.events.interfaces.UciCommunicationCallEvents.ReceiveCallState(IDictionary<string, Object> callProperties)
        {
            if (ReceiveCallState != null) {
                ReceiveCallState(callProperties);
            }
        }

        void de.cyteren.integration.uci.net.v210.events.interfaces.UciCommunicationFaxEvents.ReceiveFaxState(IDictionary<string, Object> faxProperties)
        {
            if (ReceiveFaxState != null) {
                ReceiveFaxState(faxProperties);
            }
        }

        void de.cyteren.integration.uci.net.v21.client.events.interfaces.UciProxyConnectionEvents.ReceiveConnectionState(bool connectionAvailable)
        {
            if (ReceiveConnectionState != null) {
                ReceiveConnectionState(connectionAvailable);
            }
        }

        /// <summary>
        /// The exception object is passed to handlers as a plain value; nothing here throws it.
        /// </summary>
        void de.cyteren.integration.uci.net.v21.client.events.interfaces.UciProxyConnectionEvents.ReceiveConnectionError(UciConnectionFailedException e)
        {
            if (ReceiveConnectionError != null) {
                ReceiveConnectionError(e);
            }
        }
    }
}
