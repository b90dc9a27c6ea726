using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Microsoft.Extensions.Logging;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Context;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Composition;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Translations;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Models.InformaticaSpecific;
using Snowflake.SnowConvert.EtlToDbt.Services.SqlProcessing;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Translations;
using Snowflake.SnowConvert.EtlToDbt.SqlHelpers;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Translations;

/// <summary>
/// Provides members for the InfPc Flat File Target To Snowflake Scripting operations.
/// </summary>
/// <remarks>
/// Inherits from: <see cref="InfPcTargetToSnowflakeTranslator"/>
/// </remarks>
[Export("InfPcToDbtAndSnowflakeScripting", typeof(IEtlIrElementToSnowflakeSqlTranslator))]
[method: ImportingConstructor]
public class InfPcFlatFileTargetToSnowflakeTranslator(
    IInfPcSqlValueMigrator sqlValueMigrator,
    IEtlSqlProcessor sqlProcessor,
    [Import(AllowDefault = true)]
    ILogger? logger = null)
    : InfPcTargetToSnowflakeTranslator(sqlValueMigrator, sqlProcessor, logger)
{
    /// <summary>
    /// Gets the value used to identify the Type Name To Apply To.
    /// </summary>
    public override string? TypeNameToApplyTo => typeof(InfPcFlatFileTarget).FullName ?? throw new InvalidOperationException("FullName is null for InfPcFlatFileTarget");

    /// <summary>
    /// Returns, for targets that unload, a statement that unloads the result of the upstream
    /// pipeline into the stage path recorded on the node; otherwise the table write.
    /// </summary>
    protected override ISqlStatement BuildTargetWriteStatement(
        ISqlStatement tableWrite,
        TargetTransformation target,
        IInfPcEtlIrToSnowflakeContext context) =>
        BuildUnload(target, context) ?? tableWrite;

    /// <summary>
    /// Returns a value indicating whether can truncate target.
    /// </summary>
    /// <param name="target">The target.</param>
    /// <param name="context">The context.</param>
    protected override bool CanTruncateTarget(TargetTransformation target, IInfPcEtlIrToSnowflakeContext context) =>
        !Unloads(target, context);

    /// <summary>
    /// Collects target-specific EWIs: the flat file diagnostics for the target, plus the delete-scope
    /// issue when an unloading target is configured to truncate.
    /// </summary>
    protected override IReadOnlyList<(IssueName, object[])> CollectTargetSpecificEwis(
        TargetTransformation target,
        IInfPcEtlIrToSnowflakeContext context)
    {
        if (target is not InfPcFlatFileTarget flatFileTarget)
        {
            return Array.Empty<(IssueName, object[])>();
        }

        var unloads = Unloads(target, context);
        IReadOnlyList<(IssueName Name, object[] Params)> diagnostics =
            InfPcFlatFileDiagnostics.ForTarget(flatFileTarget, unloads);

        // The delete-scope issue is added only when the target both truncates and unloads; a
        // truncating table write needs no such warning.
        return target.TruncateTarget && unloads
            ? [.. diagnostics, (IssueName.InfPcFlatFileListedFilesDeleteUnsupported, [flatFileTarget.Name])]
            : diagnostics;
    }

    /// <summary>
    /// Returns an unloading target's <c>COPY INTO @&lt;stage path&gt;</c> wrapped in an
    /// <c>EXECUTE IMMEDIATE</c> string literal, after registering its named file format:
    /// <c>HEADER</c> follows the write plan, while <c>OVERWRITE</c> and <c>SINGLE</c> are on.
    /// </summary>
    /// <param name="target">The target.</param>
    /// <param name="context">The context.</param>
    private static ISqlStatement? BuildUnload(TargetTransformation target, IInfPcEtlIrToSnowflakeContext context)
    {
        // Both checks are needed: Unloads already rejects non-flat-file targets, but the pattern
        // match is what binds flatFileTarget for the rest of the method.
        if (!Unloads(target, context) || target is not InfPcFlatFileTarget flatFileTarget)
        {
            return null;
        }

        var writePlan = InfPcFlatFileWritePlan.For(flatFileTarget);
        var formatName = ComposeFileFormatName(flatFileTarget, context);
        // The file format DDL is registered on the context before the COPY text is built, because
        // the COPY refers to the format only by name and the script that creates it has to exist
        // alongside.
        context.AddFileFormatScript(writePlan.BuildFileFormatDdl(formatName));

        // OVERWRITE and SINGLE are always on, so each run replaces one file at the bound stage
        // path instead of adding split parts; only HEADER varies, following the write plan.
        string copyStatement =
            $"COPY INTO @{writePlan.BoundStagePath} FROM (SELECT {BuildProjection(flatFileTarget, writePlan, context)} FROM {context.GetUpstreamCteName(flatFileTarget)} AS {SourceDataAlias})" +
            $" FILE_FORMAT = (FORMAT_NAME = '{formatName}')" +
            $" HEADER = {SqlBoolean(writePlan.IncludeHeader)} OVERWRITE = {SqlBoolean(true)} SINGLE = {SqlBoolean(true)}";

        // The whole COPY text is escaped into a string literal and run through EXECUTE IMMEDIATE,
        // so quotes inside it, such as the format name, must be escaped or the literal would end
        // early.
        var statementLiteral = Sql.LiteralExpr(
            Sql.Literal(InfPcFlatFileWritePlan.EscapeLiteral(copyStatement, true)));
        var execute = Sql.Execute(
            Sql.ExecuteImmediate(),
            Sql.ExecuteBodyExpr(statementLiteral));
        return SfEmit.Instance.Stat(execute, false);
    }

    /// <summary>
    /// Returns whether the node carries its feed to a stage file, rather than a loaded table: a stage unload
    /// target with at least one connected column that is either delimited, or whose connected columns all
    /// carry a string value of their width.
    /// </summary>
    private static bool Unloads(TargetTransformation target, IInfPcEtlIrToSnowflakeContext context)
    {
        if (!InfPcScriptingPipelineSupport.IsStageUnloadTarget(target) || target is not InfPcFlatFileTarget flatFileTarget)
        {
            return false;
        }

        var connected = ConnectedColumns(flatFileTarget, context);
        // A null or empty connected list means nothing is written, so the target falls back to the
        // table write. A fixed-width target unloads only if every connected column traces back to
        // a string source at least as wide as that column.
        return connected is not null &&
               connected.Count > 0 &&
               (flatFileTarget.IsDelimited ||
                connected.All(column => CarriesString(flatFileTarget, column.Name, column.Precision, context)));
    }

    /// <summary>
    /// Returns whether the column at the node's port carries a string value of at least the requested
    /// width back to a source qualifier without query override or dynamic binding, following
    /// expression transformations along the way.
    /// </summary>
    private static bool CarriesString(
        Transformation node,
        string port,
        int width,
        IInfPcEtlIrToSnowflakeContext context)
    {
        var edge = InfPcScriptingPortResolver.FindIncomingEdgeForColumn(context, node, port);
        var reader = edge?.From?.Element;
        if (reader is null)
        {
            return false;
        }

        // The field name on the reader can differ from the target port name, so lookups on the
        // reader use the resolved field, matched case-insensitively.
        var field = InfPcScriptingPortResolver.ResolveIncomingSourceField(edge!, port);
        var column = reader.Columns.Concat(reader.OutputColumns)
            .FirstOrDefault(c => string.Equals(c.Name, field, StringComparison.OrdinalIgnoreCase));
        // A column narrower than the target width, or not a string, ends the trace, because the
        // fixed-width record would not keep that column's layout.
        if (column is null ||
            !IsAtLeast(column, width) ||
            !InfPcFlatFileWritePlan.IsStringDataType(column.DataType))
        {
            return false;
        }

        switch (reader)
        {
            case SourceQualifier sourceQualifier:
                // A source qualifier counts only without a SQL override and without dynamic
                // binding, since either one means the column's shape is not known from the
                // declared columns.
                return string.IsNullOrWhiteSpace(sourceQualifier.SqlQuery) &&
                       !sourceQualifier.InfPcSession().NeedsDynamicBinding;
            case ExpressionTransformation:
                // An expression output is followed back through an input port of the same name, or
                // else through its pass-through input; a computed output has neither, so the trace
                // stops.
                var inputPort = reader.InputColumns.FirstOrDefault(c => string.Equals(c.Name, field, StringComparison.OrdinalIgnoreCase)) ??
                                InfPcScriptingPortResolver.ClassifyExpressionOutput(reader, field).InputColumn;
                return inputPort is not null &&
                       IsAtLeast(inputPort, width) &&
                       CarriesString(reader, inputPort.Name, width, context);
            default:
                return false;
        }
    }

    /// <summary>
    /// A declared precision takes priority over the resolved precision when both are present.
    /// </summary>
    private static bool IsAtLeast(Column port, int width) =>
        (port.DeclaredPrecision ?? port.Precision) >= width;

    /// <summary>
    /// Returns the target's connected columns: unconnected ones are not written, even when placeholder
    /// columns were synthesized for them, so they drive neither the statement nor the column order.
    /// </summary>
    private static List<Column>? ConnectedColumns(
        InfPcFlatFileTarget target,
        IInfPcEtlIrToSnowflakeContext context) =>
        target.Columns.Where(c => context.IsInputColumnConnected(target, c)).ToList();

    /// <summary>
    /// Returns the deterministic named file format object this target's unload uses.
    /// </summary>
    private static string ComposeFileFormatName(InfPcFlatFileTarget target, IInfPcEtlIrToSnowflakeContext context) =>
        FlatFileStageHelper.ComposeFileFormatName(context.FolderName, context.MappingName, target.Name);

    /// <summary>
    /// Describes the projection: the fixed-width record built from the connected columns, or the
    /// connected columns' source fields aliased to the target column names.
    /// </summary>
    /// <param name="target">The target.</param>
    /// <param name="writePlan">The write plan.</param>
    /// <param name="context">The context.</param>
    private static string BuildProjection(
        InfPcFlatFileTarget target,
        InfPcFlatFileWritePlan writePlan,
        IInfPcEtlIrToSnowflakeContext context)
    {
        var incomingNode = context.GetIncomingEntity(target);
        var columns = ConnectedColumns(target, context)
            .Select(c =>
            {
                var sourceColumnName = EtlSourceDataCteBuilder.ResolveSourceColumnName(context, target, c, incomingNode);
                // Source fields are read through the "sd" alias and sanitized the same way as the
                // target names, so the projection matches the upstream CTE's column names.
                return (Column: c, Field: $"sd.{EtlNameUtilities.SanitizeIdentifier(sourceColumnName, true)}");
            })
            .ToList();

        if (writePlan.IsFixedWidth)
        {
            // Fixed-width records are sized from the target column's precision, not from the
            // source field's width.
            return writePlan.BuildFixedWidthRecord(columns.Select(entry => (entry.Field, entry.Column.Precision)));
        }

        // For delimited output, each source field is aliased to the sanitized target column name,
        // and connected-column order sets the file's column order.
        return string.Join(", ", columns.Select(entry =>
            $"{entry.Field} AS {EtlNameUtilities.SanitizeIdentifier(entry.Column.Name, true)}"));
    }

    /// <summary>
    /// Returns the uppercase SQL boolean literal for the value.
    /// </summary>
    /// <param name="value">The value.</param>
    private static string SqlBoolean(bool value) =>
        value ? "TRUE" : "FALSE";
}
