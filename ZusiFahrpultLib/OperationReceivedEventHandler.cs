/*
 * Handler signature for received operations, with sender and OperationReceivedEventArgs.
 */
namespace ZusiFahrpultLib
{
    public delegate void OperationReceivedEventHandler(object sender, OperationReceivedEventArgs e);
}
