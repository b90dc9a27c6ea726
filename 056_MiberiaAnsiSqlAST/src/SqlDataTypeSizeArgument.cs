/*
 * Abstract base for a single size argument of a SQL data type, the node that SqlDataTypeSize holds
 * as its precision and scale. Subclasses supply GetPrecisionValue, whose text SqlDataTypeSize
 * parses with long.TryParse.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

using PlainAtom = Zenletia.Common.AST.PlainAtom;

namespace Miberia.AnsiSql.AST
{
    public abstract class SqlDataTypeSizeArgument : SqlCompound
    {
        public const string NodeName = "DataTypeSizeArgument";

        /// <summary>
        /// Text that does not parse as a long makes HasPrecision or HasScale false and the matching
        /// ITypeSize value -1.
        /// </summary>
        public abstract string  GetPrecisionValue();
        [ExcludeFromCodeCoverage]
        protected SqlDataTypeSizeArgument(int __filler)
            : base(0)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlDataTypeSizeArgument(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlDataTypeSizeArgument(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlDataTypeSizeArgument(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlDataTypeSizeArgument(PlainAtom node)
            : base(node)
        {
        }
    }
}
