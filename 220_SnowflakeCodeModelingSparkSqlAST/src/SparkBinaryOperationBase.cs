/*
 * Abstract base for Spark binary operation expressions that holds a left operand, an operator and
 * a right operand as read-only fields and reports SparkLanguageServices as its services. Concrete
 * subclasses supply copying through CopyBinaryOperationBase, which the public Copy forwards to.
 * Every constructor reads InitToken first, so the static constructor has copied
 * SparkLanguageServices.InitToken before any base class state is used.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Snowflake.CodeModeling.Spark.Sql.AST
{
    public abstract class SparkBinaryOperationBase : SqlExpr, ISparkAst
    {
        /// <summary>
        /// Subclasses rebuild themselves with the given operands. Copy passes nulls through
        /// unchanged, so each override decides how a null argument is treated.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected abstract SparkBinaryOperationBase CopyBinaryOperationBase(SqlExpr left, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource);

        [ExcludeFromCodeCoverage]
        public SparkBinaryOperationBase Copy(
            SqlExpr left = null,
            SqlExpr right = null,
            ICopyTrackerTokenSource trackerTokenSource = null) => CopyBinaryOperationBase(left, right, trackerTokenSource);

        [ExcludeFromCodeCoverage]
        protected SparkBinaryOperationBase(SqlExpr left, SparkOperator @operator, SqlExpr right, int __filler) : base(0)
        {
            // Reading the static field makes the type initializer run, which pulls in
            // SparkLanguageServices.InitToken before the fields are set.
            _ = InitToken;
            Left = left;
            Operator = @operator;
            Right = right;
        }

        [ExcludeFromCodeCoverage]
        protected SparkBinaryOperationBase(ref Zenletia.Common.AST.LocationInfo locationInfo, SqlExpr left, SparkOperator @operator,
            SqlExpr right) : base(ref locationInfo, false)
        {
            _ = InitToken;
            Left = left;
            Operator = @operator;
            Right = right;
        }

        /// <summary>
        /// Only the error flag and location are set here, so Left, Operator and Right stay null or
        /// default.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkBinaryOperationBase(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(
            ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected SparkBinaryOperationBase(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Passes isError as true, so this always produces an error node with no operands.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkBinaryOperationBase(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected SparkBinaryOperationBase(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => SparkLanguageServices.Instance;

        public readonly SqlExpr Left;
        public readonly SparkOperator Operator;
        public readonly SqlExpr Right;
        public const string NodeName = "BinaryOperationBase";

        private static readonly Nil InitToken;

        static SparkBinaryOperationBase()
        {
            InitToken = SparkLanguageServices.InitToken;
        }
    }
}
