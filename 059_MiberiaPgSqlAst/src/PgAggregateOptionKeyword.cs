/*
 * A keyword atom for aggregate option kinds: each constructor casts a PgAggregateOptionKeywords
 * value to the shared Keyword enum and passes it to PgKeyword with emit metadata, or with source
 * text and atom metadata. Callers get instances from PgEmit, including through the implicit
 * conversion, while the exported Serializer rebuilds them from the private parameterless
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
    public class PgAggregateOptionKeyword : PgKeyword
    {
        PgAggregateOptionKeyword() : base() { }

        internal PgAggregateOptionKeyword(PgAggregateOptionKeywords kind, ref EmitMetadata md): base((Miberia.Pg.Sql.Ast.Keyword)kind, ref md) { }

        internal PgAggregateOptionKeyword(string text, PgAggregateOptionKeywords kind, ref AtomMetadata md) : base(text, (Miberia.Pg.Sql.Ast.Keyword)kind, ref md) { }

        /// <summary>
        /// Initialized before nodeIndex because static field initializers run in textual order, so
        /// PgLanguageServices.InitToken is read first.
        /// </summary>
        private static readonly Nil InitToken = PgLanguageServices.InitToken;
        public static implicit operator PgAggregateOptionKeyword(PgAggregateOptionKeywords kind)
        {
            return PgEmit.Instance.AggregateOptionKeyword(kind);
        }
      
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return PgConstants.AggregateOptionKeyword; }
        }
        /// <summary>
        /// One value per class, fetched at type initialization and returned by NodeIndex.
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
        private const long uniqueKey = 639276723732262257L; 
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Zenletia.Common.AST.Atom.Serializer<PgAggregateOptionKeyword>
        {
            protected override PgAggregateOptionKeyword CreateObject(SerializerContext ctx)
            {
                return new PgAggregateOptionKeyword();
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
