/*
 * Base class for PostgreSQL unary expression nodes: it holds the operator and its operand and sets
 * their precedence to Unary. Derived nodes supply the concrete copy through CopyUnaryExpr. Every
 * instance constructor reads InitToken, which the static constructor takes from
 * PgLanguageServices.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

using ZenletiaToken = Zenletia.Common.Tools.ICopyTrackerTokenSource;

using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using AST = Miberia.AnsiSql.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Pg.Sql.Ast
{
    /// <summary>
    /// A base class for unary expressions. See `UnaryExprSymbol` for operators.
    /// </summary>
    public abstract class PgUnaryExpr : AST.SqlExpr
    {
        /// <summary>The operator for this unary expression.</summary>
        public readonly PgOperator Operator;
        /// <summary>The unary operator, applied to the expression <c>Expr</c></summary>
        public readonly AST.SqlExpr Expr;
    
        /// <summary>Marks the Node type as `PgUnaryExpr`</summary>
            public new const string NodeName = "UnaryExpr";
    
        /// <summary>
        /// Each derived node implements this to return a copy of its own type; Copy forwards here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected abstract PgUnaryExpr CopyUnaryExpr(AST.SqlExpr expr, ZenletiaToken trackerTokenSource);
    
        /// <summary>
        /// Sets the binding strength for every derived unary node unless one overrides it.
        /// </summary>
        protected override AST.Precedence Precedence { get { return AST.Precedence.Unary; } }
    
        [ExcludeFromCodeCoverage]
        public PgUnaryExpr Copy(AST.SqlExpr expr = null, ZenletiaToken trackerTokenSource = null)
        {
            // A null expr is passed on unchanged, and the derived CopyUnaryExpr decides whether
            // that keeps the current operand.
            return CopyUnaryExpr(expr, trackerTokenSource);
        }
    
        /// <summary>
        /// Assigned once by the static constructor; the instance constructors only read it and
        /// discard the value.
        /// </summary>
        private static readonly Zenletia.Common.Nil InitToken;

        /// <summary>
        /// Stores both children as given, with no null check; derived filler overloads chain to it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgUnaryExpr(PgOperator @operator, AST.SqlExpr expr, int __filler)
            : base(0)
        {
            Zenletia.Common.Nil unused = PgUnaryExpr.InitToken;
            Operator = @operator;
            Expr = expr;
        }
    
        /// <summary>
        /// Stores both children with a source location and passes false as the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgUnaryExpr(ref LocationInfo locationInfo, PgOperator @operator, AST.SqlExpr expr)
            : base(ref locationInfo, false)
        {
            Zenletia.Common.Nil unused = PgUnaryExpr.InitToken;
            Operator = @operator;
            Expr = expr;
        }
    
        /// <summary>
        /// Leaves both children unset and passes the caller's error flag to the base class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgUnaryExpr(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
                                Zenletia.Common.Nil unused = PgUnaryExpr.InitToken;
        }
    
        [ExcludeFromCodeCoverage]
        protected PgUnaryExpr(Sequence<PlainAtom> text)
            : base(text)
        {
                                Zenletia.Common.Nil unused = PgUnaryExpr.InitToken;
        }
    
        [ExcludeFromCodeCoverage]
        protected PgUnaryExpr(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
                                Zenletia.Common.Nil unused = PgUnaryExpr.InitToken;
        }
    
        [ExcludeFromCodeCoverage]
        protected PgUnaryExpr(PlainAtom node)
            : base(node)
        {
                                Zenletia.Common.Nil unused = PgUnaryExpr.InitToken;
        }

        /// <summary>
        /// Every derived unary node reports the PostgreSQL language services.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return PgLanguageServices.Instance; } }

        /// <summary>
        /// Reads PgLanguageServices.InitToken, so that class is initialized before the first unary
        /// expression node is created.
        /// </summary>
        static PgUnaryExpr()
        {
            InitToken = PgLanguageServices.InitToken;
        }
    }
}
