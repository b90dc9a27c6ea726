/*
 * Represents an identifier atom that carries only its text, built from atom or emit metadata. The
 * nested serializer, exported under uniqueKey, reaches the private constructor to create empty
 * instances.
 */
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.Diagnostics.CodeAnalysis;


namespace Miberia.Ora.Script.Ast
{
    public class OrasIdent : OrasAtom, IUnfixedAtom
    {
        private const long uniqueKey = 639276724018062729;


        internal OrasIdent(string text, ref AtomMetadata md)
            : base(text, ref md)
        { }

        internal OrasIdent(string text, ref EmitMetadata md)
            : base(text, ref md)
        { }

        /// <summary>
        /// Private, so only this class and its nested serializer can create an empty identifier.
        /// </summary>
        private OrasIdent()
        { }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return OrasConstants.Ident; }
        }

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get { return nodeIndex; }
        }
        static readonly int nodeIndex = Atom.GetNodeIndex();

        [Export(typeof(ISerializerDelegate))]
        private class Serializer : Atom.Serializer<OrasIdent>, IWellKnownDelegate
        {
            protected override OrasIdent CreateObject(SerializerContext ctx)
            {
                return new OrasIdent();
            }
            public override long Key
            {
                get { return uniqueKey; }
            }
        }

        /// <summary>
        /// Compares Text with the ordinal, case-sensitive string ==, so x and X differ; null or any
        /// node that is not an OrasIdent returns false.
        /// </summary>
        public override bool SEquals(IAst other)
        {
            OrasIdent otherPointer = other as OrasIdent;
            return otherPointer != null
                && otherPointer.Text == Text;
        }
    }
}
