/*
 * Signature for events raised with a sender and a ClientEventArgs carrying two payloads.
 */
namespace TrackerConnector
{
    public delegate void ClientEventHandler(object sender, ClientEventArgs e);
}
