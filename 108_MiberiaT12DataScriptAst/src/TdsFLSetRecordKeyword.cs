/*
 * Defines the keyword atom for the kind chosen in a SET RECORD statement, storing a
 * SetRecordKeyword value as a general Keyword in the base class. Values are made through TdsEmit,
 * including by implicit conversion from the enum, and the nested serializer restores them starting
 * from the empty constructor.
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
    public class TdsFLSetRecordKeyword : TdsKeyword, IUnfixedAtom
    {
        private const long uniqueKey = 639276723739524174L;

        /// <summary>
        /// Reached only through the nested serializer's CreateObject.
        /// </summary>
        private TdsFLSetRecordKeyword()
            : base()
        { }

        internal TdsFLSetRecordKeyword(SetRecordKeyword kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md)
        { }
        internal TdsFLSetRecordKeyword(string text, SetRecordKeyword kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md)
        { }

        /// <summary>
        /// Each conversion emits a new atom with an empty comment set.
        /// </summary>
        public static implicit operator TdsFLSetRecordKeyword(SetRecordKeyword kind) { return TdsEmit.Instance.FLSetRecordKeyword(kind, new Comments()); }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdsConstants.FLSetRecordKeyword; } }

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }
        /// <summary>
        /// Computed once per type, when the class is first initialized.
        /// </summary>
        static readonly int nodeIndex = Atom.GetNodeIndex();

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<TdsFLSetRecordKeyword>
        {
            protected override TdsFLSetRecordKeyword CreateObject(SerializerContext ctx) { return new TdsFLSetRecordKeyword(); }
            public override long Key { get { return uniqueKey; } }
        }
    }
}
