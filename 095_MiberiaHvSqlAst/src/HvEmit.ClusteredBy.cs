/*
 * Builds a CLUSTERED BY clause: the caller's cluster start, BY, an optional parenthesized
 * expression list, an optional sorted-by part, INTO, a bucket count and BUCKETS. The fixed
 * keywords come from SqlEmit except BUCKETS, which is a dialect keyword, matching the parameter
 * types of CreateClusteredBy.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace Miberia.Hv.Sql.Ast
{
    public partial class HvEmit
    {
        [ExcludeFromCodeCoverage]
        public HvClusteredBy ClusteredBy(SqlClusterStart cluster, SqlLiteral numBuckets, bool? lpar = null, Sequence<SqlExpr, SqlComma>? elementList = null, bool? rpar = null, HvSortedBy? sortedBy = null, Comments comments = default)
        {
            // Each parenthesis has its own flag: a null lpar falls back to
            // clusteredByLparDefaultValue and a null rpar to clusteredByRparDefaultValue. For
            // example, lpar: true with rpar: null and both fields false yields a left parenthesis
            // and no right one, because nothing here ties the two together. Callers who want both
            // parentheses pass both flags.
            return CreateClusteredBy
            (
                cluster: cluster,
                by: SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.By, comments),
                lpar: (lpar ?? this.clusteredByLparDefaultValue)
                    ? SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lpar, comments)
                    : Option<SqlPunctuator>.Empty,
                elementList: elementList is null ? Sequence<SqlExpr, SqlComma>.Empty : elementList,
                rpar: (rpar ?? this.clusteredByRparDefaultValue)
                    ? SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rpar, comments)
                    : Option<SqlPunctuator>.Empty,
                sortedBy: Option.New(sortedBy),
                into: SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Into, comments),
                numBuckets: numBuckets,
                buckets: Instance.Keyword(Ast.Keyword.Buckets, comments)
            );
        }
        [ExcludeFromCodeCoverage]
        internal HvClusteredBy CreateClusteredBy(SqlClusterStart cluster, SqlKeyword by, Option<SqlPunctuator> lpar, Sequence<SqlExpr, SqlComma> elementList, Option<SqlPunctuator> rpar, Option<HvSortedBy> sortedBy, SqlKeyword into, SqlLiteral numBuckets, HvKeyword buckets)
        {
            return new HvClusteredBy
            (
                cluster,
                by,
                lpar,
                elementList,
                rpar,
                sortedBy,
                into,
                numBuckets,
                buckets
            );
        }
    }
}
