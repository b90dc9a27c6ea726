using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Microsoft.Extensions.Logging;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Columns = Snowflake.SnowConvert.EtlToDbt.Models.Columns;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;

/// <summary>
/// Exported through MEF so the generation pipeline can discover it; it claims transformations whose
/// type full name matches TypeNameToApplyTo.
/// </summary>
[Export(typeof(IEtlIrElementToDbtArtifactTranslator))]
public class UnionAllTranslator : BaseEtlElementTranslator
{
    public override string TypeNameToApplyTo => typeof(UnionTransformation).FullName;

    public override ITranslationResult[] Translate(Transformation transformation, IEtlIrToDbtContext ctx)
    {
        // Any other transformation type reaching this translator is a routing error, so it throws
        // instead of returning an empty result.
        return transformation is UnionTransformation unionAllTransform
            ? Translate(unionAllTransform, ctx)
            : throw new InvalidOperationException();
    }

    private ITranslationResult[] Translate(UnionTransformation transformation, IEtlIrToDbtContext ctx)
    {
        // Fetched before validation, although it is only needed once both inputs are checked.
        var incomingEntities = ctx.GetIncomingEntities(transformation);
        if (!transformation.AllInputs.Any())
        {
            throw new InvalidOperationException("Union All transformation must have at least one input");
        }
        // The pivot input always becomes the first CTE and the first SELECT of the union, so it
        // has to exist.
        if (transformation.PivotInput == null)
        {
            throw new InvalidOperationException("Union All transformation must have a pivot input");
        }

        // Generate CTEs for each input with their input specifications
        // CTEs need to be built as a separate chain
        var ctes = new List<SqlWithElement>();
        // Kept in step with ctes: entry i of each list belongs to the same input, and the order
        // here is the order of UNION ALL.
        var unionQueries = new List<SqlSelect>();

        // Handle pivot input
        var pivotCteName = GetInputCteAliasName(transformation.PivotInput.InputName);
        var pivotIncomingEntity = FindEntityByLineageId(incomingEntities, transformation.PivotInput.LineageId, ctx);
        var pivotCteQuery = BuildInputCteQuery(transformation.PivotInput, pivotIncomingEntity, ctx, transformation);
        var pivotSelectQuery = BuildInputSelectQuery(transformation.PivotInput, transformation.UnionOutputColumns, pivotCteName);

        // Create CTE element for pivot input
        ctes.Add(
            Sql.CommonTableExpression(Sql.SimpleName(pivotCteName), pivotCteQuery, aas: true));
        unionQueries.Add(pivotSelectQuery);

        // Handle additional inputs
        foreach (var input in transformation.AdditionalInputs)
        {
            var cteAliasName = GetInputCteAliasName(input.InputName);
            var incomingEntity = FindEntityByLineageId(incomingEntities, input.LineageId, ctx);
            var inputCteQuery = BuildInputCteQuery(input, incomingEntity, ctx, transformation);
            var inputQuery = BuildInputSelectQuery(input, transformation.UnionOutputColumns, cteAliasName);

            // Create CTE element for additional input
            ctes.Add(
                Sql.CommonTableExpression(Sql.SimpleName(cteAliasName), inputCteQuery, aas: true));
            unionQueries.Add(inputQuery);
        }

        // Create semantically correct union query
        var finalUnionQuery = BuildMultipleUnionQuery(unionQueries);

        // Build the WITH clause
        var completeUnionQuery = Sql.WithCte(
            finalUnionQuery,
            null,
            ctes.ToSeq<SqlWithElement, SqlComma>());

        // Each issue wraps the query again, so every issue stays attached to the final WITH
        // element.
        if (transformation.IssuesToAdd.Any())
        {
            foreach (var issue in transformation.IssuesToAdd)
            {
                completeUnionQuery = ctx.AddIssueToElement(completeUnionQuery, issue);
            }
        }

        return CreateDbtArtifacts(transformation, ctx, completeUnionQuery);
    }

    /// <summary>
    /// Example: "Union All Input 2" becomes "union all input 2", then "input 2", then "input_2".
    /// Two inputs that normalize to the same name would give duplicate CTE names.
    /// </summary>
    private static string GetInputCteAliasName(string inputName)
    {
        return inputName.ToLowerInvariant().Replace("union all input", "input").Replace(" ", "_").Trim('_');
    }

