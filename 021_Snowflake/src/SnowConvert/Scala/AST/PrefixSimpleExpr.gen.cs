using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using static Zenletia.Common.AST.Compound;

namespace Snowflake.SnowConvert.Scala.AST
{
    /// <summary>
    /// Creates a new instance of a derived type of <see cref="SclPrefixExpr"/>.
    /// <para>SclPrefixExpr = "PrefixExpr" ;</para>
    /// </summary>
    /// <param name="expr">Value for the <see cref="Expr" /> member of type <see cref="SclSimpleExprBase" />.</param>
    [CodelyzerSuppression("CDZ-0004")]
    public abstract partial class SclPrefixExpr : SclInfixExpr
    {
        /// <summary>
        /// Hides the inherited NodeName. The constant that gets resolved depends on the static type
        /// it is accessed through, not on the runtime type.
        /// </summary>
        public new const string NodeName = "PrefixExpr" ;
        /// <summary>
        /// Member accessor for property "Expr", which has type <see cref="SclSimpleExprBase" />.
        /// </summary>
        [LastAttribute]
        public readonly SclSimpleExprBase Expr ;
        /// <summary>
        /// Each concrete subclass implements this so that Copy on the abstract type returns a node
        /// of the same concrete kind. A null expr keeps the existing Expr.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected abstract SclPrefixExpr CopyPrefixExpr(SclSimpleExprBase expr, ICopyTrackerTokenSource trackerTokenSource);
        /// <inheritdoc/>
        public override string GetName() => Expr.GetName();
        /// <summary>
        /// Creates a copy of the current node and replaces the specified members.
        /// </summary>
        /// <param name="expr">Value for the property <see cref="Expr" /> on the new instance if it is not <b>null</b>; previous code otherwise.</param>
        [ExcludeFromCodeCoverage]
        public SclPrefixExpr Copy(SclSimpleExprBase expr = null, ICopyTrackerTokenSource trackerTokenSource = null) => CopyPrefixExpr(expr, trackerTokenSource);

        #region Constructors

        /// <summary>Initializes a new instance of the derived type of <see cref="SclPrefixExpr"/> as a placeholder for deserialization.</summary>
        /// <param name="__filler">Unused argument.</param>
        [ExcludeFromCodeCoverage]
        protected SclPrefixExpr(SclSimpleExprBase expr, int __filler) : base(0)
        {
            // The deserialization path assigns Expr without any null check. Validation only
            // happens in the derived constructors that call MemberValidation.
            this.Expr = expr;
        }

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected SclPrefixExpr(ref Zenletia.Common.AST.LocationInfo locationInfo, SclSimpleExprBase expr)
            : base(ref locationInfo, false)
        {
            // Unlike the deserialization constructor, this one passes isError false, so nodes
            // built here are never marked as error nodes.
            this.Expr = expr;
        }

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected SclPrefixExpr(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected SclPrefixExpr(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            : base(text)
        {
        }

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected SclPrefixExpr(ref Zenletia.Common.AST.LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected SclPrefixExpr(Zenletia.Common.AST.PlainAtom node) : base(node)
        {
        }

        #endregion
    }
}
