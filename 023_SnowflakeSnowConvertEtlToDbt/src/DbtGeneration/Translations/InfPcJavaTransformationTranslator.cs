using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.EtlToDbt.Dbt;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Translations;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Models.InformaticaSpecific;
using System.ComponentModel.Composition;
using static Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Translations.InfPcJavaTransformationTranslatorBase;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;

[Export(typeof(IEtlIrElementToDbtArtifactTranslator))]
public class InfPcJavaTransformationTranslator
    : InfPcJavaTransformationTranslatorBase
{
    private const string JavaCommentPrefix = "** ";

    /// <summary>
    /// Translates a Java transformation (with code snippets) into an intermediate dbt model.
    /// </summary>
    /// <param name="transformation">The Java transformation containing code snippets.</param>
    /// <param name="ctx">The ETL to dbt context.</param>
    /// <returns>An array with the translated intermediate query.</returns>
    protected override ITranslationResult[] Translate(
        InfPcJavaTransformation transformation,
        IEtlIrToDbtContext ctx)
    {
        /* Build translation plan */
        var plan = BuildPlan(transformation);

        // Wraps the transformation's input in a CTE; the outer query below selects from it under
        // SourceDataName, so that name and the CTE's name must agree.
        var javaTransformation = CreateCteFromInput(transformation, ctx, null, false, null);

        /* Build select statement */
        SqlExpr[] productionStatement;
        // Active mode ignores pass-through columns and projects every input column; the active
        // case is still flagged as unsupported in AddIssues.
        if (plan.IsActive)
        {
            // Active: use all columns from the input
            productionStatement = [BaseEtlElementTranslator.Sql.SingleNameExpr((SqlIdent)"*")];
        }
        else if (plan.PassThroughColumns.Any())
        {
            // Passive with pass-through columns: reference only the pass-through columns from the source
            productionStatement = plan.PassThroughColumns
                .Select(port => (SqlExpr)BaseEtlElementTranslator.Sql.SingleNameExpr((SqlIdent)port.Name))
                .ToArray();
        }
        else
        {
            // Passive with no pass-through columns: reference all columns from the input as a fallback
            productionStatement = [BaseEtlElementTranslator.Sql.SingleNameExpr((SqlIdent)"*")];
        }

        SqlFromClause fromClause = BaseEtlElementTranslator.Sql.FromClause(
            true,
            new SqlFromElement[] {
                BaseEtlElementTranslator.Sql.TableOrQueryFactor(
                    BaseEtlElementTranslator.Sql.SimpleName((SqlIdent)SourceDataName),
                    null)
            });

        var withCte = BaseEtlElementTranslator.Sql.WithCte(
            BaseEtlElementTranslator.Sql.Select(BaseEtlElementTranslator.Sql.SelectBody(
                null,
                productionStatement,
                new SqlSelectBodyClause[] { fromClause })),
            null,
            new SqlWithElement[] { javaTransformation });

        /* Detect potential unsupported features and report issues */
        withCte = AddIssues(transformation, ctx, withCte);

        /* Add Java code snippets as SQL comments so the source logic is preserved in the output */
        withCte = AddJavaCodeComments(plan, withCte);

        var modelName = ctx.GetModelName(transformation);
        var metadata = new DbtArtifactMetadata(
            null, null, null, null, null, null, null, null, null, null, null, null,
            false, null, null, null, true);

        return
        [
            new IntermediateQueryForDbt(withCte, modelName, transformation, metadata),
        ];
    }

    /// <summary>
    /// Adds issues (EWI) based on the features used by the transformation,
    /// since the Java code cannot be translated automatically by this translator.
    /// </summary>
    private static SqlWithCte AddIssues(InfPcJavaTransformation transformation, IEtlIrToDbtContext ctx, SqlWithCte withCte)
    {
        // This issue is always raised, whatever the mode or ports, so every Java model is flagged
        // for manual review.
        withCte = ctx.AddIssueToElement(withCte, DtsEtlIssues.EtlJavaTransformationUsesConstantValue, transformation.Name);

        if (transformation.IsActive)
        {
            withCte = ctx.AddIssueToElement(withCte, DtsEtlIssues.EtlJavaTransformationActiveModeNotSupported, transformation.Name);
        }

        // Output-only ports are reported only in passive mode; in active mode the mode issue above
        // already covers the step.
        if (!transformation.IsActive)
        {
            foreach (var output in transformation.OutputOnlyPorts)
            {
                withCte = ctx.AddIssueToElement(withCte, DtsEtlIssues.EtlJavaTransformationOutputOnlyPorts, output.Name);
            }
        }

        if (transformation.IsUpdateStrategyTransformation)
        {
            // This issue and the one for generated transactions carry no element name, unlike the
            // issues above.
            withCte = ctx.AddIssueToElement(withCte, DtsEtlIssues.EtlJavaTransformationDmlInstructionsNotSupported);
        }

        if (transformation.GeneratesTransaction)
        {
            withCte = ctx.AddIssueToElement(withCte, DtsEtlIssues.EtlJavaTransformationManualCodeRequired);
        }

        return withCte;
    }

    /// <summary>
    /// Appends a block of SQL comments in front of the generated CTE containing every Java code
    /// snippet found in the transformation.
    /// </summary>
    /// <param name="plan">The computed translation plan.</param>
    /// <param name="withCte">The SQL WITH CTE to append the comments to.</param>
    /// <returns>The SQL WITH CTE with the Java code comments appended above it.</returns>
    private static SqlWithCte AddJavaCodeComments(JavaTranslationPlan plan, SqlWithCte withCte)
    {
        var commentLines = BuildJavaCodeCommentBlock(plan);

        // Lines are added in list order, so the block reads top-down: scope, classpath, then each
        // snippet section.
        withCte = withCte.ApplyToComments(above =>
        {
            foreach (var line in commentLines)
            {
                above.Add(BaseEtlElementTranslator.Sql.LineComment(line));
            }
        });

        return withCte;
    }

    /// <summary>
    /// Builds the lines (each prefixed with the comment prefix) that describe the
    /// transformation scope and list every Java code snippet contained in
    /// the source transformation, plus the classpath if present.
    /// </summary>
    private static List<string> BuildJavaCodeCommentBlock(JavaTranslationPlan plan)
    {
        var lines = new List<string>();
        // A bare prefix line acts as a blank separator inside the comment block; it is repeated
        // before each section.
        lines.Add(JavaCommentPrefix);
        lines.Add($"{JavaCommentPrefix}TRANSFORMATION SCOPE: {plan.TransformationScope}");

        // A blank or whitespace-only classpath is left out entirely, header included.
        if (!string.IsNullOrWhiteSpace(plan.Classpath))
        {
            lines.Add(JavaCommentPrefix);
            lines.Add($"{JavaCommentPrefix}--- JAVA CLASSPATH ---");
            lines.Add(JavaCommentPrefix + plan.Classpath);
        }

        foreach (var section in plan.Sections)
        {
            AddSnippetSection(lines, section.Label, section.RawCode);
        }

        // Closing marker is written literally rather than from JavaCommentPrefix, so changing the
        // prefix leaves this line unchanged.
        lines.Add("** **");
        return lines;
    }

    private static void AddSnippetSection(List<string> lines, string label, string? code)
    {
        var snippetLines = GetMeaningfulSnippetLines(code);

        // Sections with no meaningful lines are skipped with no header, so an empty snippet adds
        // nothing to the block.
        if (snippetLines.Count == 0)
        {
            return;
        }

        lines.Add(JavaCommentPrefix);
        lines.Add($"{JavaCommentPrefix}--- {label} ---");

        foreach (var line in snippetLines)
        {
            lines.Add($"{JavaCommentPrefix}{line}");
        }
    }
}
