/*
 * Declares two emitters: one turns a select body into an SfSelectBody with an optional limit, from
 * clause and omitSampleClause flag; the other returns a SqlSelectBody from new columns and an
 * optional from clause.
 */
using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.T12ToSnow
{
    public interface ISelectBodyEmitterHelper
    {
        SfSelectBody EmitSfSelectBody(SqlSelectBody selectBody, T12ToSnowReplacerContext context, SfLimit limit = null, SqlFromClause fromClause = null, bool omitSampleClause = false);
        SqlSelectBody EmitSqlSelectBody(SqlSelectBody selectBody, T12ToSnowReplacerContext context, IEnumerable<SqlExpr> newColumns, SqlFromClause fromClause = null);
    }
}
