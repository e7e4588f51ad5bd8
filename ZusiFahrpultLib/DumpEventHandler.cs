/*
 * Handler signature for dump events, with sender and DumpEventArgs.
 */
namespace ZusiFahrpultLib
{
    public delegate void DumpEventHandler(object sender, DumpEventArgs e);
}
