using de.cyteren.integration.uci.net.v210.events;

namespace de.cyteren.integration.uci.net.v21.client.events
{
    /**
     * API joining the events of all categories. A registration structure uses it to
     * supply the notifier with callbacks.
     *
     * @since  2.1.0
     */
    public interface UciEvents : UciCommunicationCallEvents, UciCommunicationFaxEvents, UciProxyConnectionEvents
    {
    }
}
