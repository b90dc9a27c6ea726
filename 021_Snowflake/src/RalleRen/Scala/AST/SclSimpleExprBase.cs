namespace Snowflake.SnowConvert.Scala.AST
{
    /// <summary>
    /// SimpleExprBase compound.
    /// </summary>
    public abstract class SclSimpleExprBase : SclCompound
    {
        /// <summary>
        /// The chain of trailing parts shared by all simple expressions. Non-null on validated
        /// nodes; it may be empty.
        /// </summary>
        [Zenletia.Common.AST.Compound.Last]
        public readonly Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Scala.AST.SclTailExpr> TailExpr;

        /// <summary>
        /// The name of this node, i.e. "SimpleExprBase".
        /// </summary>
        public new const string NodeName = "SimpleExprBase";
        /// <summary>
        /// Initializes a new instance of the <see cref="SclSimpleExprBase"/> class.
        /// Not intended to be called directly from user code.
        /// </summary>
        /// <param name="tailExpr">Initial value of the <see cref="TailExpr"/> member.</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclSimpleExprBase(Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Scala.AST.SclTailExpr> tailExpr
                , int __filler
                ) : base(0)
        {
            // No null check here; subclasses validate before reaching this constructor.
            TailExpr = tailExpr;
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="SclSimpleExprBase"/> class.
        /// Not intended to be called directly from user code.
        /// </summary>
        /// <param name="tailExpr">Initial value of the <see cref="TailExpr"/> member.</param>
        /// <param name="locationInfo"></param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclSimpleExprBase(
                        ref Zenletia.Common.AST.LocationInfo locationInfo,
                Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Scala.AST.SclTailExpr> tailExpr) : base(ref locationInfo, false)
        {
            // Passes false for isError, so nodes created through this path are never error nodes.
            TailExpr = tailExpr;
        }

        /// <summary>
        /// Reserved for internal use.
        /// </summary>
        /// <param name="locationInfo"></param>
        /// <param name="isError"></param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclSimpleExprBase(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="SclSimpleExprBase"/> class.
        /// Use only for error nodes.
        /// </summary>
        /// <param name="text">Atoms captured while parsing text that is not part of a valid node.</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclSimpleExprBase(
            Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text)
        { }

        /// <summary>
        /// Reserved for internal use.
        /// </summary>
        /// <param name="locationInfo"></param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclSimpleExprBase(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="SclSimpleExprBase"/> class.
        /// Temporarily here to work around issue in generated code when no field or list exists.
        /// </summary>
        /// <param name="node"></param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclSimpleExprBase(Zenletia.Common.AST.PlainAtom node) : base(node)
        {

        }
        /// <summary>
        /// Returns one expression per call in the tail, each ending at that call. Whether the bare
        /// leading element is included depends on the subclass.
        /// </summary>
        public abstract SclSimpleExprBase[] SubExprs();

        /// <summary>
        /// Returns the expression ending at the given part, or null when expr is not in the chain.
        /// </summary>
        public abstract SclSimpleExprBase SubExpr(SclTailExpr expr);

        /// <summary>
        /// Reserved for internal use.
        /// Called by Copy.
        /// </summary>
        /// <param name="tailExpr"></param>
        /// <param name="trackerTokenSource"></param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected abstract SclSimpleExprBase CopySimpleExprBase(Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Scala.AST.SclTailExpr> tailExpr, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource);
        /// <summary>
        /// Copies this SimpleExprBase, optionally replacing children.
        /// </summary>
        /// <param name="tailExpr"></param>
        /// <param name="trackerTokenSource">Instance that manages copy tracking scopes.</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SclSimpleExprBase Copy(Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Scala.AST.SclTailExpr> tailExpr = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null) => CopySimpleExprBase(tailExpr, trackerTokenSource);
    }
}
