/*
 * Callback signature telling listeners whether the connection is currently available.
 */
namespace de.cyteren.integration.uci.net.v21.client.events
{
    public delegate void ReceiveConnectionStateDlg(bool connectionAvailable);
}
