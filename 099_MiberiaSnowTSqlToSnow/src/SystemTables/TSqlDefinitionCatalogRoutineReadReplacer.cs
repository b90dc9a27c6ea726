/*
 * Strips every FROM and WHERE clause from a select body whose definition catalog rewrite does not
 * read the definition column, and keeps the other clauses in order. In that case the text replacer
 * turns name references into GET_DDL calls, which need no catalog source. IsApplicable also
 * requires at least one such clause, so a body without one is never copied.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.TSqlToSnow.SystemTables;

/// <summary>
/// Removes the FROM and WHERE clauses of definition catalog reads that do not read the definition column.
/// </summary>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlDefinitionCatalogRoutineReadReplacer : TSqlSingleReplaceAstDelegate<SqlSelectBody, SqlSelectBody, TSqlToSnowContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.High;

    protected override bool IsApplicable(SqlSelectBody node, TSqlToSnowContext ctx)
    {
        var rewrite = TSqlDecorations.GetDefinitionCatalogRewrite(node, ctx.ItemInstance);

        return rewrite is not null && !rewrite.ReadsDefinitionColumn && node.SelectBodyClauses.Any(clause => clause is SqlFromClause or SqlWhereClause);
    }

    protected override SqlSelectBody NewNode(SqlSelectBody node, TSqlToSnowContext ctx)
    {
        // Clause order is preserved; a body with a FROM, a WHERE and one other clause keeps only
        // that other clause.
        var clauses = Sql.SelectBodySequence(node.SelectBodyClauses.Where(clause => clause is not (SqlFromClause or SqlWhereClause)).ToArray());
        return node.Copy(null, null, clauses, ctx);
    }
}
