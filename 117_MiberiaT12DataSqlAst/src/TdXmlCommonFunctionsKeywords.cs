/*
 * Represents an XmlCommonFunctionsKeywords value as a keyword atom on top of TdKeyword. Instances
 * come from the internal constructors or the implicit conversion through TdEmit.Instance. The
 * MEF-exported nested Serializer creates blank instances under this class's own key.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdXmlCommonFunctionsKeywords : TdKeyword, IUnfixedAtom
    {
        private const long uniqueKey = 639276723624458502;
        /// <summary>
        /// Private, so only the nested Serializer's CreateObject can create an instance without a
        /// kind.
        /// </summary>
        private TdXmlCommonFunctionsKeywords() : base() { }

        /// <summary>
        /// kind is cast to Keyword by underlying number, so each XmlCommonFunctionsKeywords member
        /// maps to the Keyword member sharing that value.
        /// </summary>
        internal TdXmlCommonFunctionsKeywords(XmlCommonFunctionsKeywords kind, ref EmitMetadata md)
          : base((Keyword)kind, ref md)
        { }

        internal TdXmlCommonFunctionsKeywords(string text, XmlCommonFunctionsKeywords kind, ref AtomMetadata md)
          : base(text, (Keyword)kind, ref md) { }

        /// <summary>
        /// Lets a bare enum value be used as this atom, with construction delegated to the shared
        /// TdEmit.Instance factory.
        /// </summary>
        public static implicit operator TdXmlCommonFunctionsKeywords(XmlCommonFunctionsKeywords kind)
        {
            return TdEmit.Instance.XmlCommonFunctionsKeywords(kind);
        }

        protected override int AstType
        {
            [ExcludeFromCodeCoverage]
            get { return TdConstants.XmlCommonFunctionsKeywords; }
        }

        private static readonly int nodeIndex = Zenletia.Common.AST.Atom.GetNodeIndex();

        protected override int NodeIndex
        {
            [ExcludeFromCodeCoverage]
            get { return nodeIndex; }
        }

        [Export(typeof(ISerializerDelegate))]

        protected class Serializer : Zenletia.Common.AST.Atom.Serializer<TdXmlCommonFunctionsKeywords>
        {
            protected override TdXmlCommonFunctionsKeywords CreateObject(SerializerContext ctx)
            {
                return new TdXmlCommonFunctionsKeywords();
            }

            public override long Key { get { return TdXmlCommonFunctionsKeywords.uniqueKey; } }
        }
    }
}
