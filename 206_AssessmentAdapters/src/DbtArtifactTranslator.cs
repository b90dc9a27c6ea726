/*
 * Turns one EtlTransformation into a single dbt model result whose text is SQL built line by line
 * from string table fragments. Translate looks up two incoming entities, named by the step's
 * schema and alias. It then writes one block per output column other than the model-name column,
 * followed by the output and input lists. The text is stored as RawContentsOverride next to a
 * small query object that selects the literal 1. If either incoming entity is missing, translation
 * stops with an InvalidOperationException.
 */
using System;
using System.Linq;
using System.Text;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Miberia.AnsiSql.AST;
using App.Resources;

namespace AssessmentAdapters;

/// <summary>
/// Internal per-artifact handler for <see cref="EtlTransformation"/>.
/// The generated SQL is carried as raw contents of the dbt model.
/// </summary>
internal sealed class DbtArtifactTranslator : IEtlIrElementToDbtArtifactTranslator
{
    internal const string HopInReferencePrefix = "hop_in_reference__";
    internal const string HopInComparePrefix = "hop_in_compare__";

    public string TypeNameToApplyTo => typeof(EtlTransformation).FullName!;

    public ITranslationResult[] Translate(Transformation transformation, IEtlIrToDbtContext context)
    {
        // The cast assumes the caller passes an EtlTransformation; any other Transformation
        // subtype throws InvalidCastException here.
        var etlTransformation = (EtlTransformation)transformation;
        var incomingEntities = context.GetIncomingEntities(etlTransformation);
        // The schema value names the first incoming entity and the alias names the second; the
        // third argument is a port label used only in the error message.
        var left = RequireIncomingByName(incomingEntities, etlTransformation.GetSchema(), StringTable.EM());
        var right = RequireIncomingByName(incomingEntities, etlTransformation.GetAlias(), StringTable.Em());

        // Drops every output column whose name equals the model name, ignoring case, and keeps the
        // rest in order; e.g. columns id, Orders, total with model name orders give id, total.
        var matchedColumns = etlTransformation.OutputColumns
            .Select(column => column.Name)
            .Where(columnName => !string.Equals(
                columnName,
                etlTransformation.GetModelName(),
                StringComparison.OrdinalIgnoreCase))
            .ToList();

        var sql = new StringBuilder();
        sql.AppendLine(StringTable.EN());
        sql.AppendLine($"{StringTable.En()}{StringTable.EO()}{StringTable.Eo()}{context.GetFormattedSourceModelName(left, etlTransformation)}{StringTable.EP()}");
        sql.AppendLine(StringTable.Ep());
        sql.AppendLine(StringTable.EQ());
        sql.AppendLine($"{StringTable.En()}{StringTable.Eq()}{StringTable.Eo()}{context.GetFormattedSourceModelName(right, etlTransformation)}{StringTable.EP()}");
        sql.AppendLine(StringTable.GetString30());
        sql.AppendLine(StringTable.ER());

        // Writes one line per kept column, with the column name written three times between fixed
        // fragments; an empty list writes none of these lines.
        foreach (var columnName in matchedColumns)
        {
            sql.AppendLine($"{StringTable.Er()}{StringTable.Eq()}{StringTable.ES()}{columnName}{StringTable.Es()}{columnName}{StringTable.ET()}{columnName}{StringTable.Et()}");
        }

        sql.AppendLine(StringTable.EU());
        sql.AppendLine(StringTable.Eu());
        sql.AppendLine(StringTable.EV());

        // With no outputs, a single fixed line replaces both the output list and its trailing
        // line.
        if (etlTransformation.GetOutputs().Count > 0)
        {
            // Each output name is written twice inside its fragment, and items are joined with the
            // same separator the input list uses below.
            var outputs = string.Join(
                StringTable.EW(),
                etlTransformation.GetOutputs().Select(output =>
                    $"{StringTable.gV()}{output}{StringTable.ES()}{output}{StringTable.GetString30()}"));
            sql.AppendLine($"{StringTable.Ev()}{outputs}{StringTable.Ew()}");
            sql.AppendLine(StringTable.EX());
        }
        else
        {
            sql.AppendLine(StringTable.Ex());
        }

        sql.AppendLine($"{StringTable.EY()}{etlTransformation.GetModelName()}");
        sql.AppendLine(StringTable.Ey());
        sql.AppendLine(StringTable.EZ());

        var inputs = string.Join(
            StringTable.EW(),
            etlTransformation.GetInputs().Select(input =>
                $"{StringTable.gV()}{input}{StringTable.ES()}{input}{StringTable.GetString30()}"));
        // Append rather than AppendLine, so the text ends right after the last input; with no
        // inputs only the leading fragment is written.
        sql.Append($"{StringTable.Ez()}{inputs}");

        var emit = SqlEmit.Instance;
        // Builds a select body with one expression, the literal 1, and wraps it in a select whose
        // other arguments are null or default.
        var selectBody = emit.SelectBody(
            null,
            new SqlExpr[] { emit.LiteralExpr(emit.Literal((LiteralValue)1, default)) },
            null);
        var select = emit.Select(selectBody, null, null, null, default);

        return new ITranslationResult[]
        {
            new IntermediateQueryForDbt(
                select,
                context.GetModelName(etlTransformation),
                etlTransformation,
                new DbtArtifactMetadata(
                    null, null, null, null, null, null, null, null, null, null, null, null,
                    false, null, null, null, true),
                null,
                null)
            {
                RawContentsOverride = sql.ToString()
            }
        };
    }

    /// <summary>
    /// Returns the first incoming entity whose Name matches exactly under ordinal, case-sensitive
    /// comparison. When names repeat, the earliest in array order wins; when none match, it throws
    /// with both the name and the port in the message.
    /// </summary>
    private static Transformation RequireIncomingByName(
        Transformation[] incomingEntities,
        string name,
        string port)
    {
        var transformation = incomingEntities.FirstOrDefault(entity =>
            string.Equals(entity.Name, name, StringComparison.Ordinal));
        if (transformation == null)
        {
            throw new InvalidOperationException(
                $"{StringTable.eA()}{name}{StringTable.ea()}{port}{StringTable.eB()}");
        }

        return transformation;
    }
}
