/*
 * A keyword atom for PgAnalyseOrAnalyzeKeywords kinds, cast to the shared Keyword enum before
 * reaching PgKeyword, with either emit metadata or source text and atom metadata. PgEmit produces
 * instances, also on the implicit conversion from a kind value, and the exported Serializer
 * instantiates them through the private parameterless constructor before the base serializer fills
 * them.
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
    public class PgAnalyseOrAnalyzeKeyword : PgKeyword
    {
        PgAnalyseOrAnalyzeKeyword() : base() { }

        internal PgAnalyseOrAnalyzeKeyword(PgAnalyseOrAnalyzeKeywords kind, ref EmitMetadata md): base((Miberia.Pg.Sql.Ast.Keyword)kind, ref md) { }

        internal PgAnalyseOrAnalyzeKeyword(string text, PgAnalyseOrAnalyzeKeywords kind, ref AtomMetadata md) : base(text, (Miberia.Pg.Sql.Ast.Keyword)kind, ref md) { }

        /// <summary>
        /// Static initializers execute in declaration order, so this reads
        /// PgLanguageServices.InitToken ahead of the nodeIndex assignment.
        /// </summary>
        private static readonly Nil InitToken = PgLanguageServices.InitToken;
        public static implicit operator PgAnalyseOrAnalyzeKeyword(PgAnalyseOrAnalyzeKeywords kind)
        {
            return PgEmit.Instance.AnalyseOrAnalyzeKeyword(kind);
        }
      
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return PgConstants.AnalyseOrAnalyzeKeyword; }
        }
        /// <summary>
        /// One index per class from Atom.GetNodeIndex, set at type initialization.
        /// </summary>
        private static readonly int nodeIndex = Zenletia.Common.AST.Atom.GetNodeIndex();
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get { return nodeIndex; }
        }

        /// <summary>
        /// The Serializer exposes this constant as its Key.
        /// </summary>
        private const long uniqueKey = 639276723732262833L; 
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Zenletia.Common.AST.Atom.Serializer<PgAnalyseOrAnalyzeKeyword>
        {
            protected override PgAnalyseOrAnalyzeKeyword CreateObject(SerializerContext ctx)
            {
                return new PgAnalyseOrAnalyzeKeyword();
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
