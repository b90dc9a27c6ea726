#nullable enable
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.Dbt;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Translations;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.InformaticaSpecific;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using static Miberia.AnsiSql.AST.SqlEmit;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;

/// <summary>
/// Converts <see cref="InfPcFlatFileSource"/> into a Dbt staging artifact.
/// A delimited source reads its format wide from the stage, with the
/// positional columns built by <see cref="InfPcFlatFileReadPlan"/>; a
/// fixed-width source yields NULL columns shaped to its source columns.
/// A named file-format script accompanies the staging model when the plan
/// produces one.
/// </summary>
[Export(typeof(IEtlIrElementToDbtArtifactTranslator))]
public class InfPcFlatFileSourceTranslator : BaseEtlElementTranslator
{
    /// <summary>
    /// Shared emitter used to build every SQL node in this translator.
    /// </summary>
    private static SqlEmit Sql => SqlEmit.Instance;

    /// <summary>
    /// The registry matches translators by the full type name of the element, falling back to the
    /// short name when the full name is null.
    /// </summary>
    public override string TypeNameToApplyTo =>
        typeof(InfPcFlatFileSource).FullName ?? nameof(InfPcFlatFileSource);

    public override ITranslationResult[] Translate(Transformation transformation, IEtlIrToDbtContext ctx)
    {
        // Only flat-file sources reach here; any other element type means the translator was
        // picked for the wrong element.
        if (transformation is not InfPcFlatFileSource source) throw new InvalidOperationException();

        var (stagingQuery, fileFormatScript) = BuildFlatFileStagingModel(source, ctx);
        // No read plan yields no artifacts, not an empty model, so the source simply drops out of
        // the output.
        if (stagingQuery is null) return Array.Empty<ITranslationResult>();

        // The staging model always comes first; the file-format script is appended only when the
        // plan produced DDL.
        var artifacts = new List<ITranslationResult> { stagingQuery };
        if (fileFormatScript is not null) artifacts.Add(fileFormatScript);
        return artifacts.ToArray();
    }

    /// <summary>
    /// Builds the Dbt staging artifact (a wide positional read, or the
    /// fixed-width NULL-column stub) plus the named file-format DDL script
    /// when the read plan yields one.
    /// </summary>
    /// <returns>Nulls when there is no read plan for the source.</returns>
    internal static (FlatFileStagingQueryForDbt? StagingQuery, FileFormatScriptResult? FileFormatScript)
        BuildFlatFileStagingModel(InfPcFlatFileSource source, IEtlIrToDbtContext ctx)
    {
        // The cast assumes this context also carries the folder name; a context without it throws
        // here. isDataSource is false because this is the mapping-source path.
        var plan = InfPcFlatFileReadPlan.For(
            source, ctx.CurrentContextName, ((IInfPcDbtOverrideContext)ctx).FolderName);
        if (plan is null) return (null, null);

        var staging = BuildStagingArtifact(plan, ctx);

        // A null DDL means no named file format is emitted, and the staging call still refers to
        // plan.FileFormatName.
        var fileFormatDdl = plan.BuildFileFormatDdl();
        var fileFormatScript = fileFormatDdl is null
            ? null
            : new FileFormatScriptResult(plan.FileFormatName, fileFormatDdl);

        return (staging, fileFormatScript);
    }

    private static FlatFileStagingQueryForDbt BuildStagingArtifact(
        Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Translations.InfPcFlatFileReadPlan plan,
        IEtlIrToDbtContext ctx)
    {
        // Stays empty on the fixed-width path, which skips the Jinja rewrite below.
        IReadOnlyList<(string Token, string SourcePath)> pathLiterals = Array.Empty<(string Token, string SourcePath)>();

        SqlSelect selectExpression;
        if (plan.HasStageRead)
        {
            (selectExpression, pathLiterals) = BuildStagedSelect(plan);
        }
        else
        {
            // Fixed-width: the format engine cannot honor the fixed segment
            // layout, so the staging returns NULL columns shaped to the source columns.
            selectExpression = BuildFixedWidthSelect(plan.Source);
        }

        // Every plan disclosure is stacked onto the select, on both the staged and the fixed-width
        // branch.
        foreach (var ewi in plan.Disclosures)
            selectExpression = ctx.AddIssueToElement(selectExpression, ewi.Name, ewi.Args);

        var metadata = new DbtArtifactMetadata();

        var staging = new FlatFileStagingQueryForDbt(
            selectExpression, plan.Source.Name, plan.Source, metadata);

        // The Jinja substitution runs on formatted SQL text, so it overrides the rendered contents
        // rather than the AST; the trailing semicolon is stripped first so the model body stays a
        // bare query.
        if (pathLiterals.Count > 0)
        {
            var rawContents = DbtSqlFormatter.StripTrailingSemicolon(DbtSqlFormatter.FormatSqlQuery(selectExpression, ctx.Logger));
            // Variable definitions are passed only when the context tracks variables; otherwise
            // null goes through.
            var variableDefinitions = (ctx as Snowflake.SnowConvert.EtlToDbt.Context.IContextWithVariables)?.AllDefinitions;
            staging.RawContentsOverride = Services.SqlProcessing.SqlPlaceholderUtils.ReplacePlaceholdersWithJinja(
                rawContents, pathLiterals, variableDefinitions, ctx.CurrentContextName);
        }

        return staging;
    }

    /// <summary>
    /// <c>SELECT &lt;positional columns&gt; FROM &lt;bound stage call&gt;</c> — the staged
    /// read of the file with the plan's positional columns and its file format,
    /// together with the path placeholders to be replaced by Jinja.
    /// </summary>
    private static (SqlSelect, IReadOnlyList<(string, string)>) BuildStagedSelect(
        Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Translations.InfPcFlatFileReadPlan plan)
    {
        // The path comes back with placeholder tokens paired to their source paths; the same pairs
        // drive the later Jinja replacement, so they must travel together.
        var (sourcePath, pathLiterals) = plan.BuildDbtStagePathPlaceholder();
        var from = Sql.FromClause(
            true,
            new SqlTableOrQueryFactor[]
            {
                FlatFileStageHelper.BuildBoundLandStageCall(sourcePath, plan.FileFormatName)
            },
            default);

        // The empty argument is passed on as is to the positional column builder.
        var body = Sql.SelectBody(
            null,
            plan.BuildPositionalColumns(""),
            new SqlSelectBodyClause[] { from });

        return (Sql.Select(body, default, default, default, default), pathLiterals);
    }

    /// <summary>
    /// Fixed-width staging fallback: every source column bound to NULL (no data
    /// rows, real schema) — the delimited format path cannot read the
    /// ``Field Width`` fixed segments.
    /// </summary>
    private static SqlSelect BuildFixedWidthSelect(InfPcFlatFileSource source)
    {
        // Column order follows SourceColumns, and each name is sanitized the same way as on the
        // target side, so the downstream schema matches even without rows.
        var columns = source.SourceColumns.Select(col =>
            Sql.ExprAlias(
                Sql.LiteralExpr(Sql.Literal(LiteralValue.Null)),
                Sql.AsClause(Sql.SimpleName(EtlNameUtilities.SanitizeIdentifier(col.Name, true)!), true)))
            .ToArray();

        var body = Sql.SelectBody(null, columns, null);
        return Sql.Select(body, default, default, default, default);
    }
}
