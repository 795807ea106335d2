namespace de.cyteren.integration.uci.net.v21.client.events
{
    /**
     * API defining the events of interest in the proxy connection category. A registra-
     * tion structure uses the events defined by this API to supply the notifier with
     * callbacks.
     *
     * @since  2.1.0
     */
    public interface UciProxyConnectionEvents
    {
        /// <summary>
        /// Subscribers attach here; the adapter raises these when the notifier calls the matching
        /// interface methods.
        /// </summary>
        event ReceiveConnectionStateDlg ReceiveConnectionState;
        event ReceiveConnectionErrorDlg ReceiveConnectionError;
    }
}
