#nullable enable
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.Dbt;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SqlHelpers;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Translations;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.InformaticaSpecific;
using Snowflake.SnowConvert.EtlToDbt.SqlHelpers;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using static Miberia.AnsiSql.AST.SqlEmit;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;

/// <summary>
/// Converts <see cref="InfPcFlatFileTarget"/> into a Dbt mart artifact materialized
/// as a table. A delimited target projects its connected input columns from the
/// input CTE and carries a <c>copy_into_stage</c> post-hook that writes the model
/// to the stage file with the target's format parameters.
///
/// Fixed-width targets, and delimited targets without any connected input column,
/// degrade to <c>SELECT NULL AS "&lt;col&gt;", ...</c> because the format engine
/// cannot honor the per-column ``Field Width`` spec — the artifact carries an
/// issue naming the target so the missing behavior is surfaced for review.
/// Pair-with <see cref="InfPcFlatFileSourceTranslator"/> for the source-side.
/// </summary>
[Export(typeof(IEtlIrElementToDbtArtifactTranslator))]
public class InfPcFlatFileTargetTranslator : BaseGenericTransformationTranslator<InfPcFlatFileTarget>
{
    private static SqlEmit Sql => SqlEmit.Instance;
    /// <summary>
    /// One shared macro instance is returned with every delimited target, so each such target emits
    /// the copy_into_stage macro alongside its model.
    /// </summary>
    private static readonly CopyIntoStageMacro MacroInstance = new CopyIntoStageMacro();

    protected override ITranslationResult[] Translate(InfPcFlatFileTarget target, IEtlIrToDbtContext ctx)
    {
        // Anything not delimited goes straight to the NULL-column stub with a review issue.
        if (!target.IsDelimited)
            return TranslateFixedWidthNotSupported(target, ctx);

        return TranslateDelimitedTarget(target, ctx);
    }

    private ITranslationResult[] TranslateDelimitedTarget(InfPcFlatFileTarget target, IEtlIrToDbtContext ctx)
    {
        var inputProjection = CreateCteFromInput(target, ctx);
        var incomingEntity = ctx.GetIncomingEntity(target);
        var capturedNames = new List<SqlExpr>();
        var inputAliasRef = Sql.SingleNameExpr(SourceDataAlias);
        // Only connected input columns are projected; unconnected target columns do not appear in
        // the output.
        foreach (var col in target.Columns.Where(c => ctx.IsInputColumnConnected(target, c)))
        {
            var resolvedName = EtlSourceDataCteBuilder.ResolveSourceColumnName(ctx, target, col, incomingEntity);
            capturedNames.Add(InfPcTranslationHelpers.BuildColumnProjection(resolvedName, col, inputAliasRef));
        }

        // With no connected column there is nothing to write, so the target falls back to the same
        // NULL-column stub as fixed width.
        if (capturedNames.Count == 0)
            return TranslateFixedWidthNotSupported(target, ctx);

        var modelName = ctx.GetModelName(target);

        // Source-side TableOrQueryFactor: the input CTE under its alias.
        var srcFactor = Sql.TableOrQueryFactor(
            Sql.SimpleName(SourceDataName),
            new ISqlTableFactorOption[]
            {
                Sql.AsCorrelationName(true, Sql.SimpleName(SourceDataAlias), default)
            });

        var projectionBody = Sql.SelectBody(
            null,
            capturedNames.ToArray(),
            new SqlSelectBodyClause[] { Sql.FromClause(true, new SqlFromElement[] { srcFactor }, default) });

        var projectionQuery = Sql.Select(projectionBody, default, default, default, default);

        var withCte = Sql.WithCte(
            projectionQuery,
            null,
            new SqlWithElement[] { inputProjection },
            null,
            default);

        // Target diagnostics are attached to the outer WITH so they show at the top of the model.
        withCte = ctx.AddStackedIssuesToElement(
            withCte, InfPcFlatFileDiagnostics.ForTarget(target));

        // The post-hook writes the model to the stage file. The macro
        // argument list names the file's format params (field_delimiter,
        // record_delimiter, header, optionally_enclosed_by).
        var writePlan = InfPcFlatFileWritePlan.For(target);
        // The post-hook unloads the built table, so the model is materialized as a table for the
        // hook to read from.
        var postHookMacroCall = BuildPostHookMacroCall(writePlan);
        var metadata = new DbtArtifactMetadata(
            Materialization: Snowflake.SnowConvert.EtlToDbt.Dbt.DbtModelMaterialization.Table,
            PostHook: postHookMacroCall);

        var flatFileEntryMetadata = new MartQueryForDbt(withCte, modelName, target, metadata);

        return new ITranslationResult[]
        {
            flatFileEntryMetadata,
            MacroInstance
        };
    }

