/*
 * Abstract base for return-type nodes. It adds no fields or slots of its own and only forwards
 * each constructor form to SqlCompound. Subclasses can therefore build normal nodes through the
 * int filler overload, and error nodes from a location or from raw text.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
    public abstract class SqlReturnsType : SqlCompound
    {
        public new const string NodeName = "ReturnsType";

        [ExcludeFromCodeCoverage]
        protected SqlReturnsType(int __filler)
          : base(0)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlReturnsType(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlReturnsType(Sequence<PlainAtom> text)
          : base(text)
        {
        }

        /// <summary>
        /// The location-only form always passes true, which marks the node as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlReturnsType(ref LocationInfo locationInfo)
          : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlReturnsType(PlainAtom node)
          : base(node)
        {
        }
    }
}
