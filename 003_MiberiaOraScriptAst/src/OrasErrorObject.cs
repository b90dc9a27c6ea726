/*
 * Represents a keyword atom whose kind comes from ErrorObjectEnum and is held as a Keyword by
 * OrasKeyword. The emit constructor derives its text from the kind, and the AtomMetadata
 * constructor keeps the given text. Implicit conversion routes through OrasEmit, and the exported
 * serializer makes empty instances identified by uniqueKey.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Script.Ast
{
    public class OrasErrorObject : OrasKeyword, IUnfixedAtom
    {
        private const long uniqueKey = 639276724018062235;

        protected OrasErrorObject()
        { }

        /// <summary>
        /// The cast is by number, so each ErrorObjectEnum value must equal the Keyword whose table
        /// entry it should print.
        /// </summary>
        internal OrasErrorObject(ErrorObjectEnum kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md)
        { }

        internal OrasErrorObject(string text, ErrorObjectEnum kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md)
        { }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return OrasConstants.ErrorObject; }
        }

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get { return nodeIndex; }
        }
        static readonly int nodeIndex = Atom.GetNodeIndex();

        /// <summary>
        /// Builds the node through OrasEmit.Instance with no comments.
        /// </summary>
        public static implicit operator OrasErrorObject(ErrorObjectEnum kind)
        {
            return OrasEmit.Instance.ErrorObject(kind, default(Comments));
        }

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<OrasErrorObject>, IWellKnownDelegate
        {
            protected override OrasErrorObject CreateObject(SerializerContext ctx)
            {
                return new OrasErrorObject();
            }

            public override long Key
            {
                get { return uniqueKey; }
            }
        }
    }
}
