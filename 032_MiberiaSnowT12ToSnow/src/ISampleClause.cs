/*
 * Yields an SfLimit from a select body, either directly or through a Try method.
 */
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.T12ToSnow
{
    public interface ISampleClause
    {
        SfLimit GetSfLimit(SqlSelectBody node);
        bool TryLimitBesideQualify(SqlSelectBody node, out SfLimit limit);
    }
}
