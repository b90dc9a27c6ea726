/*
 * Keyword atom for the procedure/proc words. An HvProcedureProcKeywords value is cast by number to
 * Keyword and handed to HvKeyword. A serializer exported under this class's own key recreates
 * instances through the parameterless constructor, and an implicit conversion asks HvEmit.Instance
 * for a new atom.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.CodeDom;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Hv.Sql.Ast
{
    public class HvProcedureProcKeyword : HvKeyword, IUnfixedAtom
    {
        static readonly int nodeIndex = Atom.GetNodeIndex();

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return HvConstants.ProcedureProcKeyword; } }
        protected HvProcedureProcKeyword() { }
        /// <summary>
        /// The text overload passes the supplied text through; the emit overload passes only the
        /// kind and leaves the text to HvKeyword.
        /// </summary>
        internal HvProcedureProcKeyword(string text, HvProcedureProcKeywords kind, ref AtomMetadata md) : base(text, (Keyword)kind, ref md) { }
        internal HvProcedureProcKeyword(HvProcedureProcKeywords kind, ref EmitMetadata md) : base((Keyword)kind, ref md) { }

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<HvProcedureProcKeyword>
        {
            protected override HvProcedureProcKeyword CreateObject(SerializerContext ctx)
            {
                return new HvProcedureProcKeyword();
            }

            public override long Key { get { return HvProcedureProcKeyword.uniqueKey; } }
        }
        /// <summary>
        /// Differs from the key of every other atom class here, so the serializer that handles a
        /// given record can be told apart.
        /// </summary>
        const long uniqueKey = 0x08df2acb0f143c9a;

        public static implicit operator HvProcedureProcKeyword(HvProcedureProcKeywords kind)
        {
            return HvEmit.Instance.ProcedureProcKeyword(kind);
        }
    }
}
