/*
 * Abstract base shared by the Brace and Dot attribute-target nodes. It adds no fields or slots and
 * only forwards each constructor form to PyCompound, so the subclasses can build normal nodes and
 * error nodes.
 */
using System.Xml.Serialization;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;


#nullable disable

namespace Miberia.Python.AST
{
    public abstract class PySingleSubscriptAttributeTarget : PyCompound
    {
        /// <summary>
        /// Hidden by each subclass's own NodeName constant.
        /// </summary>
        public new const string  NodeName = "SingleSubscriptAttributeTarget";
        
        /// <summary>
        /// Filler overload used by the subclasses' unchecked constructors; it passes 0 to the base.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PySingleSubscriptAttributeTarget(int __filler) : base(0){}
        
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PySingleSubscriptAttributeTarget(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError){}
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PySingleSubscriptAttributeTarget(Sequence<PlainAtom> text) : base(text) {}

        /// <summary>
        /// This overload always marks the node as an error.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PySingleSubscriptAttributeTarget(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PySingleSubscriptAttributeTarget(PlainAtom node) : base(node){}
    }
}
