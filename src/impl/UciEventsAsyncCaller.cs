/*
 * Wraps another event receiver and delivers its four notifications without waiting: each method
 * binds the wrapped receiver's matching method to a delegate and starts it with BeginInvoke, so
 * the notifying thread returns at once while the receiver runs on a thread-pool thread. No
 * completion callback or EndInvoke is used, so exceptions thrown by the receiver never reach the
 * notifier, and two notifications sent in a row may be handled in either order.
 */
using System;
using System.Collections.Generic;
using de.cyteren.integration.uci.net.v21.client.events.interfaces;
using de.cyteren.integration.uci.net.v210.events;
using de.cyteren.integration.uci.net.v210.events.interfaces;
using Cyteren.Validate;
using de.cyteren.integration.uci.net.v21.client.events;

namespace de.cyteren.integration.uci.net.v21.client.impl
{
    public class UciEventsAsyncCaller : de.cyteren.integration.uci.net.v21.client.events.interfaces.UciEvents
    {
        private de.cyteren.integration.uci.net.v21.client.events.interfaces.UciEvents uciEvents;

        /// <summary>
        /// The wrapped receiver is set only here and never reassigned, so every forwarded
        /// notification goes to this one object.
        /// </summary>
        public UciEventsAsyncCaller(de.cyteren.integration.uci.net.v21.client.events.interfaces.UciEvents uciEvents)
        {
            Cyteren.Validate.Validate.NotNull(uciEvents, "uciEvents");

            this.uciEvents = uciEvents;
        }

        /// <summary>
        /// The dictionary reference itself is handed to the other thread, so changes the caller
        /// makes afterwards can be seen by the receiver.
        /// </summary>
        public void ReceiveCallState(IDictionary<string, Object> callProperties)
        {
            ReceiveCallStateDlg asyncCaller = new ReceiveCallStateDlg(
                uciEvents.ReceiveCallState
            );

            // invoke the event receiver structure delegate method asynchronous
            asyncCaller.BeginInvoke(callProperties, null, null);
        }

        public void ReceiveFaxState(IDictionary<string, Object> faxProperties)
        {
            ReceiveFaxStateDlg asyncCaller = new ReceiveFaxStateDlg(
                uciEvents.ReceiveFaxState
            );

            // invoke the event receiver structure delegate method asynchronous
            asyncCaller.BeginInvoke(faxProperties, null, null);
        }

        public void ReceiveConnectionState(bool connectionAvailable)
        {
            ReceiveConnectionStateDlg asyncCaller = new ReceiveConnectionStateDlg(
                uciEvents.ReceiveConnectionState
            );

            // invoke the event receiver structure delegate method asynchronous
            asyncCaller.BeginInvoke(connectionAvailable, null, null);
        }

        public void ReceiveConnectionError(UciConnectionFailedException e)
        {
            ReceiveConnectionErrorDlg asyncCaller = new ReceiveConnectionErrorDlg(
                uciEvents.ReceiveConnectionError
            );

            // invoke the event receiver structure delegate method asynchronous
            asyncCaller.BeginInvoke(e, null, null);
        }
    }
}
