using Zenletia.Common.AST;

namespace Miberia.T12Data.Script.Ast
{
    /// <summary>
    /// TdsTPumpDmlLabelAction 
    /// </summary>    
    public abstract class TdsTPumpDmlLabelAction : TdsStat, ITPump
    {
        /// <summary>
        /// So it can be searched in the AST as a unique node.
        /// This value should never change for this node type.
        /// </summary>
        public const string NodeName = "TPumpDmlLabelAction";

        /// <summary>
        /// Used by subclasses to build a valid node; the int only tells this overload apart from
        /// the others.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdsTPumpDmlLabelAction(int __filler)
          :base(0)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdsTPumpDmlLabelAction(ref LocationInfo locationInfo, bool isError) 
          : base(ref locationInfo, isError)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdsTPumpDmlLabelAction(Sequence<PlainAtom> text) 
          : base(text)
        {
        }

        /// <summary>
        /// Creates an error node, because isError is always passed as true here.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdsTPumpDmlLabelAction(ref LocationInfo locationInfo) 
          : base(ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdsTPumpDmlLabelAction(PlainAtom node) 
          : base(node)
        {
        }

    }
}
