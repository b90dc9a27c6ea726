/*
 * Defines the abstract base for two-operand expression nodes in the Hv SQL tree, holding a left
 * expression, an operator and a right expression in read-only fields that are set once in the
 * constructors. Copying goes through the public Copy method, which hands its arguments to the
 * subclass's CopyBinaryOperation, so each concrete operation decides how null arguments and the
 * copy tracker are treated. Every constructor reads the shared static InitToken, and the node
 * reports HvLanguageServices as its language services.
 */
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

using Miberia.AnsiSql.AST;

namespace Miberia.Hv.Sql.Ast
{
    /// <summary>
    /// Represents a binary operation node in the SQL Abstract Syntax Tree.
    /// </summary>
    public abstract class HvBinaryOperation : SqlExpr, IHvAst
    {
        #region Members
        /// <summary>
        /// Gets the SqlExpr representing the left side of the operation.
        /// </summary>
        public readonly SqlExpr Left;


        /// <summary>
        /// Gets the HvOperator representing the operation being performed.
        /// </summary>
        public readonly HvOperator Operator;


        /// <summary>
        /// Gets the SqlExpr representing the right side of the operation.
        /// </summary>
        public readonly SqlExpr Right;

        /// <summary>
        /// Filled by the static constructor from HvLanguageServices.InitToken, and that field
        /// access makes HvLanguageServices initialize before the first instance of this class is
        /// created.
        /// </summary>
        private static readonly Nil InitToken;

        #endregion

        #region Constructors
        [ExcludeFromCodeCoverage]
        protected abstract HvBinaryOperation CopyBinaryOperation(SqlExpr left, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource);

        /// <summary>
        /// Operator is not a parameter here, so this method has no argument for changing the
        /// operation; null left or right values are passed through unchanged for the subclass to
        /// interpret.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public HvBinaryOperation Copy(SqlExpr left = null, SqlExpr right = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            return CopyBinaryOperation(left, right, trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        protected HvBinaryOperation(SqlExpr left, HvOperator @operator, SqlExpr right, int __filler) : base(0)
        {
            _ = InitToken;

            this.Left = left;
            this.Operator = @operator;
            this.Right = right;
        }

        /// <summary>
        /// Builds a regular node by passing false as the error flag, while the location-only
        /// constructor below passes true and leaves all three operands null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected HvBinaryOperation(
                  ref LocationInfo locationInfo,
                  SqlExpr left,
                  HvOperator @operator,
                  SqlExpr right)
          : base(ref locationInfo, false)
        {
            _ = InitToken;

            this.Left = left;
            this.Operator = @operator;
            this.Right = right;
        }

        [ExcludeFromCodeCoverage]
        protected HvBinaryOperation(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected HvBinaryOperation(Sequence<PlainAtom> text)
          : base(text)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected HvBinaryOperation(ref LocationInfo locationInfo)
          : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected HvBinaryOperation(PlainAtom node)
          : base(node)
        {
            _ = InitToken;
        }

        static HvBinaryOperation()
        {
            InitToken = HvLanguageServices.InitToken;
        }

        #endregion

        #region Overriden
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get
            {
                return HvLanguageServices.Instance;
            }
        }

        #endregion
        /// <summary> Node name </summary>
        public const string NodeName = "BinaryOperation";
    }
}
