/*
 * Abstract base for the option nodes that carry a single clause child. It adds no members, and
 * each constructor passes straight to SqlCompound, keeping the normal, error, text-based and
 * PlainAtom construction paths.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
    public abstract class SqlUpdateOption : SqlCompound
    {

        public const string NodeName = "UpdateOption";

        [ExcludeFromCodeCoverage]
        protected SqlUpdateOption(int __filler) : base(0)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlUpdateOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlUpdateOption(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlUpdateOption(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlUpdateOption(PlainAtom node) : base(node)
        {
        }
    }
}
