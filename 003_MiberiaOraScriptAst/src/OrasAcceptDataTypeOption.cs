/*
 * Represents a keyword atom whose kind comes from AcceptDataTypeOptionEnum and is kept as a
 * Keyword value in OrasKeyword. Nodes come from the emit constructor, which takes its text from
 * the keyword table, from the AtomMetadata constructor, which keeps the text it is given, or from
 * the implicit conversion. The MEF-exported serializer creates empty nodes under uniqueKey.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Script.Ast
{
    public class OrasAcceptDataTypeOption : OrasKeyword, IUnfixedAtom
    {
        private const long uniqueKey = 639276724018061448;

        /// <summary>
        /// The cast keeps the enum's numeric value, and that value then picks the keyword text, so
        /// every enum member must equal the Keyword it stands for.
        /// </summary>
        internal OrasAcceptDataTypeOption(AcceptDataTypeOptionEnum kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md)
        { }

        internal OrasAcceptDataTypeOption(string text, AcceptDataTypeOptionEnum kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md)
        { }

        protected OrasAcceptDataTypeOption()
        { }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return OrasConstants.AcceptDataTypeOption; }
        }

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get { return nodeIndex; }
        }
        static readonly int nodeIndex = Atom.GetNodeIndex();

        /// <summary>
        /// Builds through the shared OrasEmit instance with no comments attached.
        /// </summary>
        public static implicit operator OrasAcceptDataTypeOption(AcceptDataTypeOptionEnum kind)
        {
            return OrasEmit.Instance.AcceptDataTypeOption(kind, default(Comments));
        }

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<OrasAcceptDataTypeOption>, IWellKnownDelegate
        {
            protected override OrasAcceptDataTypeOption CreateObject(SerializerContext ctx)
            {
                return new OrasAcceptDataTypeOption();
            }

            public override long Key
            {
                get { return uniqueKey; }
            }
        }
    }
}
