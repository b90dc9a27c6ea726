using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.DataStage;
using Snowflake.SnowConvert.EtlToDbt.DataStage.Connectors;
using Snowflake.SnowConvert.EtlToDbt.DataStage.Translator;
using Snowflake.SnowConvert.EtlToDbt.Dbt;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Models.DataStageSpecific;
using Snowflake.SnowConvert.EtlToDbt.Services.SqlProcessing;
using SqlSelect = Miberia.AnsiSql.AST.SqlSelect;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;

/// <summary>
/// Abstract translator that translates any DSX <see cref="DsxWriteConnectorTargetTransformation"/>
/// into a SELECT query with FROM clause derived from <see cref="DsxWriteConnectorTargetTransformation.IncomingLinkName"/>,
/// producing a <see cref="MartQueryForDbt"/> result.
/// </summary>
/// <typeparam name="T">The concrete write-connector transformation type</typeparam>
public abstract class DsxWriteConnectorTargetTranslatorBase<T>
    : BaseGenericTransformationTranslator<T>
    where T : DsxWriteConnectorTargetTransformation
{
    private readonly IMultiDialectEtlSqlProcessor sqlProcessor;

    private const string AppendIncrementalStrategy = "append";
    private const string InsertOnlyIncrementalStrategy = "insert_only";
    private const string MergeIncrementalStrategy = "merge";

    [ImportingConstructor]
    protected DsxWriteConnectorTargetTranslatorBase(IMultiDialectEtlSqlProcessor sqlProcessor)
    {
        this.sqlProcessor = sqlProcessor;
    }

    /// <inheritdoc />
    protected override ITranslationResult[] Translate(T transformation, IEtlIrToDbtContext ctx)
    {
        var selectColumns = transformation.InputColumns.Select(col => Sql.SingleNameExpr(col.Name)).ToArray();
        var fromClause = CreateFromClause(transformation, ctx);
        var selectBody = Sql.SelectBody(
            null,
            selectColumns,
            fromClause is not null ? new SqlSelectBodyClause[] { fromClause } : null);
        var selectAst = Sql.Select(selectBody);

        selectAst = ReportFunctionalDifferences(transformation, ctx, selectAst);

        // Key columns are collected only for write modes 4 and 6. Every other mode keeps an empty
        // array, so no unique key reaches the config and the incremental strategy stays null.
        var uniqueKeyColumnNames = transformation.WriteMode is 4 or 6
            ? ExtractUniqueKeyColumnNames(transformation)
            : [];

        string? incrementalStrategy = null;
        string[]? updateColumns = null;

        if (transformation.WriteMode == 6)
        {
            // Write mode 6 with primary keys becomes insert_only; without keys it becomes a plain
            // append. Only the insert_only case also emits the strategy macro further down.
            incrementalStrategy = uniqueKeyColumnNames.Length > 0
                ? InsertOnlyIncrementalStrategy
                : AppendIncrementalStrategy;
        }
        else if (transformation.WriteMode == 4)
        {
            // Parsed custom UPSERT keys take precedence over primary-key flags. When parsing
            // succeeds, both the key list and the update list come from the custom SQL, even if
            // columns are marked as keys.
            var customKeys = TryParseCustomUpsertKeys(transformation, ctx);
            if (customKeys is not null)
            {
                (uniqueKeyColumnNames, updateColumns) = customKeys.Value;
                incrementalStrategy = MergeIncrementalStrategy;
            }
            else if (transformation.CustomUpdateStatementSql is not null)
            {
                // Custom update SQL that could not be reduced to keys falls back to append instead
                // of merging on primary keys. The element gets a warning so the lost update
                // semantics are visible.
                incrementalStrategy = AppendIncrementalStrategy;
                selectAst = ctx.AddIssueToElement(selectAst, EtlToDbtIssues.CustomUpdateSqlParseWarning, transformation.Name);
            }
            else if (uniqueKeyColumnNames.Length > 0)
            {
                incrementalStrategy = MergeIncrementalStrategy;
                // The update columns are every input column that is not a key. The result is null
                // when all columns are keys, for example input (id) with key (id).
                updateColumns = ExtractMergeUpdateColumns(transformation, uniqueKeyColumnNames);
            }
            else
            {
                incrementalStrategy = AppendIncrementalStrategy;
                // Write mode 4 with no custom SQL and no keys cannot merge, so it appends and
                // reports the lost update behaviour.
                selectAst = ctx.AddIssueToElement(selectAst, EtlToDbtIssues.UpdateStrategyAppendOnly, transformation.Name);
            }
        }

        var modelName = ctx.GetModelName(transformation);
        var sidecar = transformation.DsxWrite();

        var materialization = sidecar.Materialization;

        // A parameterized table name keeps its raw token as the physical name. The var key then
        // goes into resolvedTableName so it can be substituted later.
        var rawTableName = transformation.IsTableNameParameterized
            ? sidecar.TableNameRawToken
            : transformation.TableName;

        var configMetadata = new DbtArtifactMetadata(
            Materialization: materialization,
            IncrementalStrategy: incrementalStrategy,
            UniqueKey: uniqueKeyColumnNames.Length > 0 ? uniqueKeyColumnNames : null,
            MergeUpdateColumns: updateColumns,
            TargetSchema: transformation.SchemaIsParameterDriven ? transformation.SchemaRawToken : transformation.SchemaName,
            AliasVar: transformation.IsTableNameParameterized ? sidecar.TableNameVarKey : null,
            SchemaVar: transformation.SchemaIsParameterDriven ? sidecar.SchemaVarKey : null,
            DatabaseVar: transformation.DatabaseIsParameterDriven ? sidecar.DatabaseVarKey : null,
            TargetDatabase: transformation.DatabaseIsParameterDriven ? transformation.DatabaseRawToken : transformation.Database);

        var martResult = new MartQueryForDbt(selectAst, modelName, transformation, configMetadata, Alias: rawTableName);

        // This matches the insert_only branch above. The generated model depends on the macro
        // returned next to it.
        if (transformation.WriteMode == 6 && uniqueKeyColumnNames.Length > 0)
        {
            var macroResult = IncrementalStrategyMacroFactory.CreateInsertOnly();
            return [martResult, macroResult];
        }

        return [martResult];
    }

    /// <summary>
    /// Extracts column names marked as primary keys from the transformation's input columns.
    /// </summary>
    /// <param name="transformation">The write-connector transformation</param>
    /// <returns>Array of primary key column names</returns>
    private static string[] ExtractUniqueKeyColumnNames(T transformation) =>
        transformation
            .InputColumns.Where(col => col.IsPrimaryKey)
            .Select(col => col.Name)
            .ToArray();

    /// <summary>
    /// Extracts column names that are NOT in the unique key set, for use as merge_update_columns.
    /// </summary>
    private static string[]? ExtractMergeUpdateColumns(T transformation, string[] uniqueKeyColumns)
    {
        var updateCols = transformation
            .InputColumns.Where(col => !uniqueKeyColumns.Contains(col.Name))
            .Select(col => col.Name)
            .ToArray();

        return updateCols.Length > 0 ? updateCols : null;
    }

    /// <summary>
    /// Attempts to parse a custom UPSERT SQL statement to extract key columns from the WHERE clause.
    /// </summary>
    /// <param name="transformation">The write-connector transformation</param>
    /// <param name="ctx">The translation context</param>
    /// <returns>Tuple of (keyColumns, updateColumns) if successfully parsed, null otherwise</returns>
    private (string[] keyColumns, string[] updateColumns)? TryParseCustomUpsertKeys(
        T transformation,
        IEtlIrToDbtContext ctx
    )
    {
        // Both the SQL text and a dialect are needed for parsing. If either is missing, the caller
        // gets null and falls to its next branch.
        if (transformation.CustomUpdateStatementSql is null || transformation.Dialect is null)
            return null;

        try
        {
            // Resolve ${VARIABLE} tokens before SQL parsing.
            var (resolvedSql, _) = DsxJobParameterResolver.SubstituteTokens(transformation.CustomUpdateStatementSql);

            var result = sqlProcessor.ParseSqlQuery(resolvedSql, ctx.CurrentFileName, transformation.Dialect.Value);

            // Only a single UPDATE statement is accepted. Any other statement kind, or a failed
            // parse, returns null.
            if (result?.Root is null || SqlUtils.UnwrapSingleStatement(result.Root) is not SqlUpdateStatement updateStatement)
                return null;

            // Extract WHERE clause condition
            var whereOption = updateStatement
                .UpdateOptions.OfType<SqlUpdateWhereOption>()
                .FirstOrDefault();

            if (whereOption is null)
                return null;

            // Extract key column names from WHERE clause (handles AND conditions from composite key matchers)
            var keyColumns = new List<string>();
            // Every conjunct in the WHERE clause must be an equality against ORCHESTRATE. An OR, a
            // comparison or an unrecognised side rejects the whole clause instead of returning a
            // partial key set.
            if (!TryCollectEqualityKeyColumns(whereOption.WhereClause.Condition, keyColumns) || keyColumns.Count == 0)
                return null;

            // Extract update column names from SET clauses
            var updateColumns = updateStatement
                .SetClause.SetClauseList.Select(GetSetColumnName)
                .Where(name => name is not null)
                .Select(name => name!)
                .ToArray();

            // Keys without any usable SET column still give null, because a merge needs something
            // to update.
            return updateColumns.Length > 0 ? (keyColumns.ToArray(), updateColumns) : null;
        }
        catch
        {
            // If parsing fails, return null to fall back to append mode
            return null;
        }
    }

    /// <summary>
    /// Recursively collects column names from equality expressions combined with AND in a WHERE clause.
    /// </summary>
    private static bool TryCollectEqualityKeyColumns(SqlExpr condition, List<string> keyColumns)
    {
        if (condition is SqlAnd and)
        {
            // The && stops at the first non-key conjunct. Columns that were already added may stay
            // in the list, but the caller discards it because the result is false.
            return TryCollectEqualityKeyColumns(and.Left, keyColumns)
                && TryCollectEqualityKeyColumns(and.Right, keyColumns);
        }

        if (condition is SqlEql eql)
        {
            var keyColumn = ExtractKeyColumnFromEquality(eql);
            if (keyColumn is null)
                return false;

            keyColumns.Add(keyColumn);
            return true;
        }

        // Any node that is neither AND nor equality, including OR, makes the whole WHERE clause
        // unusable as a key matcher.
        return false;
    }

    /// <summary>
    /// Extracts the column name from an equality expression where one side is ORCHESTRATE.
    /// Example: TARGET.id = ORCHESTRATE.id
    /// </summary>
    private static string? ExtractKeyColumnFromEquality(SqlEql eql)
    {
        // Check if left is ORCHESTRATE and right is column
        if (IsOrchestrateReference(eql.Left) && eql.Right is SqlExprName rightName)
        {
            var columnName = rightName.GetName();
            return string.IsNullOrEmpty(columnName) ? null : columnName;
        }

        // Check if right is ORCHESTRATE and left is column
        if (IsOrchestrateReference(eql.Right) && eql.Left is SqlExprName leftName)
        {
            var columnName = leftName.GetName();
            return string.IsNullOrEmpty(columnName) ? null : columnName;
        }

        return null;
    }

    /// <summary>
    /// Checks if an expression is a reference to ORCHESTRATE.
    /// </summary>
    private static bool IsOrchestrateReference(SqlExpr expr)
    {
        // The qualifier is matched case-insensitively, so orchestrate.id and ORCHESTRATE.id are
        // treated the same.
        return expr is SqlQualifiedNameExprBase qualifiedName
            && string.Equals(qualifiedName.GetLeftPart().GetName(), "ORCHESTRATE", System.StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Extracts the column name from a SET clause element.
    /// </summary>
    private static string? GetSetColumnName(SqlUpdateSetElement element)
    {
        // Only elements of the form col = expr yield a name. Other SET forms return null and are
        // filtered out by the caller.
        if (element is SqlUpdateSetExprElement exprElement && exprElement.Expr is SqlEql eql)
        {
            if (eql.Left is SqlExprName leftName)
            {
                var columnName = leftName.GetName();
                return string.IsNullOrEmpty(columnName) ? null : columnName;
            }
        }

        return null;
    }

    private SqlSelect ReportFunctionalDifferences(T transformation, IEtlIrToDbtContext ctx, SqlSelect selectAst)
    {
        // Each check adds its own issue to the same select. The reports pile up; they do not
        // replace each other.
        if (transformation.AccessMethodHasNoSnowflakeEquivalent)
        {
            selectAst = ctx.AddIssueToElement(
                selectAst,
                EtlToDbtIssues.DsxAccessMethodHasNoSnowflakeEquivalent,
                 transformation.Name,
                transformation.AccessMethodDisplayValue ?? string.Empty);
        }

        if (transformation.SchemaIsParameterDriven)
        {
            selectAst = ctx.AddIssueToElement(
                selectAst,
                EtlToDbtIssues.DsxConnectorPropertyParameterized,
                transformation.Name,
                "SCHEMA",
                transformation.SchemaRawToken ?? string.Empty);
        }

        if (transformation.DatabaseIsParameterDriven)
        {
            selectAst = ctx.AddIssueToElement(
                selectAst,
                EtlToDbtIssues.DsxConnectorPropertyParameterized,
                transformation.Name,
                "DATABASE",
                transformation.DatabaseRawToken ?? string.Empty);
        }

        return selectAst;
    }

    private static SqlFromClause CreateFromClause(T transformation, IEtlIrToDbtContext ctx) =>
        DsxIncomingFromClause.TryCreate(transformation, ctx);
}
