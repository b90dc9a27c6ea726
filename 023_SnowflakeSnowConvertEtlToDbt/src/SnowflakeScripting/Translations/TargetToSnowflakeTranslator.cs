using System.Linq;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Context;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Translations;

/// <summary>
/// Translates a TargetTransformation (Snowflake layout) to an INSERT INTO statement.
/// </summary>
[System.ComponentModel.Composition.Export(typeof(IEtlIrElementToSnowflakeSqlTranslator<ISsisSnowflakeScriptContext>))]
public class TargetToSnowflakeTranslator : SsisBaseSnowflakeElementTranslator
{
    /// <summary>
    /// Translators are matched to transformations by full type name, so this must stay the exact
    /// full name of TargetTransformation.
    /// </summary>
    public override string TypeNameToApplyTo => typeof(TargetTransformation).FullName!;

    public override SnowflakeTranslationResult Translate(Transformation transformation, ISsisSnowflakeScriptContext context)
    {
        // A mismatched type still yields a placeholder result instead of throwing, so one bad node
        // does not stop the whole script.
        if (transformation is not TargetTransformation target)
        {
            return UnsupportedStub(transformation, context);
        }

        // Target sits downstream of a direct Router / Lookup: that transformation emits
        // the INSERT INTO <table> SELECT ... itself. Emitting our own INSERT from this branch
        // would write the same rows twice. IsDirectTargetOwned gates both sibling
        // translators — see SsisRouterTranslatorBase and SsisLookupPlanBuilder.
        if (IsWrittenByUpstreamTransformation(target, context))
        {
            // A result with neither a CTE nor a final statement adds nothing to the script for
            // this branch.
            return new SnowflakeTranslationResult(null, null);
        }

        // The table name may come back schema-qualified, for example "dbo.Orders" when SchemaName
        // is "dbo" and TableName is "Orders".
        var tableName = GetFullTableName(target);
        if (string.IsNullOrEmpty(tableName))
        {
            context.Logger.LogWarning("Target {Name} has no table name; emitting unsupported stub", target.Name);
            return UnsupportedStub(target, context);
        }

        // The upstream step must already have registered its CTE name, so upstream steps have to
        // be translated before this target.
        var upstreamCteName = context.GetUpstreamCteName(transformation);
        if (string.IsNullOrEmpty(upstreamCteName))
        {
            context.Logger.LogWarning("Target {Name} has no upstream CTE; emitting unsupported stub", target.Name);
            return UnsupportedStub(target, context);
        }

        // A target produces the script's final statement rather than a CTE, so nothing downstream
        // can select from it.
        var insert = CreateInsertStatement(target, tableName, upstreamCteName, context);
        return SnowflakeTranslationResult.FromFinalStatement(insert);
    }

    /// <summary>
    /// Either sibling builder may own the write; checking both keeps a target from being inserted
    /// into twice.
    /// </summary>
    private static bool IsWrittenByUpstreamTransformation(
        TargetTransformation target,
        ISsisSnowflakeScriptContext context)
        => SsisRouterTranslatorBase.IsDirectTargetOwned(target, context.DagPipeline)
            || SsisLookupPlanBuilder.IsDirectTargetOwned(target, context.DagPipeline);

    private string GetFullTableName(TargetTransformation target)
    {
        // TableName wins and the step name is the fallback; an empty but non-null TableName is
        // kept as is, unlike the IsNullOrEmpty check in DagPipelineQueries.GetTargetTableName.
        var tableName = target.TableName ?? target.Name;
        if (!string.IsNullOrEmpty(target.SchemaName))
        {
            return $"{target.SchemaName}.{tableName}";
        }
        return tableName;
    }

    private Miberia.AnsiSql.AST.ISqlStatement CreateInsertStatement(
        TargetTransformation target,
        string tableName,
        string upstreamCteName,
        ISsisSnowflakeScriptContext context)
    {
        // Columns come from the input layout when present; the output columns are the
        // fallback, since building the SELECT list off an empty output layout would emit
        // an empty SELECT.
        var columns = target.InputColumns.Count > 0 ? target.InputColumns : target.Columns;

        // SELECT columns FROM upstream CTE: each input column is read under the upstream column it
        // maps (a destination column fed by UpperName reads UpperName), as the dbt target does.
        var incoming = DagPipelineQueries.GetIncomingEntity(context.DagPipeline, target);
        var selectItems = columns.Count > 0
            ? columns.Select(col => (Miberia.AnsiSql.AST.SqlExpr)Sql.SingleNameExpr(EtlNameUtilities.SanitizeIdentifier(
                Snowflake.SnowConvert.EtlToDbt.SqlHelpers.EtlSourceDataCteBuilder.ResolveSourceColumnName(context, target, col, incoming)))).ToArray()
            : [Sql.SingleNameExpr("*")];

        // The SELECT reads from the upstream CTE by name, so that CTE must be emitted earlier in
        // the same script.
        var cteRef = CreateCteReference(upstreamCteName);
        var selectStatement = CreateSimpleSelect(selectItems, cteRef);

        // INSERT INTO <table>
        var tableNameSql = CreateQualifiedTableName(tableName);
        var insertionTarget = Sql.InsertionTargetName(tableNameSql);

        // Column list
        Miberia.AnsiSql.AST.SqlInsertColumnList? columnList = null;
        // With no columns the column list is left out, so "SELECT *" fills the table's columns by
        // position.
        if (columns.Count > 0)
        {
            // Names are sanitized in the same way as the SELECT items, so each inserted column
            // lines up with its selected value by name.
            var columnExprs = columns.Select(col =>
                (Miberia.AnsiSql.AST.SqlExpr)Sql.SingleNameExpr(EtlNameUtilities.SanitizeIdentifier(col.Name))).ToArray();
            columnList = Sql.InsertColumnList(Zenletia.Common.AST.Sequence.Create<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma>(columnExprs));
        }

        var valuesSubQuery = Sql.InsertValuesSubQuery(selectStatement, columnList);
        var insertBody = Sql.InsertIntoBody(insertionTarget, true, valuesSubQuery);
        return Sql.InsertStatement(Sql.InsertStartKeyword(), insertBody);
    }
}
