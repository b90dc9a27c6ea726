using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Context;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Translations;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Models.InformaticaSpecific;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Context;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Translations;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using static Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations.BaseEtlElementTranslator;
using AST = Miberia.AnsiSql.AST;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Translations;

/// <summary>
/// Snowflake Scripting translator for Java transformation records.
/// Emits an inline Snowflake SQL <c>SqlCommonTableExpression</c> that
/// projects pass-through columns from the upstream CTE and adds NULL
/// placeholders for output-only columns.
/// </summary>
/// <remarks>
/// <para>An NORVEVEX marker with the Java code snippets is attached as
/// commented SQL lines for manual migration. The NORVEVEX does NOT block
/// downstream artifacts — the inline CTE is still emitted, projecting
/// pass-through columns with NULL placeholders for untranslatable
/// output-only columns.</para>
///
/// <para>Active Java transformations that may change row cardinality
/// (e.g. accumulate, dedupe) additionally get an EWI; the CTE is still
/// emitted as a plain SELECT projection, and manual migration to a
/// Snowflake Java UDTF or Snowpark procedure is required.</para>
/// </remarks>
[Export("InfPcToDbtAndSnowflakeScripting", typeof(IEtlIrElementToSnowflakeSqlTranslator))]
public class InfPcJavaTransformationToSnowflakeTranslator
    : InfPcJavaTransformationTranslatorBase, IEtlIrElementToSnowflakeSqlTranslator
{
    private const string JavaNorvevexCode = "SSC-NORVEVEX-INF0045";

    private const string JavaActiveEwiCode = "SSC-EWI-INF0046";
    private const string JavaOutputOnlyPortEwiCode = "SSC-EWI-INF0047";
    private const string JavaUpdateStrategyEwiCode = "SSC-EWI-INF0048";
    private const string JavaGenerateTransactionEwiCode = "SSC-EWI-INF0049";

    private const string JavaClasspathLabel = "JAVA CLASSPATH";



    /// <summary>
    /// The dbt-context overload always throws. This translator is exported only for the Snowflake
    /// Scripting pipeline, so callers must use the IEtlIrToSnowflakeContext overload below.
    /// </summary>
    protected override ITranslationResult[] Translate(InfPcJavaTransformation transformation, IEtlIrToDbtContext ctx)
        => throw new System.NotSupportedException(
            "InfPcJavaTransformationToSnowflakeTranslator is a Snowflake Scripting translator; " +
            "invoke it through the IEtlIrToSnowflakeContext overload.");

    public SnowflakeTranslationResult Translate(
        Models.Transformation transformation,
        IEtlIrToSnowflakeContext context)
    {
        // Dispatch is expected to route only Java transformations here. A mismatch means a routing
        // error, and it is reported with the actual runtime type name.
        var source = transformation as InfPcJavaTransformation
            ?? throw new System.InvalidOperationException(
                "InfPcJavaTransformationToSnowflakeTranslator received " +
                $"{transformation.GetType().Name}; dispatch by TypeNameToApplyTo should prevent this.");

        // The upstream CTE lookup, CTE name generation and issue registration all need the
        // Informatica-specific context, so a plain Snowflake context is rejected up front.
        var infPcContext = context as IInfPcEtlIrToSnowflakeContext
            ?? throw new System.InvalidOperationException(
                $"{nameof(InfPcJavaTransformationToSnowflakeTranslator)} requires an " +
                $"{nameof(IInfPcEtlIrToSnowflakeContext)}; got {context?.GetType().Name ?? "null"}.");

        var upstreamCteName = infPcContext.GetUpstreamCteName(source);
        // Without an upstream CTE there is nothing to select FROM. Failing here keeps an invalid
        // CTE from being emitted.
        if (string.IsNullOrEmpty(upstreamCteName))
        {
            throw new System.InvalidOperationException(
                $"InfPcJavaTransformation '{source.Name}' has no upstream CTE; " +
                "cannot build inline SQL.");
        }

        var plan = BuildPlan(source);
        // Issues are registered before any SQL is built. The CTE is still produced whatever is
        // registered, because the markers are informational and do not block downstream artifacts.
        RegisterIssues(source, plan, infPcContext);

        var projection = BuildProjection(plan);
        // An empty projection would make the SELECT invalid, so it falls back to "SELECT *". This
        // happens only when the plan has neither pass-through nor output-only columns.
        if (projection.Length == 0)
        {
            projection = new[] { Sql.SingleNameExpr("*") };
        }

        // SELECT projection FROM upstreamCte
        var fromClause = Sql.FromClause(true,
            new[] { Sql.TableOrQueryFactor(Sql.SimpleName(upstreamCteName)) });
        var select = Sql.Select(Sql.SelectBody(default, projection,
            new SqlSelectBodyClause[] { fromClause }));

        // Name generation happens after the upstream lookup. Both derive from the same context and
        // source transformation.
        var cteName = infPcContext.GenerateCteName(source);
        var cte = Sql.CommonTableExpression(
            Sql.SimpleName(cteName), select, null, null, true);

        // The NORVEVEX marker and the Java snippet block (code sections and
        // classpath) are attached to the CTE as line comments.
        var norvevexLines = BuildNorvevexCommentLines(plan);
        // Each NORVEVEX line becomes its own SQL line comment. The entries already begin with a leading
        // space, so "--" and the text stay separated.
        return SnowflakeTranslationResult.FromCte(
            cte.ApplyToComments(
                builder =>
                {
                    foreach (var line in norvevexLines)
                    {
                        builder.Add(Sql.LineComment(line));
                    }
                }));
    }

    /// <summary>
    /// Build the projection list for the inline SELECT: pass-through
    /// columns project verbatim; output-only columns become NULL
    /// literal placeholders aliased to the column name.
    /// </summary>
    private static SqlExpr[] BuildProjection(JavaTranslationPlan plan)
    {
        var projection = new List<SqlExpr>();

        foreach (var column in plan.PassThroughColumns)
        {
            // Pass-through columns are selected by name from the upstream CTE. Their order follows
            // plan.PassThroughColumns, and they come before all NULL placeholders.
            projection.Add(Sql.SingleNameExpr(
                Sql.IdentMultipleLines(
                    QuoteIfNeeded(column.Name))));
        }

        // Every output-only column emits as <c>NULL AS [name]</c>.
        foreach (var column in plan.OutputOnlyColumns)
        {
            // The NULL literal keeps the column present in the output schema, so downstream CTEs
            // that reference it still resolve.
            projection.Add(Sql.ExprAlias(
                Sql.LiteralExpr(
                    Sql.Literal(Miberia.AnsiSql.AST.LiteralValue.Null)),
                Sql.AsClause(Sql.SimpleName(
                    Sql.IdentMultipleLines(QuoteIfNeeded(column.Name))), true)));
        }

        return projection.ToArray();
    }

    /// <summary>
    /// A name already wrapped in double quotes is left alone to avoid double quoting. Otherwise
    /// quotes are added only when ShouldAddDoubleQuote says the identifier needs them.
    /// </summary>
    private static string QuoteIfNeeded(string portName)
        => portName.StartsAndEndsWithDoubleQuotes()
            || !CommonUtils.ShouldAddDoubleQuote(portName, false, true, null)
                ? portName
                : $"\"{portName}\"";

    private static void RegisterIssues(
        InfPcJavaTransformation transformation,
        JavaTranslationPlan plan,
        IInfPcEtlIrToSnowflakeContext infPcContext)
    {
        var builder = infPcContext.AssessmentReportsServiceForContainer;

        // The unsupported-transformation EWI is always registered. The remaining issues depend on
        // the plan's flags and on which output-only columns Java assigns.
        builder.RegisterEwi(transformation.Id, InfPcIssuesList.InfJavaTransformationUnsupported, transformation.Name);

        if (plan.IsActive)
        {
            builder.RegisterEwi(transformation.Id, InfPcIssuesList.InfJavaActiveTransformation, transformation.Name);
        }

        // One issue is registered per Java-assigned output-only column. This matches the
        // per-column comment blocks written in AddAdditiveEwiBlocks.
        foreach (var column in plan.JavaAssignedOutputOnlyColumns)
        {
            builder.RegisterEwi(transformation.Id, InfPcIssuesList.InfJavaOutputOnlyPort, column.Name);
        }

        if (plan.IsUpdateStrategyTransformation)
        {
            builder.RegisterEwi(transformation.Id, InfPcIssuesList.InfJavaUpdateStrategy);
        }

        if (plan.GeneratesTransaction)
        {
            builder.RegisterEwi(transformation.Id, InfPcIssuesList.InfJavaGenerateTransaction);
        }
    }

    /// <summary>
    /// Build NORVEVEX marker comment lines for the inline CTE, including
    /// per-snippet sections so the migrator has the original Java
    /// code at hand.
    /// </summary>
    private static List<string> BuildNorvevexCommentLines(
        JavaTranslationPlan plan)
    {
        // The order of the comment block is fixed: NORVEVEX header, then additive EWI blocks, then
        // scope, then code sections, and classpath last.
        var lines = new List<string>
        {
            $" {JavaNorvevexCode}: Java transformation '{plan.TransformationName}' contains custom Java",
            " code that cannot be automatically translated. The following Java code",
            " snippets must be manually migrated to Snowflake (e.g., Java UDF, Snowpark",
            " procedure, or inline SQL). Pass-through columns are forwarded but the Java",
            " logic is not applied.",
        };

        AddAdditiveEwiBlocks(lines, plan);

        lines.Add(string.Empty);
        lines.Add($" TRANSFORMATION SCOPE: {plan.TransformationScope}");

        foreach (var section in plan.Sections)
        {
            AddSnippetSection(lines, section.Label, section.RawCode);
        }

        AddSnippetSection(lines, JavaClasspathLabel, plan.Classpath);

        return lines;
    }

    /// <summary>
    /// These blocks mirror the conditions in RegisterIssues. A new issue kind should be added in
    /// both places so the report and the SQL comments stay aligned.
    /// </summary>
    private static void AddAdditiveEwiBlocks(List<string> lines, JavaTranslationPlan plan)
    {
        if (plan.IsActive)
        {
            lines.Add(string.Empty);
            lines.Add($" {JavaActiveEwiCode}: Active Java transformation '{plan.TransformationName}' cannot be");
            lines.Add(" automatically translated. The transformation may change row cardinality.");
            lines.Add(" Manual migration to a Snowflake Java UDTF or Snowpark procedure is required.");
        }

        foreach (var column in plan.JavaAssignedOutputOnlyColumns)
        {
            lines.Add(string.Empty);
            lines.Add($" {JavaOutputOnlyPortEwiCode}: Output-only port '{column.Name}' is set by Java code and cannot");
            lines.Add(" be automatically translated. The port is projected as NULL until the Java");
            lines.Add(" logic is manually migrated.");
        }

        if (plan.IsUpdateStrategyTransformation)
        {
            lines.Add(string.Empty);
            // Unlike the other blocks, this code is written as a literal rather than
            // JavaUpdateStrategyEwiCode. Both must change together.
            lines.Add(" SSC-EWI-INF0048: Java transformation uses Update Strategy (setOutRowType).");
            lines.Add(" Manual migration of the row-type logic is required.");
        }

        if (plan.GeneratesTransaction)
        {
            lines.Add(string.Empty);
            // Also a literal duplicate of JavaGenerateTransactionEwiCode.
            lines.Add(" SSC-EWI-INF0049: Java transformation generates transactions (commit/rollback).");
            lines.Add(" Snowflake transaction semantics differ. Manual review is required.");
        }
    }

    private static void AddSnippetSection(List<string> lines, string label, string? code)
    {
        // Null or blank snippets produce no header at all, so empty sections and an empty
        // classpath are omitted from the output.
        var meaningful = GetMeaningfulSnippetLines(code);
        if (meaningful.Count == 0)
        {
            return;
        }

        lines.Add(string.Empty);
        lines.Add($" --- {label} ---");
        foreach (var snippetLine in meaningful)
        {
            // Each snippet line gets a leading space so it reads as "-- code" once it is wrapped
            // as a line comment.
            lines.Add($" {snippetLine}");
        }
    }
}
