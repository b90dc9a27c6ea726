/*
 * Represents a keyword atom whose kind comes from FunctionEnum and is stored as a Keyword by
 * OrasKeyword. The emit constructor looks up its text from the kind, while the AtomMetadata
 * constructor keeps supplied text. Implicit conversion uses OrasEmit, and the MEF-exported
 * serializer creates blank nodes identified by uniqueKey.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Script.Ast
{
    public class OrasFunctionKeyword : OrasKeyword, IUnfixedAtom
    {
        private const long uniqueKey = 639276724018062551;

        /// <summary>
        /// Each FunctionEnum value is reinterpreted as a Keyword by number, and that number then
        /// indexes the keyword text table.
        /// </summary>
        internal OrasFunctionKeyword(FunctionEnum kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md)
        { }

        internal OrasFunctionKeyword(string text, FunctionEnum kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md)
        { }

        protected OrasFunctionKeyword()
        { }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return OrasConstants.FunctionKeyword; }
        }

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get { return nodeIndex; }
        }
        static readonly int nodeIndex = Atom.GetNodeIndex();

        /// <summary>
        /// Turns a FunctionEnum into a node through OrasEmit.Instance with default comments.
        /// </summary>
        public static implicit operator OrasFunctionKeyword(FunctionEnum kind)
        {
            return OrasEmit.Instance.FunctionKeyword(kind, default(Comments));
        }

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<OrasFunctionKeyword>, IWellKnownDelegate
        {
            protected override OrasFunctionKeyword CreateObject(SerializerContext ctx)
            {
                return new OrasFunctionKeyword();
            }

            public override long Key
            {
                get { return uniqueKey; }
            }
        }
    }
}
