/*
 * Abstract base for the node that a range expression holds as its values child. Its constructors
 * only forward to SqlCompound, and the overload taking a lone LocationInfo always marks the node
 * as an error. Each constructor reads InitToken, so the static setup of the language services has
 * run before any node exists. Services ties every such node to TdLanguageServices.
 */
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;

using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    public abstract class TdAbstractRangeExpression : SqlCompound, IT12DataAst
    {
        public const string NodeName = "AbstractRangeExpression";

        static readonly Zenletia.Common.Nil InitToken = TdLanguageServices.InitToken;

        [ExcludeFromCodeCoverage]
        protected TdAbstractRangeExpression(int __filler) : base(0)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TdAbstractRangeExpression(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TdAbstractRangeExpression(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TdAbstractRangeExpression(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TdAbstractRangeExpression(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get
            {
                return TdLanguageServices.Instance;
            }
        }
    }
}
