using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// Node type for ast node
    /// SqlCast
    /// 
    /// Abstract class
    /// </summary>
    public abstract class SqlCast : SqlExpr, ISqlExplicitTypedNode
    {
        /// <summary>
        /// Name for node
        /// SqlCast
        /// </summary>
        public new const string NodeName = "Cast";

        #region ISqlExplicitTypedNode implementation

        /// <summary>
        /// Determines if the node allows dec floats included within secondary nodes
        /// </summary>
        /// <remarks>
        /// This is set to true since <see cref="SqlCast"/> has a primary node that will be mostly copied 
        /// rather than being evaluated.
        /// </remarks>
        public bool AllowsDecFloatTypeInSF => true;

        #endregion

        /// <summary>
        /// The int argument only picks this overload apart from the others; derived cast nodes use
        /// it for the unvalidated construction path.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlCast(int __filler) : base(0)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlCast(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlCast(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// This overload always marks the node as an error node, for casts that failed to parse at
        /// the given location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlCast(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlCast(PlainAtom node) : base(node)
        {
        }
    }
}
