/*
 * Abstract base for SimpleType nodes that adds no members and only forwards each constructor form
 * to SclCompound, so subclasses can build normal nodes, error nodes or nodes from text or a plain
 * atom.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.Scala.AST {
    /*
     * The base class for:
     *   SimpleType
     * 
     */
    public abstract class SclSimpleType: SclCompound {
        public const string NodeName = "SimpleType";

        /// <summary>
        /// The filler argument only selects this overload; base always receives zero.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclSimpleType(int __filler) : base(default(int)) {}

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclSimpleType(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclSimpleType(Sequence<PlainAtom> text) : base(text) {}

        /// <summary>
        /// Always marks the node as an error by passing true.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclSimpleType(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SclSimpleType(PlainAtom node) : base(node) {}
    }

}
