/*
 * Keyword atom for the record reader or writer words. An HvRecordReaderOrWriter value is cast by
 * number to Keyword for HvKeyword, a serializer exported under this class's key recreates
 * instances, and an implicit conversion obtains new atoms from HvEmit.Instance.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.CodeDom;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Hv.Sql.Ast
{
    public class HvRecordReaderOrWriterKeyword : HvKeyword, IUnfixedAtom
    {
        static readonly int nodeIndex = Atom.GetNodeIndex();

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return HvConstants.RecordReaderOrWriterKeyword; } }
        /// <summary>
        /// Private, yet still reachable from the nested Serializer, which is the only caller shown.
        /// </summary>
        private HvRecordReaderOrWriterKeyword() { }
        /// <summary>
        /// The kind's number selects the Keyword member the base class stores; this overload also
        /// passes the given text.
        /// </summary>
        internal HvRecordReaderOrWriterKeyword(string text, HvRecordReaderOrWriter kind, ref AtomMetadata md) : base(text, (Keyword)kind, ref md) { }
        internal HvRecordReaderOrWriterKeyword(HvRecordReaderOrWriter kind, ref EmitMetadata md) : base((Keyword)kind, ref md) { }

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<HvRecordReaderOrWriterKeyword>
        {
            protected override HvRecordReaderOrWriterKeyword CreateObject(SerializerContext ctx)
            {
                return new HvRecordReaderOrWriterKeyword();
            }

            public override long Key { get { return HvRecordReaderOrWriterKeyword.uniqueKey; } }
        }
        const long uniqueKey = 0x08df2acb0f143dd6;

        /// <summary>
        /// Lets an HvRecordReaderOrWriter value stand wherever this atom is expected.
        /// </summary>
        public static implicit operator HvRecordReaderOrWriterKeyword(HvRecordReaderOrWriter kind)
        {
            return HvEmit.Instance.RecordReaderOrWriterKeyword(kind);
        }
    }
}