    /// <summary>
    /// Builds a SELECT query for a union input with column mapping.
    /// </summary>
    private static SqlSelect BuildInputSelectQuery(UnionInput input, IEnumerable<Columns.Column> outputColumns, string cteAlias)
    {
        // Every branch gets the same column list in output order, which UNION ALL needs when it
        // matches columns by position.
        var outputColumnsArray = BuildInputSelectColumns(input.Columns, outputColumns, cteAlias).ToArray();

        // Create FROM clause with CTE reference
        var fromClause = Sql.FromClause(true, [
            Sql.TableOrQueryFactor(
                Sql.SimpleName(cteAlias))
        ]);

        // Create SELECT
        var selectBody = Sql.SelectBody(
            columns: [.. outputColumnsArray],
            selectBodyClauses: [fromClause]);

        return Sql.Select(selectBody: selectBody);
    }

    /// <summary>
    /// Creates a semantically correct union query that combines multiple SELECT statements.
    /// Maintains proper tree structure for any number of union inputs.
    /// </summary>
    private static SqlSetOperation? BuildMultipleUnionQuery(List<SqlSelect> unionQueries)
    {
        // With one input it still returns a set operation with no parts, so callers always receive
        // the same node type.
        return unionQueries.Count switch
        {
            0 => throw new InvalidOperationException("Must have at least one query for union"),
            1 => Sql.SetOperation(unionQueries[0], []),
            _ => BuildUnionSetOperation(unionQueries)
        };
    }

    private static SqlSetOperation? BuildUnionSetOperation(List<SqlSelect> unionQueries)
    {
        var firstQuery = unionQueries[0];
        var remainingOperations = new List<ISqlQuery>();

        // This builds a flat chain starting at index 1, first UNION ALL second UNION ALL third,
        // instead of nesting, because index 0 is the head query.
        for (int i = 1; i < unionQueries.Count; i++)
        {
            var unionOperator = Sql.Union(Sql.SetQuantifierAll());
            remainingOperations.Add(Sql.SetOperationPart(unionOperator, unionQueries[i]));
        }

        return Sql.SetOperation(firstQuery, [.. remainingOperations]);
    }

    /// <summary>
    /// Creates CTE query for an input with LIMIT 0 when no incoming entity exists.
    /// </summary>
    private static SqlSelect BuildInputCteQuery(UnionInput input, Transformation? incomingEntity, IEtlIrToDbtContext ctx, Transformation transformation)
    {
        // Without a source the CTE still has to declare every input column, otherwise the branch
        // SELECT could not reference them. LIMIT 0 keeps the shape and yields no rows.
        if (incomingEntity == null)
        {
            // Create SELECT NULL for columns with LIMIT 0 when no source is available
            var emptyColumns = input.Columns
                .Select(column => AliasedNullColumn(column.TableColumnReference ?? column.Name))
                .ToArray();

            return Sql.Select(selectBody: Sql.SelectBody(
                columns: emptyColumns,
                selectBodyClauses: [Sql.LimitClause(Sql.LiteralExpr(0))]));
        }

        // When have source, create SELECT with proper column mapping
        var firstInputColumn = input.Columns.FirstOrDefault();

        // The first input column is only a hint for resolving the relation and may be null when
        // the input has no columns.
        var sourceModelName = ctx.GetSourceModelNameForRelation(incomingEntity, transformation, firstInputColumn);
        var referencedKind = ctx.GetReferencedModelKind(incomingEntity);
        var tableFactor = CreateTableRef(sourceModelName, referencedKind, ctx, null);

        var selectColumns = input.Columns
            .Select(column =>
            {
                // When the origin name cannot be resolved, the input column name is used as the
                // source column instead.
                var originColumnName = ctx.GetOriginColumnName(incomingEntity, transformation, column.Name) ?? column.Name;
                // The CTE exports TableColumnReference, which is the key BuildInputSelectColumns
                // uses to match output columns.
                var exportedColumnAlias = Sql.AsClause(Sql.SimpleName(column.TableColumnReference ?? column.Name));

                return Sql.ExprAlias(Sql.SingleNameExpr(originColumnName), exportedColumnAlias);
            })
            .ToArray();

        var fromClause = Sql.FromClause(true, [tableFactor]);

        return Sql.Select(
            selectBody: Sql.SelectBody(
                columns: [.. selectColumns],
                selectBodyClauses: [fromClause]));
    }

