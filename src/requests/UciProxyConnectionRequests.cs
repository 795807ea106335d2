namespace de.cyteren.integration.uci.net.v21.client.requests
{
    /**
     * API joining the requests of the proxy connection category: those that manipulate
     * the connection and those that return information about it.
     *
     * @since  2.1.0
     */
    public interface UciProxyConnectionRequests : UciProxyConnectionInformationRequests, UciProxyConnectionManipulationRequests
    {
    }
}
