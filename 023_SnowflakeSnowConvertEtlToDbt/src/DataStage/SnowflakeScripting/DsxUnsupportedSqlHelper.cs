using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Services;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.SnowflakeScripting;

/// <summary>
/// Builds placeholder SQL for a DataStage transformation that has no SQL
/// available. The emitted <c>SELECT null AS "Column"</c> is a stub, commented
/// with the stage name, its input stages and the stage's original text, and
/// flagged with an EWI.
/// </summary>
[Export(typeof(IDsxUnsupportedSqlHelper))]
public class DsxUnsupportedSqlHelper : IDsxUnsupportedSqlHelper
{
    private static readonly SqlEmit Sql = SqlEmit.Instance;
    private static readonly Miberia.SnowFlake.Sql.Ast.SfEmit Sf = Miberia.SnowFlake.Sql.Ast.SfEmit.Instance;

    private readonly IEtlEwiService ewiService;

    [ImportingConstructor]
    public DsxUnsupportedSqlHelper(IEtlEwiService ewiService)
        => this.ewiService = ewiService;

    /// <summary>
    /// Returns <c>SELECT null AS "Col1", ...</c>, with the transformation
    /// named as a leading comment followed by one comment per input stage,
    /// and the original source text of the stage attached.
    /// When the transformation has no columns the body falls back to
    /// <c>SELECT 1</c>.
    /// </summary>
    public ISqlStatement Generate(
        Transformation transformation,
        IReadOnlyList<string> inputStageNames,
        IEtlAssessmentBuilderForPipelineContainer reportsBuilder)
    {
        var body = Sql.Select(
            Sql.SelectBody(
                columns: BuildPlaceholderColumns(transformation)));

        body = body.ApplyToComments(above =>
        {
            // Stage and input-stage names go through delimiter neutralization because the
            // statement body may end up inside a dollar-quoted block, where a stray delimiter in a
            // name would end it early.
            above.Add(Sql.LineComment(SfDollarQuotedBody.NeutralizeDelimiters($" Stage '{transformation.Name}'")));
            foreach (var upstream in inputStageNames)
            {
                above.Add(Sql.LineComment(SfDollarQuotedBody.NeutralizeDelimiters($" Input from stage '{upstream}'")));
            }
        });

        // A transformation that is not an UnsupportedTransformation yields a null source text
        // here, so no original text is attached.
        body = body.WithSourceText(SfDollarQuotedBody.NeutralizeDelimiters((transformation as UnsupportedTransformation)?.OriginalTransformationText));

        // The EWI is keyed by the transformation Id so the issue lines up with the status that is
        // registered for the same Id below.
        body = SqlUtils.AddIssueToElement(
            body,
            IssueName.CancellationLevelStageNoSQLAvailable,
            ewiService,
            reportsBuilder,
            transformation.Id);

        // The stage is still counted as partially replatformed, not failed, because a runnable
        // stub is emitted in its place.
        reportsBuilder.RegisterStatus(
            transformation.Id,
            Miberia.Snow.Assessment.AssessmentMode.ETLAndReporting.EtlReplatformStatus.Partial);

        return Sf.Stat(body, true);
    }

    private static SqlExpr[] BuildPlaceholderColumns(Transformation transformation)
    {
        // When there are no output columns, shape the placeholder from the
        // input columns instead.
        var columns = transformation.OutputColumns;
        // Example: with 0 output columns and 3 input columns, the stub selects 3 null columns
        // named after the inputs.
        if (columns.Count == 0)
        {
            columns = transformation.InputColumns;
        }

        if (columns.Count == 0)
        {
            // SELECT 1 keeps the statement valid when neither output nor input columns exist,
            // since an empty select list would not parse.
            return new SqlExpr[] { Sql.LiteralExpr(1) };
        }

        var expressions = new List<SqlExpr>();
        foreach (var column in columns)
        {
            expressions.Add(BuildNullColumn(column));
        }

        return expressions.ToArray();
    }

    private static SqlExpr BuildNullColumn(Column column)
    {
        var name = column.Name;
        // Names already wrapped in double quotes are left as they are, so they are never quoted
        // twice; other names are quoted only when ShouldAddDoubleQuote asks for it.
        if (!Miberia.Snow.Common.CommonUtils.StartsAndEndsWithDoubleQuotes(name)
            && Miberia.Snow.Common.CommonUtils.ShouldAddDoubleQuote(name))
        {
            name = $"\"{name}\"";
        }

        return Sql.ExprAlias(
            Sql.LiteralExpr(Sql.Literal(LiteralValue.Null)),
            Sql.AsClause(Sql.SimpleName(Sql.IdentMultipleLines(name)), aas: true));
    }
}
