using System;

namespace ZusiFahrpultLib
{
    /// <summary>
    /// This is just a helper class that is part of <see cref="FtdIdValuePair"/>s
    /// and <see cref="ProgIdValuePair"/>s.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class IdValuePair<T>
        where T : Enum
    {
        protected T _id;

        /// <summary>
        /// Type of <see cref="Value"/>
        /// </summary>
        public Type ValueType { get; private set; }

        /// <summary>
        /// Value of the wrapped parameter. May be null.
        /// </summary>
        public object Value { get; private set; }

        public IdValuePair(T id, object value)
        {
            _id = id;
            ValueType = value?.GetType();
            Value = value;
        }

        /// <summary>
        /// Converts the stored value to V. An exact type match is cast directly; otherwise bool and
        /// other targets take separate paths.
        /// </summary>
        public V GetValue<V>()
        {
            if (ValueType == typeof(V))
                return (V)Value;

            if (typeof(V) == typeof(bool))
            {
                // For a bool target, a float counts as true when nonzero, e.g. 0.5f gives true.
                // Null and every other type give false rather than throwing.
                switch (Value)
                {
                    case bool b:
                        return (V)(object)b;
                    case float f:
                        return (V)(object)(f != 0);
                    default:
                        return (V)(object)false;
                }
            }

            // Convert.ChangeType throws when Value cannot be converted to V.
            return (V)Convert.ChangeType(Value, typeof(V));
        }
    }
}
