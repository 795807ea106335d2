/*
 * Callback signature that hands a connection failure, with its reason code, to listeners.
 */
namespace de.cyteren.integration.uci.net.v21.client.events
{
    public delegate void ReceiveConnectionErrorDlg(UciConnectionFailedException e);
}
