// Added: the first commit uses this node class (the base of VtAbsoluteOperator, VtCubeRootOperator,
// VtFactorialPrefixOperator and VtSquareRootOperator; VtConstants.UnaryOperatorBase, the delegate
// provider and the matchers) but does not hold it; written from its callers, in the form of
// VtBinaryOperatorBase.
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Vt.Sql.Ast
{
    /// <summary>
    /// Generated class for node type UnaryOperatorBase: a prefix operator applied to one expression.
    /// </summary>
    public abstract class VtUnaryOperatorBase : SqlExpr, IVtAst
    {
        /// <summary>
        /// Read-only field containing the Operator member of the node.
        /// </summary>
        public readonly VtOperator Operator;

        /// <summary>
        /// Read-only field containing the Expr member of the node.
        /// </summary>
        public readonly SqlExpr Expr;

        /// <summary>
        /// Name of the node.
        /// </summary>
        public const string NodeName = "UnaryOperatorBase";

        private static readonly Nil InitToken;

        static VtUnaryOperatorBase()
        {
            InitToken = VtLanguageServices.InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected VtUnaryOperatorBase(VtOperator @operator, SqlExpr expr, int __filler)
            : base(0)
        {
            _ = InitToken;
            Operator = @operator;
            Expr = expr;
        }

        [ExcludeFromCodeCoverage]
        protected VtUnaryOperatorBase(ref LocationInfo locationInfo, VtOperator @operator, SqlExpr expr)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            Operator = @operator;
            Expr = expr;
        }

        [ExcludeFromCodeCoverage]
        protected VtUnaryOperatorBase(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected VtUnaryOperatorBase(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected VtUnaryOperatorBase(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected VtUnaryOperatorBase(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        /// <summary>
        /// A prefix operator binds as a unary operator.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Precedence Precedence => Precedence.Unary;

        [ExcludeFromCodeCoverage]
        public VtUnaryOperatorBase Copy(SqlExpr expr = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            return CopyUnaryOperatorBase(expr, trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        protected abstract VtUnaryOperatorBase
            CopyUnaryOperatorBase(SqlExpr expr, ICopyTrackerTokenSource trackerTokenSource);

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get { return VtLanguageServices.Instance; }
        }
    }
}
