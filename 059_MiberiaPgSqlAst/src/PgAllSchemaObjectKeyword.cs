/*
 * A keyword atom for PgAllSchemaObjectKeywords kinds, which the two internal constructors cast to
 * the shared Keyword enum, one with emit metadata and one with source text plus atom metadata. An
 * implicit conversion turns a kind into an atom through PgEmit, and the nested Serializer,
 * exported as an ISerializerDelegate, creates empty instances through the private parameterless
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
    public class PgAllSchemaObjectKeyword : PgKeyword
    {
        PgAllSchemaObjectKeyword() : base() { }

        internal PgAllSchemaObjectKeyword(PgAllSchemaObjectKeywords kind, ref EmitMetadata md): base((Miberia.Pg.Sql.Ast.Keyword)kind, ref md) { }

        internal PgAllSchemaObjectKeyword(string text, PgAllSchemaObjectKeywords kind, ref AtomMetadata md) : base(text, (Miberia.Pg.Sql.Ast.Keyword)kind, ref md) { }

        /// <summary>
        /// Static initializers run top to bottom, so PgLanguageServices.InitToken is read before
        /// nodeIndex receives its value.
        /// </summary>
        private static readonly Nil InitToken = PgLanguageServices.InitToken;
        public static implicit operator PgAllSchemaObjectKeyword(PgAllSchemaObjectKeywords kind)
        {
            return PgEmit.Instance.AllSchemaObjectKeyword(kind);
        }
      
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return PgConstants.AllSchemaObjectKeyword; }
        }
        /// <summary>
        /// Computed once for this class by Atom.GetNodeIndex and shared across instances.
        /// </summary>
        private static readonly int nodeIndex = Zenletia.Common.AST.Atom.GetNodeIndex();
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get { return nodeIndex; }
        }

        /// <summary>
        /// Value of the Serializer's Key.
        /// </summary>
        private const long uniqueKey = 639276723732262414L; 
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Zenletia.Common.AST.Atom.Serializer<PgAllSchemaObjectKeyword>
        {
            protected override PgAllSchemaObjectKeyword CreateObject(SerializerContext ctx)
            {
                return new PgAllSchemaObjectKeyword();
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
