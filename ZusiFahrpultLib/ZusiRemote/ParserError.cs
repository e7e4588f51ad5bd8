/*
 * NoError is 0; the members after it are implicitly 1 and 2.
 */
namespace ZusiFahrpultLib.ZusiRemote
{
    public enum ParserError
    {
        NoError = 0,

        EndOfNodeExpected,
        AttributeTypeMismatch_,
    }
}
