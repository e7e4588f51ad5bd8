namespace Solnetro
{
    public static class PathHelper
    {
        /// <summary>
        /// The values joined by the separator.
        /// </summary>
        public static string Explode(string[] values, string separator) => string.Join(separator, values);
    }
}
