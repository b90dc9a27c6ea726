/*
 * Abstract base for target-primary suffix nodes such as PyTPSBracedSlices. It declares no members
 * and only forwards each constructor form to PyCompound, so subclasses can build regular nodes
 * through the filler form or error nodes through the location, text or PlainAtom forms.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.Linq;
/* Ast class generated from 'TPrimarySuffix' rule*/

namespace Miberia.Python.AST
{
    using System.ComponentModel.Composition;

    public abstract class PyTPrimarySuffix : PyCompound
    {

        public const string NodeName = "TPrimarySuffix";

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyTPrimarySuffix(int __filler)
        : base(0)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyTPrimarySuffix(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyTPrimarySuffix(Sequence<PlainAtom> text)
        : base(text)
        {
        }

        /// <summary>
        /// Always passes true, so this form yields an error node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyTPrimarySuffix(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyTPrimarySuffix(PlainAtom node)
        : base(node)
        {
        }
    }
}
