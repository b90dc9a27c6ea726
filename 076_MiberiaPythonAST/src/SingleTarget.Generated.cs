/*
 * Abstract base for single-target nodes; PySingleTargetName is the concrete subclass shown. It
 * holds no children and only forwards each constructor form to PyCompound.
 */
using System.Xml.Serialization;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;


#nullable disable

namespace Miberia.Python.AST
{
    public abstract class PySingleTarget : PyCompound
    {
        /// <summary>
        /// Subclasses hide this with their own NodeName.
        /// </summary>
        public new const string  NodeName = "SingleTarget";
        
        /// <summary>
        /// Reached from subclass filler constructors; it passes 0 on to PyCompound.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PySingleTarget(int __filler) : base(0){}
        
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PySingleTarget(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError){}
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PySingleTarget(Sequence<PlainAtom> text) : base(text) {}

        /// <summary>
        /// Always builds an error node, because isError is fixed to true.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PySingleTarget(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PySingleTarget(PlainAtom node) : base(node){}
    }
}
