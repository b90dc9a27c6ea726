/*
 * Defines a keyword atom that holds a TrimSetRecordKeyword value as a general Keyword in the base
 * class. It follows the same construction, conversion and serialization pattern as
 * TdsFLSetRecordKeyword, with its own type constant and serializer key.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.IO.Compression;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.T12Data.Script.Ast
{
    public class TdsFLTrimSetRecordKeyword : TdsKeyword, IUnfixedAtom
    {
        private const long uniqueKey = 639276723739524315L;

        /// <summary>
        /// Only the nested serializer's CreateObject calls this empty constructor.
        /// </summary>
        private TdsFLTrimSetRecordKeyword()
            : base()
        { }

        internal TdsFLTrimSetRecordKeyword(TrimSetRecordKeyword kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md)
        { }
        internal TdsFLTrimSetRecordKeyword(string text, TrimSetRecordKeyword kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md)
        { }

        /// <summary>
        /// Lets a TrimSetRecordKeyword value be used where the atom is expected, emitting a new
        /// atom with empty comments on each conversion.
        /// </summary>
        public static implicit operator TdsFLTrimSetRecordKeyword(TrimSetRecordKeyword kind) { return TdsEmit.Instance.FLTrimSetRecordKeyword(kind, new Comments()); }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdsConstants.FLTrimSetRecordKeyword; } }

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }
        /// <summary>
        /// Assigned once, when the type is first initialized.
        /// </summary>
        static readonly int nodeIndex = Atom.GetNodeIndex();

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<TdsFLTrimSetRecordKeyword>
        {
            protected override TdsFLTrimSetRecordKeyword CreateObject(SerializerContext ctx) { return new TdsFLTrimSetRecordKeyword(); }
            public override long Key { get { return uniqueKey; } }
        }
    }
}
