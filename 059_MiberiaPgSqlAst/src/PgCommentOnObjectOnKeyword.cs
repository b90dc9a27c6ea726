/*
 * A keyword atom for PgCommentOnObjectOnKeywords kinds, which both internal constructors cast to
 * the shared Keyword enum alongside emit metadata or source text with atom metadata. PgEmit builds
 * instances, also reached through the implicit conversion from a kind value, while the nested
 * Serializer, exported for ISerializerDelegate discovery, instantiates them through the private
 * parameterless constructor.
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
    public class PgCommentOnObjectOnKeyword : PgKeyword
    {
        PgCommentOnObjectOnKeyword() : base() { }

        internal PgCommentOnObjectOnKeyword(PgCommentOnObjectOnKeywords kind, ref EmitMetadata md): base((Miberia.Pg.Sql.Ast.Keyword)kind, ref md) { }

        internal PgCommentOnObjectOnKeyword(string text, PgCommentOnObjectOnKeywords kind, ref AtomMetadata md) : base(text, (Miberia.Pg.Sql.Ast.Keyword)kind, ref md) { }

        /// <summary>
        /// Static field initializers run in textual order, so this read of
        /// PgLanguageServices.InitToken precedes the nodeIndex assignment.
        /// </summary>
        private static readonly Nil InitToken = PgLanguageServices.InitToken;
        public static implicit operator PgCommentOnObjectOnKeyword(PgCommentOnObjectOnKeywords kind)
        {
            return PgEmit.Instance.CommentOnObjectOnKeyword(kind);
        }
      
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return PgConstants.CommentOnObjectOnKeyword; }
        }
        /// <summary>
        /// Fetched once for the class at type initialization and returned by NodeIndex on every
        /// instance.
        /// </summary>
        private static readonly int nodeIndex = Zenletia.Common.AST.Atom.GetNodeIndex();
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get { return nodeIndex; }
        }

        /// <summary>
        /// Value returned as the Serializer's Key.
        /// </summary>
        private const long uniqueKey = 639276723732263451L; 
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Zenletia.Common.AST.Atom.Serializer<PgCommentOnObjectOnKeyword>
        {
            protected override PgCommentOnObjectOnKeyword CreateObject(SerializerContext ctx)
            {
                return new PgCommentOnObjectOnKeyword();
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
