/*
 * Signature for handlers that receive beacon reception event arguments.
 */
namespace Solnetro.WPF.Network
{
    public delegate void BeaconSignalReceivedEventHandler(object sender, BeaconSignalReceivedEventArgs e);
}
