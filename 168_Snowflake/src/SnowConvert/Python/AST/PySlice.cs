/*
 * Serves as the abstract base for slice nodes and declares only constructors that forward to
 * PyCompound.
 */
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

namespace Snowflake.SnowConvert.Python.AST
{
    /// <summary>
    /// Slice base type.
    /// </summary>
    public abstract class PySlice
        : PyCompound
    {

        public const string NodeName = "Slice";


        [ExcludeFromCodeCoverage]
        protected PySlice(int __filler)
            : base(0)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PySlice(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PySlice(Sequence<PlainAtom> text)
          : base(text)
        {
        }

        /// <summary>
        /// Passes true for isError, so nodes built through this constructor are error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PySlice(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PySlice(PlainAtom node)
            : base(node)
        {
        }
    }
}
