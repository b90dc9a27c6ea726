using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.Dbt;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations
{
    /// <summary>
    /// Translator for SSIS FuzzyLookup transformations.
    ///
    /// The fuzzy match is emulated with a cross join between the input rows and the reference
    /// table, scored with JAROWINKLER_SIMILARITY and filtered by the configured minimum similarity.
    /// A staging model over the raw reference table and a dbt source entry for that table are
    /// generated as well.
    /// </summary>
    [Export(typeof(IEtlIrElementToDbtArtifactTranslator))]
    public class SsisFuzzyLookupTranslator
        : BaseGenericTransformationTranslator<SsisFuzzyLookupTransformation>
    {
        /// <summary>
        /// Alias for the input CTE (the primary data stream) inside the fuzzy match SQL.
        /// </summary>
        private const string InputCteAliasName = "input_data";

        /// <summary>
        /// Translates a FuzzyLookup transformation into a dbt generation result with metadata.
        /// </summary>
        protected override ITranslationResult[] Translate(
            SsisFuzzyLookupTransformation transformation,
            IEtlIrToDbtContext ctx
        )
        {
            var incomingEntity = ctx.GetIncomingEntity(transformation);

            var modelName = ctx.GetModelName(transformation);

            // 1. Name of the staging model that exposes the reference table
            var stagingModelRef = ctx.GetModelName(transformation);

            // 2. Determine the input source and the passthrough input columns. Passthrough
            // columns are the input columns referenced by Passthrough output columns through
            // SourceInputColumnName.
            var inputSource = ctx.GetSourceModelName(transformation, null) ?? NotFoundPlaceholder;
            // These are matched case-insensitively against SourceInputColumnName. They drive the
            // final projection, whereas the input CTE projects every input column.
            var passthroughInputColumns = GetPassthroughInputColumns(transformation);

            // 3. Build input CTE projections
            var inputColumnProjections = BuildInputColumnProjections(
                transformation.InputColumns,
                ctx,
                incomingEntity.Element,
                transformation
            );

            // 4. Build lookup reference columns for final SELECT
            var lookupColumnProjections = BuildLookupColumnProjections(transformation);

            // 5. Build input CTE query
            var inputCteQuery = BuildInputCteQuery(
                transformation,
                ctx,
                inputColumnProjections,
                incomingModelName: inputSource
            );

            // 6. Build lookup reference CTE query, reading from the staging model
            var lookupCteQuery = BuildLookupCteQuery(
                transformation,
                ctx,
                lookupColumnProjections,
                stagingModelName: stagingModelRef
            );

            // 7. Build final SELECT columns
            var finalSelectColumns = BuildFinalSelectColumns(
                transformation,
                passthroughInputColumns
            );

            // 8. Build FROM CTEs cross join clause
            var ctesJoinedTables = BuildCrossJoinReference();

            // 9. Build WHERE clause for similarity threshold filter
            var whereClause = BuildSimilarityWhereClause(transformation);

            // 10. Build QUALIFY clause to keep the best matches per input row
            var qualifyClause = BuildQualifyClause(transformation);

            // 11. Build basic select body
            var basicSelectBody = Sql.SelectBody(
                columns: finalSelectColumns,
                selectBodyClauses:
                [
                    Sql.FromClause(true, [ctesJoinedTables]),
                    Sql.WhereClause(whereClause),
                    qualifyClause,
                ]
            );

            // 12. Build final select query and CTE expressions
            var finalSelectQuery = Sql.Select(basicSelectBody);

            // The name lookup_reference is repeated as a literal in the join, the similarity call
            // and the copied-column expressions, so all of them must change together.
            var lookupReferenceCte = Sql.CommonTableExpression(
                queryName: Sql.SimpleName("lookup_reference"),
                query: lookupCteQuery,
                aas: true
            );

            // Every input_data reference elsewhere uses InputCteAliasName, so renaming the
            // constant renames them all consistently.
            var inputDataCte = Sql.CommonTableExpression(
                queryName: Sql.SimpleName(InputCteAliasName),
                query: inputCteQuery,
                aas: true
            );

            // 13. Combine everything in a WITH clause
            var ctesQuery = Sql.WithCte(
                statement: finalSelectQuery,
                cTEs: [lookupReferenceCte, inputDataCte]
            );

            // 14. Add diagnostic issues
            if (transformation.LookupColumns.Count == 0)
            {
                // This issue is only a warning. Translation still proceeds, and the staging and
                // lookup queries then have no reference columns to select.
                ctesQuery = ctx.AddIssueToElement(ctesQuery, IssueName.SsisFuzzyLookupWithoutLookupColumns);
            }

            ctesQuery = ctx.AddIssueToElement(ctesQuery, IssueName.SsisFuzzyLookupApproximated);

            // Each AddIssueToElement result must be reassigned, because the issue is attached to
            // the returned element.
            if (transformation.FuzzyJoinColumns.Count(c => c.JoinType == FuzzyJoinType.Fuzzy) > 1)
            {
                ctesQuery = ctx.AddIssueToElement(ctesQuery, IssueName.SsisFuzzyLookupMultipleFuzzyJoinColumns);
            }

            if (transformation.FuzzyJoinColumns.Any(c => c.JoinType == FuzzyJoinType.Exact))
            {
                ctesQuery = ctx.AddIssueToElement(ctesQuery, IssueName.SsisFuzzyLookupExactJoinColumns);
            }

            // The intermediate model and the staging model share one metadata instance.
            var extraMetadata = new DbtArtifactMetadata();

            return
            [
                new IntermediateQueryForDbt(ctesQuery, modelName, transformation, extraMetadata),

                // Staging model selecting the lookup columns from the raw reference table
                new StagingQueryForDbt(
                    BuildStagingModelQuery(transformation, ExtractTableName(transformation.ReferenceTableName)),
                    stagingModelRef,
                    transformation,
                    extraMetadata),

                // Direct source entry for raw database table
                new DbtSourceEntry(
                    ExtractTableName(transformation.ReferenceTableName),
                    RawSourceOrigin
                ),
            ];
        }

        /// <summary>
        /// Builds input CTE projections: passthrough columns used for output mapping
        /// </summary>
        private static IEnumerable<SqlExpr> BuildInputColumnProjections(
            List<Models.Columns.Column> inputColumns,
            IEtlIrToDbtContext ctx,
            Transformation incomingEntity,
            SsisFuzzyLookupTransformation transformation
        )
        {
            // Each input column is read under its upstream origin name and re-exposed under its
            // own name. Later references can then qualify it as input_data.<name>.
            return inputColumns.Select(column =>
            {
                // If there is a mapping in the Transformation Output, use it.
                // Otherwise fallback to the original name
                var originColumnName =
                    ctx.GetOriginColumnName(incomingEntity, transformation, column.Name)
                    ?? column.Name;

                var asClause = Sql.AsClause(Sql.SimpleName(column.Name));
                return Sql.ExprAlias(Sql.SingleNameExpr(originColumnName), asClause);
            });
        }

        /// <summary>
        /// Builds lookup reference CTE projections: reference columns for matching
        /// </summary>
        private static IEnumerable<SqlExpr> BuildLookupColumnProjections(SsisFuzzyLookupTransformation transformation)
        {
            return transformation.LookupColumns.Select(column => Sql.ExprAlias(Sql.SingleNameExpr(column.Name)));
        }

        /// <summary>
        /// Builds input CTE query: SELECT input columns FROM incoming model
        /// </summary>
        private static SqlSelect BuildInputCteQuery(
            SsisFuzzyLookupTransformation transformation,
            IEtlIrToDbtContext ctx,
            IEnumerable<SqlExpr> columns,
            string incomingModelName
        )
        {
            var incomingModelKind = ctx.GetIncomingModelKind(transformation);
            // The incoming model kind decides how CreateTableRef renders the reference to the
            // upstream model.
            var selectBodyClauses = new SqlSelectBodyClause[]
            {
                Sql.FromClause(
                    true,
                    [
                        CreateTableRef(incomingModelName, incomingModelKind, ctx),
                    ]
                ),
            };

            return Sql.Select(
                Sql.SelectBody(
                    columns: columns.ToList(),
                    selectBodyClauses: selectBodyClauses
                )
            );
        }

        /// <summary>
        /// Builds lookup reference CTE query: SELECT reference columns FROM the staging model
        /// that exposes the reference table.
        /// </summary>
        private static SqlSelect BuildLookupCteQuery(
            SsisFuzzyLookupTransformation transformation,
            IEtlIrToDbtContext ctx,
            IEnumerable<SqlExpr> columns,
            string stagingModelName
        )
        {
            var selectBodyClauses = new SqlSelectBodyClause[]
            {
                Sql.FromClause(
                    true,
                    [
                        CreateTableRef(stagingModelName, ReferencedModelKind.Staging, ctx),
                    ]
                ),
            };

            return Sql.Select(
                Sql.SelectBody(
                    columns: columns.ToList(),
                    selectBodyClauses: selectBodyClauses
                )
            );
        }

        /// <summary>
        /// Builds final SELECT columns: input columns + lookup ref columns + similarity score
        /// </summary>
        private List<SqlExpr> BuildFinalSelectColumns(
            SsisFuzzyLookupTransformation transformation,
            List<Models.Columns.Column> passthroughInputColumns)
        {
            var columns = new List<SqlExpr>();

            // Passthrough input columns with potential renames
            foreach (var inputCol in passthroughInputColumns)
            {
                // Look up the output name from FuzzyOutputColumns
                var outputCol = transformation.FuzzyOutputColumns.FirstOrDefault(oc =>
                    oc.ColumnType == FuzzyColumnType.PassThrough &&
                    string.Equals(oc.SourceInputColumnName, inputCol.Name, StringComparison.OrdinalIgnoreCase));

                var columnExpr = Sql.QualifiedNameExpr(
                    Sql.SingleNameExpr(InputCteAliasName),
                    Sql.SingleNameExpr(inputCol.Name)
                );

                // Check if the output name is different from the input name (rename case)
                if (outputCol != null && !outputCol.Name.Equals(inputCol.Name, StringComparison.OrdinalIgnoreCase))
                {
                    columns.Add(Sql.ExprAlias(columnExpr, Sql.AsClause(Sql.SimpleName(outputCol.Name))));
                }
                else
                {
                    columns.Add(columnExpr);
                }
            }

            // Copied reference columns
            foreach (var outputCol in transformation.FuzzyOutputColumns.Where(oc =>
                oc.ColumnType == FuzzyColumnType.PassThrough &&
                !string.IsNullOrWhiteSpace(oc.CopyFromReferenceColumn) &&
                oc.SourceInputColumnName == null))
            {
                var sourceExpr = Sql.QualifiedNameExpr(
                    Sql.SingleNameExpr("lookup_reference"),
                    Sql.SingleNameExpr(outputCol.CopyFromReferenceColumn!)
                );

                // Add alias if the output name is different from the reference column name.
                // Use the provided Name attribute in the output column as the alias.
                if (!outputCol.CopyFromReferenceColumn!.Equals(outputCol.Name, StringComparison.OrdinalIgnoreCase))
                {
                    columns.Add(Sql.ExprAlias(sourceExpr, Sql.AsClause(Sql.SimpleName(outputCol.Name))));
                }
                else
                {
                    columns.Add(sourceExpr);
                }
            }

            // Similarity, Confidence and SimilarityPerColumn output columns share the
            // Jaro-Winkler similarity expression, aliased to the output column's name.
            foreach (var outputCol in transformation.FuzzyOutputColumns.Where(oc =>
                oc.ColumnType == FuzzyColumnType.Similarity ||
                oc.ColumnType == FuzzyColumnType.Confidence ||
                oc.ColumnType == FuzzyColumnType.SimilarityPerColumn))
            {
                // Each Similarity, Confidence or SimilarityPerColumn output repeats the full
                // expression, so two such columns produce two identical computations.
                var similarityExpr = BuildSimilarityExpression(transformation);
                // The true flag is passed to the alias for these score columns only, unlike the
                // other aliases in this projection.
                columns.Add(Sql.ExprAlias(similarityExpr, Sql.AsClause(Sql.SimpleName(outputCol.Name), true)));
            }

            return columns;
        }

        /// <summary>
        /// Builds similarity expression from the first Fuzzy join column; 0 when there is none.
        /// </summary>
        private SqlExpr BuildSimilarityExpression(SsisFuzzyLookupTransformation transformation)
        {
            // Find the first fuzzy join column. If none found, fallback to 0.
            var firstFuzzyCol = transformation.FuzzyJoinColumns.FirstOrDefault(c => c.JoinType == FuzzyJoinType.Fuzzy);
            if (firstFuzzyCol == null)
            {
                // The literal 0 stands in for the score so that the Similarity and Confidence
                // output columns still exist when there is no Fuzzy join column.
                return Sql.LiteralExpr(Sql.Literal(0));
            }

            // Only the first Fuzzy join column is scored. Further Fuzzy columns are reported as an
            // issue by Translate rather than combined into the score.
            return BuildJaroWinklerDivision(firstFuzzyCol.InputColumnName, firstFuzzyCol.ReferenceColumnName);
        }

        private static SqlExpr BuildJaroWinklerCall(string inputCol, string refCol)
        {
            var jaroWinklerExpr = Sql.SingleNameExpr("JAROWINKLER_SIMILARITY");

            var jwInputArg = Sql.Argument(
                Sql.QualifiedNameExpr(Sql.SingleNameExpr(InputCteAliasName), Sql.SingleNameExpr(inputCol))
            );
            var jwRefArg = Sql.Argument(
                Sql.QualifiedNameExpr(Sql.SingleNameExpr("lookup_reference"), Sql.SingleNameExpr(refCol))
            );

            var argumentList = Sql.ArgumentList(new[] { jwInputArg, jwRefArg });
            return Sql.FunctionExpr(jaroWinklerExpr, argumentList);
        }

        private static SqlExpr BuildJaroWinklerDivision(string inputCol, string refCol)
        {
            var jaroWinklerCall = BuildJaroWinklerCall(inputCol, refCol);

            var literal100_0 = Sql.SignedNumericLiteral(Sql.Literal(100.0m).ToUnformattedLiteral());
            return Sql.Div(jaroWinklerCall, literal100_0);
        }

        /// <summary>
        /// Builds cross join between input_data and lookup_reference CTEs
        /// </summary>
        private static SqlJoinedTable BuildCrossJoinReference()
        {
            // The input_data CTE is the left side and lookup_reference is cross joined onto it.
            // This produces one row per input and reference pair before filtering.
            var inputDataRef = Sql.TableOrQueryFactor(Sql.SimpleName(InputCteAliasName));
            var lookupRefTable = Sql.TableOrQueryFactor(Sql.SimpleName("lookup_reference"));

            var crossJoin = Sql.CrossJoin(lookupRefTable);
            return Sql.JoinedTable(inputDataRef, crossJoin);
        }

        /// <summary>
        /// Builds WHERE clause: similarity >= threshold
        /// </summary>
        private SqlExpr BuildSimilarityWhereClause(SsisFuzzyLookupTransformation transformation)
        {
            var firstFuzzyCol = transformation.FuzzyJoinColumns.FirstOrDefault(c => c.JoinType == FuzzyJoinType.Fuzzy);
            if (firstFuzzyCol == null)
            {
                // With no Fuzzy join column the filter is TRUE. Every input row is then paired
                // with every reference row, and only QUALIFY limits the result.
                return Sql.LiteralExpr(Sql.Literal(true));
            }

            var similarityExpr = BuildJaroWinklerDivision(firstFuzzyCol.InputColumnName, firstFuzzyCol.ReferenceColumnName);
            // JAROWINKLER_SIMILARITY returns 0–100, and the division by 100.0 puts it on
            // MinSimilarity's 0–1 scale. For example, a raw score of 87 becomes 0.87, which passes
            // a threshold of 0.8.
            var thresholdLiteral = Sql.SignedNumericLiteral(Sql.Literal(transformation.MinSimilarity).ToUnformattedLiteral());

            return Sql.GtEq(similarityExpr, thresholdLiteral);
        }

        /// <summary>
        /// Builds QUALIFY clause keeping the best matches per input row:
        /// ROW_NUMBER() OVER (PARTITION BY input_cols ORDER BY similarity DESC) &lt;= MaxOutputMatchesPerInput
        /// </summary>
        private SqlQualify BuildQualifyClause(SsisFuzzyLookupTransformation transformation)
        {
            var firstFuzzyCol = transformation.FuzzyJoinColumns.FirstOrDefault(c => c.JoinType == FuzzyJoinType.Fuzzy);
            // The partition spans every input column, not only the passthrough ones. Input rows
            // with identical values therefore share one partition and together keep at most
            // MaxOutputMatchesPerInput rows.
            var inputColumns = transformation.InputColumns.Select(c =>
                Sql.QualifiedNameExpr(Sql.SingleNameExpr(InputCteAliasName), Sql.SingleNameExpr(c.Name))).ToList<SqlExpr>();

            var windowPartition = Sql.WindowPartitionClause(
                partitionReference: inputColumns);

            // Ordering by the raw call ranks rows the same way as the divided score, because
            // dividing by a positive constant keeps the order. With no Fuzzy join column the
            // ordering is NULL, so which rows survive within a partition is arbitrary.
            var jaroWinklerExpr = firstFuzzyCol != null
                ? BuildJaroWinklerCall(firstFuzzyCol.InputColumnName, firstFuzzyCol.ReferenceColumnName)
                : Sql.LiteralExpr(Sql.Literal(Miberia.AnsiSql.AST.LiteralValue.Null));

            var orderByColumn = Sql.OrderDirection(
                jaroWinklerExpr,
                Sql.AscDescDirection(Miberia.AnsiSql.AST.Direction.Desc));

            var windowSpec = Sql.WindowSpecification(
                partitionClause: windowPartition,
                orderByClause: Sql.OrderBy(new List<SqlOrderByValue> { orderByColumn }));

            var rowNumberFunc = Sql.FunctionExpr(Sql.SingleNameExpr("ROW_NUMBER"), null);
            var windowFunc = Sql.WindowFunctionExpr(rowNumberFunc, Sql.WindowNameOrSpecification(windowSpec));

            // MaxOutputMatchesPerInput is emitted as given. A value of 0 keeps no rows, and 1
            // keeps only the best-scoring reference row per partition.
            var maxOutputMatchesLiteral = Sql.LiteralExpr(Sql.Literal(transformation.MaxOutputMatchesPerInput));
            var ltEqExpr = Sql.LtEq(windowFunc, maxOutputMatchesLiteral);

            return Sql.Qualify(ltEqExpr);
        }

        /// <summary>
        /// Gets the distinct list of input columns that are explicitly mapped as Passthrough output columns.
        /// </summary>
        private static List<Models.Columns.Column> GetPassthroughInputColumns(SsisFuzzyLookupTransformation transformation)
        {
            var passthroughSourceNames = transformation.FuzzyOutputColumns
                .Where(oc => oc.ColumnType == FuzzyColumnType.PassThrough && oc.SourceInputColumnName != null)
                .Select(oc => oc.SourceInputColumnName!)
                .ToHashSet(StringComparer.OrdinalIgnoreCase);

            // An input column is kept once even if several output columns reference it. Output
            // names with no matching input column are dropped here.
            return transformation.InputColumns
                .Where(c => passthroughSourceNames.Contains(c.Name))
                .ToList();
        }

        /// <summary>
        /// Extracts table name from a fully qualified name (e.g., "warehouse.dbo.TABLE_NAME" -> "TABLE_NAME")
        /// </summary>
        private static string ExtractTableName(string referenceTableName)
        {
            // Brackets are stripped before splitting, so "[warehouse].[dbo].[T]" and
            // "warehouse.dbo.T" both give "T". A name with no dot is returned whole. The staging
            // query and the source entry both use this result, so they always agree.
            return referenceTableName.Replace("[", string.Empty).Replace("]", string.Empty).Split('.').Last();
        }

        /// <summary>
        /// Builds the staging model query: SELECT lookup columns FROM the raw source table.
        /// </summary>
        private static SqlSelect BuildStagingModelQuery(
            SsisFuzzyLookupTransformation transformation,
            string tableName)
        {
            // Read the reference table through source('<raw origin>', '<table>').
            var sourceFunc = Sql.FunctionExpr(
                Sql.SingleNameExpr("source"),
                Sql.ArgumentList(new[]
                {
                    Sql.Argument(Sql.LiteralExpr(Sql.Literal(RawSourceOrigin))),
                    Sql.Argument(Sql.LiteralExpr(Sql.Literal(tableName))),
                })
            );

            // The staging model exposes only the lookup columns. Join or copy columns that are not
            // among them will be missing when lookup_reference reads from it.
            var selectColumns = transformation.LookupColumns.Select(c =>
                Sql.ExprAlias(Sql.SingleNameExpr(c.Name))
            ).ToList<SqlExpr>();

            var fromClause = Sql.FromClause(
                true,
                [
                    Sql.TableFunctionFactor(
                        Sql.ParenthesizedExpr(new[] { sourceFunc })
                    ),
                ]
            );

            var selectBody = Sql.SelectBody(
                columns: selectColumns,
                selectBodyClauses: [fromClause]
            );

            return Sql.Select(selectBody);
        }
    }
}
