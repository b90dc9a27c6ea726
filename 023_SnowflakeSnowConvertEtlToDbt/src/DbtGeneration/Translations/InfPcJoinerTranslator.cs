using Microsoft.Extensions.Logging;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.Dbt;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Translations;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;

[Export(typeof(IEtlIrElementToDbtArtifactTranslator))]
public class InfPcJoinerTranslator
        : BaseGenericTransformationTranslator<InfPcJoinerTransformation>
{
    /// <summary>
    /// Suffix appended to the upstream name to build the alias under which the
    /// second ("detail") instantiation of a self-joined upstream model is referenced
    /// inside the generated SELECT statement.
    /// </summary>
    private const string SelfJoinDetailAliasSuffix = "_DETAIL";

    private readonly ILogger logger;

    [ImportingConstructor]
    public InfPcJoinerTranslator(ILogger logger)
    {
        // A null logger fails at construction instead of later, when validation logs.
        this.logger = logger ?? throw new ArgumentNullException(nameof(logger));
    }

    public override string TypeNameToApplyTo => typeof(InfPcJoinerTransformation).FullName;

    protected override ITranslationResult[] Translate(
        InfPcJoinerTransformation transformation,
        IEtlIrToDbtContext ctx)
    {
        // Validation runs first, so the lookups below work on a joiner that has passed these
        // checks.
        InfPcJoinerTranslatorBase.ValidateJoinTransformation(transformation, logger);

        Transformation[] incomingTransformations = ctx.GetIncomingEntities(transformation);

        // Extract the two input references
        Transformation leftTransformation = incomingTransformations.Single(e => e.Name == transformation.LeftTransformationReference);

        // When both inputs of the joiner come from the same upstream node,
        // the joiner is modelled as a self-join of that single source.
        SqlSelectBody nonBodySelect;
        // Ordinal comparison: references that differ only in case take the two-source path and
        // need two distinct incoming entities.
        if (!string.IsNullOrEmpty(transformation.LeftTransformationReference) &&
            string.Equals(
                transformation.LeftTransformationReference,
                transformation.RightTransformationReference,
                StringComparison.Ordinal))
        {
            nonBodySelect = BuildSameSourceSelfJoinSelect(transformation, leftTransformation, ctx);
        }
        else
        {
            // Looked up only in the two-source branch; in a self-join a second Single here would
            // find the same entity again.
            Transformation rightTransformation = incomingTransformations.Single(e => e.Name == transformation.RightTransformationReference);

            nonBodySelect = BuildJoinSelect(transformation, leftTransformation, rightTransformation, ctx);
        }

        // Build SELECT statement
        var selectStatement = BaseEtlElementTranslator.Sql.Select(nonBodySelect);

        // Return the ICompound AST
        var modelName = ctx.GetModelName(transformation);
        var metadata = new DbtArtifactMetadata(
            null, null, null, null, null, null, null, null, null, null, null, null,
            false, null, null, null, true);

        var result = new IntermediateQueryForDbt(selectStatement, modelName, transformation, metadata);

        return [result];
    }

    /// <summary>
    /// Builds the SELECT body for a joiner fed by two distinct upstream transformations.
    /// </summary>
    private SqlSelectBody BuildJoinSelect(
        InfPcJoinerTransformation transformation,
        Transformation leftTransformation,
        Transformation rightTransformation,
        IEtlIrToDbtContext ctx)
    {
        // Generates SELECT columns from the left table in their original order
        var leftSelectExprs = InformaticaPowerCenterTranslatorHelper.TranslateColumns(transformation.LeftTableColumns, transformation, ctx, leftTransformation);

        // Detail columns exclude those already sourced from the master side (i.e. columns
        // appearing in both feeds) to avoid projecting the same column name twice.
        // Matching is done by port name, ignoring case.
        var masterColumnNames = transformation.LeftTableColumns
            .Select(c => c.Name)
            .ToHashSet(StringComparer.OrdinalIgnoreCase);
        // Detail columns keep their order, minus those dropped by the name check, and follow all
        // master columns.
        var detailSelectExprs = InformaticaPowerCenterTranslatorHelper.TranslateColumns(
            transformation.RightTableColumns.Where(c => !masterColumnNames.Contains(c.Name)),
            transformation,
            ctx,
            rightTransformation);

        // Concatenate SELECT columns
        var selectColumns = leftSelectExprs
            .Concat(detailSelectExprs);

        // Generate the FROM clause
        var joinCondition = BuildOnJoinCondition(transformation, leftTransformation, rightTransformation, ctx);
        // Each side is aliased by its transformation name, matching the aliases used in the join
        // condition.
        var fromClause = GenerateFromClause(leftTransformation, rightTransformation, joinCondition, ctx, transformation);

        // Build the SELECT statement
        var selectBody = BaseEtlElementTranslator.Sql.SelectBody(
            columns: selectColumns.ToArray(),
            selectBodyClauses: new SqlSelectBodyClause[] { fromClause });

        return selectBody;
    }

    /// <summary>
    /// Builds the SELECT body for a joiner whose master and detail inputs come from the
    /// same upstream transformation. The upstream model is referenced twice in the FROM
    /// clause under distinct aliases, and each side's columns are qualified with its own alias.
    /// </summary>
    private SqlSelectBody BuildSameSourceSelfJoinSelect(
        InfPcJoinerTransformation transformation,
        Transformation sharedUpstream,
        IEtlIrToDbtContext ctx)
    {
        var primaryAlias = sharedUpstream.Name;
        // For an upstream named SRC, the aliases are SRC and SRC_DETAIL. This assumes the upstream
        // has no column or relation already named with the suffix.
        var detailAlias = sharedUpstream.Name + SelfJoinDetailAliasSuffix;

        // Generates SELECT columns for the master feed and detail feed separately so that
        // every column reference is bound to the alias of its own feed.
        var leftSelectExprs = InformaticaPowerCenterTranslatorHelper.TranslateColumns(
            transformation.LeftTableColumns,
            transformation,
            ctx,
            sharedUpstream,
            tableAliasOverride: primaryAlias);

        // Detail columns exclude those already sourced from the master side, as in the two-source
        // branch, so no column name is projected twice.
        var masterColumnNames = transformation.LeftTableColumns
            .Select(c => c.Name)
            .ToHashSet(StringComparer.OrdinalIgnoreCase);
        var rightSelectExprs = InformaticaPowerCenterTranslatorHelper.TranslateColumns(
            transformation.RightTableColumns.Where(c => !masterColumnNames.Contains(c.Name)),
            transformation,
            ctx,
            sharedUpstream,
            tableAliasOverride: detailAlias);

        var selectColumns = leftSelectExprs.Concat(rightSelectExprs);

        // Build the JOIN condition by reusing the same alias-qualified translator path
        // used by the dual-source branch, but sourcing both sides from the same model.
        var joinCondition = BuildOnJoinConditionCore(
            transformation,
            leftTransformation: sharedUpstream,
            leftAlias: primaryAlias,
            rightTransformation: sharedUpstream,
            rightAlias: detailAlias,
            ctx: ctx);

        // Reference the upstream model twice, with explicit aliases that
        // disambiguate the FROM clause.
        var sharedNode = ctx.GetNodeByName(sharedUpstream.Name)
            ?? throw new InvalidOperationException($"Self-join upstream node '{sharedUpstream.Name}' not found in the DAG context.");
        // The model kind and source name are resolved once and shared, since both FROM entries
        // point to the same relation.
        var modelKind = ctx.GetReferencedModelKind(sharedNode.Element);
        var sourceModelName = ctx.GetSourceModelNameForRelation(sharedUpstream, transformation);

        // The master side is aliased by the upstream name, so column references in this branch
        // look the same as in the two-source branch.
        var primaryTableRef = BaseEtlElementTranslator.CreateTableRef(
            sourceModelName,
            modelKind,
            ctx,
            primaryAlias);

        var detailTableRef = BaseEtlElementTranslator.CreateTableRef(
            sourceModelName,
            modelKind,
            ctx,
            detailAlias);

        // Master first, detail second; the join type keeps the master/detail meaning used by the
        // joiner.
        var fromClause = InfPcJoinerTranslatorBase.BuildJoinFromClause(
            primaryTableRef,
            detailTableRef,
            joinCondition,
            transformation.JoinType);

        return BaseEtlElementTranslator.Sql.SelectBody(
            columns: selectColumns.ToArray(),
            selectBodyClauses: new SqlSelectBodyClause[] { fromClause });
    }

    private SqlFromClause GenerateFromClause(
        Transformation leftTransformation,
        Transformation rightTransformation,
        SqlExpr joinCondition,
        IEtlIrToDbtContext ctx,
        InfPcJoinerTransformation joinerTransformation)
    {
        var leftTransformationName = leftTransformation.Name;
        var rightTransformationName = rightTransformation.Name;

        // Both nodes are dereferenced with the null-forgiving operator below. A name missing from
        // the DAG fails with a null reference, not a descriptive error as in the self-join branch.
        var leftNode = ctx.GetNodeByName(leftTransformationName);
        var rightNode = ctx.GetNodeByName(rightTransformationName);

        // Use a table reference type depending on whether the relation is the model itself or a CTE
        var leftTableRefType = ctx.GetReferencedModelKind(leftNode!.Element);
        // The alias passed is the transformation name, which must equal the alias
        // BuildOnJoinCondition uses to qualify columns.
        var leftTableRef = BaseEtlElementTranslator.CreateTableRef(
            ctx.GetSourceModelNameForRelation(leftTransformation, joinerTransformation),
            leftTableRefType,
            ctx,
            leftTransformationName);

        // Same as before, but for the right transformation
        var rightTableRefType = ctx.GetReferencedModelKind(rightNode!.Element);
        var rightTableRef = BaseEtlElementTranslator.CreateTableRef(
            ctx.GetSourceModelNameForRelation(rightTransformation, joinerTransformation),
            rightTableRefType,
            ctx,
            rightTransformationName);

        return InfPcJoinerTranslatorBase.BuildJoinFromClause(
            leftTableRef,
            rightTableRef,
            joinCondition,
            joinerTransformation.JoinType);
    }

    private SqlExpr BuildOnJoinCondition(
        InfPcJoinerTransformation transformation,
        Transformation leftTransformation,
        Transformation rightTransformation,
        IEtlIrToDbtContext ctx)
    {
        // In the two-source case each alias is the transformation's own name; only the self-join
        // passes distinct aliases for one upstream.
        return BuildOnJoinConditionCore(
            transformation,
            leftTransformation: leftTransformation,
            leftAlias: leftTransformation.Name,
            rightTransformation: rightTransformation,
            rightAlias: rightTransformation.Name,
            ctx: ctx);
    }

    /// <summary>
    /// Builds the join condition with source-aware column qualification.
    /// The two aliases let the caller decouple model-name resolution from
    /// SQL-alias naming, e.g. for self-join cases where both inputs come
    /// from the same upstream but must be referenced under distinct aliases.
    /// </summary>
    private SqlExpr BuildOnJoinConditionCore(
        InfPcJoinerTransformation transformation,
        Transformation leftTransformation,
        string leftAlias,
        Transformation rightTransformation,
        string rightAlias,
        IEtlIrToDbtContext ctx)
    {
        // Maps each side of the condition to its alias and to a resolver of origin column names,
        // so columns are qualified by feed, not by model name.
        var (transformationSidesIdentifiersMap, transformationSidesResolverMap) =
            InfPcJoinerTranslatorBase.BuildQualificationMaps(
                transformation,
                leftTransformation,
                rightTransformation,
                leftAlias,
                rightAlias,
                ctx.GetOriginColumnName);

        // The condition is translated with an empty extra list and a null argument. Only the side
        // maps drive column qualification here.
        return InfPcJoinerTranslatorBase.BuildOnCondition(transformation,
                                          transformationSidesIdentifiersMap,
                                          transformationSidesResolverMap,
                                          (expr, ids, res) => BaseEtlElementTranslator.TranslateExpression(
                                              expr,
                                              ctx,
                                              [],
                                              null,
                                              ids,
                                              res));
    }
}
