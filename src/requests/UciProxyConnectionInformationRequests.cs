namespace de.cyteren.integration.uci.net.v21.client.requests
{
    /**
     * API defining the requests of interest in the proxy connection category that
     * return information about the connection to an asynchronous callback structure.
     * A registration structure uses the requests defined by this API to send messages.
     * The API provides a mechanism for information return values to be sent directly
     * from the notifier.
     *
     * @since  2.1.0
     */
    public interface UciProxyConnectionInformationRequests
    {
        /// <summary>
        /// Returns the connection state directly instead of delivering it through an event.
        /// </summary>
        bool GetConnectionState();
    }
}