    /// <summary>
    /// Fixed width has no single-file delimited form — degrade to
    /// <c>SELECT NULL AS "&lt;col&gt;", ...</c> with an issue naming the target.
    /// </summary>
    private static ITranslationResult[] TranslateFixedWidthNotSupported(
        InfPcFlatFileTarget target,
        IEtlIrToDbtContext ctx)
    {
        // Unlike the source stub, this one uses all target columns, not only the connected ones.
        var nullColumns = target.Columns.Select(col =>
            Sql.ExprAlias(
                Sql.LiteralExpr(Sql.Literal(LiteralValue.Null)),
                Sql.AsClause(
                    Sql.SimpleName(EtlNameUtilities.SanitizeIdentifier(col.Name, true)!), true)))
            .ToArray();

        var nullBody = Sql.SelectBody(
            null,
            nullColumns,
            null);

        var nullQuery = Sql.Select(nullBody, default, default, default, default);

        nullQuery = ctx.AddIssueToElement(nullQuery,
            IssueName.InfPcFlatFileTargetFixedShapeNotSupported, target.Name);

        var modelName = ctx.GetModelName(target);
        // There is no post-hook here, so nothing is written to the stage file for this target.
        var metadata = new DbtArtifactMetadata(Materialization: Snowflake.SnowConvert.EtlToDbt.Dbt.DbtModelMaterialization.Table);
        var flatFileEntryMetadata = new MartQueryForDbt(nullQuery, modelName, target, metadata);

        return new ITranslationResult[]
        {
            flatFileEntryMetadata
        };
    }

    /// <summary>
    /// Renders the post-hook macro invocation. The first argument is always
    /// the stage path; named arguments carry the target's non-default
    /// format parameters and the header flag.
    /// </summary>
    private static string BuildPostHookMacroCall(InfPcFlatFileWritePlan plan)
    {
        // The stage path is positional and always first; the rest are named arguments the macro
        // reads by keyword.
        var args = new List<string> { $"'{plan.BoundStagePath}'" };
        // The delimiter is passed only when it differs from the default, leaving the macro's own
        // default in force otherwise.
        if (!plan.FieldDelimiterIsDefault)
            args.Add($"field_delimiter='{FlatFileStageHelper.EscapeForJinja(plan.FieldDelimiter)}'");
        if (plan.FieldOptionallyEnclosedBy is { } enclosedBy)
            args.Add($"field_optionally_enclosed_by='{FlatFileStageHelper.EscapeForJinja(enclosedBy)}'");
        if (plan.RecordDelimiter is { } recordDelimiter)
            args.Add($"record_delimiter='{FlatFileStageHelper.EscapeForJinja(recordDelimiter)}'");
        // The header flag is always passed, lower-cased to match Jinja's true/false, because
        // bool.ToString gives "True"/"False".
        args.Add($"header={plan.IncludeHeader.ToString().ToLowerInvariant()}");
        // For example a plan with a pipe delimiter and a header renders as {{
        // copy_into_stage('<path>', field_delimiter='|', header=true) }}.
        return "{{ copy_into_stage(" + string.Join(", ", args) + ") }}";
    }
}
