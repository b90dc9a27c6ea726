/*
 * Exceptions used by the interop types: InteropException is the base, and both EnumException forms
 * report a variant mismatch, with the generic form also keeping the value.
 */
using System;

namespace Snowflake.SnowConvert.CodeUnitRegistry
{

    public class EnumException : InteropException
    {
        public EnumException() : base("Enum variant mismatch.")
        {
        }
    }

    public class EnumException<T> : InteropException
    {
        public EnumException(T t) : base("Enum variant mismatch.")
        {
            Value = t;
        }

        public T Value { get; }
    }

    public class InteropException : Exception
    {
        public InteropException(string text) : base(text)
        {
        }
    }
}
