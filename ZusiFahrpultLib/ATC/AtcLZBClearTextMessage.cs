/*
 * Clear text message availability 0 to 3, with NotPossible as the zero default.
 */
namespace ZusiFahrpultLib.ATC
{
    public enum AtcLZBClearTextMessage
    {
        NotPossible = 0,
        PossibleButInactive = 1,
        /// <summary>
        /// e.g. 699
        /// </summary>
        Active = 2,
        ClearTextOnly = 3,
    }
}
