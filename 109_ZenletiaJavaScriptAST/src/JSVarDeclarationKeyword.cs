/*
 * Wraps a VarDeclarationKeyword value as a JavaScript keyword atom, passing it to the base as a
 * Keyword. A plain value converts implicitly into a node from JSEmit that carries no comments. The
 * serializer only creates an empty instance through the private constructor and relies on
 * JSKeyword.Serializer for the rest.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using JSConst = Zenletia.JavaScript.AST.JSConstants;

namespace Zenletia.JavaScript.AST
{
    public class JSVarDeclarationKeyword : JSKeyword, IUnfixedAtom, IAtom, IAst, IVisitable<IAst>, ILocatable
    {
        private const long uniqueKey = 637516542858932112L;

        /// <summary>
        /// Used within this class only by the serializer below.
        /// </summary>
        private JSVarDeclarationKeyword()
        {}

        internal JSVarDeclarationKeyword(VarDeclarationKeyword kind, ref EmitMetadata md) : base((Keyword)kind, ref md)
        {}

        internal JSVarDeclarationKeyword(VarDeclarationKeyword kind, ref AtomMetadata md) : base((Keyword)kind, ref md)
        {}

        public static implicit operator JSVarDeclarationKeyword(VarDeclarationKeyword value)
        {
            // Every implicit conversion goes through JSEmit with default comments.
            return JSEmit.Instance.VarDeclarationKeyword(value, default(Comments));
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return JSConst.VarDeclarationKeyword; }
        }

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get { return nodeIndex; }
        }

        /// <summary>
        /// Set once for this type by Atom.GetNodeIndex during type initialization and returned by
        /// NodeIndex.
        /// </summary>
        private static readonly int nodeIndex = Atom.GetNodeIndex();

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : JSKeyword.Serializer, ISerializerDelegate, IWellKnownDelegate
        {
            protected override JSKeyword CreateObject(SerializerContext ctx)
            {
                return new JSVarDeclarationKeyword();
            }

            public override long Key
            {
                // Distinct from the keys of the other node classes in these files, so stored
                // keywords of this kind map back to this serializer.
                get { return uniqueKey; }
            }
        }
    }
}
