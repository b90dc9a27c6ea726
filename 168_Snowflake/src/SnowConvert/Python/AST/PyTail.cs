/*
 * Serves as the abstract base for Python tail nodes and passes every construction path straight
 * through to PyCompound.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;


namespace Snowflake.SnowConvert.Python.AST
{
    public abstract class PyTail : PyCompound
    {
        [ExcludeFromCodeCoverage]
        protected PyTail(int __filler)
            : base(0)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyTail(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            
        }

        [ExcludeFromCodeCoverage]
        protected PyTail(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Always creates an error node by passing true to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyTail(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyTail(PlainAtom node)
            : base(node)
        {
            
        }

        /// <summary>
        /// Hides the inherited NodeName with this base's own node name.
        /// </summary>
        public new const string NodeName = "Tail";
    }
}
