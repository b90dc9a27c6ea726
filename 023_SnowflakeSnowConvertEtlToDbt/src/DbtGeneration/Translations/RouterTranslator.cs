/*
 * Turns a router transformation into one dbt SQL model per output group, each reading from the
 * same input CTE. BuildRouterInputCte runs first. It returns the CTE, which selects from the
 * incoming model only the ports that some group column maps to, and the set of those live ports.
 * Every group query uses that set to fill unmapped columns and condition references with the
 * port's default value or NULL. Explicit groups get their filter from the subclass's CreateWhere.
 * The default group's filter says that no other group's condition held.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.Dbt;
using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Translations;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;

public abstract class RouterTranslator<T>
    : BaseGenericTransformationTranslator<T>
    where T : RouterTransformation
{
    /// <summary>
    /// The returned name becomes the OverrideName of the model built for the group; it is used for
    /// explicit groups and for the default group alike.
    /// </summary>
    protected abstract string GetGroupDbtModelName(
        RouterTransformation routerTransformation,
        Group group
    );

    /// <summary>
    /// Receives the group's position in router.Groups and the whole list, so an implementation can
    /// pass them to GetExpressionToNegate to exclude rows claimed by earlier groups. Translate then
    /// rewrites the result with SubstituteUnconnectedPortRefs.
    /// </summary>
    protected abstract SqlWhereClause CreateWhere(
        string expr,
        int groupIdx,
        List<Group> groups,
        Group group,
        IEnumerable<EtlVariableReference> routerVariableReferences,
        IEtlIrToDbtContext ctx
    );

    protected override ITranslationResult[] Translate(T router, IEtlIrToDbtContext ctx)
    {
        var resultList = new List<ITranslationResult>();

        // The CTE is built once and placed in every group's WITH clause, the default group's
        // included; livePorts decides which group columns and condition names can be read from it.
        var (inputCte, livePorts) = BuildRouterInputCte(router, ctx);

        // Position within router.Groups, matching the indices GetExpressionToNegate walks from
        // zero up to, but not including, this value.
        var groupIdx = 0;
        foreach (var group in router.Groups)
        {
            //SELECT COLUMN_1, COLUMN_2 [...], COLUMN_N FROM ROUTER_SOURCE_DATA WHERE COLUMN_1 = 1    <- group condition
            var sqlExprs = CreateGroupColumnsFromCte(group, livePorts, router.InputPortDefaultValues, ctx);
            var fromClause = CreateFromSourceDataClause();

            var whereClause = CreateWhere(
                expr: group.Expression,
                groupIdx,
                router.Groups,
                group,
                router.VariableReferences,
                ctx
            );
            // Runs after CreateWhere so that a reference to a port the CTE does not select becomes
            // a default value or NULL; left alone, the WHERE would name a column absent from the
            // source data.
            whereClause = SubstituteUnconnectedPortRefs(whereClause, router, livePorts, ctx);

            var select = CreateSelectStatement(sqlExprs, fromClause, whereClause);

            // Each model stands alone as WITH <source data> AS (...) SELECT ... FROM <source data>
            // WHERE ...
            var withCte = Sql.WithCte(
                select,
                lpar: null,
                new SqlWithElement[] { inputCte }
            );

            var groupModelName = GetGroupDbtModelName(router, group);

            var sqlModel = new IntermediateQueryForDbt(
                SqlQueryAst: withCte,
                TransformationName: router.Name,
                Transformation: router,
                new DbtArtifactMetadata(
                    null,
                    null,
                    null,
                    null,
                    null,
                    null,
                    null,
                    null,
                    null,
                    null,
                    null,
                    null,
                    false,
                    null,
                    null,
                    null,
                    true
                ),
                OverrideName: groupModelName,
                sourceElementOutput: group.Name
            );

            resultList.Add(sqlModel);

            groupIdx++;
        }

        // Runs after the loop, so the default group's model is always last in the returned array.
        if (DefaultGroupHasModel(router, ctx))
        {
            AddModelForDefaultGroup(router, ctx, resultList, inputCte, livePorts);
        }

        return resultList.ToArray();
    }

    /*
     * The default group only gets its own model when the router has at least one explicit group or the
     * default group has connected output columns. Otherwise the generated default model would have no payload
     * columns and would only re-state the router's input filter.
     */
    private static bool DefaultGroupHasModel(RouterTransformation router, IEtlIrToDbtContext ctx)
    {
        if (router.DefaultGroup == null)
        {
            return false;
        }

        return router.Groups.Count >= 1
            || router.DefaultGroup.Columns.Any(column => ctx.IsOutputColumnConnected(router, column));
    }

    private void AddModelForDefaultGroup(
        RouterTransformation router,
        IEtlIrToDbtContext ctx,
        List<ITranslationResult> resultList,
        SqlCommonTableExpression cte,
        IReadOnlySet<string> livePorts
    )
    {
        // DefaultGroup is non-null here because Translate calls this only after
        // DefaultGroupHasModel has checked it.
        var sqlExprs = CreateGroupColumnsFromCte(router.DefaultGroup!, livePorts, router.InputPortDefaultValues, ctx);
        var fromClause = CreateFromSourceDataClause();

        // Filtering the default group out by reference keeps its own expression out of the "no
        // group matched" filter, should it also appear in Groups.
        var groups = router.Groups.Where(group => group != router.DefaultGroup);
        var whereClause = BuildDefaultGroupWhereClause(router, groups, ctx);
        whereClause = SubstituteUnconnectedPortRefs(whereClause, router, livePorts, ctx);

        var select = CreateSelectStatement(sqlExprs, fromClause, whereClause);

        var withCte = Sql.WithCte(
            select,
            lpar: null,
            new SqlWithElement[] { cte }
        );

        var groupModelName = GetGroupDbtModelName(router, router.DefaultGroup!);

        var sqlModel = new IntermediateQueryForDbt(
            SqlQueryAst: withCte,
            TransformationName: router.Name,
            Transformation: router,
            new DbtArtifactMetadata(
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                false,
                null,
                null,
                null,
                true
            ),
            OverrideName: groupModelName,
            sourceElementOutput: "DEFAULT"
        );

        resultList.Add(sqlModel);
    }

    protected virtual SqlWhereClause BuildDefaultGroupWhereClause(
        RouterTransformation router,
        IEnumerable<Group> groups,
        IEtlIrToDbtContext ctx
    )
    {
        // Variable references reach expression translation only when a subclass turns
        // ResolveVariableReferencesInDefaultGroup on; otherwise null is passed.
        return GenerateForDefaultGroup(
            groups,
            ctx,
            variableReferences: ResolveVariableReferencesInDefaultGroup ? router.VariableReferences : null
        );
    }

    /// <summary>
    /// Off by default, so default-group conditions are translated without the router's variable
    /// references unless a subclass overrides this.
    /// </summary>
    protected virtual bool ResolveVariableReferencesInDefaultGroup => false;

    /// <summary>
    /// Builds "expr AND NOT (toNegate)", or just expr when toNegate is null. Example: an earlier
    /// group has x &gt; 10 and this group has x &gt; 5, giving WHERE x &gt; 5 AND NOT (x &gt; 10),
    /// so a row with x = 12 lands only in the earlier group. GetConditionColumns lets expr name
    /// pass-through input ports as well as group columns.
    /// </summary>
    protected static SqlWhereClause GenerateForIntermediateGroup(
        string expr,
        SqlExpr? toNegate,
        Group group,
        IEnumerable<EtlVariableReference>? variableReferences,
        IEtlIrToDbtContext ctx
    )
    {
        var translatedExpr = BaseEtlElementTranslator.TranslateExpression(
            expr,
            ctx,
            GetConditionColumns(group),
            variableReferences
        );

        if (toNegate != null)
        {
            translatedExpr = BaseEtlElementTranslator.Sql.And(
                translatedExpr,
                Sql.Not(
                    Sql.ParenthesizedExpr(new SqlExpr[] { toNegate })
                )
            );
        }

        return BaseEtlElementTranslator.Sql.WhereClause(translatedExpr);
    }

    protected static SqlWhereClause GenerateForDefaultGroup(
        IEnumerable<Group> groups,
        IEtlIrToDbtContext ctx,
        IEnumerable<EtlVariableReference>? variableReferences = null
    )
    {
        var foldedConditions = FoldUnmatchedGroupConditions(groups, ctx, variableReferences);
        // Null means every group expression was blank; the fallback WHERE TRUE then sends every
        // source row to the default group.
        if (foldedConditions != null)
        {
            return BaseEtlElementTranslator.Sql.WhereClause(foldedConditions);
        }

        return BaseEtlElementTranslator.Sql.WhereClause(
            BaseEtlElementTranslator.Sql.LiteralExpr(
                BaseEtlElementTranslator.Sql.Literal(true)
            )
        );
    }

    /*
     * Builds the combined "no group matched" filter for the Router default group: each group's TRUE result is
     * coalesced to FALSE, negated, and AND-ed together so that a NULL condition never satisfies the default
     * group. Returns null when no group has a usable expression.
     */
    private static SqlExpr? FoldUnmatchedGroupConditions(
        IEnumerable<Group> groups,
        IEtlIrToDbtContext ctx,
        IEnumerable<EtlVariableReference>? variableReferences
    )
    {
        SqlExpr? resultExpr = null;
        foreach (var otherGroup in groups)
        {
            // A blank condition adds nothing to the filter.
            if (string.IsNullOrWhiteSpace(otherGroup.Expression))
            {
                continue;
            }

            var translatedExpr = BaseEtlElementTranslator.TranslateExpression(
                otherGroup.Expression,
                ctx,
                GetConditionColumns(otherGroup),
                variableReferences
            );

            // COALESCE turns an unknown result into FALSE before negation. Example: with x NULL, x
            // > 1 is NULL, COALESCE gives FALSE and NOT gives TRUE, so the row reaches the default
            // group instead of being dropped by a NULL filter.
            var coalesced = Sql.FunctionExpr(
                Sql.SingleNameExpr("COALESCE"),
                Sql.ArgumentList(
                    Sql.Argument(translatedExpr),
                    Sql.Argument(
                        Sql.LiteralExpr(
                            Sql.Literal("FALSE", LiteralKind.Bool)
                        )
                    )
                )
            );

            var negated = Sql.Not(coalesced);

            // Conjuncts nest to the left in group order; three groups give ((NOT c1 AND NOT c2)
            // AND NOT c3).
            resultExpr = resultExpr != null
                ? Sql.And(resultExpr, negated)
                : negated;
        }

        return resultExpr;
    }

    /// <summary>
    /// ORs the non-blank expressions of groups 0 to groupIdx - 1 and returns null when groupIdx is
    /// 0 or all of them are blank. Example: groups [a=1, "", c=3] with groupIdx 3 give a=1 OR c=3.
    /// </summary>
    protected static SqlExpr? GetExpressionToNegate(
        int groupIdx,
        List<Group> groups,
        Group group,
        IEtlIrToDbtContext ctx,
        IEnumerable<EtlVariableReference>? variableReferences = null
    )
    {
        SqlExpr? toNegate = null;
        for (int i = 0; i < groupIdx; i++)
        {
            toNegate = TranslateExpressionToNegate(toNegate, groups[i].Expression, group, ctx, variableReferences);
        }
        return toNegate;
    }

    /// <summary>
    /// Produces SELECT &lt;columns&gt; FROM &lt;source data&gt; WHERE &lt;filter&gt;, with the
    /// clauses in that order.
    /// </summary>
    private static SqlSelect CreateSelectStatement(
        SqlExpr[] columns,
        SqlFromClause fromClause,
        SqlWhereClause whereClause
    )
    {
        var selectBody = Sql.SelectBody(
            startOptions: null,
            columns: columns.ToArray(),
            new SqlSelectBodyClause[] { fromClause, whereClause }
        );

        return Sql.Select(selectBody);
    }

    /// <summary>
    /// Reads from SourceDataName, the same name BuildRouterInputCte gives the CTE, so both must
    /// refer to the same constant.
    /// </summary>
    private static SqlFromClause CreateFromSourceDataClause()
    {
        var tableFinalName = Sql.TableOrQueryFactor(
            tableOrQuery: Sql.SimpleName(SourceDataName)
        );

        var fromClause = Sql.FromClause(
            from: true,
            new SqlFromElement[] { tableFinalName }
        );

        return fromClause;
    }

    /// <summary>
    /// One select item per group column, in group order. Example: column OUT_AMT fed by port AMT
    /// gives AMT AS OUT_AMT when AMT is live, and &lt;default or NULL&gt; AS OUT_AMT when it is
    /// not; names that differ only in case, such as Amt and AMT, get no alias.
    /// </summary>
    private static SqlExpr[] CreateGroupColumnsFromCte(
        Group group,
        IReadOnlySet<string> livePorts,
        IReadOnlyDictionary<string, string> inputPortDefaultValues,
        IEtlIrToDbtContext ctx
    )
    {
        return group.Columns
            .Select(
                column =>
                {
                    var inputPortName = GetInputPortName(column);
                    var sanitizedColumnName = EtlNameUtilities.SanitizeIdentifier(column.Name);
                    if (!livePorts.Contains(inputPortName))
                    {
                        // The port's default text goes through ctx.TranslateExpression; when no
                        // default is found, a NULL literal takes its place.
                        var defaultExpr = InfPcTranslationHelpers.TryBuildDefaultValueExpr(
                            inputPortName,
                            inputPortDefaultValues,
                            text => ctx.TranslateExpression(text)
                        ) ?? Sql.LiteralExpr(
                            Sql.Literal(LiteralValue.Null)
                        );
                        return (SqlExpr)Sql.ExprAlias(defaultExpr, Sql.AsClause(Sql.SimpleName(sanitizedColumnName)));
                    }

                    var sanitizedInputName = EtlNameUtilities.SanitizeIdentifier(inputPortName);
                    if (!sanitizedInputName.Equals(sanitizedColumnName, StringComparison.OrdinalIgnoreCase))
                    {
                        var alias = Sql.AsClause(Sql.SimpleName(sanitizedColumnName));
                        return Sql.ExprAlias(Sql.SingleNameExpr(sanitizedInputName), alias);
                    }

                    return Sql.SingleNameExpr(sanitizedInputName);
                })
            .ToArray();
    }

    private static SqlWhereClause SubstituteUnconnectedPortRefs(
        SqlWhereClause whereClause,
        RouterTransformation router,
        IReadOnlySet<string> livePorts,
        IEtlIrToDbtContext ctx
    )
    {
        // Unconnected ports are the router's input columns the CTE does not select. Names are
        // compared case-insensitively, as livePorts is.
        var unconnected = new HashSet<string>(
            router.InputColumns
                .Select(column => column.Name)
                .Where(port => !livePorts.Contains(port)),
            StringComparer.OrdinalIgnoreCase
        );

        // With every input port live there is nothing to replace, and the clause is returned
        // unchanged.
        if (unconnected.Count == 0)
        {
            return whereClause;
        }

        var result = whereClause;
        var replacer = new ReplaceSearcher();

        // Visits every single-name expression in the clause and matches its raw text,
        // case-insensitively, against the unconnected ports. A match becomes the port's translated
        // default value or NULL; any other name is returned as it was.
        replacer.Spec = RSpec<ReplaceState>.New<SqlSingleNameExpr, SqlExpr>(
            nameExpr =>
            {
                if (!unconnected.Contains(nameExpr.Name.Text))
                {
                    return nameExpr;
                }

                var defaultExpr = InfPcTranslationHelpers.TryBuildDefaultValueExpr(
                    nameExpr.Name.Text,
                    router.InputPortDefaultValues,
                    text => ctx.TranslateExpression(text)
                );

                return defaultExpr ?? Sql.LiteralExpr(
                    Sql.Literal(LiteralValue.Null)
                );
            }
        );

        replacer.Execute(ref result);

        return result;
    }

    /// <summary>
    /// A group column is keyed by its TableColumnReference when it has one, so two group columns
    /// fed by the same port share one port name and one CTE entry.
    /// </summary>
    private static string GetInputPortName(Column column)
    {
        if (!string.IsNullOrEmpty(column.TableColumnReference))
        {
            return column.TableColumnReference;
        }
        return column.Name;
    }

    /// <summary>
    /// Returns the columns a routing condition expression can reference: the group's output columns plus any
    /// input port columns carrying a value the group does not redefine (i.e. the port passes through). Port
    /// names come from <c>GetInputPortName</c>, so a port is resolved through its source table column
    /// reference when it has one rather than treated as an ordinary column name.
    /// </summary>
    protected static IEnumerable<Column> GetConditionColumns(Group group)
    {
        // Example: a group with OUT_AMT referencing AMT yields OUT_AMT and a synthetic AMT that
        // copies OUT_AMT's data type, precision and scale; a port whose name already appears among
        // the group's column names is not added twice.
        var columns = new List<Column>(group.Columns);
        var definedNames = new HashSet<string>(
            group.Columns.Select(column => column.Name),
            StringComparer.OrdinalIgnoreCase
        );

        foreach (var column in group.Columns)
        {
            var inputPortName = GetInputPortName(column);
            if (definedNames.Add(inputPortName))
            {
                columns.Add(new Column
                {
                    Name = inputPortName,
                    DataType = column.DataType,
                    Precision = column.Precision,
                    Scale = column.Scale,
                });
            }
        }

        return columns;
    }

    private static (SqlCommonTableExpression Cte, IReadOnlySet<string> LivePorts) BuildRouterInputCte(
        RouterTransformation router,
        IEtlIrToDbtContext ctx)
    {
        // With no incoming entity, port names are used as origin column names unchanged.
        var originNode = ctx.GetIncomingEntity(router);

        // "Live" ports are the input columns referenced by an output group column. Using the
        // input side of the group mapping (not the group column itself) correctly excludes
        // ports that only feed group conditions.
        var referencedPorts = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        var liveEntries = new List<(string PortName, string OriginName)>();
        var livePorts = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        // Explicit groups come before the default group, and the first group that references a
        // port fixes its position in the CTE's select list.
        var groups = router.DefaultGroup == null
            ? router.Groups
            : router.Groups.Append(router.DefaultGroup);

        foreach (var group in groups)
        {
            foreach (var groupColumn in group.Columns)
            {
                var portName = GetInputPortName(groupColumn);
                // Each port is looked up once; a port whose origin lookup returned null is not
                // retried for later groups.
                if (!referencedPorts.Add(portName))
                {
                    continue;
                }

                var originName = originNode == null
                    ? portName
                    : ctx.GetOriginColumnName(originNode.Element, router, portName);

                // A port with no origin column stays out of livePorts, so group columns and
                // conditions that use it fall back to the port's default value or NULL.
                if (originName == null)
                {
                    continue;
                }

                livePorts.Add(portName);
                liveEntries.Add((PortName: portName, OriginName: originName));
            }
        }

        SqlExpr[] sqlExpr;
        // With no live port the CTE selects *. livePorts is then empty as well, so every group
        // column comes from a default value or NULL.
        if (liveEntries.Count == 0)
        {
            sqlExpr = [Sql.SingleNameExpr("*")];
        }
        else
        {
            sqlExpr = liveEntries.Select((entry) =>
            {
                var eColumn = Sql.SingleNameExpr(EtlNameUtilities.SanitizeIdentifier(entry.OriginName));
                // Example: origin SRC_AMT for port AMT gives SRC_AMT AS AMT, so the group queries
                // can address the column by its port name.
                if (!entry.OriginName.Equals(entry.PortName, StringComparison.OrdinalIgnoreCase))
                {
                    return (SqlExpr)Sql.ExprAlias(
                        eColumn,
                        Sql.AsClause(Sql.SimpleName(EtlNameUtilities.SanitizeIdentifier(entry.PortName)), true)
                    );
                }

                return eColumn;
            }).ToArray();
        }

        var fromClause = Sql.FromClause(
            from: true,
            new SqlFromElement[]
            {
                BaseEtlElementTranslator.CreateTableRef(ctx.GetIncomingDbtModelName(router) ?? NotFoundPlaceholder, ctx.GetIncomingModelKind(router), ctx)
            }
        );

        var selectBody = Sql.SelectBody(
            startOptions: null,
            sqlExpr,
            new SqlSelectBodyClause[] { fromClause }
        );

        var select = Sql.Select(selectBody);

        var cte = Sql.CommonTableExpression(
            queryName: Sql.SimpleName(SourceDataName),
            query: select,
            aas: true
        );

        return (cte, livePorts);
    }

    /// <summary>
    /// Adds one group expression to an OR chain: the first non-blank expression starts the chain,
    /// later ones are joined with OR, and a blank expression leaves toNegate as it was.
    /// </summary>
    private static SqlExpr? TranslateExpressionToNegate(
        SqlExpr? toNegate,
        string groupExpression,
        Group group,
        IEtlIrToDbtContext ctx,
        IEnumerable<EtlVariableReference>? variableReferences = null
    )
    {
        if (toNegate == null)
        {
            if (!string.IsNullOrWhiteSpace(groupExpression))
            {
                toNegate = BaseEtlElementTranslator.TranslateExpression(
                    groupExpression,
                    ctx,
                    GetConditionColumns(group),
                    variableReferences
                );
            }
        }
        else if (!string.IsNullOrWhiteSpace(groupExpression))
        {
            toNegate = Sql.Or(
                toNegate,
                BaseEtlElementTranslator.TranslateExpression(
                    groupExpression,
                    ctx,
                    GetConditionColumns(group),
                    variableReferences
                )
            );
        }

        return toNegate;
    }
}
