/*
 * Translates PowerCenter router groups for the shared router translation. Each group's dbt model
 * name comes from the router id joined with the group name, and each group condition becomes a
 * WHERE clause. Variable references are also resolved in the default group.
 */
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Variables;
using System.Collections.Generic;
using System.Linq;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Translations;

/// <summary>
/// A base translator for routers.
/// </summary>
public abstract class InfPcRouterTranslatorBase : RouterTranslator<InfPcRouterTransformation>
{
    /// <summary>
    /// Gets a value indicating whether to resolve variable references in the default group.
    /// </summary>
    protected override bool ResolveVariableReferencesInDefaultGroup => true;

    /// <inheritdoc />
    protected override string GetGroupDbtModelName(RouterTransformation routerTransformation,
        Group group)
    {
        // Dots in either part become separate segments, and the first two segments are dropped.
        // For example, id "a.b.RTR" with group "HIGH" gives ["a","b","RTR","HIGH"], which becomes
        // "RTR__HIGH".
        var routerRootName = (routerTransformation.Id + "." + group.Name).Split('.');
        var routerSubPath = string.Join("__",
            routerRootName.Skip(2));

        return routerSubPath;
    }

    /// <inheritdoc />
    protected override SqlWhereClause CreateWhere(string expr,
        int groupIdx,
        List<Group> groups,
        Group group,
        IEnumerable<EtlVariableReference> routerVariableReferences,
        IEtlIrToDbtContext ctx)
    {
        // The group's condition columns and the router's variable references are passed so the
        // condition can resolve them during translation.
        var exprAst = TranslateExpression(
            expr,
            ctx,
            GetConditionColumns(group),
            routerVariableReferences
        );

        return Sql.WhereClause(exprAst);
    }
}
