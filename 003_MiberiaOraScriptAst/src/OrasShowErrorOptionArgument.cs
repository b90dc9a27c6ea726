using System.CodeDom.Compiler;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
namespace Miberia.Ora.Script.Ast
{
    /// <summary>
    /// <para><strong>ShowErrorOptionArgument</strong> is a compound node of Miberia.Ora.Script.Ast, 
    /// inheriting from <see cref="OrasCompound"/>. Its main intent is to 
    /// be a node type which is defined as an option for the value of a slot within 
    /// <see cref="OrasShowErrorOption"/>.<br/> 
    /// </para>
    /// </summary>
    /// <seealso cref="OrasCompound"/>
    public abstract class OrasShowErrorOptionArgument : OrasCompound
    {
        /// <summary>
        /// Name of this node type; concrete argument kinds derive from this abstract class.
        /// </summary>
        public const string NodeName = "ShowErrorOptionArgument";


        /// <summary>
        /// The filler parameter only separates this constructor's signature from the others; its
        /// value is ignored.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OrasShowErrorOptionArgument(int __filler) : base(0)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OrasShowErrorOptionArgument(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Builds an error node from raw text when the argument could not be parsed.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OrasShowErrorOptionArgument(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Always marks the node as an error, recording only its location.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OrasShowErrorOptionArgument(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OrasShowErrorOptionArgument(PlainAtom node) : base(node)
        {
        }
    }
}
