/*
 * A keyword atom for PgAfterOrBeforeKeywords kinds; each internal constructor casts the kind to
 * the shared Keyword enum and hands it to PgKeyword, with either emit metadata or source text plus
 * atom metadata. The implicit conversion from a kind delegates to PgEmit, and the nested
 * Serializer, exported for ISerializerDelegate discovery, starts from the private parameterless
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
    public class PgAfterOrBeforeKeyword : PgKeyword
    {
        PgAfterOrBeforeKeyword() : base() { }

        internal PgAfterOrBeforeKeyword(PgAfterOrBeforeKeywords kind, ref EmitMetadata md): base((Miberia.Pg.Sql.Ast.Keyword)kind, ref md) { }

        internal PgAfterOrBeforeKeyword(string text, PgAfterOrBeforeKeywords kind, ref AtomMetadata md) : base(text, (Miberia.Pg.Sql.Ast.Keyword)kind, ref md) { }

        /// <summary>
        /// Because static initializers run in the order written, this reads
        /// PgLanguageServices.InitToken before nodeIndex is computed.
        /// </summary>
        private static readonly Nil InitToken = PgLanguageServices.InitToken;
        public static implicit operator PgAfterOrBeforeKeyword(PgAfterOrBeforeKeywords kind)
        {
            return PgEmit.Instance.AfterOrBeforeKeyword(kind);
        }
      
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return PgConstants.AfterOrBeforeKeyword; }
        }
        /// <summary>
        /// Assigned once for the class by Atom.GetNodeIndex and returned by NodeIndex for all
        /// instances.
        /// </summary>
        private static readonly int nodeIndex = Zenletia.Common.AST.Atom.GetNodeIndex();
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get { return nodeIndex; }
        }

        /// <summary>
        /// The constant reported by Serializer.Key.
        /// </summary>
        private const long uniqueKey = 639276723732262091L; 
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Zenletia.Common.AST.Atom.Serializer<PgAfterOrBeforeKeyword>
        {
            protected override PgAfterOrBeforeKeyword CreateObject(SerializerContext ctx)
            {
                return new PgAfterOrBeforeKeyword();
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
