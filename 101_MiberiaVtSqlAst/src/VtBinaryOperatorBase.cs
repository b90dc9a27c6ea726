using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Vt.Sql.Ast
{
    /// <summary>
    /// Generated class for node type BinaryOperatorBase.
    /// </summary>
    public abstract class VtBinaryOperatorBase : SqlExpr, IVtAst
    {
        /// <summary>
        /// Read-only field containing the Left member of the node.
        /// </summary>
        public readonly SqlExpr Left;

        /// <summary>
        /// Read-only field containing the Operator member of the node.
        /// </summary>
        public readonly VtOperator Operator;

        /// <summary>
        /// Read-only field containing the Right member of the node.
        /// </summary>
        public readonly SqlExpr Right;

        /// <summary>
        /// Name of the node.
        /// </summary>
        public const string NodeName = "BinaryOperatorBase";

        /// <summary>
        /// Reading the shared token in the static constructor makes VtLanguageServices initialize
        /// before any derived node exists.
        /// </summary>
        private static readonly Nil InitToken;

        static VtBinaryOperatorBase()
        {
            InitToken = VtLanguageServices.InitToken;
        }

        /// <summary>
        /// Constructs a new VtBinaryOperatorBase node.
        /// </summary>
        /// <param name="left">Value to set the Left member to.</param>
        /// <param name="operator">Value to set the Operator member to.</param>
        /// <param name="right">Value to set the Right member to.</param>
        /// <param name="__filler"> Dummy parameter to allow for calls to this constructor with null values.</param>
        [ExcludeFromCodeCoverage]
        protected VtBinaryOperatorBase
            (SqlExpr left, VtOperator @operator, SqlExpr right, int __filler)
        	: base (0)
        {
            // Forces the static constructor before the node is used. The filler overload takes
            // members without null checks, so derived types must validate them.
            _ = InitToken;
            Left = left;
            Operator = @operator;
            Right = right;
        }
        /// <summary>
        /// Constructs a new VtBinaryOperatorBase node.
        /// </summary>
        /// <param name="left">Value to set the Left member to.</param>
        /// <param name="operator">Value to set the Operator member to.</param>
        /// <param name="right">Value to set the Right member to.</param>
        /// <param name="locationInfo">The location information.</param>
        [ExcludeFromCodeCoverage]
        protected VtBinaryOperatorBase
            (ref LocationInfo locationInfo, SqlExpr left, VtOperator @operator, SqlExpr right)
        	: base(ref locationInfo, false)
        {
            _ = InitToken;
            Left = left;
            Operator = @operator;
            Right = right;
        }
        /// <summary>
        /// Error-node constructors leave Left, Operator and Right null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected VtBinaryOperatorBase(ref LocationInfo locationInfo, bool isError)
        	: base(ref locationInfo, isError)
        {
            _ = InitToken;
        }
        [ExcludeFromCodeCoverage]
        protected VtBinaryOperatorBase(Sequence<PlainAtom> text)
        	: base(text)
        {
            _ = InitToken;
        }
        /// <summary>
        /// The location-only overload always marks the node as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected VtBinaryOperatorBase(ref LocationInfo locationInfo)
        	: base(ref locationInfo, true)
        {
            _ = InitToken;
        }
        [ExcludeFromCodeCoverage]
        protected VtBinaryOperatorBase(PlainAtom node)
        	: base(node)
        {
            _ = InitToken;
        }

        /// <summary>
        /// A null left or right means keep the current operand. The operator cannot be changed
        /// through this method, and the concrete subclass decides the resulting type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public VtBinaryOperatorBase Copy(SqlExpr left = null, SqlExpr right = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
        	return CopyBinaryOperatorBase(left, right, trackerTokenSource);
        }
        [ExcludeFromCodeCoverage]
        protected abstract VtBinaryOperatorBase
            CopyBinaryOperatorBase(SqlExpr left, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource);

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get { return VtLanguageServices.Instance; }
        }
    }
}
