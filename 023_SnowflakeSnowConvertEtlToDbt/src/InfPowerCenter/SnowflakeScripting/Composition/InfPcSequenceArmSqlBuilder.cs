using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Context;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Composition;

/// <summary>
/// Builds the SQL for one target of a sequence fan-out. The target reads from the shared Source
/// Qualifier temp table, and its NEXTVAL references point at the declared sequence object.
/// </summary>
public static class InfPcSequenceArmSqlBuilder
{
    private static readonly SqlEmit Sql = SqlEmit.Instance;

    internal const string SourceDataAlias = "sd";

    /// <summary>
    /// Emits <c>sd.&lt;source column&gt; AS &lt;target column&gt;</c>. Always qualified with the CTE
    /// alias so the projection unambiguously reads from the inlined Source Qualifier CTE, even when
    /// the named column also exists as the sequence's NEXTVAL port. The target column uses
    /// <paramref name="targetColumn"/> (already sanitized by the caller) so the name matches the
    /// target table.
    /// </summary>
    internal static SqlExpr BuildSdQualifiedProjection(string sourceField, string targetColumn) =>
        Sql.ExprAlias(
            Sql.QualifiedNameExpr(
                Sql.SingleNameExpr(Sql.Ident(SourceDataAlias)),
                Sql.SingleNameExpr(
                    Sql.Ident(
                        EtlNameUtilities.SanitizeIdentifier(sourceField, true)))),
            Sql.AsClause(Sql.SimpleName(Sql.Ident(targetColumn)), aas: true));

    /// <summary>
    /// Builds the fan-out arm insert: projects the target's incoming SQ columns and substitutes
    /// every reference to the sequence's NEXTVAL port with a sequence qualified NEXTVAL expression.
    /// </summary>
    internal static ISqlStatement? BuildFanOutTargetInsert(
        TargetTransformation target,
        string sequenceName,
        string nextValPortName,
        string tempTableName,
        IInfPcEtlIrToSnowflakeContext context)
    {
        // A null result means the arm cannot be rendered. That null passes up so the whole fan-out
        // layout is abandoned.
        var projections = BuildFanOutArmProjections(target, sequenceName, nextValPortName, context);
        if (projections is not var (targetColumns, projectionExpressions))
        {
            return null;
        }

        // When the target has no TableName, its instance name is used as the table name.
        var targetTableName = TargetTranslatorBase.BuildQualifiedTargetName(target.Database,
            target.SchemaName,
            target.TableName ?? target.Name);

        // The predicate is null when no filter lies on the arm's path, so the INSERT copies every
        // row of the temp table.
        return TargetTranslatorBase.BuildInsert(
            targetTableName,
            targetColumns,
            projectionExpressions,
            tempTableName,
            whereClause: BuildFanOutFilterPredicate(target, context));
    }

    /// <summary>
    /// Projects the arm target's columns over the layout's single shared SQ temp table. Source
    /// references are projected by their sanitized name; references to the expanded sequence's
    /// NEXTVAL port are emitted as <c>&lt;sequence&gt;.NEXTVAL</c> against the sequence object.
    /// Returns <c>null</c> when no target column has an incoming field or when a traced field
    /// is unsupported.
    /// </summary>
    internal static (List<string> TargetColumns, List<SqlExpr> ProjectionExpressions)? BuildFanOutArmProjections(
        TargetTransformation target,
        string sequenceName,
        string nextValPortName,
        IInfPcEtlIrToSnowflakeContext context)
    {
        var targetColumns = new List<string>();
        var projectionExpressions = new List<SqlExpr>();

        // Columns are added in target column order, so the column list and the projection list
        // stay aligned index by index.
        foreach (var column in target.OrderedTargetColumns)
        {
            var incomingEdge = InfPcScriptingPortResolver.FindIncomingEdgeForColumn(context, target, column.Name);
            // A target column with no incoming link is left out of both lists, so the database
            // default applies to it.
            if (incomingEdge is null)
            {
                continue;
            }

            var resolvedSourceField = InfPcScriptingPortResolver.ResolveIncomingSourceField(incomingEdge, column.Name);
            // A fresh visited set is passed for each column, so a transformation seen while
            // tracing one column does not stop the trace of the next.
            var (isNextVal, expressionExpansion, unsupported) = InfPcSequenceArmAnalyzer.TraceFanOutField(
                incomingEdge.From?.Element,
                resolvedSourceField,
                nextValPortName,
                context,
                new HashSet<Transformation>());
            if (unsupported)
            {
                // A member of this selection path has no known SQL production; skipping the column
                // would emit a wrong INSERT. Bail out of the whole arm.
                return null;
            }

            targetColumns.Add(column.Name);
            if (isNextVal)
            {
                // The value of a column surfacing the expanded sequence's NEXTVAL port is the
                // sequence reference itself, whether it arrived through a pass-through chain
                // (Expression pass-through ports, router output groups, ...) or directly — every
                // fan-out columns form (direct link, expression or router mappings) resolves here.
                projectionExpressions.Add(Sql.ExprAlias(
                    Sql.QualifiedNameExpr(
                        Sql.SingleNameExpr(Sql.Ident(sequenceName)),
                        Sql.SingleNameExpr(Sql.Ident(nextValPortName))),
                    Sql.AsClause(Sql.SimpleName(Sql.Ident(column.Name)), aas: true)));
                continue;
            }

            // A traced Expression expansion takes precedence over the raw linked field name.
            var sourceField = expressionExpansion ?? resolvedSourceField;
            projectionExpressions.Add(Sql.ExprAlias(
                Sql.SingleNameExpr(Sql.Ident(EtlNameUtilities.SanitizeIdentifier(sourceField, true))),
                Sql.AsClause(Sql.SimpleName(Sql.Ident(column.Name)), aas: true)));
        }

        // An arm that maps no column returns null. An INSERT with an empty column list would be
        // invalid.
        if (!targetColumns.Any())
        {
            return null;
        }

        return (targetColumns, projectionExpressions);
    }

    /// <summary>
    /// Combines all filter conditions on the arm's path into one predicate, so only rows passing
    /// every filter are persisted. Returns <c>null</c> when no filter applies.
    /// </summary>
    internal static SqlExpr? BuildFanOutFilterPredicate(
        TargetTransformation target,
        IInfPcEtlIrToSnowflakeContext context)
    {
        var filters = InfPcSequenceArmAnalyzer.CollectFiltersOnPath(target, context);

        // Filter conditions are joined with AND in the order the path yields them. For example,
        // filters A and B become A AND B.
        SqlExpr? combined = null;
        foreach (var filter in filters)
        {
            var filterPlan = InfPowerCenter.Translations.InfPcFilterTranslatorBase.BuildFilterPlan(filter, null);
            // A filter with no condition passes every row, so it adds nothing to the predicate.
            if (!filterPlan.HasCondition)
            {
                continue;
            }

            var filterPredicateExpr = InfPowerCenter.Translations.InfPcFilterTranslatorBase.BuildFilterPredicate(
                filterPlan,
                expr => context.TranslateExpression(
                    expr,
                    filter.OutputColumns,
                    filter.VariableReferences,
                    context.IssueReporterFor(filter.Id)),
                null,
                true);
            combined = combined is null
                ? filterPredicateExpr
                : Sql.And(combined, filterPredicateExpr);
        }

        return combined;
    }
}
