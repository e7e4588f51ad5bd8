namespace ZusiFahrpultLib
{
    /// <summary>
    /// This class wraps a <see cref="ZProgID"/> together with its
    /// parameter. <see cref="IdValuePair{T}.Value"/> may be null,
    /// use <see cref="ValueType"/> to figure
    /// out its type if you're refleshioning. Stuff.
    /// </summary>
    public class ProgIdValuePair : IdValuePair<ZProgID>
    {
        /// <summary>
        /// Read-only; the ID is fixed by the constructor and kept in the base field.
        /// </summary>
        public ZProgID ID
        {
            get => _id;
        }

        /// <summary>
        /// Value may be null, which leaves ValueType null as well.
        /// </summary>
        public ProgIdValuePair(ZProgID id, object value) : base(id, value) { }
    }
}
