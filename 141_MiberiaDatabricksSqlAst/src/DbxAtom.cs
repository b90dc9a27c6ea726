/*
 * Abstract base for Databricks SQL leaf nodes; each constructor passes text, kind and metadata
 * straight to the matching SparkAtom constructor.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Miberia.Spark.Sql.Ast;

namespace Miberia.Databricks.Sql.Ast
{
    public abstract class DbxAtom : SparkAtom, IDbxAtom
    {
        private static readonly Nil InitToken = DbxLanguageServices.InitToken;
        /// <summary>
        /// The explicit static constructor ties the InitToken read, which initializes
        /// DbxLanguageServices, to the first use of this type.
        /// </summary>
        static DbxAtom() { }
        protected DbxAtom() { }
        protected DbxAtom(int kind, ref EmitMetadata md)
            : base(kind, ref md) { }

        protected DbxAtom(string text, int kind, ref EmitMetadata md)
            : base(text, kind, ref md) { }

        protected DbxAtom(string text, int kind, ref AtomMetadata md)
            : base(text, kind, ref md) { }
    }
}
