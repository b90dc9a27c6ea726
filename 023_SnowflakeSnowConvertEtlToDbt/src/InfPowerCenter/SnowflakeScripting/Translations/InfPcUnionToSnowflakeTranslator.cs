/*
 * Translates a union transformation into one Snowflake SQL common table expression whose body is a
 * WITH query. Each input arm becomes a SELECT over its incoming CTE, or over a zero-row helper CTE
 * when the arm has no incoming CTE name. The arms are chained with UNION ALL inside an inner CTE
 * named by SourceDataName. An outer SELECT then projects the union's output columns from that
 * inner CTE. Helper CTEs are listed before the union CTE so that its body can refer to them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Translations;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Context;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Translations;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Translations;

/// <summary>
/// Exported through MEF under the contract name given here, so it is found by that name together
/// with the Snowflake translator interface.
/// </summary>
[Export("InfPcToDbtAndSnowflakeScripting", typeof(IEtlIrElementToSnowflakeSqlTranslator))]
public class InfPcUnionToSnowflakeTranslator : InfPcUnionTranslatorBase, IEtlIrElementToSnowflakeSqlTranslator
{
    /// <summary>
    /// The dbt-context entry point inherited from the base always throws, so this class can only be
    /// used through the Snowflake context overload below.
    /// </summary>
    protected override ITranslationResult[] Translate(UnionTransformation transformation, IEtlIrToDbtContext ctx)
        => throw new NotSupportedException(
            "InfPcUnionToSnowflakeTranslator is a Snowflake Scripting translator; "
            + "invoke it through the IEtlIrToSnowflakeContext overload.");

    public SnowflakeTranslationResult Translate(
        Transformation transformation,
        IEtlIrToSnowflakeContext context)
    {
        // Any other transformation type stops here rather than producing partial SQL.
        if (transformation is not UnionTransformation unionTransformation)
        {
            throw new InvalidOperationException(
                $"InfPcUnionToSnowflakeTranslator received {transformation.GetType().Name}; "
                + "dispatch by TypeNameToApplyTo should prevent this.");
        }

        var plan = BuildUnionPlan(unionTransformation, context);

        // The arm index is passed along so that each empty arm gets its own helper CTE name.
        var armResults = plan.Arms
            .Select((arm, index) => BuildArmSelect(arm, plan.NeedsAliasing, context, index))
            .ToList();
        var armSelects = armResults.Select(result => result.Select).ToList();
        // Only empty arms yield a supporting CTE; arms with an incoming CTE contribute null, which
        // is filtered out.
        var supportingCtes = armResults
            .Select(result => result.SupportingCte)
            .Where(cte => cte != null)
            .Select(cte => cte!)
            .ToList();
        var unionQuery = BuildUnionAllQuery(armSelects);

        var unionAllCte = Sql.CommonTableExpression(
            Sql.SimpleName(SourceDataName),
            query: unionQuery);

        var outerSelect = BuildOuterSelect(unionTransformation.UnionOutputColumns);
        // Supporting CTEs come first so they are already defined when the union CTE that selects
        // from them is declared.
        var withElements = supportingCtes
            .Append<SqlWithElement>(unionAllCte)
            .ToArray();
        var withQuery = Sql.WithCte(outerSelect, null, withElements.ToSeq<SqlWithElement, SqlComma>());

        var outputCteName = context.GenerateCteName(unionTransformation);

        return SnowflakeTranslationResult.FromCte(Sql.CommonTableExpression(
            Sql.SimpleName(outputCteName),
            query: withQuery));
    }

    private static (SqlSelect Select, SqlWithElement? SupportingCte) BuildArmSelect(
        InfPcUnionTranslatorBase.UnionArm arm,
        bool needsAliasing,
        IEtlIrToSnowflakeContext context,
        int armIndex)
    {
        // An arm with no incoming entity, or whose entity has no CTE name in the context, takes
        // the empty-arm path below.
        var incomingCteName = arm.IncomingEntity != null
            ? context.GetCteName(arm.IncomingEntity.Id)
            : null;

        if (!string.IsNullOrEmpty(incomingCteName))
        {
            // Source columns are renamed to output names only when the plan says names differ
            // between arms.
            var columnProjections = arm.Columns
                .Select(column => BuildArmColumn(column, needsAliasing))
                .ToArray();

            var fromClause = Sql.FromClause(true, new SqlFromElement[] { Sql.TableOrQueryFactor(Sql.SimpleName(incomingCteName)) });
            return (
                Sql.Select(Sql.SelectBody(null, columnProjections, [fromClause])),
                SupportingCte: null);
        }

        // Empty-arm columns are always aliased, because there is no source table to supply a
        // column name, and the SELECT * reference exposes exactly these aliases.
        var emptyArmColumns = arm.Columns
            .Select(column => BuildArmColumn(column, needsAliasing: true))
            .ToArray();

        // LIMIT 0 yields a correctly typed result with no rows, so the arm adds columns but no
        // data to the union.
        var emptyArmSelect = Sql.Select(Sql.SelectBody(
            null,
            emptyArmColumns,
            [
                Sql.LimitClause(Sql.LiteralExpr(0))
            ]));

        // For example, the arm at index 2 becomes a CTE named empty_arm_2, which keeps names
        // unique when several arms are empty.
        var emptyArmCteName = $"{EmptyArmCtePrefix}{armIndex}";
        var emptyArmCte = Sql.CommonTableExpression(
            Sql.SimpleName(emptyArmCteName),
            query: emptyArmSelect
        );
        var emptyArmReference = Sql.Select(Sql.SelectBody(
                columns: new SqlExpr[] { Sql.SingleNameExpr("*") },
                selectBodyClauses:
                [
                    Sql.FromClause(
                        true, new SqlFromElement[] { Sql.TableOrQueryFactor(
                            Sql.SimpleName(emptyArmCteName)) })
                ]
            )
        );

        return (emptyArmReference, emptyArmCte);
    }

    private static SqlExpr BuildArmColumn(InfPcUnionTranslatorBase.UnionArmColumn column, bool needsAliasing)
    {
        SqlExpr expression;
        // A missing source column is filled with a typed NULL; without a NullCastType there is no
        // type to cast to, so the build fails.
        if (column.SourceColumnName == null)
        {
            expression = Sql.CastSpecification(
                Sql.CastOperand(Sql.SingleNameExpr("NULL")),
                Sql.CastTargetType(
                    column.NullCastType
                    ?? throw new InvalidOperationException($"UnionArmColumn '{column.OutputName}' carries neither a source column nor a NULL cast type.")));
        }
        else
        {
            expression = Sql.SingleNameExpr(Sql.IdentMultipleLines(column.SourceColumnName));
        }

        return needsAliasing
            ? Alias(expression, column.OutputName)
            : expression;
    }

    private static SqlSelect BuildOuterSelect(IEnumerable<Column> outputColumns)
    {
        // Each output column is selected and aliased under its own name, which fixes the final
        // column names and their order.
        var selectList = outputColumns
            .Select(output => Alias(
                Sql.SingleNameExpr(Sql.IdentMultipleLines(output.Name)),
                output.Name))
            .ToArray();

        return Sql.Select(Sql.SelectBody(
            null,
            selectList,
            [
                Sql.FromClause(true, new SqlFromElement[] { Sql.TableOrQueryFactor(Sql.SimpleName(SourceDataName)) })
            ]));
    }

    private static SqlSetOperation BuildUnionAllQuery(IReadOnlyList<SqlSelect> selects)
    {
        // Zero arms is an error, and a single arm is wrapped as a set operation with no UNION
        // parts.
        if (selects.Count == 0)
        {
            throw new InvalidOperationException("Union transformation must produce at least one input arm.");
        }

        if (selects.Count == 1)
        {
            return Sql.SetOperation(selects[0]);
        }

        var setParts = new List<ISqlQuery>();
        // The first select is the head, and every later one is attached with UNION ALL; three
        // selects give a head plus two parts.
        for (var index = 1; index < selects.Count; index++)
        {
            setParts.Add(Sql.SetOperationPart(Sql.Union(Sql.SetQuantifierAll()), selects[index]));
        }

        return Sql.SetOperation(selects[0], setParts.ToArray());
    }

    /// <summary>
    /// The alias is emitted with an explicit AS keyword.
    /// </summary>
    private static SqlExpr Alias(SqlExpr expr, string aliasName)
        => Sql.ExprAlias(expr, Sql.AsClause(Sql.SimpleName(Sql.IdentMultipleLines(aliasName)), aas: true));

    private const string EmptyArmCtePrefix = "empty_arm_";
}
