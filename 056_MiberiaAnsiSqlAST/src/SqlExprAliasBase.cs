// ReSharper disable CheckNamespace

using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
    public abstract class SqlExprAliasBase : SqlExpr, ISqlColumnAlias
    {
        /// <summary>
        /// Set by the member constructors; the error-node and text constructors leave it null.
        /// </summary>
        public readonly SqlExpr Expr;
        public new const string NodeName = "ExprAliasBase";

        /// <summary>
        /// Each derived alias node supplies its own alias text.
        /// </summary>
        public abstract string GetAliasName();

        public SqlExpr GetExpression() => Expr;

        // Derived alias nodes implement this to provide a typed Copy.
        [ExcludeFromCodeCoverage]
        protected abstract SqlExprAliasBase CopyExprAliasBase(SqlExpr expr, ICopyTrackerTokenSource trackerTokenSource);

        /// <summary>
        /// Delegates to the derived class so callers get a copy of the concrete alias type; a null
        /// expr keeps the current expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlExprAliasBase Copy(SqlExpr expr = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            return CopyExprAliasBase(expr, trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        protected SqlExprAliasBase(SqlExpr expr, int __filler) : base(0)
        {
            Expr = expr;
        }

        /// <summary>
        /// Passes isError false, marking a regular node, unlike the location-only constructor that
        /// passes true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlExprAliasBase(ref LocationInfo locationInfo, SqlExpr expr) : base(ref locationInfo, false)
        {
            Expr = expr;
        }

        [ExcludeFromCodeCoverage]
        protected SqlExprAliasBase(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlExprAliasBase(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlExprAliasBase(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlExprAliasBase(PlainAtom node) : base(node)
        {
        }
    }
}
