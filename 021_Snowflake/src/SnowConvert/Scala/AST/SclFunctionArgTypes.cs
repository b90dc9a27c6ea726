/*
 * Abstract base for function-argument-type nodes. Its constructors only forward their arguments to
 * SclCompound. Each concrete subclass must implement GetTypeParamNames, which returns the declared
 * type parameter names as an IEnumerable<string>.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
namespace Snowflake.SnowConvert.Scala.AST
{
    public abstract class SclFunctionArgTypes : SclCompound
    {
        public const string NodeName = "FunctionArgTypes";
        /// <summary>
        /// The filler-only overload passes 0 to the base, the same chain the concrete nodes'
        /// unlocated constructors use.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclFunctionArgTypes(int __filler)
            : base(0)
        {
        }
        [ExcludeFromCodeCoverage]
        protected SclFunctionArgTypes(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
        [ExcludeFromCodeCoverage]
        protected SclFunctionArgTypes(Sequence<PlainAtom> text)
            : base(text)
        {
        }
        /// <summary>
        /// This overload always passes isError true; subclasses use it to build error nodes at a
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclFunctionArgTypes(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }
        /// <summary>
        /// Wraps a single plain atom through SclCompound; no state is added here.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1811:UsePropertiesWhereAppropriate", Justification = "Internal use constructor for tree transformation tasks.")]
        [ExcludeFromCodeCoverage]
        protected SclFunctionArgTypes(PlainAtom node)
            : base(node)
        {
        }
            /// <summary>
            /// Gets all type param names which are declared on the type
            /// parameter list of this FunctionArgTypes and its children.
            /// </summary>
            public abstract IEnumerable<string> GetTypeParamNames();
    }
}