    /// <summary>
    /// Builds the SELECT column clause for input's data.
    /// <para>
    /// Create as many columns as the output columns [Exported columns in package, and missing input columns for output lineage id]
    /// with null values if the SSIS package doesn't have a source for that column.
    /// </para>
    /// </summary>
    /// <example>
    /// SELECT
    ///     null as Department,
    ///     null as YearBalance,
    ///     Input_1.SalespersonId as SalespersonId
    /// FROM Input_1
    /// </example>
    private static IEnumerable<SqlExpr> BuildInputSelectColumns(
        IEnumerable<Columns.Column> inputColumns,
        IEnumerable<Columns.Column> outputColumns,
        string inputCteAliasName)
    {
        // The lookup ignores case, so output "Dept" matches reference "DEPT". TryGetValue returns
        // the stored spelling, and the qualified column keeps that casing.
        var inputColumnLookup = inputColumns
            .Where(col => !string.IsNullOrEmpty(col.TableColumnReference))
            .Select(col => col.TableColumnReference)
            .ToHashSet(StringComparer.OrdinalIgnoreCase);

        // Any output column this input does not supply becomes NULL. Example: with outputs [A, B]
        // and input references [B], the result is NULL AS A, input_x.B AS B.
        return outputColumns.Select(outputCol =>
            inputColumnLookup.TryGetValue(outputCol.Name, out var tableColumn)
                ? Sql.ExprAlias(
                    Sql.QualifiedNameExpr(Sql.SingleNameExpr(inputCteAliasName), Sql.SingleNameExpr(tableColumn)),
                    Sql.AsClause(Sql.SimpleName(outputCol.Name))
                )
                : AliasedNullColumn(outputCol.Name)
        );
    }

    /// <summary>
    /// Creates an alias of null literal column to generate a `SELECT NULL expr`
    /// </summary>
    private static SqlExpr AliasedNullColumn(string alias) =>
        Sql.ExprAlias(Sql.LiteralExpr(Sql.Literal(LiteralValue.Null)), Sql.AsClause(Sql.SimpleName(alias)));

    private ITranslationResult[] CreateDbtArtifacts(UnionTransformation transformation, IEtlIrToDbtContext ctx, SqlWithCte unionQuery)
    {
        var modelName = ctx.GetModelName(transformation);

        var metadata = new DbtArtifactMetadata();

        var artifactCreated = new IntermediateQueryForDbt(unionQuery, modelName, transformation, metadata);

        return [artifactCreated];
    }

    /// <summary>
    /// Find incoming entity by lineage ID, by exact or formatted identifier matching.
    /// </summary>
    /// <param name="incomingEntities">The incoming entities to search (hierarchical)</param>
    /// <param name="lineageId">The lineage ID to search for</param>
    /// <param name="ctx">The translation context (for logging)</param>
    /// <returns>The matching entity, or null if none found</returns>
    private static Transformation? FindEntityByLineageId(Transformation[] incomingEntities, string lineageId, IEtlIrToDbtContext ctx)
    {
        // An empty lineage ID is treated the same as an input with no source, so the CTE falls
        // back to LIMIT 0.
        if (string.IsNullOrEmpty(lineageId))
        {
            return null;
        }

        try
        {
            // Try exact match first (preferred)
            var exactMatch = incomingEntities.FirstOrDefault(e =>
                e.Id.Equals(lineageId, StringComparison.OrdinalIgnoreCase));

            if (exactMatch != null)
            {
                return exactMatch;
            }

            // Try formatted SSIS identifier match (for brackets handling)
            return incomingEntities.FirstOrDefault(e =>
                SsisNameUtilities.GetFormattedSsisIdentifier(e.Id)
                    .Equals(lineageId, StringComparison.OrdinalIgnoreCase));
        }
        catch (InvalidOperationException)
        {
            // Reached only if an InvalidOperationException comes out of the lookup. It logs the
            // IDs that were available and falls through to null, so the input becomes an empty CTE
            // instead of failing the translation.
            var availableIds = incomingEntities.Select(e => SsisNameUtilities.GetFormattedSsisIdentifier(e.Id));
            ctx.Logger.LogError("Could not find unique incoming entity matching lineage ID '{LineageId}'. Available entities: [{AvailableEntities}]",
                lineageId, string.Join(", ", availableIds));
        }

        return null;
    }
}
