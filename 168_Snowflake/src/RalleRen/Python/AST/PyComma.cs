/*
 * Represents the comma punctuator node: every public-facing constructor passes Punctuator.Comma to
 * the PyPunctuator base, and a nested serializer recreates the comma under its own key.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
namespace Snowflake.SnowConvert.Python.AST
{
    public class PyComma: PyPunctuator
    {
        /// <summary>
        /// Obtained once from Atom.GetNodeIndex when the type initializes, and returned unchanged
        /// by NodeIndex.
        /// </summary>
        static readonly int nodeIndex = Atom.GetNodeIndex();
        new const long uniqueKey = 638309936253424850L;
        /// <summary>
        /// Parameterless and private, so only code inside this type uses it; the nested Serializer
        /// is its caller.
        /// </summary>
        private PyComma(): 
                base()
        {
        }
        /// <summary>
        /// The emit metadata and atom metadata overloads differ only in the metadata they forward
        /// along with the comma.
        /// </summary>
        internal PyComma(ref Zenletia.Common.AST.EmitMetadata md) : 
                base(Punctuator.Comma, ref md)
        {
        }
        internal PyComma(ref Zenletia.Common.AST.AtomMetadata md) : 
                base(Punctuator.Comma, ref md)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return PyConstants.Comma;
            }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get
            {
                return PyComma.nodeIndex;
            }
        }
        [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        private class Serializer: PyPunctuator.Serializer
        {
            /// <summary>
            /// Returns a bare comma built with the private constructor. The Key below ties this
            /// serializer to the comma type.
            /// </summary>
            protected override PyPunctuator CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new PyComma();
            }
            public override long Key
            {
                get
                {
                    return PyComma.uniqueKey;
                }
            }
        }
    }
}
