/*
 * Represents a keyword atom whose kind comes from ClearOptionEnum and is kept as a Keyword in
 * OrasKeyword. The emit constructor takes text from the keyword table, and the AtomMetadata
 * constructor stores the given text. The implicit conversion goes through OrasEmit, and the
 * MEF-exported serializer builds empty nodes identified by uniqueKey.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Script.Ast
{
    public class OrasClearOption : OrasKeyword, IUnfixedAtom
    {
        private const long uniqueKey = 639276724018061857;

        /// <summary>
        /// Casting keeps the enum's number, which then indexes the keyword text, so every
        /// ClearOptionEnum value must line up with a Keyword.
        /// </summary>
        internal OrasClearOption(ClearOptionEnum kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md)
        { }

        internal OrasClearOption(string text, ClearOptionEnum kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md)
        { }

        protected OrasClearOption()
        { }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return OrasConstants.ClearOption; }
        }

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get { return nodeIndex; }
        }
        static readonly int nodeIndex = Atom.GetNodeIndex();

        /// <summary>
        /// Delegates to OrasEmit.Instance and attaches no comments.
        /// </summary>
        public static implicit operator OrasClearOption(ClearOptionEnum kind)
        {
            return OrasEmit.Instance.ClearOption(kind, default(Comments));
        }

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<OrasClearOption>, IWellKnownDelegate
        {
            protected override OrasClearOption CreateObject(SerializerContext ctx)
            {
                return new OrasClearOption();
            }

            public override long Key
            {
                get { return uniqueKey; }
            }
        }
    }
}
