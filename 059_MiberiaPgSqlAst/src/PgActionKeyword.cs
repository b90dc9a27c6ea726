/*
 * A keyword atom whose kind is a PgActionKeywords value, which both internal constructors cast to
 * the shared Keyword enum; one constructor takes emit metadata, the other source text with atom
 * metadata. Instances come from PgEmit, reached directly or through the implicit conversion from a
 * kind, and the exported Serializer recreates them through the private parameterless constructor.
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
    public class PgActionKeyword : PgKeyword
    {
        PgActionKeyword() : base() { }

        internal PgActionKeyword(PgActionKeywords kind, ref EmitMetadata md): base((Miberia.Pg.Sql.Ast.Keyword)kind, ref md) { }

        internal PgActionKeyword(string text, PgActionKeywords kind, ref AtomMetadata md) : base(text, (Miberia.Pg.Sql.Ast.Keyword)kind, ref md) { }

        /// <summary>
        /// Static field initializers run in textual order, so PgLanguageServices.InitToken is read
        /// before nodeIndex below is assigned.
        /// </summary>
        private static readonly Nil InitToken = PgLanguageServices.InitToken;
        public static implicit operator PgActionKeyword(PgActionKeywords kind)
        {
            return PgEmit.Instance.ActionKeyword(kind);
        }
      
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return PgConstants.ActionKeyword; }
        }
        /// <summary>
        /// Taken once per class when the type initializes and shared by every instance.
        /// </summary>
        private static readonly int nodeIndex = Zenletia.Common.AST.Atom.GetNodeIndex();
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get { return nodeIndex; }
        }

        /// <summary>
        /// Returned as the Serializer's Key.
        /// </summary>
        private const long uniqueKey = 639276723732261869L; 
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Zenletia.Common.AST.Atom.Serializer<PgActionKeyword>
        {
            protected override PgActionKeyword CreateObject(SerializerContext ctx)
            {
                return new PgActionKeyword();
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
