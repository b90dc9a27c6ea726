using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Microsoft.Extensions.Logging;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Transact.Sql.Ast;
using Snowflake.SnowConvert.EtlToDbt.Dbt;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Models.Enums;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Translations;
using Snowflake.SnowConvert.EtlToDbt.Services.SqlProcessing;
using Snowflake.SnowConvert.EtlToDbt.Transformations.SsisToEtlEr;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;

/// <summary>
/// Translates OLE DB Command transformations to DBT models
/// </summary>
[Export(typeof(IEtlIrElementToDbtArtifactTranslator))]
public class SsisOleDbCommandTranslator
    : BaseGenericTransformationTranslator<OleDbCommandTransformation>
{
    // Incremental strategy keys
    private const string DeleteOnlyStrategy = "delete_only";
    private const string UpdateOnlyStrategy = "update_only";

    private readonly IEtlSqlProcessor sqlProcessor;
    private readonly IObjectReferenceCalculator? referenceCalculator;
    private readonly ILogger? logger;

    /// <summary>
    /// Initializes a new instance of the <see cref="SsisOleDbCommandTranslator"/> class
    /// </summary>
    /// <param name="sqlProcessor">SQL processor for handling SQL transformations</param>
    /// <param name="referenceCalculator">Optional object reference calculator. When provided, records the OLE DB
    /// Command's stored-procedure writes as a column-lineage write dependency.</param>
    /// <param name="logger">Optional logger for advisory failures</param>
    [ImportingConstructor]
    public SsisOleDbCommandTranslator(
        IEtlSqlProcessor sqlProcessor,
        [Import(AllowDefault = true)] IObjectReferenceCalculator? referenceCalculator = null,
        [Import(AllowDefault = true)] ILogger? logger = null
    )
    {
        this.sqlProcessor = sqlProcessor;
        this.referenceCalculator = referenceCalculator;
        this.logger = logger;
    }

    /// <inheritdoc />
    public override string TypeNameToApplyTo => typeof(OleDbCommandTransformation).FullName!;

    // Tags for the two currently supported OLE DB Command opcodes
    private const string OleDbCommandTag = "oledb_command";
    private const string DeleteOperationTag = "delete_operation";
    private const string UpdateOperationTag = "update_operation";

    // Prefix SSIS uses when binding a SQL parameter to an input column (Param_0, Param_1, ...)
    private const string ParameterExternalColumnPrefix = "Param_";

    /// <inheritdoc />
    protected override ITranslationResult[] Translate(
        OleDbCommandTransformation target,
        IEtlIrToDbtContext ctx)
    {
        // Execute commands become a view whose post-hook calls the stored procedure; deletes and updates become
        // incremental models with their strategy macros.
        if (target.CommandType == OleDbCommandType.Execute)
        {
            // Execute commands only record lineage; their converted SQL is not used for the view
            // body.
            ConvertCommandForLineage(target, ctx);
            // This runs before the view is built so the write dependency is recorded even when the
            // procedure call itself cannot be resolved.
            RegisterProcedureWrites(target, ctx);
            return TranslateExecute(target, ctx);
        }

        // Converting the command records its lineage and gives the UPDATE whose SET expressions are resolved below.
        // OLE DB Command SQL is ADO.NET parameterised, so a conversion failure must not block the translation.
        var convertedCommand = ConvertCommandForLineage(target, ctx);

        var sourceCte = CreateCteFromInput(target, ctx);

        // One expression per SET column, bound to the input row.
        var setExpressions = GetSetExpressions(target, convertedCommand, ctx);

        var selectColumns = GetSelectColumns(target, setExpressions);

        var statement = CreateSelectBody(target, selectColumns, setExpressions);

        var select = Sql.Select(statement);
        var withCte = Sql.WithCte(select, null, new SqlWithElement[] { sourceCte });

        var martName = GetModelName(target, ctx);
        var alias = GetAlias(target, martName);

        // CreateMetadata throws for any command type other than Delete or Update, before any macro
        // is requested.
        var meta = CreateMetadata(target);
        var query = new MartQueryForDbt(withCte, martName, target, meta, alias);

        var results = new List<ITranslationResult> { query };
        // The strategy macros travel with the model, because the incremental strategy named in its
        // metadata has no definition without them.
        results.AddRange(GetStrategyMacros(target.CommandType));
        return results.ToArray();
    }

    /// <summary>
    /// Translates an Execute command into a view model. The model's metadata carries the resolved
    /// stored-procedure call as a post-hook; no macro is emitted.
    /// </summary>
    private ITranslationResult[] TranslateExecute(
        OleDbCommandTransformation target,
        IEtlIrToDbtContext ctx)
    {
        var sourceCte = CreateCteFromInput(target, ctx);

        var columns = GetExecuteSelectColumns(target);
        var fromClause = CreateFromClauseForSourceData();
        var selectBody = Sql.SelectBody(null, [.. columns], new SqlSelectBodyClause[] { fromClause });
        var select = Sql.Select(selectBody);
        var withCte = Sql.WithCte(select, null, new SqlWithElement[] { sourceCte });

        var modelName = ctx.GetModelName(target);
        var metadata = new DbtArtifactMetadata(
            Materialization: DbtModelMaterialization.View,
            PostHook: BuildExecutePostHook(target));

        return
        [
            new IntermediateQueryForDbt(withCte, modelName, target, metadata, modelName)
        ];
    }

    /// <summary>
    /// Builds the Execute command's post-hook: a call of the resolved stored procedure with the named input
    /// columns, reading its rows from {{ this }}.
    /// </summary>
    private static string BuildExecutePostHook(OleDbCommandTransformation target)
    {
        // An unset procedure name is passed as an empty string to the call builder.
        var procedureName = target.ProcedureName ?? string.Empty;
        var inputColumnNames = target.InputColumns
            .Select(column => column.Name)
            .Where(name => !string.IsNullOrWhiteSpace(name))
            .ToList();

        return OleDbExecuteCallBuilder.Build(procedureName, inputColumnNames, "{{ this }}");
    }

    /// <summary>
    /// Selects every input column from the source data, aliased by its input name, for the execute model's
    /// pass-through select.
    /// </summary>
    private List<SqlExpr> GetExecuteSelectColumns(OleDbCommandTransformation target)
    {
        var columns = new List<SqlExpr>();
        var sourceDataAccess = Sql.SingleNameExpr(Sql.Ident(SourceDataAlias));

        foreach (var inputColumn in target.InputColumns)
        {
            // The source CTE exposes the table column reference when there is one, while the model
            // keeps the input name as its output column.
            var sourceColumnName = inputColumn.TableColumnReference ?? inputColumn.Name;
            var sourceDataColumnAccess = Sql.MemberAccessExpr(
                sourceDataAccess,
                Sql.SimpleName(Sql.IdentMultipleLines(sourceColumnName)));

            columns.Add(Sql.ExprAlias(sourceDataColumnAccess, Sql.AsClause(Sql.SimpleName(Sql.IdentMultipleLines(inputColumn.Name)), true)));
        }

        // An OLE DB Command with no retained input attributes still needs a selectable statement.
        if (columns.Count == 0)
        {
            columns.Add(Sql.SingleNameExpr(Sql.Ident("*")));
        }

        return columns;
    }

    /// <summary>
    /// Records the stored procedure's writes as a column-lineage write dependency. Advisory: a failure leaves
    /// the lineage untraced but never fails conversion.
    /// </summary>
    private void RegisterProcedureWrites(OleDbCommandTransformation target, IEtlIrToDbtContext ctx)
    {
        try
        {
            OleDbProcedureWriteDependencyRecorder.Record(referenceCalculator, target.ProcedureName, ctx.GetLineageIdForTransformation(target), ctx.CurrentFileName);
        }
        catch (Exception ex)
        {
            logger?.LogWarning(
                ex,
                "Write-dependency capture failed for OleDbCommand transformation {TargetName}; continuing translation.",
                target.Name);
        }
    }

    /// <summary>
    /// Converts the command SQL so its lineage is recorded and its SET expressions can be resolved. A failure is
    /// logged and returns null; translation then falls back to parsing the unconverted command.
    /// </summary>
    private AstSourceBuilder? ConvertCommandForLineage(OleDbCommandTransformation target, IEtlIrToDbtContext ctx)
    {
        // An empty command has nothing to convert or trace, so lineage is skipped without a
        // warning.
        if (string.IsNullOrWhiteSpace(target.SqlQuery))
        {
            return null;
        }

        try
        {
            var (converted, _) = sqlProcessor.TransformSqlQuery(target.SqlQuery, ctx.CurrentFileName, target.DatabaseName, ctx.GetLineageIdForTransformation(target));
            return converted;
        }
        catch (Exception ex)
        {
            logger?.LogWarning(
                ex,
                "Lineage capture failed for OleDbCommand transformation {TargetName}; continuing translation.",
                target.Name);
            return null;
        }
    }

    /// <summary>
    /// Builds the SELECT columns: the target column name paired with the expression that computes its new value.
    /// Key columns and columns without a SET expression read the input column.
    /// </summary>
    private static List<SqlExpr> GetSelectColumns(
        OleDbCommandTransformation target,
        IReadOnlyDictionary<string, SetExpression> setExpressions)
    {
        var columns = new List<SqlExpr>();

        // For deletes the output is just the join keys
        // For updates the output is the union of join keys and update columns
        var columnsToEmit = target.CommandType switch
        {
            OleDbCommandType.Delete => target.UniqueKeyColumns,
            OleDbCommandType.Update => target.UniqueKeyColumns
                .Concat(target.UpdateColumns)
                .Distinct(StringComparer.OrdinalIgnoreCase)
                .ToList(),
            _ => throw new InvalidOperationException($"Unsupported OleDbCommandType: {target.CommandType}")
        };

        foreach (var columnName in columnsToEmit)
        {
            SqlExpr sourceDataColumnAccess;

            // Key columns always read the input, even when the UPDATE also assigns them, because
            // they identify the target row and must match the existing value.
            if (!target.UniqueKeyColumns.Contains(columnName, StringComparer.OrdinalIgnoreCase) &&
                setExpressions.TryGetValue(columnName, out var setExpression))
            {
                // Compute the SET expression directly in the final SELECT.
                sourceDataColumnAccess = setExpression.Value;
            }
            else
            {
                sourceDataColumnAccess = CreateInputColumnAccess(target, columnName);
            }

            columns.Add(CreateAliasedColumn(sourceDataColumnAccess, columnName));
        }

        // With no key and no update columns the model would select nothing, so every input column
        // is passed through instead.
        if (columns.Count == 0)
        {
            foreach (var inputColumn in target.InputColumns)
            {
                var sourceColumnName = inputColumn.TableColumnReference ?? inputColumn.Name;
                var sourceDataColumnAccess = CreateSourceDataColumnAccess(sourceColumnName);
                columns.Add(CreateAliasedColumn(sourceDataColumnAccess, inputColumn.Name));
            }
        }

        return columns;
    }

    /// <summary>
    /// Builds the SELECT body for the source-data row set. Keyed updates select DISTINCT rows when every assigned
    /// value is constant; otherwise they keep one row per key.
    /// </summary>
    private SqlSelectBody CreateSelectBody(
        OleDbCommandTransformation target,
        List<SqlExpr> columns,
        IReadOnlyDictionary<string, SetExpression> setExpressions)
    {
        var fromClause = CreateFromClauseForSourceData();

        // Deletes and keyless updates retain one output row per input row.
        if (target.CommandType != OleDbCommandType.Update || target.UniqueKeyColumns.Count == 0)
        {
            return Sql.SelectBody(null, [.. columns], new SqlSelectBodyClause[] { fromClause });
        }

        // When no assigned value reads the input, every row with the same key produces the same
        // output, so DISTINCT removes the duplicates without choosing a row.
        if (HasOnlyConstantSetValues(target, setExpressions))
        {
            return Sql.SelectBody(
                Sequence.Create<ISqlSelectBodyStartOption>(Sql.SetQuantifierDistinct()),
                [.. columns],
                new SqlSelectBodyClause[] { fromClause });
        }

        // Reduce the input stream to one row per key.
        var qualify = CreateOneRowPerKeyQualify(target);
        return Sql.SelectBody(null, [.. columns], new SqlSelectBodyClause[] { fromClause, qualify });
    }

    /// <summary>
    /// True when every non-key update column has a SET expression that reads no input column; a
    /// column with no SET expression is read from the input, so it makes this false.
    /// </summary>
    private static bool HasOnlyConstantSetValues(
        OleDbCommandTransformation target,
        IReadOnlyDictionary<string, SetExpression> setExpressions)
        => target.UpdateColumns
            .Where(column => !target.UniqueKeyColumns.Contains(column, StringComparer.OrdinalIgnoreCase))
            .All(column => setExpressions.TryGetValue(column, out var value) && !value.ReadsInput);

    /// <summary>
    /// Builds the QUALIFY clause which keeps one row per unique key group
    /// Groups by unique key columns, orders by same and retains row number = 1
    /// </summary>
    private static SqlQualify CreateOneRowPerKeyQualify(OleDbCommandTransformation target)
    {
        var keyColumns = target.UniqueKeyColumns
            .Select(key => CreateInputColumnAccess(target, key))
            .ToArray();

        var partition = Sql.WindowPartitionClause(default, keyColumns);

        var orderBy = Sql.OrderBy(target.UniqueKeyColumns
            .Select(key => Sql.OrderDirection(CreateInputColumnAccess(target, key))).ToArray());

        var window = Sql.WindowNameOrSpecification(Sql.WindowSpecification(null, partition, orderBy));

        var rowNumberOverKeys = Sql.CompositeFunction(
            Sql.SingleNameExpr(Sql.Ident("ROW_NUMBER")),
            Sql.ArgumentList(),
            new ISqlPostFunction[] { Sql.OverExpression(window) });

        return Sql.Qualify(Sql.Eql(rowNumberOverKeys, Sql.LiteralExpr(Sql.Literal(1))));
    }

    /// <summary>
    /// Reads a column from the source data through its input column's table reference, falling back to the
    /// column name itself.
    /// </summary>
    private static SqlExpr CreateInputColumnAccess(OleDbCommandTransformation target, string columnName)
    {
        var sourceColumnName = target.InputColumns
            .FirstOrDefault(c => string.Equals(c.Name, columnName, StringComparison.OrdinalIgnoreCase))
            ?.TableColumnReference
            ?? columnName;

        return CreateSourceDataColumnAccess(sourceColumnName);
    }

    private static SqlExpr CreateSourceDataColumnAccess(string sourceColumnName)
        => Sql.MemberAccessExpr(
            Sql.SingleNameExpr(Sql.Ident(SourceDataAlias)),
            Sql.SimpleName(Sql.IdentMultipleLines(sourceColumnName)));

    private static SqlExpr CreateAliasedColumn(SqlExpr value, string columnName)
        => Sql.ExprAlias(value, Sql.AsClause(Sql.SimpleName(Sql.IdentMultipleLines(columnName)), true));

    /// <summary>
    /// Converts the command's UPDATE SET clauses into expressions over the source-data row. A SET clause is kept only
    /// for a column updated from an expression and only when all its parameters bind to input columns.
    /// </summary>
    private Dictionary<string, SetExpression> GetSetExpressions(
        OleDbCommandTransformation target,
        AstSourceBuilder? convertedCommand,
        IEtlIrToDbtContext ctx)
    {
        // Keyed by output column name; SSIS column names are case-insensitive.
        var setExpressions = new Dictionary<string, SetExpression>(StringComparer.OrdinalIgnoreCase);

        // Only updates whose command sets a column from an expression can yield SET values;
        // otherwise every output column is read from the input.
        if (target.CommandType != OleDbCommandType.Update ||
            target.UpdateExpressionColumns.Count == 0 ||
            string.IsNullOrWhiteSpace(target.SqlQuery))
        {
            return setExpressions;
        }

        // Fall back to parsing the unconverted command when the conversion produced no UPDATE.
        var updateStatement = FindUpdateStatement(convertedCommand?.Root) ?? ParseUnconvertedUpdate(target, ctx);
        if (updateStatement is null)
        {
            // Without an UPDATE every column is read from the input.
            ctx.Logger.LogWarning(
                "OLE DB Command '{CommandName}': its UPDATE could not be parsed; SET values are read from the input.",
                target.Name);
            return setExpressions;
        }

        // Markers are collected from the whole statement before the assignments are split out, so
        // their positions match the ordinals SSIS binds to Param_N.
        var markers = CollectParameterMarkers(updateStatement);

        var assignments = OleDbCommandSqlAnalyzer.GetSetAssignments(updateStatement);

        foreach (var (outputColumn, value, _) in assignments)
        {
            // The first assignment of a column wins; a later repeat is ignored.
            if (value is null || setExpressions.ContainsKey(outputColumn))
            {
                // Skip assignments without a value and repeated columns.
                continue;
            }

            // Only columns the command updates from an expression are kept.
            if (!target.UpdateExpressionColumns.Contains(
                    outputColumn,
                    StringComparer.OrdinalIgnoreCase))
            {
                continue;
            }

            // Replace ADO.NET positional markers and SSIS parameter names with the input columns they are bound to.
            var (boundValue, readsInput) = BindParametersToInputColumns(value, markers, target);

            // Dropping the entry makes GetSelectColumns read this column from the input instead.
            if (boundValue is null)
            {
                // A parameter that doesn't bind to any input can't be read column-for-column. Fall back to reading the
                // column from the input instead of emitting a raw Param_N.
                ctx.Logger.LogWarning(
                    "OLE DB Command '{CommandName}': the SET value of {ColumnName} uses a parameter that is not bound to an input column; reading the column from the input instead.",
                    target.Name,
                    outputColumn);
                continue;
            }

            // ReadsInput is kept so CreateSelectBody can tell constant assignments from ones that
            // vary per input row.
            setExpressions[outputColumn] = new SetExpression(boundValue, readsInput);
        }

        return setExpressions;
    }

    /// <summary>
    /// Parses the unconverted command, with its parameter markers replaced, and returns its UPDATE statement.
    /// </summary>
    private SqlUpdateStatement? ParseUnconvertedUpdate(OleDbCommandTransformation target, IEtlIrToDbtContext ctx)
    {
        ctx.Logger.LogWarning(
            "OLE DB Command '{CommandName}': its UPDATE could not be converted; emitting its SET values untranslated.",
            target.Name);

        // The raw ? markers are replaced first so the text parses as SQL.
        var markedText = OleDbCommandSqlAnalyzer.ReplaceParameterMarkers(target.SqlQuery);
        return FindUpdateStatement(sqlProcessor.ParseSqlQuery(markedText, ctx.CurrentFileName)?.Root);
    }

    /// <summary>
    /// Depth-first search for the first UPDATE statement in a converted tree.
    /// </summary>
    private static SqlUpdateStatement? FindUpdateStatement(IAst? root)
    {
        if (root is null)
        {
            return null;
        }

        SqlUpdateStatement? update = null;
        _ = new Searcher()
        {
            Spec = Spec.New<SqlUpdateStatement>(node => { update ??= node; }),
        }.Execute(root);
        return update;
    }

    /// <summary>
    /// Collects the UPDATE's dynamic parameter markers in traversal order.
    /// </summary>
    private static List<SqlDynamicParameterSpecification> CollectParameterMarkers(SqlUpdateStatement updateStatement)
    {
        var markers = new List<SqlDynamicParameterSpecification>();
        _ = new Searcher()
        {
            Spec = Spec.New<SqlDynamicParameterSpecification>(node =>
                markers.Add(node)),
        }.Execute(updateStatement);
        return markers;
    }

    /// <summary>
    /// Replaces each marker with the source-data column of the input column <c>Param_N</c> it is bound to, N being
    /// its position among the markers; parameter names carrying an index are bound the same way. A parameter without
    /// a matching input column makes the result unbound (null). ReadsInput reports whether any parameter was bound
    /// to an input column.
    /// </summary>
    private static (SqlExpr? Value, bool ReadsInput) BindParametersToInputColumns(
        SqlExpr value,
        IReadOnlyList<SqlDynamicParameterSpecification> parameterMarkers,
        OleDbCommandTransformation target)
    {
        var unbound = false;
        var readsInput = false;

        // A bound input column is read through its table column reference when it has one.
        SqlExpr BindParameter(SqlExpr parameter, int index)
        {
            // Example: the third marker has index 2 and binds to the input column Param_2.
            var parameterColumnName = ParameterExternalColumnPrefix + index.ToString(CultureInfo.InvariantCulture);

            // Case-insensitive because the converter may have folded a parameter name to either case.
            var inputColumn = target.InputColumns.FirstOrDefault(column =>
                index >= 0 &&
                string.Equals(column.Name, parameterColumnName, StringComparison.OrdinalIgnoreCase));

            if (inputColumn is null)
            {
                unbound = true;
                return parameter;
            }

            readsInput = true;
            return CreateSourceDataColumnAccess(inputColumn.TableColumnReference ?? inputColumn.Name);
        }

        // Parameter names such as Param_N are bound by the index they carry.
        SqlExpr BindParameterNamedName(SqlExpr nameExpr, string name) =>
            OleDbCommandSqlAnalyzer.TryParseParameterIndex(name, out var index)
                ? BindParameter(nameExpr, index)
                : nameExpr;

        var searcher = new ReplaceSearcher
        {
            Spec = RSpec<ReplaceState>.New<SqlDynamicParameterSpecification, SqlExpr>(parameter =>
                    BindParameter(parameter, IndexOfReference(parameterMarkers, parameter)))
                | RSpec<ReplaceState>.New<SqlSingleNameExpr, SqlExpr>(nameExpr => BindParameterNamedName(nameExpr, nameExpr.Name.Text))
                | RSpec<ReplaceState>.New<TSqlSingleNameExpr, SqlExpr>(nameExpr => BindParameterNamedName(nameExpr, nameExpr.Name.Text)),
        };

        var rewritten = value;
        searcher.Execute(ref rewritten);

        // One unbound parameter discards the whole rewritten expression, so a SET value is never
        // emitted with a raw Param_N left in it.
        return unbound
            ? (null, readsInput)
            : (rewritten, readsInput);
    }

    /// <summary>
    /// Identity-based IndexOf, so a structurally equal marker is never matched.
    /// </summary>
    private static int IndexOfReference<T>(IReadOnlyList<T> items, T item) where T : class
    {
        for (var index = 0; index < items.Count; index++)
        {
            if (ReferenceEquals(items[index], item))
            {
                return index;
            }
        }

        return -1;
    }

    /// <summary>
    /// Builds the FROM clause that reads the source-data CTE under the source-data alias.
    /// </summary>
    private SqlFromClause CreateFromClauseForSourceData()
    {
        var tableOrQueryFactor = Sql.TableOrQueryFactor(
            Sql.SimpleName(SourceDataName),
            new ISqlTableFactorOption[] { Sql.AsCorrelationName(
                true, Sql.SimpleName(SourceDataAlias)) });

        // The source data is read through its own alias so member accesses such as alias.column
        // resolve against the CTE.
        return Sql.FromClause(true, [tableOrQueryFactor]);
    }

    /// <summary>
    /// Gets the model name for this transformation
    /// <remarks>
    /// Uses the table name when the transformation asks for it, otherwise the context's model name.
    /// </remarks>
    /// </summary>
    private string GetModelName(OleDbCommandTransformation target, IEtlIrToDbtContext ctx)
    {
        // The table name is used only when it is set and the transformation asks for it; otherwise
        // the context name is used.
        if (!string.IsNullOrEmpty(target.TableName) && target.UseTableNameAsFileName)
        {
            return target.TableName;
        }

        return ctx.GetModelName(target);
    }

    /// <summary>
    /// Gets the alias for this transformation
    /// </summary>
    private string? GetAlias(OleDbCommandTransformation target, string martName)
    {
        if (string.IsNullOrEmpty(target.TableName) || !(martName != target.TableName))
        {
            return null;
        }

        return target.TableName;
    }

    /// <summary>
    /// Creates metadata for DBT model generation
    /// </summary>
    private DbtArtifactMetadata CreateMetadata(OleDbCommandTransformation target)
    {
        // Execute models are created synthetically by TranslateExecute and never reach this method
        var tags = target.CommandType switch
        {
            OleDbCommandType.Delete => new[] { OleDbCommandTag, DeleteOperationTag },
            OleDbCommandType.Update => new[] { OleDbCommandTag, UpdateOperationTag },
            _ => throw new InvalidOperationException($"Unsupported OleDbCommandType: {target.CommandType}")
        };

        var strategy = target.CommandType switch
        {
            OleDbCommandType.Delete => DeleteOnlyStrategy,
            OleDbCommandType.Update => UpdateOnlyStrategy,
            _ => throw new InvalidOperationException($"Unsupported OleDbCommandType: {target.CommandType}")
        };

        // dbt takes a single key as a string and a composite key as a list, so one key column is
        // passed bare and several as an array; no key columns leaves unique_key unset.
        var keyValue = target.UniqueKeyColumns.Count switch
        {
            0 => (object?)null,
            1 => target.UniqueKeyColumns[0],
            _ => target.UniqueKeyColumns.ToArray()
        };

        // Only updates list their columns; deletes and updates without update columns leave
        // update_columns unset.
        var updateCols = target.CommandType == OleDbCommandType.Update && target.UpdateColumns.Count > 0
            ? target.UpdateColumns.ToArray()
            : null;

        return new DbtArtifactMetadata(
            Tags: tags,
            Materialization: DbtModelMaterialization.Incremental,
            IncrementalStrategy: strategy,
            UniqueKey: keyValue,
            MergeUpdateColumns: updateCols,
            TargetSchema: target.SchemaName
        );
    }

    /// <summary>
    /// Expression derived from the command's UPDATE SET clause. <see cref="ReadsInput"/> is true only when the
    /// value reads an input column through a bound parameter.
    /// </summary>
    private sealed record SetExpression(SqlExpr Value, bool ReadsInput);

    /// <summary>
    /// Returns the DBT strategy macro definitions that must accompany a model using the strategy for this
    /// OLE DB Command opcode.
    /// </summary>
    /// <remarks>
    /// Assumes the caller has validated commandType (an unsupported value throws in CreateMetadata first).
    /// </remarks>
    private static IEnumerable<DbtMacro> GetStrategyMacros(OleDbCommandType commandType) => commandType switch
    {
        OleDbCommandType.Delete => [IncrementalStrategyMacroFactory.CreateDeleteOnly()],
        OleDbCommandType.Update => [IncrementalStrategyMacroFactory.CreateUpdateOnly()],
        _ => throw new InvalidOperationException($"Unsupported OleDbCommandType: {commandType}")
    };
}
