using de.cyteren.integration.uci.net.v210.events.interfaces;

namespace de.cyteren.integration.uci.net.v21.client.events.interfaces
{
    /**
     * API joining the events of all categories. The notifier uses it to pass responses
     * back to the registration structure.
     *
     * @since  2.1.0
     */
    public interface UciEvents : UciCommunicationCallEvents, UciCommunicationFaxEvents, UciProxyConnectionEvents
    {
    }
}
