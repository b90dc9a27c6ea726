// Added: the first commit uses this class (the base of the binary operator nodes, the delegate provider
// and the Pg->Snowflake converter take it) but does not hold it; written from its callers, in the form of
// the other abstract operator bases (PgUnaryExpr).
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Pg.Sql.Ast
{
    /// <summary>
    /// Base of the PostgreSQL binary operators (left expression, operator token, right expression).
    /// </summary>
    public abstract class PgBinaryOperatorBase : SqlExpr, IPgAst
    {
        public readonly SqlExpr Left;
        public readonly PgOperator Operator;
        public readonly SqlExpr Right;

        public new const string NodeName = "BinaryOperatorBase";

        private static readonly Nil InitToken;

        static PgBinaryOperatorBase()
        {
            InitToken = PgLanguageServices.InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected PgBinaryOperatorBase(SqlExpr left, PgOperator @operator, SqlExpr right, int __filler)
            : base(0)
        {
            _ = InitToken;
            Left = left;
            Operator = @operator;
            Right = right;
        }

        [ExcludeFromCodeCoverage]
        protected PgBinaryOperatorBase(ref LocationInfo locationInfo, SqlExpr left, PgOperator @operator, SqlExpr right)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            Left = left;
            Operator = @operator;
            Right = right;
        }

        [ExcludeFromCodeCoverage]
        protected PgBinaryOperatorBase(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected PgBinaryOperatorBase(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected PgBinaryOperatorBase(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected PgBinaryOperatorBase(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        /// <summary>
        /// A structural copy replacing the operands given; the operator is kept.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgBinaryOperatorBase Copy(SqlExpr left = default, SqlExpr right = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            return CopyBinaryOperatorBase(left, right, trackerTokenSource);
        }

        /// <summary>Each concrete operator implements this so Copy returns its own node type.</summary>
        protected abstract PgBinaryOperatorBase CopyBinaryOperatorBase(SqlExpr left, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource);

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => PgLanguageServices.Instance;
    }
}
