namespace de.cyteren.integration.uci.net.v21.client.events.interfaces
{
    /**
     * API defining the events of interest in the proxy connection category. The notifier
     * uses the events defined by this API to pass responses back to the registration
     * structure.
     *
     * @since  2.1.0
     */
    public interface UciProxyConnectionEvents
    {
        /// <summary>
        /// The notifier's side of the same events; this has the same name as the event interface
        /// but lives in a different namespace.
        /// </summary>
        void ReceiveConnectionState(bool connectionAvailable);
        void ReceiveConnectionError(UciConnectionFailedException e);
    }
}
