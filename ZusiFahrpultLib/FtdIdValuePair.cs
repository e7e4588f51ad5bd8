namespace ZusiFahrpultLib
{
    /// <summary>
    /// This class wraps a <see cref="ZFtdID"/> together with its
    /// parameter. <see cref="Value"/> may be null, use <see cref="ValueType"/> to figure
    /// out its type if you're refleshioning. Stuff.
    /// </summary>
    public class FtdIdValuePair : IdValuePair<ZFtdID>
    {
        /// <summary>
        /// Read-only; the ID is fixed by the constructor and kept in the base field.
        /// </summary>
        public ZFtdID ID
        {
            get => _id;
        }

        public FtdIdValuePair(ZFtdID id, object value) : base(id, value) { }
    }
}
