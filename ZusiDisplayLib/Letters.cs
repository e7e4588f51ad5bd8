/*
 * Adds FirstLetter, which returns '_' for an empty string.
 */
namespace ZusiDisplayLib
{
    static class Letters
    {
        public static char FirstLetter(this string s)
        {
            if (s.Length <= 0)
                return '_';
            return s[0];
        }
    }
}
