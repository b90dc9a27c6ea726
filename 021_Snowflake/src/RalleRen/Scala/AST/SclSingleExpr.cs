namespace Snowflake.SnowConvert.Scala.AST
{
    /// <summary>
    /// SingleExpr compound.
    /// </summary>
    public abstract class SclSingleExpr : SclCompound
    {
        /// <summary>
        /// The name of this node, i.e. "SingleExpr".
        /// </summary>
        public new const string NodeName = "SingleExpr";
        /// <summary>
        /// Initializes a new instance of the <see cref="SclSingleExpr"/> class.
        /// Not intended to be called directly from user code.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclSingleExpr(int __filler) : base(0)
        {
            
        }

        /// <summary>
        /// Reserved for internal use.
        /// </summary>
        /// <param name="locationInfo"></param>
        /// <param name="isError"></param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclSingleExpr(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="SclSingleExpr"/> class.
        /// Use only for error nodes.
        /// </summary>
        /// <param name="text">Atoms captured while parsing text that is not part of a valid node.</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclSingleExpr(
            Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text)
        { }

        /// <summary>
        /// Reserved for internal use.
        /// </summary>
        /// <param name="locationInfo"></param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclSingleExpr(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="SclSingleExpr"/> class.
        /// Temporarily here to work around issue in generated code when no field or list exists.
        /// </summary>
        /// <param name="node"></param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclSingleExpr(Zenletia.Common.AST.PlainAtom node) : base(node)
        {

        }
        /// <summary>
        /// Get name of the SingleExpr. only use on simple Expr.
        /// </summary>
        /// <returns>SimpleExpr's name</returns>
        public virtual string[] GetNames() { return []; }
        /// <summary>
        /// Precedence of the SingleExpr when it represents an operator.
        /// </summary>
        internal virtual SclPrecedence Precedence
            => SclPrecedence.Max;
    }
}
