/*
 * Handler signature for received program data, with sender and ProgDataReceivedEventArgs.
 */
namespace ZusiFahrpultLib
{
    public delegate void ProgDataReceivedEventHandler(object sender, ProgDataReceivedEventArgs e);
}
