/*
 * Serves as an abstract base for object-literal property assignment nodes. It has no members of
 * its own, and each constructor forwards to the matching JSCompound constructor.
 */
namespace Zenletia.JavaScript.AST
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using Zenletia.Common.Serialization;
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;

    public abstract class JSPropertyAssignment : JSCompound
    {

        public const string NodeName = "PropertyAssignment";

        /// <summary>
        /// The int is ignored; it only matches the shape of the concrete nodes' non-validating
        /// constructors.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected JSPropertyAssignment(int __filler) : base(0)
        {
        }

        [ExcludeFromCodeCoverage]
        protected JSPropertyAssignment(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected JSPropertyAssignment(Sequence<PlainAtom> text) : base(text)
        { }

        /// <summary>
        /// Always builds an error node, because it passes true for isError.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected JSPropertyAssignment(ref LocationInfo locationInfo)
          : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected JSPropertyAssignment(PlainAtom node) : base(node) { }
    }
}
