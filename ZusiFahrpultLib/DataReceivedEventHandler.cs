/*
 * Handler signature for received data, with sender and DataReceivedEventArgs.
 */
namespace ZusiFahrpultLib
{
    public delegate void DataReceivedEventHandler(object sender, DataReceivedEventArgs e);
}
