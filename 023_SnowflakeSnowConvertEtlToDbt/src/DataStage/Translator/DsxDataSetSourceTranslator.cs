using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.EtlToDbt.Dbt;
using Snowflake.SnowConvert.EtlToDbt.DataStage.DataSets;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Translator;

/// <summary>
/// Converts a <see cref="DsxDataSetSourceTransformation"/> into a dbt model that reads
/// a DataStage PxDataSet dataset.
///
/// The model emits one column per declared link column rather than <c>SELECT *</c>;
/// <c>SELECT *</c> is only used when no column is declared.
///
/// When the stage that writes the dataset is in the same job, it is reached through
/// <c>ref('&lt;that stage's model&gt;')</c>; a dataset written by a stage in another job
/// is instead read as a source named by that writer's model (see
/// <see cref="DsxDataSetSourceTransformation.UpstreamInSameJob"/>). Otherwise it becomes a
/// dbt source node named by the dataset relation. Columns the writer did not produce are
/// supplied as surrogates according to the dataset's <see cref="DsxMissingColumnMode"/>.
/// </summary>
[Export(typeof(IEtlIrElementToDbtArtifactTranslator))]
public class DsxDataSetSourceTranslator : BaseGenericTransformationTranslator<DsxDataSetSourceTransformation>
{
    private const string DataSetLabel = "DATA SET";

    protected override ITranslationResult[] Translate(
        DsxDataSetSourceTransformation transformation,
        IEtlIrToDbtContext ctx)
    {
        // There are three cases: a writer in the same job is read through ref(), a writer in
        // another job is read as a source named after that writer's model, and a dataset with no
        // writer is read as a source named by its relation.
        bool hasWriter = transformation.UpstreamModelName != null;
        // ref() is used only when a writer exists and sits in the same job. A writer in another
        // job belongs to a separate dbt project, so it has no model here to ref.
        bool usesRef = hasWriter && transformation.UpstreamInSameJob;
        // With a writer, columns are qualified by the link name. Without one, they are qualified
        // by the dataset relation name.
        string aliasName = ResolveAlias(transformation, hasWriter);
        SqlSelectBody selectBody = Sql.SelectBody(
            null,
            CreateColumns(transformation, aliasName),
            new SqlSelectBodyClause[] { CreateFromClause(transformation, ctx, aliasName, usesRef, hasWriter) });

        SqlSelect selectAst = Sql.Select(selectBody);
        // A dataset whose location comes from a job parameter cannot be resolved statically. The
        // model is therefore flagged so that the path is derived by hand.
        if (transformation.LocationParameterName != null)
        {
            selectAst = ctx.AddIssueToElement(
                selectAst,
                DataStageIssuesList.ParameterizedDatasetNeedsDeriving,
                transformation.Name,
                DataSetLabel,
                transformation.LocationParameterName);
        }
        selectAst = ApplyHeaderComments(transformation, usesRef, hasWriter, selectAst);

        string modelName = ctx.GetModelName(transformation);
        List<ITranslationResult> results = new()
        {
            new IntermediateQueryForDbt(
                selectAst,
                modelName,
                transformation,
                new DbtArtifactMetadata(
                    null, null, null, null, null, null, null, null, null,
                    null, null, null, false, null, null, null, true))
        };
        // Any model not read through ref() needs a matching dbt source entry. It uses the same
        // ResolveSourceRelationName call as the FROM clause so that the two names agree.
        if (!usesRef)
        {
            results.Add(new DbtSourceEntry(ResolveSourceRelationName(transformation, hasWriter), "dsx_dataset"));
        }
        return results.ToArray();
    }

    private static string ResolveAlias(DsxDataSetSourceTransformation transformation, bool hasWriter)
    {
        return hasWriter ? transformation.LinkName : transformation.SourceRelationName;
    }

    private static string ResolveSourceRelationName(DsxDataSetSourceTransformation transformation, bool hasWriter)
    {
        // The name is formatted as an intermediate model name so that it matches the relation the
        // other job's project materializes for its writer stage.
        return hasWriter
            ? DbtModelNameFormatter.FormatModelName(
                transformation.UpstreamModelName,
                ReferencedModelKind.Intermediate)
            : transformation.SourceRelationName;
    }

    /// <summary>
    /// Records where this dataset's rows come from: the dataset path, and for a dataset
    /// written in another job, which stage and job write it and that the job has to run
    /// first; for a dataset with no writer in the export, that it must be landed beforehand.
    /// </summary>
    private static SqlSelect ApplyHeaderComments(
        DsxDataSetSourceTransformation transformation,
        bool usesRef,
        bool hasWriter,
        SqlSelect selectAst)
    {
        List<string> lines = new();
        if (usesRef)
        {
            // A same-job writer is already visible through ref(), so only the dataset path is
            // recorded.
            lines.Add(" DataStage PxDataSet read: " + transformation.DatasetPath);
        }
        else if (hasWriter)
        {
            lines.Add(" DataStage PxDataSet read: " + transformation.DatasetPath);
            // A cross-job read is recorded together with its writer stage and job, because dbt
            // cannot see that ordering dependency.
            lines.Add(
                $" Written by stage {transformation.UpstreamModelName} in job "
                + $"{transformation.UpstreamJobName}, which converts to its own");
            lines.Add(
                " dbt project, so the writer is read as the relation that project "
                + "materializes rather than through ref().");
            lines.Add(" That job has to run before this one.");
        }
        else
        {
            // A dataset with no writer must already exist in Snowflake, and its columns come only
            // from the link declaration.
            lines.Add(
                " DataStage PxDataSet read with no writer in this export: "
                + transformation.DatasetPath);
            lines.Add(
                " The dataset is produced outside the exported jobs. This source must be landed in "
                + "Snowflake before");
            lines.Add(
                " the model runs; its schema here is the DataStage link declaration, not an observed one.");
        }
        return selectAst.ApplyToComments(above =>
        {
            foreach (string line in lines)
            {
                // Each line becomes its own SQL line comment placed above the SELECT.
                above.Add(Sql.LineComment(line));
            }
        });
    }

