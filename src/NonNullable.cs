/*
 * Holds a value that is never null; its constructor refuses null.
 */
using System;
namespace Lantenix.Common.NonNullable
{
    public class _<T>
    {
        public _(T value)
        {
            if (value == null) throw new ArgumentNullException(nameof(value));
            __ = value;
        }

        public T __ { get; }
    }
}
