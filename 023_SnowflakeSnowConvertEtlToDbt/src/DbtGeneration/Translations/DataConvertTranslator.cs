/*
 * Turns a data conversion transformation into a dbt query that selects the input columns plus one
 * aliased value per column conversion. When the transformation has a split error output, it also
 * produces a second query that keeps only the rows matching the redirect predicates. Both queries
 * read from a CTE built from the transformation's input. DataConvertDispositionRules decides
 * whether to split, how each converted value and error code is built, and which dispositions are
 * marked as untranslated issues.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Utils;


namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;

/// <summary>
/// Translates Data Conversion (<see cref="DataConversionTransformation"/>) into SQL.
/// </summary>
[Export(typeof(IEtlIrElementToDbtArtifactTranslator))]
public class DataConvertTranslator : BaseEtlElementTranslator
{
    public override string TypeNameToApplyTo => typeof(DataConversionTransformation).FullName!;

    public override ITranslationResult[] Translate(Models.Transformation transformation, IEtlIrToDbtContext ctx)
    {
        // Only a DataConversionTransformation is accepted; any other transformation type throws
        // instead of being translated.
        if (transformation is not DataConversionTransformation dataConvert)
            throw new InvalidOperationException();
        return Translate(dataConvert, ctx);
    }

    private ITranslationResult[] Translate(
        DataConversionTransformation transformation,
        IEtlIrToDbtContext ctx)
    {
        // Redirect predicates are built only when the rules call for a split; otherwise
        // errorScopes stays empty and the success query gets no WHERE clause.
        var split = DataConvertDispositionRules.ShouldSplit(transformation.ColumnConversions);
        var errorScopes = new List<SqlExpr>();
        if (split)
        {
            errorScopes = BuildRedirectPredicates(transformation);
        }
        // The success query keeps rows where NOT (combined predicates), so rows that belong to the
        // error output are left out of the main model.
        var successWhereClause = errorScopes.Count > 0
            ? Sql.WhereClause(Sql.Not(Sql.ParenthesizedExpr(
                new[] { DataConvertDispositionRules.CombineRedirectPredicates(errorScopes) })))
            : null;
        var initialSelect = CreateCteFromInput(transformation, ctx);
        // split is passed on so that each converted value is built knowing whether failing rows
        // are routed elsewhere.
        var selectStatement = HandleDataConvertCast(transformation, ctx, split, successWhereClause);
        var queryWithCte = Sql.WithCte(selectStatement, cTEs: new SqlWithElement[] { initialSelect });

        // The main model and the error model share this model name and this single metadata
        // instance.
        var modelName = ctx.GetModelName(transformation);
        var metadata = new DbtArtifactMetadata();
        var intermediateQuery = new IntermediateQueryForDbt(queryWithCte, modelName, transformation, metadata);
        var results = new List<ITranslationResult> { intermediateQuery };
        // This check is separate from split, so an error model can be emitted even when the
        // success query has no filter.
        if (transformation.HasSplitErrorOutput)
        {
            results.Add(CreateErrorOutputModel(transformation, ctx, modelName, metadata));
        }

        return results.ToArray();
    }

    private IntermediateQueryForDbt CreateErrorOutputModel(DataConversionTransformation transformation, IEtlIrToDbtContext ctx, string modelName, DbtArtifactMetadata metadata)
    {
        // Error rows carry every input column unconverted, followed by a computed error code and a
        // null error column.
        var projected = transformation.InputColumns.Select(column => (SqlExpr)Sql.SingleNameExpr(column.Name)).ToList();
        var errorExpr = DataConvertDispositionRules.BuildErrorCode(transformation.ColumnConversions, conversion => Sql.SingleNameExpr(conversion.SourceName));
        projected.Add(SsisErrorOutputColumns.ErrorCode(errorExpr, ctx));
        projected.Add(SsisErrorOutputColumns.NullErrorColumn());
        // The predicates are rebuilt here whether or not split was true.
        var errorScopes = BuildRedirectPredicates(transformation);
        // The error filter itself is tagged with the SSISDataConversionUnsupported issue.
        var errorWhere = ctx.AddIssueToElement(
            Sql.WhereClause(DataConvertDispositionRules.CombineRedirectPredicates(errorScopes)),
            IssueName.SSISDataConversionUnsupported);
        var selectStatement = CreateSourceDataSelect(projected, errorWhere);
        // A new input CTE is created for the error query instead of reusing the one from the main
        // query.
        var errorQueryWithCte = Sql.WithCte(selectStatement, cTEs: new SqlWithElement[] { CreateCteFromInput(transformation, ctx) });
        return new IntermediateQueryForDbt(
            errorQueryWithCte,
            modelName,
            transformation,
            metadata,
            SsisNameUtilities.GetFormattedSsisIdentifier(transformation.Name + "_error_output"),
            "Data Conversion Error Output");
    }

    private SqlSelect HandleDataConvertCast(
        DataConversionTransformation transformation,
        IEtlIrToDbtContext ctx,
        bool split,
        SqlWhereClause? successFilter)
    {
        // Input columns pass through unchanged first; converted columns are appended after them
        // under their target names.
        var selectedColumns = transformation.InputColumns.Select(column => (SqlExpr)Sql.SingleNameExpr(column.Name))
            .ToList();
        foreach (var columnConversion in transformation.ColumnConversions)
        {
            SqlAsClause asClause = Sql.AsClause(Sql.SimpleName(columnConversion.TargetName), true);
            var rawValue = DataConvertDispositionRules.BuildValue(columnConversion, () => Sql.SingleNameExpr(columnConversion.SourceName), split);
            SqlExpr columnWithAlias = Sql.ExprAlias(rawValue, asClause);
            // Each untranslated disposition wraps the aliased column in another issue, with the
            // kind uppercased, the reason, and the target name (empty when null).
            foreach (var (kind, reason) in DataConvertDispositionRules.GetUntranslatedDispositions(columnConversion))
            {
                columnWithAlias = ctx.AddIssueToElement(columnWithAlias,
                    IssueName.SSISDataConversionUntranslated,
                    kind.ToString().ToUpperInvariant(), reason, columnConversion.TargetName ?? string.Empty);
            }
            selectedColumns.Add(columnWithAlias);
        }

        return CreateSourceDataSelect(selectedColumns, successFilter);
    }

    private static List<SqlExpr> BuildRedirectPredicates(DataConversionTransformation transformation)
    {
        // OfType drops conversions whose redirect predicate is null, so the list can be empty.
        return transformation.ColumnConversions.Select(conversion => DataConvertDispositionRules.BuildRedirectPredicate(conversion, () => Sql.SingleNameExpr(conversion.SourceName))).OfType<SqlExpr>().ToList();
    }
}
