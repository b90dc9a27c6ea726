/*
 * Serves as the abstract base for the CommonQuoteOption variants, such as TdsCommonQuoteNo, and
 * holds no members of its own. Each constructor forwards to TdsCompound, and the location-only
 * overload passes true, producing an error node.
 */
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Script.Ast
{
    /// <summary>
    /// Ast node for symbol CommonQuoteOption
    /// </summary>
    public abstract class TdsCommonQuoteOption : TdsCompound
    {
        public const string NodeName = "CommonQuoteOption";

        /// <summary>
        /// Chained with 0 by subclass constructors such as TdsCommonQuoteNo's unvalidated overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsCommonQuoteOption(int __filler)
            : base( 0)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsCommonQuoteOption(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsCommonQuoteOption(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsCommonQuoteOption(ref LocationInfo locationInfo)
            : this(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsCommonQuoteOption(PlainAtom node)
            : base(node)
        {
        }
    }
}
