using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Sql.Ast
{
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Miberia.AnsiSql.AST;
    using Zenletia.Common.Tools;

    /// <summary>
    /// <para>Represents a BinaryOperation operational SQL node within an ansi SQL recognised language AST.</para>
    /// <para>Compound type A</para>
    /// </summary>
    public abstract class TdBinaryOperation: SqlExpr
    {
        #region StaticNames
        /// <summary>
        /// Name for this node type.
        /// </summary>
        public const string NodeName = "BinaryOperation";
        #endregion
        #region Constructors
        #region Internal abstract Copying Methods
        [ExcludeFromCodeCoverage]
        protected abstract TdBinaryOperation CopyBinaryOperation(SqlExpr left, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource);
        #endregion
        #region Public Copying Methods
        [ExcludeFromCodeCoverage]
        public TdBinaryOperation Copy
        (
            SqlExpr left = null,
            SqlExpr right = null,
            ICopyTrackerTokenSource trackerTokenSource = null
        )
        {
            return CopyBinaryOperation(
                left: left,
                right: right,
                trackerTokenSource: trackerTokenSource
            );
        }
        #endregion
        #region Protected Constructors
#if !GLR
        [ExcludeFromCodeCoverage]
        protected TdBinaryOperation(SqlExpr left, TdOperator @operator, SqlExpr right, int unused)
            : base(0)
        {
            _ = InitToken;
            Left = left;
            Operator = @operator;
            Right = right;
        }
#endif
        [ExcludeFromCodeCoverage]
        protected TdBinaryOperation(ref LocationInfo locationInfo, SqlExpr left, TdOperator @operator, SqlExpr right)
            : base(ref locationInfo, isError: false)
        {
            _ = InitToken;
            Left = left;
            Operator = @operator;
            Right = right;
        }
        [ExcludeFromCodeCoverage]
        protected TdBinaryOperation(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { _ = InitToken; }
        [ExcludeFromCodeCoverage]
        protected TdBinaryOperation(Sequence<PlainAtom> text)
            : base(text) { _ = InitToken; }

        [ExcludeFromCodeCoverage]
        protected TdBinaryOperation(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true) { _ = InitToken; }
        [ExcludeFromCodeCoverage]
        protected TdBinaryOperation(PlainAtom node)
            : base(node) { _ = InitToken; }
        #endregion
        #endregion
        #region Children
        /// <summary>The left operand.</summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage(
            "Microsoft.Security",
            "CA2104:DoNotDeclareReadOnlyMutableReferenceTypes"
        )]
        public readonly SqlExpr Left;
        /// <summary>The operator applied to the operands.</summary>
        public readonly TdOperator Operator;
        /// <summary>The right operand.</summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage(
            "Microsoft.Security",
            "CA2104:DoNotDeclareReadOnlyMutableReferenceTypes"
        )]
        public readonly SqlExpr Right;
        #endregion
        #region Language Service

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            [ExcludeFromCodeCoverage]
            get { return TdLanguageServices.Instance; }
        }
        #endregion
        private static readonly Nil InitToken = TdLanguageServices.InitToken;
    }
    /// <summary>
    /// <para>Represents a CalculationOperation operational SQL node within an ansi SQL recognised language AST.</para>
    /// <para>Compound type B</para>
    /// </summary>
    public abstract class TdCalculationOperation: TdBinaryOperation
    {
        #region StaticNames
        /// <summary>
        /// Name for this node type.
        /// </summary>
        public const string NodeName = "CalculationOperation";
        #endregion
        #region Constructors
        #region Internal abstract Copying Methods
        [ExcludeFromCodeCoverage]
        protected abstract TdCalculationOperation CopyCalculationOperation(SqlExpr left, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource);
        #endregion
        #region Public Copying Methods
        [ExcludeFromCodeCoverage]
        public TdCalculationOperation Copy
        (
            SqlExpr left = null,
            SqlExpr right = null,
            ICopyTrackerTokenSource trackerTokenSource = null
        )
        {
            return CopyCalculationOperation(
                left: left,
                right: right,
                trackerTokenSource: trackerTokenSource
            );
        }
        #endregion
        #region Protected Constructors
#if !GLR
        [ExcludeFromCodeCoverage]
        protected TdCalculationOperation(SqlExpr left, TdOperator @operator, SqlExpr right, int unused)
            : base(left, @operator, right, 0) {}
#endif
        [ExcludeFromCodeCoverage]
        protected TdCalculationOperation(ref LocationInfo locationInfo, SqlExpr left, TdOperator @operator, SqlExpr right)
            : base(ref locationInfo, left, @operator, right) {}
        [ExcludeFromCodeCoverage]
        protected TdCalculationOperation(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) {}
        [ExcludeFromCodeCoverage]
        protected TdCalculationOperation(Sequence<PlainAtom> text)
            : base(text) {}

        [ExcludeFromCodeCoverage]
        protected TdCalculationOperation(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true) {}
        [ExcludeFromCodeCoverage]
        protected TdCalculationOperation(PlainAtom node)
            : base(node) {}
        #endregion
        #endregion
    }
}
