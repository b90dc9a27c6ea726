using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Python.AST
{
    /// <summary>
    /// Definition of the Python node DelTarget.
    /// Children:
    /// Decisions:
    /// Others: 
    /// </summary>
    [RulePascalCase]
    public abstract class PyDelTarget : PyCompound
    {
        /// <summary>
        /// Abstract base for delete targets. It declares no members or slots of its own, so the
        /// subclasses supply all of them.
        /// </summary>
        public const string NodeName = "DelTarget";

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyDelTarget(int __filler) // This order of arguments is used by the factory
            : base(0)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyDelTarget(ref LocationInfo locationInfo, bool isError) : base(ref  locationInfo, isError) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyDelTarget(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// A location alone always marks the node as an error.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyDelTarget(ref LocationInfo locationInfo) : base(ref  locationInfo, true) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyDelTarget(PlainAtom node) : base(node) { }

    } // class PyDelTarget
} // namespace Snowflake.SnowConvert.Python.AST
