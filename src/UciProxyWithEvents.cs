using de.cyteren.integration.uci.net.v210.requests;
using de.cyteren.integration.uci.net.v21.client.requests;

namespace de.cyteren.integration.uci.net.v21.client
{
    /**
     * API of the proxy: all client and connection requests, together with the events
     * that report their outcome.
     *
     * @since  2.1.0
     */
    public interface UciProxyWithEvents : UciClientRequests, UciProxyConnectionRequests, events.UciEvents
    {
    }
}
