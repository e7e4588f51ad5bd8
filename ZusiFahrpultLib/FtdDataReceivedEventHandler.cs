/*
 * Handler signature for received FTD data, with sender and FtdDataReceivedEventArgs.
 */
namespace ZusiFahrpultLib
{
    public delegate void FtdDataReceivedEventHandler(object sender, FtdDataReceivedEventArgs e);
}
