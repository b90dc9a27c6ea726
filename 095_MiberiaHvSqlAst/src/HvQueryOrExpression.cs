/*
 * Abstract base with no children of its own for nodes that stand for a query or an expression;
 * HvQuery derives from it. Its constructors pass straight through to HvCompound, and the
 * location-only constructor marks the node as an error.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Hv.Sql.Ast
{
    public abstract class HvQueryOrExpression : HvCompound
    {
        public const string NodeName = "QueryOrExpression";

        [ExcludeFromCodeCoverage]
        protected HvQueryOrExpression(int __filler)
            : base(0)
        {
        }
        [ExcludeFromCodeCoverage]
        protected HvQueryOrExpression(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
        [ExcludeFromCodeCoverage]
        protected HvQueryOrExpression(Sequence<PlainAtom> text)
            : base(text)
        {
        }
        [ExcludeFromCodeCoverage]
        protected HvQueryOrExpression(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected HvQueryOrExpression(PlainAtom node)
            : base(node)
        {
        }
    }
}
