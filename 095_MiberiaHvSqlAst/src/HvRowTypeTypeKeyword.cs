/*
 * Keyword atom for the row-type words. An HvRowTypeTypeKeywords value is converted by number to
 * Keyword and passed to HvKeyword, with or without explicit text. An exported serializer keyed by
 * this class recreates instances, and an implicit conversion delegates creation to
 * HvEmit.Instance.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.CodeDom;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Hv.Sql.Ast
{
    public class HvRowTypeTypeKeyword : HvKeyword, IUnfixedAtom
    {
        static readonly int nodeIndex = Atom.GetNodeIndex();

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return HvConstants.RowTypeTypeKeyword; } }
        protected HvRowTypeTypeKeyword() { }
        /// <summary>
        /// The enum value keeps its number through the cast, so it must line up with the intended
        /// Keyword member.
        /// </summary>
        internal HvRowTypeTypeKeyword(string text, HvRowTypeTypeKeywords kind, ref AtomMetadata md) : base(text, (Keyword)kind, ref md) { }
        internal HvRowTypeTypeKeyword(HvRowTypeTypeKeywords kind, ref EmitMetadata md) : base((Keyword)kind, ref md) { }

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<HvRowTypeTypeKeyword>
        {
            protected override HvRowTypeTypeKeyword CreateObject(SerializerContext ctx)
            {
                return new HvRowTypeTypeKeyword();
            }

            public override long Key { get { return HvRowTypeTypeKeyword.uniqueKey; } }
        }
        /// <summary>
        /// Distinct from the other keys in these files.
        /// </summary>
        const long uniqueKey = 0x08df2acb0f143e7c;

        /// <summary>
        /// Implicit, so an HvRowTypeTypeKeywords value converts silently into a new atom built by
        /// HvEmit.Instance.
        /// </summary>
        public static implicit operator HvRowTypeTypeKeyword(HvRowTypeTypeKeywords kind)
        {
            return HvEmit.Instance.RowTypeTypeKeyword(kind);
        }
    }
}
