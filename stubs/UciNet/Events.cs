// Stand-in for the UCI.NET v210 API assembly: the call and fax event types, registration side
// (.NET events) and notifier side (callbacks).
using System;
using System.Collections.Generic;

namespace de.cyteren.integration.uci.net.v210.events
{
    public delegate void ReceiveCallStateDlg(IDictionary<string, Object> callProperties);
    public delegate void ReceiveFaxStateDlg(IDictionary<string, Object> faxProperties);

    public interface UciCommunicationCallEvents
    {
        event ReceiveCallStateDlg ReceiveCallState;
    }

    public interface UciCommunicationFaxEvents
    {
        event ReceiveFaxStateDlg ReceiveFaxState;
    }
}

namespace de.cyteren.integration.uci.net.v210.events.interfaces
{
    public interface UciCommunicationCallEvents
    {
        void ReceiveCallState(IDictionary<string, Object> callProperties);
    }

    public interface UciCommunicationFaxEvents
    {
        void ReceiveFaxState(IDictionary<string, Object> faxProperties);
    }
}

namespace de.cyteren.integration.uci.net.v210.filetransfer
{
    public interface FiletransferEventListener
    {
    }
}
