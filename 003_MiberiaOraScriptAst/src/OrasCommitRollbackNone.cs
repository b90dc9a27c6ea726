/*
 * Represents a keyword atom whose kind comes from CommitRollbackNoneEnum, stored as a Keyword
 * through OrasKeyword. Instances are made by the emit constructor, whose text is looked up from
 * the kind, by the AtomMetadata constructor, which keeps the caller's text, or by implicit
 * conversion through OrasEmit. The exported serializer creates empty ones under uniqueKey.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Script.Ast
{
    public class OrasCommitRollbackNone : OrasKeyword, IUnfixedAtom
    {
        private const long uniqueKey = 639276724018062019;

        /// <summary>
        /// Parameterless form called by the nested serializer's CreateObject.
        /// </summary>
        protected OrasCommitRollbackNone()
        { }

        /// <summary>
        /// The kind's numeric value carries over unchanged into Keyword, so each enum member must
        /// match the Keyword whose text it needs.
        /// </summary>
        internal OrasCommitRollbackNone(CommitRollbackNoneEnum kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md)
        { }

        internal OrasCommitRollbackNone(string text, CommitRollbackNoneEnum kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md)
        { }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return OrasConstants.CommitRollbackNone; }
        }

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get { return nodeIndex; }
        }
        static readonly int nodeIndex = Atom.GetNodeIndex();

        /// <summary>
        /// Creates the node through the shared OrasEmit instance, with default comments.
        /// </summary>
        public static implicit operator OrasCommitRollbackNone(CommitRollbackNoneEnum kind)
        {
            return OrasEmit.Instance.CommitRollbackNone(kind, default(Comments));
        }

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<OrasCommitRollbackNone>, IWellKnownDelegate
        {
            protected override OrasCommitRollbackNone CreateObject(SerializerContext ctx)
            {
                return new OrasCommitRollbackNone();
            }

            public override long Key
            {
                get { return uniqueKey; }
            }
        }
    }
}
