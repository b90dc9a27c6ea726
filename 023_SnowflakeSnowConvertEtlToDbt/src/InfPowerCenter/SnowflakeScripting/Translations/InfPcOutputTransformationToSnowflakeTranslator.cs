using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Context;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Context;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Translations;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Translations;

/// <summary>
/// INF/PC mapplet Output Transformation → Snowflake SQL.
///<p/>
/// The emission is the named upstream CTE projected down to the output
/// columns, each passed through the mapplet port cast and aliased with the
/// column name. For a passive mapplet the source data row id is prepended as
/// the first output column.
/// </summary>
[Export("InfPcToDbtAndSnowflakeScripting", typeof(IEtlIrElementToSnowflakeSqlTranslator))]
public class InfPcOutputTransformationToSnowflakeTranslator : IEtlIrElementToSnowflakeSqlTranslator
{
    private static SqlEmit Sql => SqlEmit.Instance;

    /// <summary>
    /// Gets the type name this translator applies to.
    /// </summary>
    public string TypeNameToApplyTo => typeof(OutputTransformation).FullName!;

    public SnowflakeTranslationResult Translate(
        Transformation transformation,
        IEtlIrToSnowflakeContext context)
    {
        // Reaching this branch means dispatch sent the wrong element type; failing loudly beats
        // emitting SQL for the wrong shape.
        if (transformation is not OutputTransformation output)
        {
            throw new System.InvalidOperationException(
                $"{nameof(InfPcOutputTransformationToSnowflakeTranslator)} received " +
                $"{transformation.GetType().Name}; dispatch by " +
                $"{nameof(TypeNameToApplyTo)} should prevent this.");
        }

        // A missing upstream CTE fails here rather than emitting a SELECT with no FROM source.
        var upstreamCte = context.GetUpstreamCteName(output)
            ?? throw new System.InvalidOperationException(
                $"Output Transformation '{output.Name}' has no upstream CTE; " +
                "cannot build the mapplet terminal projection.");

        // Any context that is not the INF/PC context counts as non-passive, so no row id column is
        // added.
        var isPassiveMapplet = context is IInfPcEtlIrToSnowflakeContext { IsPassiveMapplet: true };

        var selectItems = new List<SqlExpr>();

        if (isPassiveMapplet)
        {
            // Prepend the source data row id, cast to INTEGER, as the first
            // output column: CAST(sd.__row_id AS INTEGER) AS __row_id.
            var rowIdCast = Sql.CastSpecification(
                Sql.CastOperand(Sql.MemberAccessExpr(
                    Sql.SingleNameExpr("sd"),
                    Sql.SimpleName("__row_id"))),
                Sql.CastTargetType(Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.INTEGER))));
            selectItems.Add(Sql.ExprAlias(
                rowIdCast,
                Sql.AsClause(Sql.SimpleName("__row_id"), aas: true)));
        }

        // Each column reads its TableColumnReference when set, else its own name, but is always
        // aliased with its own name, so downstream sees mapplet port names whatever the upstream
        // column is called.
        selectItems.AddRange(output.OutputColumns
            .Select(col => Sql.ExprAlias(
                InfPcMappletPortCast.Apply(
                    Sql.SingleNameExpr(Sql.IdentMultipleLines(col.TableColumnReference ?? col.Name)), col),
                Sql.AsClause(Sql.SimpleName(col.Name), aas: true))));

        // The "sd" correlation name is only attached for a passive mapplet, because only then does
        // the select list qualify a column with it (sd.__row_id); the active case selects bare
        // names from the CTE.
        var fromClause = isPassiveMapplet
            ? Sql.TableOrQueryFactor(
                Sql.SimpleName(upstreamCte),
                new ISqlTableFactorOption[] { Sql.AsCorrelationName(aas: true, Sql.SimpleName("sd")) })
            : Sql.TableOrQueryFactor(
                Sql.SimpleName(upstreamCte),
                null);

        var selectStatement = Sql.Select(Sql.SelectBody(
            null,
            selectItems.ToArray(),
            new SqlSelectBodyClause[] { Sql.FromClause(from: true, new SqlFromElement[] { fromClause }) }));

        // The projection is returned as the final statement, not wrapped in a CTE, since it
        // terminates the mapplet.
        return SnowflakeTranslationResult.FromFinalStatement(selectStatement);
    }
}
