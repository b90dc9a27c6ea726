/*
 * Translates an SSIS Lookup transformation into dbt models. It converts the lookup's SQL override,
 * or falls back to a placeholder, and rewrites that query's table references into a staging query.
 * It then joins an input CTE to a lookup CTE to produce the main intermediate query. Optional
 * no-match and error queries reuse the same join condition and input CTE through a left join with
 * a WHERE filter. CreateDbtArtifacts packages the queries, an optional staging model and one
 * source entry per identified table.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Microsoft.Extensions.Logging;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;
using Miberia.Transact.Script.Ast;
using Snowflake.SnowConvert.EtlToDbt.Dbt;
using Snowflake.SnowConvert.EtlToDbt.DtsxSsis;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Models.Enums;
using Snowflake.SnowConvert.EtlToDbt.Services.SqlProcessing;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations
{
    /// <summary>
    /// Exported through MEF under the translator interface, so the composition container can
    /// discover it alongside the other IR-element translators.
    /// </summary>
    [Export(typeof(IEtlIrElementToDbtArtifactTranslator))]
    public class SsisLookupTranslator : SsisLookupTranslatorBase
    {
        /// <summary>
        /// File name given to the placeholder source instance that BuildStagingModelQuery builds
        /// when the lookup query cannot be processed.
        /// </summary>
        private const string ErrorSqlFileName = "error_file.sql";

        /// <summary>
        /// MEF supplies the SQL processor here; the base class keeps it, and TryConvertSqlQuery and
        /// BuildStagingModelQuery later use it as sqlProcessor.
        /// </summary>
        [ImportingConstructor]
        public SsisLookupTranslator(IEtlSqlProcessor sqlProcessor)
            : base(sqlProcessor) { }

        /// <summary>
        /// The full type name of SsisLookupTransformation ties this translator to that IR element
        /// type.
        /// </summary>
        public override string TypeNameToApplyTo =>
            typeof(SsisLookupTransformation).FullName!;

        protected override ITranslationResult[] Translate(
            SsisLookupTransformation transformation,
            IEtlIrToDbtContext ctx
        )
        {
            var inputNode = ctx.GetIncomingEntity(transformation);
            // Null when conversion throws; BuildStagingModelQuery then throws on the null builder
            // and returns the error placeholder instead.
            var convertedQuery = TryConvertSqlQuery(transformation, ctx);

            // Starts empty; the same list instance goes to BuildJoinCondition and then to
            // BuildWindowFunction, so anything the first call adds is seen by the second, and the
            // two calls must keep that order.
            var compareColumnsPredicates = new List<SqlExpr>();
            var lookupInputColumnProjections = BuildLookupInputColumnProjections(transformation);
            var inputColumnProjections = BuildInputColumnProjections(
                transformation,
                ctx,
                inputNode.Element
            );
            var qualifiedInputColumns = BuildQualifiedInputColumns(transformation).ToList();
            var qualifiedOutputColumns = BuildQualifiedOutputColumns(
                transformation,
                inputNode.Element,
                ctx,
                column => column.TableColumnReference ?? column.Name
            );
            // Input columns come first and output columns follow, which sets the column order of
            // the main query's SELECT list.
            var allSelectColumns = qualifiedInputColumns.Concat(qualifiedOutputColumns).ToList();

            // If the context finds no source model for the incoming element, the placeholder name
            // is used so the input CTE can still be built.
            var inputModelName =
                ctx.GetSourceModelNameForRelation(inputNode.Element, transformation) ?? NotFoundPlaceholder;
            var inputCteQuery = BuildInputCteQuery(
                transformation,
                ctx,
                inputColumnProjections,
                inputModelName
            );

            SqlExpr joinCondition = BuildJoinCondition(transformation, compareColumnsPredicates);

            // Every no-match behavior except IgnoreFailure gives an inner join, which drops input
            // rows that have no match; IgnoreFailure gives a left outer join, which keeps them.
            var joinType = transformation.NoMatchBehavior != SsisLookupNoMatchBehavior.IgnoreFailure
                ? (SqlJoinType)Sql.Inner()
                : Sql.JoinTypeOuter(Sql.OuterJoinTypeKeyword(OuterJoinType.Left), false);

            var joinedTableReference = BuildJoinedTableReference(joinCondition, joinType);

            var windowFunctionExpr = BuildWindowFunction(
                compareColumnsPredicates,
                ctx,
                IssueName.Ewi0831,
                PolicyUseFirstValue,
                convertedQuery
            );

            var (stagingModelQuery, identifiedFullyQualifiedSources) = BuildStagingModelQuery(
                transformation,
                convertedQuery,
                ctx
            );

            // Yields a query only when the staging query is the very builder instance the
            // conversion produced; otherwise it yields null and the lookup reads the separate
            // staging model.
            var inlinedQuery = GetInlinableReferenceQuery(
                transformation,
                convertedQuery,
                stagingModelQuery
            );

            // Only the SELECT is needed here; the second tuple element is discarded.
            var (lookupCteQuery, _) =
                BuildLookupCteQuery(
                    lookupInputColumnProjections,
                    windowFunctionExpr,
                    BuildLookupReferenceTable(transformation, ctx, inlinedQuery)
                );

            var finalQuery = BuildFinalQuery(
                allSelectColumns,
                joinedTableReference,
                lookupCteQuery,
                inputCteQuery);

            SqlWithCte? noMatchQuery = null;
            // The no-match query is built only for a non-empty reference id, whereas the error
            // query below is built for any non-null id, including an empty string.
            if (!string.IsNullOrEmpty(transformation.NoMatchOutputRefId))
            {
                // Only the left side of each condition is taken; BuildNoMatchFinalQuery uses the
                // first of these names in its WHERE filter.
                var qualifiedLookupColumnNamesFromJoinConditions = transformation
                    .Conditions.Select(c => c.Left)
                    .ToList();
                // Each query gets its own freshly built reference table node rather than sharing
                // the one used for the main lookup CTE.
                var noMatchReferenceTable = BuildLookupReferenceTable(
                    transformation,
                    ctx,
                    inlinedQuery
                );
                noMatchQuery = BuildNoMatchFinalQuery(
                    allSelectColumns,
                    joinCondition,
                    inputCteQuery,
                    qualifiedLookupColumnNamesFromJoinConditions,
                    noMatchReferenceTable,
                    transformation
                );
            }

            SqlWithCte? errorQuery = null;
            if (transformation.ErrorOutputRefId != null)
            {
                var qualifiedLookupColumnNamesFromJoinConditions = transformation
                    .Conditions.Select(c => c.Left)
                    .ToList();
                // The error output keeps only the input columns plus the two error columns; the
                // lookup output columns are left out.
                var errorAllSelectColumns = BuildErrorOutputColumns(qualifiedInputColumns, ctx);
                var errorReferenceTable = BuildLookupReferenceTable(
                    transformation,
                    ctx,
                    inlinedQuery
                );
                // The error output is built with the same left join and WHERE filter as the
                // no-match output; only its SELECT list differs.
                errorQuery = BuildNoMatchFinalQuery(
                    errorAllSelectColumns,
                    joinCondition,
                    inputCteQuery,
                    qualifiedLookupColumnNamesFromJoinConditions,
                    errorReferenceTable,
                    transformation
                );
            }

            // A staging model is emitted only when the reference query was not inlined, since an
            // inlined query already carries the lookup source inside the intermediate query.
            return CreateDbtArtifacts(
                transformation,
                ctx,
                finalQuery,
                stagingModelQuery,
                inlinedQuery == null,
                identifiedFullyQualifiedSources,
                noMatchQuery,
                errorQuery
            );
        }

        /// <summary>
        /// Builds the error output's SELECT list in a fixed order: all qualified input columns,
        /// then an error code column, then an error column.
        /// </summary>
        private static List<SqlExpr> BuildErrorOutputColumns(
            IEnumerable<SqlExpr> qualifiedInputColumns,
            IEtlIrToDbtContext ctx
        )
        {
            // The error code is a fixed negative literal written with the invariant culture, so
            // its text does not depend on the machine's locale.
            var errorCodeExpr = SsisErrorOutputColumns.ErrorCode(
                Sql.LiteralExpr(
                    Sql.Literal(
                        (-1071607778).ToString(System.Globalization.CultureInfo.InvariantCulture)
                    )
                ),
                ctx
            );

            // The error column is always the literal 0.
            var errorColumnExpr = SsisErrorOutputColumns.ErrorColumn(
                Sql.LiteralExpr(Sql.Literal("0"))
            );

            var allSelectColumns = new List<SqlExpr>();
            allSelectColumns.AddRange(qualifiedInputColumns);
            allSelectColumns.Add(errorCodeExpr);
            allSelectColumns.Add(errorColumnExpr);

            return allSelectColumns;
        }

        /// <summary>
        /// Chooses whether the reference query can be embedded directly as a subquery instead of
        /// being emitted as its own staging model.
        /// </summary>
        private static SqlQuery? GetInlinableReferenceQuery(
            SsisLookupTransformation transformation,
            AstSourceBuilder convertedQuery,
            AstSourceBuilder referenceQuery
        )
        {
            // Cache-connected lookups are never inlined. Neither is a reference query that is not
            // the same instance as the converted query, such as the error placeholder from
            // BuildStagingModelQuery.
            if (
                transformation.ConnectionType == SsisLookupConnectionType.Cache
                || !ReferenceEquals(referenceQuery, convertedQuery)
            )
            {
                return null;
            }

            // After unwrapping a single-statement builder, only a plain SELECT, or a WITH whose
            // body is a SELECT, is accepted; any other shape, including several statements, yields
            // null.
            return SqlUtils.UnwrapSingleStatement(referenceQuery.Root) is SqlQuery query
                && query is SqlSelect or SqlWithCte { Statement: SqlSelect }
                ? query
                : null;
        }

        /// <summary>
        /// With no inlined query, this returns a table reference to the staging model, named by the
        /// context for this transformation. Otherwise it returns the inlined query wrapped as a
        /// derived table with a null alias.
        /// </summary>
        private static SqlTableFactor BuildLookupReferenceTable(
            SsisLookupTransformation transformation,
            IEtlIrToDbtContext ctx,
            SqlQuery? inlinedReferenceQuery
        )
        {
            if (inlinedReferenceQuery is null)
            {
                return CreateTableRef(ctx.GetModelName(transformation), ReferencedModelKind.Staging, ctx);
            }

            return Sql.DerivedTableFactor(Sql.SubQuery(inlinedReferenceQuery, true, true), null);
        }

        /// <summary>
        /// Builds WITH lookup_cte AS (...), input_cte AS (...) SELECT columns FROM joined-table,
        /// adding a WHERE clause only when a condition is given. The CTE names come from the base
        /// class alias constants, and the lookup CTE is always listed before the input CTE.
        /// </summary>
        private SqlWithCte BuildQueryWithCtes(
            List<SqlExpr> allSelectColumns,
            SqlJoinedTable joinedTableReference,
            SqlSelect lookupCteQuery,
            SqlSelect inputCteQuery,
            SqlExpr? whereCondition = null
        )
        {
            var lookupCteName = Sql.SimpleName(LookupCteAliasName);
            var inputCteName = Sql.SimpleName(InputCteAliasName);

            SqlSelectBodyClause[] clauses =
                whereCondition is null
                    ? [Sql.FromClause(true, [joinedTableReference])]
                    : [Sql.FromClause(true, [joinedTableReference]), Sql.WhereClause(whereCondition)];

            var selectQuery = Sql.Select(Sql.SelectBody(null, allSelectColumns, clauses));

            var cteLookup = Sql.CommonTableExpression(lookupCteName, lookupCteQuery);
            var cteInput = Sql.CommonTableExpression(inputCteName, inputCteQuery);
            var ctes = new List<SqlWithElement> { cteLookup, cteInput };

            return Sql.WithCte(selectQuery, null, ctes.ToSeq<SqlWithElement, SqlComma>());
        }

        /// <summary>
        /// Projects the lookup input columns straight from the reference table. Unlike the main
        /// lookup CTE, it applies no window function.
        /// </summary>
        private SqlSelect BuildSimpleLookupCteQuery(
            SsisLookupTransformation transformation,
            SqlTableFactor referenceTable)
        {
            var lookupColumnProjections = BuildLookupInputColumnProjections(transformation);

            var simpleSelect = Sql.Select(
                Sql.SelectBody(null, lookupColumnProjections.ToList(), [Sql.FromClause(true, [referenceTable])])
            );

            return simpleSelect;
        }

        /// <summary>
        /// Qualifies the given key column with the lookup CTE alias and wraps it in the IS NOT NULL
        /// form of the null predicate.
        /// </summary>
        private SqlExpr BuildNoMatchWhereCondition(string joinKeyColumn)
        {
            var qualifiedColumn = Sql.QualifiedNameExpr(
                Sql.SingleNameExpr(LookupCteAliasName),
                Sql.SingleNameExpr(joinKeyColumn)
            );
            return Sql.NullPredicate(qualifiedColumn, Sql.NullPredicateIsNotNull());
        }

        /// <summary>
        /// Always uses a left outer join, whatever NoMatchBehavior is set to, then filters on the
        /// first join key column. joinKeyColumns must therefore hold at least one entry, or the
        /// index throws.
        /// </summary>
        private SqlWithCte BuildNoMatchFinalQuery(
            List<SqlExpr> allSelectColumns,
            SqlExpr joinCondition,
            SqlSelect inputCteQuery,
            List<string> joinKeyColumns,
            SqlTableFactor referenceTable,
            SsisLookupTransformation transformation
        )
        {
            var simpleLookupCte = BuildSimpleLookupCteQuery(transformation, referenceTable);

            var leftJoinType = Sql.JoinTypeOuter(Sql.OuterJoinTypeKeyword(OuterJoinType.Left), false);
            var leftJoinedTableReference = BuildJoinedTableReference(joinCondition, leftJoinType);
            var whereConditionForNoMatch = BuildNoMatchWhereCondition(joinKeyColumns[0]);

            var queryWithCtes = BuildQueryWithCtes(
                allSelectColumns,
                leftJoinedTableReference,
                simpleLookupCte,
                inputCteQuery,
                whereConditionForNoMatch);

            return queryWithCtes;
        }

        /// <summary>
        /// Returns the rewritten staging query and the table names found in it. If anything throws,
        /// including a null builder when conversion failed, it returns an error placeholder and an
        /// empty source set.
        /// </summary>
        private (AstSourceBuilder, IReadOnlySet<string>) BuildStagingModelQuery(
            SsisLookupTransformation transformation,
            AstSourceBuilder sourceBuilder, 
            IEtlIrToDbtContext ctx)
        {
            try
            {
                ArgumentNullException.ThrowIfNull(sourceBuilder);
                // Each table keeps its last name part (the conversion prefixed the Initial Catalog), as the
                // OLE DB source's SQL command does, so sources.yml lists the table dbt reads.
                var (newCompound, fullyQualifiedIdentifiedSources) = ReplaceTableReferences(
                    sourceBuilder,
                    name => SsisNameUtilities.CleanIdentifierDelimiters(SsisNameUtilities.SplitQualifiedName(name)[^1])
                );

                return (newCompound, fullyQualifiedIdentifiedSources);
            }
            catch (Exception)
            {
                // The placeholder is built from the raw override text, or an empty string, and
                // tagged with EWI 0830. It is wrapped in a T-SQL source instance so callers still
                // get an AstSourceBuilder.
                var errorSqlNode = CreateReplacementForUnsupportedSqlStatement(
                    transformation.SqlOverride ?? string.Empty,
                    ctx, sqlProcessor.CurrentLanguageName, IssueName.Ewi0830);

                var errorSqlSourceInstance =
                    new TSqlsSourceInstance(ErrorSqlFileName, System.Text.Encoding.UTF8)
                    {
                        Root = errorSqlNode
                    };

                // An empty set means no dbt source entries are emitted for a failed query.
                return (errorSqlSourceInstance, new HashSet<string>());
            }
        }

        /// <summary>
        /// Converts the lookup's SQL override through the SQL processor, passing the current file,
        /// the database name and the transformation's lineage id.
        /// </summary>
        private AstSourceBuilder? TryConvertSqlQuery(
            SsisLookupTransformation transformation,
            IEtlIrToDbtContext etlIrToDbtContext
        )
        {
            // A missing override is converted as an empty string rather than rejected.
            var sqlOverride = transformation.SqlOverride ?? string.Empty;
            var lineageId = etlIrToDbtContext.GetLineageIdForTransformation(transformation);
            try
            {
                var (compound, ewis) = sqlProcessor.TransformSqlQuery(
                    sqlOverride,
                    etlIrToDbtContext.CurrentFileName,
                    transformation.DatabaseName,
                    lineageId
                );

                // EWIs are registered only when conversion returns normally; a throw skips
                // registration and only logs the exception.
                ReportEwisInQueryConversion(transformation, etlIrToDbtContext, ewis);

                return compound;
            }
            catch (Exception ex)
            {
                etlIrToDbtContext.Logger.LogError(
                    ex,
                    "Exception while trying to convert ETL embedded SQL query."
                );
                return null;
            }
        }

        /// <summary>
        /// Delegates to the shared SSIS helper and passes this translator along with the builder
        /// and name callback.
        /// </summary>
        protected override (
            AstSourceBuilder querySourceBuilder,
            IReadOnlySet<string> IdentifiedSources
        ) ReplaceTableReferences(
            AstSourceBuilder querySourceBuilder,
            Func<string, string> tableNamePreprocessFunction
        ) =>
            SsisTranslatorTableReferencesHelper.ReplaceTableReferences(
                querySourceBuilder,
                tableNamePreprocessFunction,
                this
            );

        /// <summary>
        /// Registers each conversion EWI, with its arguments, in the container's assessment report
        /// under the lookup transformation's id.
        /// </summary>
        private static void ReportEwisInQueryConversion(
            SsisLookupTransformation lookupTransformation,
            IEtlIrToDbtContext etlIrToDbtContext,
            System.Collections.Generic.IEnumerable<
                System.ValueTuple<IssueName, object[]>
            > ewis
        )
        {
            foreach (var ewi in ewis)
            {
                etlIrToDbtContext.AssessmentReportsServiceForContainer.RegisterEwi(
                    lookupTransformation.Id,
                    ewi.Item1,
                    ewi.Item2
                );
            }
        }

        /// <summary>
        /// Assembles the result array in order: the main intermediate query, the optional staging
        /// model, the optional no-match and error queries, then one source entry per identified
        /// table.
        /// </summary>
        private ITranslationResult[] CreateDbtArtifacts(
            SsisLookupTransformation transformation,
            IEtlIrToDbtContext ctx,
            SqlWithCte finalQuery,
            AstSourceBuilder stagingModelQuery,
            bool emitStagingModel,
            IReadOnlySet<string> identifiedSources,
            SqlWithCte? noMatchQuery,
            SqlWithCte? errorQuery
        )
        {
            // The intermediate and staging artifacts both take the same model name from the
            // context.
            var intermediateArtifactName = ctx.GetModelName(transformation);
            var stagingArtifactName = ctx.GetModelName(transformation);
            // One metadata instance is shared by every artifact this method creates.
            var dbtMetadata = new DbtArtifactMetadata(
                null, null, null, null, null, null, null, null, null, null, null, null,
                false, null, null, null, true
            );

            var translationResults = new List<ITranslationResult>
            {
                new IntermediateQueryForDbt(
                    finalQuery,
                    intermediateArtifactName,
                    transformation,
                    dbtMetadata
                ),
            };

            if (emitStagingModel)
            {
                translationResults.Add(
                    new StagingQueryForDbt(
                        stagingModelQuery.Root,
                        stagingArtifactName,
                        transformation,
                        dbtMetadata
                    )
                );
            }

            // Extra outputs keep the main intermediate name and add a sanitized name built from
            // the transformation name with a suffix, plus a descriptive label.
            if (noMatchQuery is not null)
            {
                var noMatchArtifactName = SsisSpecificDbtGenerationContext.SanitizeModelNameForDbt(
                    transformation.Name + "_no_match"
                );

                var noMatchIntermediateArtifact = new IntermediateQueryForDbt(
                    noMatchQuery,
                    intermediateArtifactName,
                    transformation,
                    dbtMetadata,
                    noMatchArtifactName,
                    "Lookup No Match Output"
                );
                translationResults.Add(noMatchIntermediateArtifact);
            }

            if (errorQuery is not null)
            {
                var errorArtifactName = SsisSpecificDbtGenerationContext.SanitizeModelNameForDbt(
                    transformation.Name + "_error_output"
                );

                translationResults.Add(
                    new IntermediateQueryForDbt(
                        errorQuery,
                        intermediateArtifactName,
                        transformation,
                        dbtMetadata,
                        errorArtifactName,
                        "Lookup Error Output"
                    )
                );
            }

            // Each identified table becomes a source entry with RawSourceOrigin and no further
            // details; an empty set adds nothing.
            translationResults.AddRange(
                identifiedSources.Select(sourceName => new DbtSourceEntry(sourceName, RawSourceOrigin, null, null, null))
            );
            return translationResults.ToArray();
        }
    }
}
