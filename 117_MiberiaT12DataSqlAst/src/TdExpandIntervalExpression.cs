/*
 * Abstract common base for the expand-interval nodes; the anchor and literal node classes derive
 * from it, and it holds no children of its own, so each constructor only forwards its arguments to
 * TdCompound.
 */
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;


namespace Miberia.T12Data.Sql.Ast
{
    public abstract class TdExpandIntervalExpression : TdCompound
    {
        #region Constants

        
        /// <summary>
        /// Name of the node
        /// </summary>
        public new const string NodeName = "ExpandIntervalExpression";

        #endregion

        #region Constructors

        
        /// <summary>
        /// Subclasses call this with 0 from their location-free constructors; the int is never read
        /// and only selects this overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdExpandIntervalExpression(
            
            int __filler
)
            : base(0)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdExpandIntervalExpression(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdExpandIntervalExpression(Sequence<PlainAtom> text) : base(text) {
        }

        /// <summary>
        /// Builds an error node: unlike the two-argument overload, this one always passes isError
        /// as true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdExpandIntervalExpression(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
        }

        [ExcludeFromCodeCoverage]
        protected TdExpandIntervalExpression(PlainAtom node)
            : base(node)
        {
        }
        
        
        #endregion Constructors
    }
}
