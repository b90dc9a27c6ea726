/*
 * Identifier atom. Its structural equality checks only the node type, and its serializer starts
 * from an empty instance created through the private constructor.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Transact.Script.Ast
{
    public class TSqlsIdent : TSqlsAtom, IUnfixedAtom
    {
        private TSqlsIdent() { }

        public override bool SEquals(IAst other)
        {
            // The text is ignored, so any two identifiers, such as "a" and "b", are structurally
            // equal.
            return other != null && other.TypeId == TSqlsConstants.Ident;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TSqlsConstants.Ident; }
        }

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get { return nodeIndex; }
        }

        /// <summary>
        /// Obtained once per type, when the type's statics are initialized, from Atom.GetNodeIndex
        /// and then returned by NodeIndex.
        /// </summary>
        private static readonly int nodeIndex = Atom.GetNodeIndex();

        [Export(typeof(ISerializerDelegate))]
        private class Serializer : Atom.Serializer<TSqlsIdent>
        {
            protected override TSqlsIdent CreateObject(SerializerContext ctx)
            {
                return new TSqlsIdent();
            }

            public override long Key
            {
                get { return TSqlsIdent.uniqueKey; }
            }
        }

        internal TSqlsIdent(string text, ref EmitMetadata md) : base(text, ref md) { }
        internal TSqlsIdent(string text, ref AtomMetadata md) : base(text, ref md) { }

        private const long uniqueKey = 639276723910459968;

    }
}
