/*
 * Turns a Mapplet Input node into one CTE whose rows come from whatever table the in_table
 * variable names at run time. The class keeps no state: the context decides the CTE name and
 * whether the mapplet is passive. Each output port is read by its own name, cast through
 * InfPcMappletPortCast and given back that name. For passive mapplets a positional row id column
 * is added first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Context;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Models.InformaticaSpecific;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Context;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Translations;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Translations;

/// <summary>
/// Translates a Mapplet Input transformation into a Snowflake CTE that selects its <c>OUTPUT</c> ports,
/// in declared order, from <c>IDENTIFIER(:in_table)</c>.
/// </summary>
[Export("InfPcToDbtAndSnowflakeScripting", typeof(IEtlIrElementToSnowflakeSqlTranslator))]
public class InfPcInputTransformationToSnowflakeTranslator : IEtlIrElementToSnowflakeSqlTranslator
{
    private static SqlEmit Sql => SqlEmit.Instance;

    /// <inheritdoc />
    public string TypeNameToApplyTo => typeof(InputTransformation).FullName!;

    /// <inheritdoc />
    public SnowflakeTranslationResult Translate(
        Models.Transformation transformation,
        IEtlIrToSnowflakeContext context)
    {
        // Only an InputTransformation should be routed here, so any other node type throws instead
        // of emitting SQL.
        if (transformation is not InputTransformation input)
        {
            throw new InvalidOperationException(
                $"{nameof(InfPcInputTransformationToSnowflakeTranslator)} received {transformation.GetType().Name}; dispatch by {nameof(TypeNameToApplyTo)} should prevent this.");
        }

        // Only the InfPowerCenter context exposes IsPassiveMapplet; any other context type, or a
        // false value, leaves out the row id column.
        var isPassiveMapplet = context is IInfPcEtlIrToSnowflakeContext { IsPassiveMapplet: true };

        var projection = new List<SqlExpr>();

        // A passive mapplet projects $1 as "__row_id" ahead of the declared ports.
        if (isPassiveMapplet)
        {
            // $1 picks the first column of the in_table source by position rather than by name.
            projection.Add(Sql.ExprAlias(
                Sql.DollarExpression(Sql.Literal(1)),
                Sql.AsClause(Sql.SimpleName("__row_id"), true)));
        }

        // Because each port is re-aliased to its own name after the cast, downstream steps can
        // keep referring to the original port names.
        projection.AddRange(input.OutputColumns.Select(col =>
            Sql.ExprAlias(
                InfPcMappletPortCast.Apply(Sql.SingleNameExpr(col.Name), col),
                Sql.AsClause(Sql.SimpleName(col.Name), true))));

        var identifierCall = CreateIdentifierTableFuncCall();
        var fromClause = Sql.FromClause(true, new SqlFromElement[] { identifierCall });

        var selectBody = Sql.SelectBody(
            null,
            projection.ToArray(),
            new SqlSelectBodyClause[] { fromClause });

        var select = Sql.Select(
            selectBody,
            null,
            null,
            null);

        var cteName = context.GenerateCteName(input);

        var cte = Sql.CommonTableExpression(
            Sql.SimpleName(cteName),
            select,
            null,
            null,
            true);

        return SnowflakeTranslationResult.FromCte(cte);
    }

    /// <summary>
    /// Builds <c>IDENTIFIER(:in_table)</c> as a table-valued function call.
    /// </summary>
    private static SqlTableValuedFunctionCall CreateIdentifierTableFuncCall()
    {
        // IDENTIFIER resolves the string held in the :in_table bind variable as a table name when
        // the script runs, so the input table is not fixed in the emitted SQL.
        return Sql.TableValuedFunctionCall(
            Sql.SimpleName("IDENTIFIER"),
            Sql.ArgumentList(new List<SqlArgumentBase> { Sql.Argument(Sql.HostParameterName(Sql.SingleNameExpr("in_table"))) }),
            null);
    }
}
