/*
 * Translates a Sequence Generator into one dbt model built from two CTEs: the first selects
 * everything from the upstream sibling's model, or from a fallback table when no sibling is found,
 * and the second adds the NEXTVAL column. A final select reads that second CTE and adds a CURRVAL
 * column only when that port is connected downstream. The sibling's output column names, compared
 * case-insensitively, decide whether each star projection must exclude a port column so the name
 * is not emitted twice. The class also sets reusable-model policy: a reusable declaration used
 * more than once, in the pipeline or per the tracker, is reported as duplicated rather than
 * emitted standalone.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.Dbt;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Translations;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.InformaticaSpecific;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;

/// <summary>
/// Concrete dbt-specific translator for <see cref="InfPcSequenceGeneratorTransformation"/>.
/// </summary>
[Export(typeof(IEtlIrElementToDbtArtifactTranslator))]
public class InfPcSequenceGeneratorTranslator : InfPcSequenceGeneratorTranslatorBase, IReusableMacroPolicy
{
    /// <summary>
    /// Name of the NEXTVAL CTE, used both where the CTE is defined and in the final FROM, so the
    /// two always match.
    /// </summary>
    private const string SequenceDataCte = "sequence_data";

    /// <summary>
    /// A Sequence Generator is emitted as a standalone reusable dbt model unless its reusable
    /// declaration is instantiated more than once.
    /// </summary>
    public bool ShouldGenerateReusableMacro(
        Transformation transformation,
        IEtlIrToDbtContext context,
        IInfPcReusableTransformationTracker tracker)
    {
        // Anything that is not a Sequence Generator yields true through the first operand, and so
        // does a non-reusable generator, because IsInstantiatedMultipleTimes returns false for it.
        return transformation is not InfPcSequenceGeneratorTransformation sequenceGenerator
            || !IsInstantiatedMultipleTimes(sequenceGenerator, context, tracker);
    }

    public bool ShouldReportReusableDuplication(
        Transformation transformation,
        IEtlIrToDbtContext context,
        IInfPcReusableTransformationTracker tracker)
    {
        // Duplication is reported exactly when no standalone model is generated, so a hub used more
        // than once is reported while a single-use declaration is not.
        return !ShouldGenerateReusableMacro(transformation, context, tracker);
    }

    protected override ITranslationResult[] Translate(
        InfPcSequenceGeneratorTransformation transformation,
        IEtlIrToDbtContext ctx)
    {
        // The out parameter receives the sibling, or null when none is found; in that case the
        // source CTE reads the fallback table instead.
        var sourceDataCte = CreateSourceDataCteFromSibling(transformation, ctx, out var sibling);
        // With no sibling this set is empty, so every star projection stays a plain `*`.
        // Case-insensitive matching makes `NEXTVAL` and `nextval` count as the same column.
        var siblingColumns = new HashSet<string>(
            sibling?.OutputColumns.Select(c => c.Name) ?? Enumerable.Empty<string>(),
            StringComparer.OrdinalIgnoreCase);

        return [BuildModel(transformation, sourceDataCte, ctx.GetModelName(transformation), ctx,
            transformation.NextValPortName, siblingColumns)];
    }

    private static IntermediateQueryForDbt BuildModel(
        InfPcSequenceGeneratorTransformation transformation,
        SqlCommonTableExpression sourceDataCte,
        string modelName,
        IEtlIrToDbtContext ctx,
        string effectiveNextValColumnName,
        ISet<string> siblingColumns)
    {
        var nextValExpr = BuildNextValExpression(transformation);
        // The NEXTVAL expression is aliased to the port name, which is the name downstream models
        // select.
        var nextValAlias = Sql.ExprAlias(
        nextValExpr,
                Sql.AsClause(Sql.SimpleName(effectiveNextValColumnName)));

        // If the sibling outputs ID and NEXTVAL, this becomes `* EXCLUDE(NEXTVAL), <expr> AS
        // NEXTVAL`, so the CTE holds only one NEXTVAL column.
        var primarySelectItems = new List<SqlExpr>
        {
            BuildStarColumn(siblingColumns, effectiveNextValColumnName),
            nextValAlias
        };

        // Reads from SourceDataName, the name given to the first CTE in
        // CreateSourceDataCteFromSibling.
        var primarySelect = Sql.Select(Sql.SelectBody(null, primarySelectItems.ToArray(), new SqlSelectBodyClause[] { Sql.FromClause(true, new SqlFromElement[] { Sql.TableOrQueryFactor(Sql.SimpleName(SourceDataName), null) }) }));

        var sequenceDataCte = Sql.CommonTableExpression(
                               Sql.SimpleName(SequenceDataCte),
                               primarySelect,
                               aas: true
                               );

        // The CURRVAL column is added only when the DAG shows that port connected; otherwise the
        // final select passes through every column.
        var currvalConnected = IsCurrvalConnected(transformation, ctx.DagPipeline);

        var selectItems = new List<SqlExpr>();

        if (currvalConnected)
        {
            // The EXCLUDE check here looks only at the sibling's columns, not at the NEXTVAL
            // column added in sequence_data.
            selectItems.Add(BuildStarColumn(siblingColumns, transformation.CurrValPortName));
            // CURRVAL is derived from the NEXTVAL column by name, so it relies on sequence_data
            // carrying that column.
            var currValExpr = BuildCurrValExpression(transformation, effectiveNextValColumnName);
            var currValAlias = Sql.ExprAlias(
                currValExpr,
                Sql.AsClause(Sql.SimpleName(transformation.CurrValPortName)));
            selectItems.Add(currValAlias);
        }
        else
        {
            selectItems.Add(Sql.SingleNameExpr("*"));
        }

        var selectFromSequenceData = Sql.Select(Sql.SelectBody(null, selectItems.ToArray(), new SqlSelectBodyClause[] { Sql.FromClause(true, new SqlFromElement[] { Sql.TableOrQueryFactor(Sql.SimpleName(SequenceDataCte), null) }) }));

        // sequence_data selects from the source CTE, so the source CTE has to come first in the
        // list.
        var result = Sql.WithCte(
            selectFromSequenceData,
            null,
            [sourceDataCte, sequenceDataCte]);

        // Issues are attached to the finished WITH query, so they stay on the element the model
        // returns.
        result = ReportIssues(transformation, ctx, result);

        return new IntermediateQueryForDbt(
            result,
            modelName,
            transformation,
            new DbtArtifactMetadata
            {
            },
            modelName);
    }

    /// <summary>
    /// Builds `*` or `* EXCLUDE(col)` depending on whether the sibling already emits the port column.
    /// </summary>
    private static SqlExpr BuildStarColumn(ISet<string> siblingColumns, string portColumnName)
    {
        // When the sibling lacks the port column, no name can collide and a plain `*` is enough.
        if (!siblingColumns.Contains(portColumnName))
        {
            return Sql.SingleNameExpr("*");
        }

        var argumentList = Sql.ArgumentList(new List<SqlArgumentBase>
        {
            Sql.Argument(Sql.SingleNameExpr(portColumnName))
        });

        var star = Sql.SingleNameExpr("*");
        var excludeFn = Sql.FunctionExpr(Sql.SingleNameExpr("EXCLUDE"), argumentList);
        // Builds the Snowflake `* EXCLUDE(col)` form from the star and the EXCLUDE call.
        return SfEmit.Instance.SelectAsterisk(star, excludeFn);
    }

    private Miberia.AnsiSql.AST.SqlCommonTableExpression CreateSourceDataCteFromSibling(
        InfPcSequenceGeneratorTransformation transformation,
        IEtlIrToDbtContext ctx,
        out Transformation? sibling)
    {
        var (siblingRefName, siblingTransformation) = FindSiblingSource(transformation, ctx);
        sibling = siblingTransformation;
        var tableRef = CreateTableRef(siblingRefName, ctx.GetReferencedModelKind(siblingTransformation), ctx);

        var fromClause = Sql.FromClause(true, new SqlFromElement[] { tableRef });

        var selectBody = Sql.SelectBody(
            null,
            new SqlExpr[] { Sql.SingleNameExpr("*") },
            new SqlSelectBodyClause[] { fromClause });

        var select = Sql.Select(selectBody);

        var cte = Sql.CommonTableExpression(
            Sql.SimpleName(SourceDataName),
            select,
            aas: true);

        return cte;
    }

    private (string modelName, Transformation? transformation) FindSiblingSource(
        InfPcSequenceGeneratorTransformation transformation,
        IEtlIrToDbtContext ctx)
    {
        // The base overload returns the sibling and its target node; if either is missing, the
        // fallback table name is used and no sibling is reported.
        var (source, target) = FindSiblingSource(transformation, ctx.DagPipeline);
        return source == null || target == null
            ? (FallbackTableName, null)
            : (ctx.GetSourceModelNameForRelation(source, target), source);
    }

    private static SqlWithCte ReportIssues(
    InfPcSequenceGeneratorTransformation transformation,
    IEtlIrToDbtContext ctx,
    SqlWithCte withCte)
    {
        // Each call returns a query, and it is reassigned so that every issue builds on the
        // previous result.
        foreach (var (issueName, parameters) in ComputeIssues(transformation))
        {
            withCte = ctx.AddIssueToElement(withCte, issueName, parameters);
        }

        return withCte;
    }

    /// <summary>
    /// A Sequence Generator is "reusable-hub" when its reusable declaration is referenced by MORE
    /// THAN ONE transformation in the pipeline, or when the tracker reports it as such. Matched by
    /// declaration identifier alone so that instances written with different case (e.g. `MAPPLT.SQ_CLM`
    /// and `mapplt.sq_clm`) are recognized as the same declaration.
    /// </summary>
    private static bool IsInstantiatedMultipleTimes(
        InfPcSequenceGeneratorTransformation transformation,
        IEtlIrToDbtContext context,
        IInfPcReusableTransformationTracker? tracker)
    {
        // A non-reusable generator has no shared declaration, so it is never treated as used more
        // than once.
        if (!transformation.IsReusable)
        {
            return false;
        }

        var declaration = InfPcNameUtilities.GetFormattedFullNameForDdl(GetReusableTransformationName(transformation));

        // The count includes this transformation itself, so two reusable instances of `SQ_CLM`
        // give 2, and the result is true.
        var pipelineCount = context.DagPipeline.Nodes
            .Select(node => node.Element)
            .OfType<InfPcSequenceGeneratorTransformation>()
            .Count(sequenceGenerator =>
                sequenceGenerator.IsReusable
                && string.Equals(
                    InfPcNameUtilities.GetFormattedFullNameForDdl(GetReusableTransformationName(sequenceGenerator)),
                    declaration,
                    StringComparison.OrdinalIgnoreCase));

        // A count of 0 or 1 means no other instance is in this pipeline; only the tracker can then
        // report other uses, and a null tracker gives false.
        if (pipelineCount <= 1)
        {
            return tracker != null && tracker.IsInstantiatedMultipleTimes(declaration);
        }

        return true;
    }

    private static string GetReusableTransformationName(Transformation transformation)
    {
        if (transformation.DeclarationName == null)
        {
            return transformation.Name;
        }

        // Keeps only the part after the last dot, so `MAPPLT.SQ_CLM` becomes `SQ_CLM`, while a
        // name with no dot is kept whole; without a declaration name, the transformation's own
        // Name is used.
        var dotIndex = transformation.DeclarationName.LastIndexOf('.');
        return dotIndex >= 0
            ? transformation.DeclarationName.Substring(dotIndex + 1)
            : transformation.DeclarationName;
    }
}
