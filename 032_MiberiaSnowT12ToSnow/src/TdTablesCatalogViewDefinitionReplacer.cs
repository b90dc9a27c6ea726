using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// This class provides the transformations required to translate the following TD system view references into
/// Snowflake queries or query fragments:
///    * DBC.TablesV
/// </summary>
[System.ComponentModel.Composition.Export("T12->SqlSnow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
public class TdTablesCatalogViewDefinitionReplacer : TdSingleReplaceAstDelegate<SqlTableOrQueryFactor, SqlTableFactor, T12ToSnowReplacerContext>
{
    /// <summary>
    /// Schema-swap priority orders this replacer relative to the other swaps on the same node.
    /// </summary>
    public override PriorityLevel SCPriority => PriorityLevel.SchemaSwap;

    /// <summary>
    /// All three conditions must hold. Outside a query context, GetQueryContext is never reached,
    /// because &amp;&amp; stops early.
    /// </summary>
    protected override bool IsApplicable(SqlTableOrQueryFactor node, T12ToSnowReplacerContext context)
    {
        // Only substitute inside queries whose context reads view definitions from the tables catalog,
        // and only in FROM-clause positions.
        return context.IsWithinQueryWithContext()
            && context.GetQueryContext().ReadsViewDefinitionFromTablesCatalog
            && context.Parent is SqlFromClause;
    }

    protected override SqlTableFactor NewNode(SqlTableOrQueryFactor node, T12ToSnowReplacerContext ctx)
    {
        // The whole FROM-clause factor is replaced by the generated view-definition source, built
        // with the qualifier taken from the query context.
        return TdTablesCatalogViewDefinition.BuildViewDefinitionSource(ctx.GetQueryContext().TablesCatalogQualifier);
    }
}
