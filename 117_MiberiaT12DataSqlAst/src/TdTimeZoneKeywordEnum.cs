/*
 * Represents a TimeZoneKeyword value as a keyword atom on top of TdKeyword. Instances come from
 * the internal constructors or the implicit conversion. The exported nested Serializer builds
 * blank ones under this class's key.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdTimeZoneKeywordEnum : TdKeyword, IUnfixedAtom
    {
        private const long uniqueKey = 639276723624457866;
        /// <summary>
        /// Private, so the nested Serializer is the only code able to create an instance with no
        /// kind passed in.
        /// </summary>
        private TdTimeZoneKeywordEnum() : base() { }

        internal TdTimeZoneKeywordEnum(TimeZoneKeyword kind, ref EmitMetadata md)
          : base((Keyword)kind, ref md)
        { }

        internal TdTimeZoneKeywordEnum(string text, TimeZoneKeyword kind, ref AtomMetadata md)
          : base(text, (Keyword)kind, ref md) { }

        /// <summary>
        /// Converts a bare TimeZoneKeyword into this atom by delegating to
        /// TdEmit.Instance.TimeZoneKeywordEnum rather than calling a constructor.
        /// </summary>
        public static implicit operator TdTimeZoneKeywordEnum(TimeZoneKeyword kind)
        {
            return TdEmit.Instance.TimeZoneKeywordEnum(kind);
        }

        protected override int AstType
        {
            [ExcludeFromCodeCoverage]
            get { return TdConstants.TimeZoneKeywordEnum; }
        }

        private static readonly int nodeIndex = Zenletia.Common.AST.Atom.GetNodeIndex();

        protected override int NodeIndex
        {
            [ExcludeFromCodeCoverage]
            get { return nodeIndex; }
        }

        /// <summary>
        /// The MEF Export makes this nested class discoverable as an ISerializerDelegate.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]

        protected class Serializer : Zenletia.Common.AST.Atom.Serializer<TdTimeZoneKeywordEnum>
        {
            protected override TdTimeZoneKeywordEnum CreateObject(SerializerContext ctx)
            {
                return new TdTimeZoneKeywordEnum();
            }

            public override long Key { get { return TdTimeZoneKeywordEnum.uniqueKey; } }
        }
    }
}
