namespace de.cyteren.integration.uci.net.v21.client.requests
{
    /**
     * API defining the requests of interest in the proxy connection category that
     * manipulate the connection. A registration structure uses the requests defined by
     * this API to send messages. The API provides these asynchronous callback
     * structure requests as blocking calls.
     *
     * @since  2.1.0
     */
    public interface UciProxyConnectionManipulationRequests
    {
        /// <summary>
        /// Open and Close block until they finish. OpenAsync returns early, and its result arrives
        /// through the connection events.
        /// </summary>
        void Open();
        void OpenAsync();
        void Close();
    }
}
