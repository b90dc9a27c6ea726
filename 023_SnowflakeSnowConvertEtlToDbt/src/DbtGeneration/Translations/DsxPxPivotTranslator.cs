/*
 * Unpivots a DataStage pivot transformation into one Snowflake SELECT for a dbt model, so each
 * input row yields one output row per position in its column groups. The FROM clause lists the
 * incoming sources or upstream models plus a lateral FLATTEN over the index array 0..n-1, where n
 * is the widest group's column count. Each pivot output column reads its group's source columns
 * through GET on an ARRAY_CONSTRUCT at f.INDEX, while other columns pass through, renamed when
 * needed. The query is returned as a single intermediate dbt query.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.DataStageSpecific;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;

[Export(typeof(IEtlIrElementToDbtArtifactTranslator))]
public class DsxPxPivotTranslator : BaseGenericTransformationTranslator<DsxPxPivotTransformation>
{
    /// <summary>
    /// The FLATTEN correlation name and every projected index reference use this one alias, so they
    /// stay in step.
    /// </summary>
    private const string FlattenAlias = "f";
    /// <summary>
    /// FLATTEN's INDEX column gives each element's position, which here also equals its value.
    /// </summary>
    private const string FlattenIndexColumn = "INDEX";

    protected override ITranslationResult[] Translate(
        DsxPxPivotTransformation transformation,
        IEtlIrToDbtContext ctx)
    {
        // Two groups with the same derive name make ToDictionary throw; matching is
        // case-sensitive.
        var groupsByDerive = transformation.Groups.ToDictionary(group => group.DeriveName, StringComparer.Ordinal);
        var projectedColumns = new List<SqlExpr>();

        foreach (var mapped in transformation.MappedOutputColumns)
        {
            // The SELECT list keeps the order of MappedOutputColumns.
            projectedColumns.Add(BuildProjectedColumn(mapped, groupsByDerive));
        }

        var fromClause = CreateFromClause(transformation, ctx);
        // With no FROM clause the body clauses stay null and the SELECT has only its column list.
        SqlSelectBodyClause[]? bodyClauses = null;
        if (fromClause != null)
        {
            bodyClauses = new SqlSelectBodyClause[] { fromClause };
        }

        var selectBody = BaseEtlElementTranslator.Sql.SelectBody(
            null,
            projectedColumns.ToArray(),
            bodyClauses);

        var sqlSelect = BaseEtlElementTranslator.Sql.Select(selectBody);
        var modelName = ctx.GetModelName(transformation);

        var intermediateQueryForDbt = new IntermediateQueryForDbt(
            sqlSelect,
            modelName,
            transformation,
            new DbtArtifactMetadata());

        return new ITranslationResult[] { intermediateQueryForDbt };
    }

    private static SqlExpr BuildProjectedColumn(
        DsxPxPivotOutputColumn mapped,
        IReadOnlyDictionary<string, DsxPxPivotGroup> groupsByDerive)
    {
        // A pivot column whose derive name is missing or matches no group falls through to
        // pass-through handling.
        if (mapped.IsPivot
            && mapped.PivotDeriveName != null
            && groupsByDerive.TryGetValue(mapped.PivotDeriveName, out var group))
        {
            var sourceColumns = group.SourceColumns
                .Select(column => (SqlExpr)BaseEtlElementTranslator.Sql.SingleNameExpr(column));

            var arrayCall = ArrayConstruct(sourceColumns);

            var indexRef = (SqlExpr)BaseEtlElementTranslator.Sql.QualifiedNameExpr(
                BaseEtlElementTranslator.Sql.SingleNameExpr(FlattenAlias),
                BaseEtlElementTranslator.Sql.SingleNameExpr(FlattenIndexColumn));

            // For a group with Q1, Q2 and Q3 this builds GET(ARRAY_CONSTRUCT(Q1, Q2, Q3), f.INDEX)
            // AS the output name. A group shorter than the flatten width yields NULL at the
            // indices it lacks.
            var getCall = (SqlExpr)BaseEtlElementTranslator.Sql.FunctionExpr(
                BaseEtlElementTranslator.Sql.SingleNameExpr("GET"),
                BaseEtlElementTranslator.Sql.ArgumentList(
                    BaseEtlElementTranslator.Sql.Argument(arrayCall),
                    BaseEtlElementTranslator.Sql.Argument(indexRef)));

            return BaseEtlElementTranslator.Sql.ExprAlias(
                getCall,
                BaseEtlElementTranslator.Sql.AsClause(
                    BaseEtlElementTranslator.Sql.SimpleName(mapped.OutputName),
                    true));
        }

        // For example, source AMT with output AMOUNT gives AMT AS AMOUNT. With no source name, or
        // the same name, the bare column is emitted.
        var passthroughName = mapped.PassThroughSourceName ?? mapped.OutputName;
        if (passthroughName == mapped.OutputName)
        {
            return BaseEtlElementTranslator.Sql.SingleNameExpr(passthroughName);
        }

        return BaseEtlElementTranslator.Sql.ExprAlias(
            BaseEtlElementTranslator.Sql.SingleNameExpr(passthroughName),
            BaseEtlElementTranslator.Sql.AsClause(
                BaseEtlElementTranslator.Sql.SimpleName(mapped.OutputName),
                true));
    }

    private static SqlFromClause? CreateFromClause(DsxPxPivotTransformation transformation, IEtlIrToDbtContext ctx)
    {
        var fromElements = new List<SqlFromElement>();

        foreach (var source in ctx.GetIncomingEntities(transformation))
        {
            // Declared sources become dbt source calls. Every other entity is referenced as the
            // upstream model of its relation.
            if (source is Source)
            {
                fromElements.Add(BaseEtlElementTranslator.CreateSourceCall(source.Name));
            }
            else
            {
                var sourceModelName = ctx.GetSourceModelNameForRelation(source, transformation);
                fromElements.Add(BaseEtlElementTranslator.CreateTableRef(sourceModelName, ctx.GetIncomingModelKind(transformation), ctx));
            }
        }

        // Groups of 3 and 2 columns give width 3 and indices 0, 1, 2. DefaultIfEmpty keeps Max
        // from throwing when there are no groups.
        var flattenWidth = transformation.Groups.Select(group => group.SourceColumns.Count).DefaultIfEmpty(0).Max();
        if (flattenWidth > 0)
        {
            fromElements.Add(CreateIndexFlatten(flattenWidth));
        }

        // A FROM clause appears only when there is at least one input or one non-empty group.
        if (fromElements.Count == 0)
        {
            return null;
        }

        return BaseEtlElementTranslator.Sql.FromClause(true, fromElements.ToArray());
    }

    /// <summary>
    /// Emits LATERAL FLATTEN(ARRAY_CONSTRUCT(0, ..., width - 1)) AS f, which repeats each joined
    /// row width times.
    /// </summary>
    private static SqlFromElement CreateIndexFlatten(int width)
    {
        var indices = Enumerable.Range(0, width).Select(index =>
            (SqlExpr)BaseEtlElementTranslator.Sql.LiteralExpr(BaseEtlElementTranslator.Sql.Literal(index)));

        var inputArray = ArrayConstruct(indices);

        var tableCall = BaseEtlElementTranslator.Sql.TableValuedFunctionCall(
            BaseEtlElementTranslator.Sql.SimpleName("FLATTEN"),
            BaseEtlElementTranslator.Sql.ArgumentList(
                BaseEtlElementTranslator.Sql.Argument(inputArray)));

        return BaseEtlElementTranslator.Sql.LateralTableFactor(
            tableCall,
            true,
            new ISqlTableFactorOption[] { BaseEtlElementTranslator.Sql.AsCorrelationName(true, BaseEtlElementTranslator.Sql.SimpleName(FlattenAlias)) });
    }

    private static SqlFunctionExpr ArrayConstruct(IEnumerable<SqlExpr> arguments)
    {
        return BaseEtlElementTranslator.Sql.FunctionExpr(
            BaseEtlElementTranslator.Sql.SingleNameExpr("ARRAY_CONSTRUCT"),
            BaseEtlElementTranslator.Sql.ArgumentList(
                arguments.Select(expr => BaseEtlElementTranslator.Sql.Argument(expr)).ToArray()));
    }
}
