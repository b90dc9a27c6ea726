/*
 * A keyword atom for PgCommentOnObjectKeywords kinds; each internal constructor casts the kind to
 * the shared Keyword enum and passes it to PgKeyword with emit metadata, or with source text and
 * atom metadata. Callers obtain instances from PgEmit, directly or through the implicit
 * conversion, and the exported Serializer creates them through the private parameterless
 * constructor.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;

namespace Miberia.Pg.Sql.Ast
{
    public class PgCommentOnObjectKeyword : PgKeyword
    {
        PgCommentOnObjectKeyword() : base() { }

        internal PgCommentOnObjectKeyword(PgCommentOnObjectKeywords kind, ref EmitMetadata md): base((Miberia.Pg.Sql.Ast.Keyword)kind, ref md) { }

        internal PgCommentOnObjectKeyword(string text, PgCommentOnObjectKeywords kind, ref AtomMetadata md) : base(text, (Miberia.Pg.Sql.Ast.Keyword)kind, ref md) { }

        /// <summary>
        /// Since static initializers run in declaration order, PgLanguageServices.InitToken is read
        /// here before nodeIndex is computed.
        /// </summary>
        private static readonly Nil InitToken = PgLanguageServices.InitToken;
        public static implicit operator PgCommentOnObjectKeyword(PgCommentOnObjectKeywords kind)
        {
            return PgEmit.Instance.CommentOnObjectKeyword(kind);
        }
      
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return PgConstants.CommentOnObjectKeyword; }
        }
        /// <summary>
        /// One value for the class from Atom.GetNodeIndex, returned by NodeIndex.
        /// </summary>
        private static readonly int nodeIndex = Zenletia.Common.AST.Atom.GetNodeIndex();
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get { return nodeIndex; }
        }

        /// <summary>
        /// Serializer.Key returns this constant.
        /// </summary>
        private const long uniqueKey = 639276723732263302L; 
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Zenletia.Common.AST.Atom.Serializer<PgCommentOnObjectKeyword>
        {
            protected override PgCommentOnObjectKeyword CreateObject(SerializerContext ctx)
            {
                return new PgCommentOnObjectKeyword();
            }
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
        }
    }
}
