/*
 * Adds LIMIT 0 to a select body that carries the table-copy WITH NO DATA decoration, so the query
 * yields the result columns but no rows. IsApplicable looks up that decoration for the node within
 * context.ItemInstance. NewNode then builds a copy of the body with the extra clause. No other
 * part of the select body is changed.
 */
using System.ComponentModel.Composition;

using Miberia.SnowFlake.Sql.Ast;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Ansi.Script.Parser;
using Miberia.Ora.Sql.Ast;
using Miberia.SnowFlake.Script.Ast;

namespace Miberia.Snow.Common;

/// <summary>
/// The migration introduces a LIMIT 0 clause [SNOW-1537826] for a select
/// decorated as a table copy WITH NO DATA.
/// </summary>
[Export("Ansi->Snow", typeof(IExtensibleAstDelegate))]
[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
[Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
[Export("Dbx->Snow", typeof(IExtensibleAstDelegate))]
[Export("GP->Snow", typeof(IExtensibleAstDelegate))]
[Export("Spark->Snow", typeof(IExtensibleAstDelegate))]
[Export("Hv->Snow", typeof(IExtensibleAstDelegate))]
[Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
[Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
public class SqlSelectBodyReplacer : SingleReplaceAstDelegate<SqlSelectBody, SqlSelectBody, ToSnowContext>
{
    protected override bool IsApplicable(SqlSelectBody node, ToSnowContext context)
    {
        // The decoration lookup decides everything here: an undecorated select body is never
        // touched.
        return Decorations.GetDecorationCTAWithNoData(node, context.ItemInstance);
    }

    protected override SqlSelectBody NewNode(SqlSelectBody node, ToSnowContext ctx)
    {
        return ConvertWithNoDataToLimit0(node);
    }

    private SqlSelectBody ConvertWithNoDataToLimit0(SqlSelectBody node)
    {
        // A literal 0 as the limit value means the copied query returns no rows.
        var sqlExpr = Sql.LiteralExpr(0);
        var limit0QueryClause = Sql.LimitClause(sqlExpr);
        // The existing clauses are loaded into a builder so that the new clause can be added after
        // all of them. LIMIT is therefore always the last clause of the body.
        var lstClauses = node.SelectBodyClauses.ToBuilder();
        lstClauses.Add(limit0QueryClause);
        // The result is a copy that differs from the node only in its clause list.
        var newNode = node.Copy(selectBodyClauses: lstClauses.Build());
        return newNode;
    }
}