    /// <summary>
    /// One expression per declared link column, in link order. A column the writer did not
    /// produce becomes a surrogate; every other column is qualified with the alias. With no
    /// declared columns the projection is <c>*</c>.
    /// </summary>
    private static SqlExpr[] CreateColumns(DsxDataSetSourceTransformation transformation, string aliasName)
    {
        // Membership is by name, case-insensitively, so each declared column yields exactly
        // one expression even if a name is listed more than once among the missing columns.
        HashSet<string> missingNames = new(
            transformation.MissingColumns.Select(column => column.Name),
            StringComparer.OrdinalIgnoreCase);
        List<SqlExpr> expressions = new();
        foreach (DsxDataSetColumn column in transformation.DeclaredColumns)
        {
            // A declared column whose name also appears among the missing columns is replaced by a
            // surrogate. It is not read from the dataset, because the written data has no such
            // column.
            if (missingNames.Contains(column.Name))
            {
                expressions.Add(CreateSurrogateColumn(column, transformation.MissingColumnMode));
            }
            else
            {
                expressions.Add(DsxDataSetProjection.QualifiedColumn(aliasName, column.Name));
            }
        }
        // Projection falls back to * only when no column is declared. This happens even if missing
        // columns are listed, because surrogates are made only for declared columns.
        return expressions.Count == 0
            ? new SqlExpr[] { Sql.SingleNameExpr((SqlIdent)"*") }
            : expressions.ToArray();
    }

    /// <summary>
    /// A surrogate in place of a column the writer never produced: a typed <c>NULL</c> or the
    /// column's declared default, with a comment stating the mode and what it supplies.
    /// </summary>
    private static SqlExpr CreateSurrogateColumn(DsxDataSetColumn column, DsxMissingColumnMode mode)
    {
        // The rendered type is used both for the typed NULL and for the fallback when no default
        // literal exists.
        string typeText = DsxDataSetTypeRenderer.RenderType(column);
        // Without a declared default literal, the surrogate falls back to a typed NULL.
        bool usesNull = UsesNullSurrogate(column, mode);
        string expression = usesNull
            ? "CAST(NULL AS " + typeText + ")"
            : DsxDataSetTypeRenderer.RenderDefaultLiteral(column) ?? ("CAST(NULL AS " + typeText + ")");
        SqlExprAlias surrogate = Sql.ExprAlias(
            Sql.SingleNameExpr((SqlIdent)expression),
            Sql.AsClause(Sql.SimpleName((SqlIdent)DsxDataSetProjection.QuoteIfNeeded(column.Name)), true));
        string modeName = DescribeMode(mode);
        string supplies = usesNull
            ? "supplies NULL"
            : "supplies the declared type's default";
        return surrogate.ApplyToComments(above => above.Add(Sql.LineComment(
            " declared on the link, absent from the written dataset; missingcolmode \""
            + modeName
            + "\" "
            + supplies)));
    }

    /// <summary>
    /// Whether a missing column becomes <c>NULL</c> rather than its declared default.
    /// <see cref="DsxMissingColumnMode.Nullable"/> always uses <c>NULL</c>;
    /// <see cref="DsxMissingColumnMode.All"/> uses it only for nullable columns;
    /// any other mode uses the declared default.
    /// </summary>
    private static bool UsesNullSurrogate(DsxDataSetColumn column, DsxMissingColumnMode mode)
    {
        // With All, a non-nullable column receives its declared default rather than NULL.
        // NonNullable and any other mode always use the default.
        return mode switch
        {
            DsxMissingColumnMode.Nullable => true,
            DsxMissingColumnMode.All => column.IsNullable,
            _ => false
        };
    }

    private static string DescribeMode(DsxMissingColumnMode mode)
    {
        return mode switch
        {
            DsxMissingColumnMode.Nullable => "nullable",
            DsxMissingColumnMode.NonNullable => "nonnullable",
            DsxMissingColumnMode.All => "all",
            _ => "nullable"
        };
    }

    private static SqlFromClause CreateFromClause(
        DsxDataSetSourceTransformation transformation,
        IEtlIrToDbtContext ctx,
        string aliasName,
        bool usesRef,
        bool hasWriter)
    {
        string? alias = aliasName;
        // A blank alias becomes null so that the FROM element is emitted without an empty alias.
        if (string.IsNullOrWhiteSpace(alias))
        {
            alias = null;
        }

        SqlFromElement element = usesRef
            ? CreateTableRef(
                transformation.UpstreamModelName!,
                ReferencedModelKind.Intermediate,
                ctx,
                alias)
            : CreateSourceCall(
                ResolveSourceRelationName(transformation, hasWriter),
                alias,
                "dsx_dataset");

        return Sql.FromClause(true, new SqlFromElement[] { element });
    }
}
