/*
 * Builds a REFRESH node for a name with an optional partition clause. REFRESH is an ANSI keyword
 * from SqlEmit carrying the caller's comments. The partition clause, an HvPartitionClause such as
 * PartitionClause builds, goes through Option.New, and CreateRefresh only calls the constructor.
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
        public HvRefresh Refresh(SqlName name, HvPartitionClause? partitionClause = null, Comments comments = default)
        {
            return CreateRefresh
            (
                refresh: SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Refresh, comments),
                name: name,
                partitionClause: Option.New(partitionClause)
            );
        }
        [ExcludeFromCodeCoverage]
        internal HvRefresh CreateRefresh(SqlKeyword refresh, SqlName name, Option<HvPartitionClause> partitionClause)
        {
            return new HvRefresh
            (
                refresh: refresh, 
                name: name, 
                partitionClause: partitionClause
            );
        }
    }
}
