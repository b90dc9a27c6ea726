/*
 * Converts an Oracle SELECT body node into a Snowflake SELECT body during AST translation.
 * BeforeChildren and AfterChildren keep the context's CurrentSelect and NLSSORT stacks balanced
 * around each SELECT, and AfterChildren saves the stack depth in selectCount, which NewNode
 * decrements and ProcessColumns tests to spot the outermost query of a cursor FOR loop. NewNode
 * first rewrites Oracle outer joins, then either returns a V$TIMER shortcut or runs a pipeline:
 * pick one column strategy, rename FLATTEN columns, remove sc_row_uid from stars, merge recovered
 * partition and dictionary predicates, and reassemble the clauses. Issue (EWI) decorations and a
 * LIMIT 0 for no-data copies are attached to the finished node.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.OraToSnow.Utilities;
using Miberia.SnowFlake.Sql.Ast;
using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Text.RegularExpressions;
using Miberia.Snow.Common.Utils;
using LiteralValue = Miberia.AnsiSql.AST.LiteralValue;


namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// Exported through MEF under the "Ora-&gt;Snow" contract as an IExtensibleAstDelegate; the
    /// base type fixes the input as OraSelectBody and the output as SqlSelectBody, and the
    /// constructor's two services are composed in.
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraSelectBodyReplacer : OraSingleReplaceAstDelegate<OraSelectBody, SqlSelectBody, OraToSnowContext>
    {
        /// <summary>
        /// Alias given to the single OBJECT_CONSTRUCT column that a cursor FOR loop query is
        /// reduced to.
        /// </summary>
        private const string CursorRecord = "sc_cursor_record";
        /// <summary>
        /// V$TIMER with its HSECS column and DUAL are the three names the timer shortcut matches
        /// and emits.
        /// </summary>
        private const string VTimerView = "V$TIMER";
        private const string HsecsColumn = "HSECS";
        private const string DualTable = "DUAL";
        /// <summary>
        /// Substrings tested on the upper-cased view name to choose a more specific issue in
        /// SelectBuiltInViewOrTableIssue.
        /// </summary>
        private const string TabPartitionFragment = "TAB_PARTITION";
        private const string TabSubpartitionFragment = "TAB_SUBPARTITION";
        private const string SchedulerFragment = "_SCHEDULER_";
        /// <summary>
        /// USER_SEGMENTS marks a dictionary query shape that is reported as unsupported;
        /// USER_TABLES additionally gets a current-schema filter.
        /// </summary>
        private const string UserSegmentsView = "USER_SEGMENTS";
        private const string UserTablesView = "USER_TABLES";
        /// <summary>
        /// Divisor that turns epoch milliseconds into hundredths of a second, the unit HSECS counts
        /// in.
        /// </summary>
        private const int CentisecondsPerMillisecond = 10;
        /// <summary>
        /// Oracle's name for the single column of a collection source; FLATTEN exposes it as VALUE.
        /// </summary>
        private const string FlattenColumnValueName = "COLUMN_VALUE";

        /// <summary>
        /// Snapshot of the CurrentSelect stack depth taken in AfterChildren and decremented in
        /// NewNode; ProcessColumns compares it with zero.
        /// </summary>
        private int selectCount;
        /// <summary>
        /// conversionService switches row id handling on and off; the registry is handed to
        /// RequiresScRowUid to decide which tables carry sc_row_uid.
        /// </summary>
        private readonly OraConversionService conversionService;
        private readonly RowIdLocatorTablesRegistry rowIdLocatorTablesRegistry;

        [ImportingConstructor]
        public OraSelectBodyReplacer(OraConversionService conversionService, RowIdLocatorTablesRegistry rowIdLocatorTablesRegistry)
        {
            this.conversionService = conversionService;
            this.rowIdLocatorTablesRegistry = rowIdLocatorTablesRegistry;
        }

        /// <summary>
        /// Pushes this SELECT onto CurrentSelect and a false NLSSORT flag so nested code sees them
        /// at the top of the stacks; both pushes are skipped when the stack is absent.
        /// </summary>
        protected override void BeforeChildren(OraSelectBody node, OraToSnowContext ctx)
        {
            ctx.CurrentSelect?.Push(node);
            ctx.ShouldNlssortBeConverted?.Push(false);
            base.BeforeChildren(node, ctx);
        }

        protected override void AfterChildren(OraSelectBody node, OraToSnowContext ctx)
        {
            // Without a CurrentSelect stack there was no push, so nothing is popped and
            // selectCount keeps its previous value.
            if (ctx.CurrentSelect == null) return;

            // Depth is read before the pop, so a SELECT with no enclosing SELECT records 1; after
            // the decrement in NewNode this gives the 0 that ProcessColumns needs for the cursor
            // record form.
            selectCount = ctx.CurrentSelect.Count;
            ctx.CurrentSelect.Pop();
            ctx.ShouldNlssortBeConvertedPop();
        }

        protected override SqlSelectBody NewNode(OraSelectBody node, OraToSnowContext ctx)
        {
            // Erroneous nodes and SELECTs without a FROM clause or table list come back unchanged,
            // so none of the rewrites below run and selectCount is not decremented.
            if (node.IsError || node.FromClause == null || node.FromClause.Tables == null)
            {
                return node;
            }

            selectCount--;
            // WHERE and FROM start as the source clauses; each later step may swap in a rewritten
            // clause and passes it on to the next.
            SqlWhereClause whereValue = node.WhereClause;
            SqlFromClause fromValue = node.FromClause;
            // Oracle (+) outer joins can move predicates from WHERE into ANSI joins in FROM, so
            // both clauses are passed by reference and may be replaced.
            TransformNonAnsiOuterJoin(node, ctx, ref whereValue, ref fromValue);

            // A bare SELECT HSECS FROM V$TIMER becomes a timestamp expression over DUAL and
            // returns early. Column strategies, partition recovery, dictionary filters and issue
            // decorations are skipped for it.
            if (TryBuildVTimerTranslation(ctx, out var translatedColumns, out var dualFrom))
            {
                // The clause sequence is still assembled from the node, so INTO and any row
                // limiting clause carry over next to the DUAL source.
                var translatedBodyClauses = CreateSelectBodyClauses(node, ctx, dualFrom, whereValue);

                return node.Copy(
                    startOptions: null,
                    columns: translatedColumns,
                    selectBodyClauses: translatedBodyClauses,
                    ctx
                );
            }

            // Column order matters: a strategy from ProcessColumns runs first, then FLATTEN
            // renaming, then star filtering. A bare star over a lone FLATTEN source has already
            // become VALUE, so it is no longer a star when row ids are excluded.
            var columns = ProcessColumns(node, ctx);
            columns = ApplyFlattenValueProjection(fromValue, columns);
            columns = ExcludeRowIdFromSelectStars(fromValue, columns, ctx);

            // A recoverable partition predicate moves into the WHERE clause and the partition
            // extension is stripped. The decoration is read from the original source node.
            var originalSelect = ctx.OriginalNode as OraSelectBody ?? node;
            // The decoration belongs to the source node; when OriginalNode is not an OraSelectBody
            // the current node is read instead.
            var partitionRecoveryPredicate = originalSelect.GetDecorationRecoverablePartitionPredicate(ctx.ItemInstance);
            if (partitionRecoveryPredicate != null)
            {
                // Only when a recoverable predicate exists is the partition extension removed from
                // FROM, and the predicate is combined with the WHERE built so far.
                fromValue = OraPartitionRecovery.StripPartitionExtension(fromValue, ctx);
                whereValue = Sql.WhereClause(WhereClauseMerger.MergeCondition(whereValue, partitionRecoveryPredicate));
            }

            // Runs after the partition merge, so the base-table filter is combined with any
            // predicate already added to WHERE.
            whereValue = ApplyTablesDictionaryFilters(originalSelect, whereValue, ctx);
            var bodyClauses = CreateSelectBodyClauses(node, ctx, fromValue, whereValue);

            SqlSelectBody result = node.Copy(
                startOptions: null,
                columns: columns,
                selectBodyClauses: bodyClauses,
                ctx
            );

            // Issues are computed from the source node's decorations but attached to the new
            // result.
            HandleBuiltInViewOrTableEwi(result, ctx);
            if (partitionRecoveryPredicate != null)
            {
                // Records that the partition clause was turned into a WHERE predicate, so the
                // output is annotated whenever a rewrite happened.
                EwiProcessor.AddEwiDecoration(result, ctx, IssueName.RecoverablePartitionClauseRewritten);
            }

            // A CREATE TABLE AS SELECT marked WITH NO DATA keeps its projection but returns no
            // rows by appending LIMIT 0 last.
            if (Decorations.GetDecorationCTAWithNoData(node, ctx.ItemInstance))
            {
                result = ConvertWithNoDataToLimit0(result, ctx);
            }

            return result;
        }

        /// <summary>
        /// Builds the Snowflake clause list in a fixed order: INTO, FROM, WHERE, MODEL, GROUP BY,
        /// HAVING, QUALIFY, hierarchical, ORDER BY and FETCH. Absent clauses are appended as null
        /// entries. Both paths of NewNode use this.
        /// </summary>
        internal static Sequence<SqlSelectBodyClause> CreateSelectBodyClauses(
            OraSelectBody node, OraToSnowContext ctx, SqlFromClause fromClause, SqlWhereClause whereClause)
        {
            var clauses = new List<SqlSelectBodyClause>();

            // Row id sort keys are removed before the row limiting clause is processed, so QUALIFY
            // or FETCH are derived from the stripped ORDER BY.
            var orderByClause = OraRowIdTransformationUtils.StripRowIdSortKeys(node.OrderByClause, ctx);
            OraRowLimitingClauseTransformationUtils.ProcessRowLimitingClause(
                node, orderByClause, out var qualifyClause, out var fetchClause, ctx
            );

            clauses.Add(node.IntoClause);
            clauses.Add(fromClause);
            clauses.Add(whereClause);
            clauses.Add(node.ModelClause);
            clauses.Add(node.GroupByClause);
            clauses.Add(node.HavingClause);
            clauses.Add(qualifyClause);
            clauses.Add(node.HierarchicalClause);
            // When ShouldMoveOrderBy holds, the ORDER BY is left out of the list; inside this
            // method only ProcessRowLimitingClause still receives it.
            if (!OraRowLimitingClauseTransformationUtils.ShouldMoveOrderBy(node))
            {
                clauses.Add(orderByClause);
            }

            clauses.Add(fetchClause);

            return Sql.SelectBodySequence(clauses.ToArray());
        }

        /// <summary>
        /// Appends LIMIT 0 after every existing clause, so the query keeps its column shape but
        /// returns no rows.
        /// </summary>
        private static SqlSelectBody ConvertWithNoDataToLimit0(SqlSelectBody node, OraToSnowContext ctx)
        {
            var limitClause = Sql.LimitClause(Sql.LiteralExpr(0));
            var clausesBuilder = node.SelectBodyClauses.ToBuilder();
            clausesBuilder.Add(limitClause);
            return node.Copy(null, null, clausesBuilder.Build(), ctx);
        }

        // Oracle names the single column of a collection source COLUMN_VALUE, while FLATTEN exposes
        // it as VALUE. A bare "*" over a lone FLATTEN source becomes VALUE, an unqualified
        // COLUMN_VALUE becomes VALUE, and columns qualified by a FLATTEN alias read alias.VALUE,
        // keeping their former name as alias unless it was COLUMN_VALUE.
        private static Sequence<SqlExpr, SqlComma> ApplyFlattenValueProjection(
            SqlFromClause fromClause, Sequence<SqlExpr, SqlComma> columns)
        {
            // DirectFactors expands each FROM element, including joins, into its table factors, so
            // a FLATTEN inside a join is found as well.
            List<SqlTableFactor> factors = fromClause.Tables.SelectMany(OraFromClauseUtils.DirectFactors).ToList();
            List<SqlTableFactor> flattenFactors = factors.Where(IsFlattenFactor).ToList();
            if (flattenFactors.Count == 0)
            {
                return columns;
            }

            // A bare star maps to VALUE only when the whole FROM has one factor; with other tables
            // present the star could not be reduced to a single column.
            bool loneFlatten = factors.Count == 1;
            // Unaliased FLATTEN factors add no entry, and aliases match case-insensitively, so
            // only alias-qualified columns take the qualified rewrite.
            HashSet<string> flattenAliases = flattenFactors
                .Select(factor =>
                {
                    var alias = factor.GetOption<SqlAsCorrelationName>();
                    return alias?.CorrelationName.Value?.GetName(NameFormat.FormattedSpecific);
                })
                .OfType<string>()
                .ToHashSet(StringComparer.OrdinalIgnoreCase);

            // mutated lets the original sequence be returned unchanged when no column was
            // rewritten.
            bool mutated = false;
            var converted = new List<SqlExpr>();
            foreach (SqlExpr column in columns)
            {
                if (loneFlatten && IsBareAsterisk(column))
                {
                    converted.Add(Sql.SingleNameExpr("VALUE"));
                    mutated = true;
                    continue;
                }

                SqlExpr rewritten = RewriteFlattenColumn(column, flattenAliases);
                // RewriteFlattenColumn returns its input instance when it leaves a column alone,
                // so reference identity tells whether a rewrite happened.
                mutated |= !ReferenceEquals(rewritten, column);
                converted.Add(rewritten);
            }

            if (!mutated)
            {
                return columns;
            }

            // Example: FROM TABLE(FLATTEN(...)) t with SELECT t.COLUMN_VALUE, t.x gives t.VALUE,
            // t.VALUE AS x.
            return Sequence.Create<SqlExpr, SqlComma>(converted);
        }

        // A star over a table that carries the sc_row_uid column must not expose that column.
        private Sequence<SqlExpr, SqlComma> ExcludeRowIdFromSelectStars(
            SqlFromClause fromClause, Sequence<SqlExpr, SqlComma> columns, OraToSnowContext ctx)
        {
            // With row id conversion disabled no table carries sc_row_uid, so the projection stays
            // as is.
            if (!conversionService.EnableRowIdConversion)
            {
                return columns;
            }

            var factorsByQualifier = BuildFromFactorQualifiers(fromClause);
            bool mutated = false;
            var converted = new List<SqlExpr>();
            foreach (SqlExpr column in columns)
            {
                // Only star forms that actually have an asterisk are candidates; every other
                // column passes through in place.
                if (column is not ISqlSelectAllColumns star || !star.HasAsterisk)
                {
                    converted.Add(column);
                    continue;
                }

                // A star is kept as is when its table cannot be resolved uniquely or when that
                // table does not need sc_row_uid.
                if (!TryResolveStarTable(star, factorsByQualifier, out SqlName tableName)
                    || tableName == null
                    || !OraRowIdConversionUtils.RequiresScRowUid(tableName, ctx, rowIdLocatorTablesRegistry))
                {
                    converted.Add(column);
                    continue;
                }

                // The star is replaced by a form that excludes sc_row_uid, so the internal column
                // never appears in the result.
                converted.Add(OraRowIdConversionUtils.CreateAsteriskExcludingScRowUid(star));
                mutated = true;
            }

            if (!mutated)
            {
                return columns;
            }

            return Sequence.Create<SqlExpr, SqlComma>(converted);
        }

        /// <summary>
        /// Maps every name a star could use as a qualifier to the factor's base table. For FROM emp
        /// e, the table name in both formats and the alias e all point to emp. Factors that are not
        /// single-table references are ignored.
        /// </summary>
        private static Dictionary<string, SqlName> BuildFromFactorQualifiers(SqlFromClause fromClause)
        {
            var factorsByQualifier = new Dictionary<string, SqlName>(StringComparer.OrdinalIgnoreCase);
            foreach (SqlTableFactor factor in fromClause.Tables.SelectMany(OraFromClauseUtils.DirectFactors))
            {
                if (factor is not ISqlSingleTableReference singleTableReference)
                {
                    continue;
                }

                SqlName tableName = singleTableReference.GetBaseTableName();
                AddFromFactorQualifier(factorsByQualifier, tableName.GetName(NameFormat.FormattedSpecific), tableName);
                AddFromFactorQualifier(factorsByQualifier, tableName.GetName(NameFormat.Default), tableName);
                if (singleTableReference.GetTableAlias() is { } tableAlias)
                {
                    AddFromFactorQualifier(factorsByQualifier, tableAlias.GetName(NameFormat.FormattedSpecific), tableName);
                }
            }

            return factorsByQualifier;
        }

        private static void AddFromFactorQualifier(
            Dictionary<string, SqlName> factorsByQualifier, string qualifier, SqlName tableName)
        {
            // Empty qualifiers are skipped and the first factor to claim a qualifier keeps it, so
            // a later factor never overwrites an earlier one.
            if (string.IsNullOrEmpty(qualifier) || factorsByQualifier.ContainsKey(qualifier))
            {
                return;
            }

            factorsByQualifier[qualifier] = tableName;
        }

        /// <summary>
        /// A qualified star is looked up by its qualifier. A bare star resolves only when every
        /// entry points to the same table name. FROM a, b fails; FROM emp e1, emp e2 resolves to
        /// emp.
        /// </summary>
        private static bool TryResolveStarTable(
            ISqlSelectAllColumns star,
            Dictionary<string, SqlName> factorsByQualifier,
            out SqlName tableName)
        {
            if (!string.IsNullOrEmpty(star.ReferencedTable))
            {
                return factorsByQualifier.TryGetValue(star.ReferencedTable, out tableName);
            }

            // The map holds several keys per table, so names are deduplicated by their default
            // form before a second distinct table is treated as ambiguity.
            var resolvedTableNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            SqlName uniqueTableName = null;
            foreach (SqlName factorTableName in factorsByQualifier.Values)
            {
                if (!resolvedTableNames.Add(factorTableName.GetName(NameFormat.Default)))
                {
                    continue;
                }

                if (uniqueTableName != null)
                {
                    tableName = null;
                    return false;
                }

                uniqueTableName = factorTableName;
            }

            tableName = uniqueTableName;
            // An empty map leaves uniqueTableName null, so a bare star over no single-table factor
            // does not resolve.
            return uniqueTableName != null;
        }

        /// <summary>
        /// Matches only the TABLE(FLATTEN(...)) form: a TABLE table function call whose first
        /// argument is a FLATTEN call, with both names compared case-insensitively.
        /// </summary>
        private static bool IsFlattenFactor(SqlTableFactor factor)
        {
            return factor is SqlTableValuedFunctionCall call
                && "TABLE".Equals(call.Name.GetName(NameFormat.Default), StringComparison.OrdinalIgnoreCase)
                && call.ArgumentList.Arguments.Count > 0
                && call.ArgumentList.Arguments.First.GetExpr() is SqlFunctionExpr innerFunction
                && "FLATTEN".Equals(FunctionArgumentUtils.GetFunctionName(innerFunction, NameFormat.FormattedSpecific), StringComparison.OrdinalIgnoreCase);
        }

        private static bool IsBareAsterisk(SqlExpr column)
        {
            // Only an unqualified * counts; t.* is left to the alias-based rewrite.
            return column is ISqlSelectAllColumns all && all.HasAsterisk && string.IsNullOrEmpty(all.ReferencedTable);
        }

        /// <summary>
        /// Returns the same instance when nothing applies, which the caller relies on to detect
        /// changes. An unqualified COLUMN_VALUE becomes VALUE whenever any FLATTEN source is
        /// present, whatever its alias.
        /// </summary>
        private static SqlExpr RewriteFlattenColumn(SqlExpr column, HashSet<string> flattenAliases)
        {
            // Unqualified COLUMN_VALUE -> VALUE.
            if (column is SqlSingleNameExpr single
                && FlattenColumnValueName.Equals(single.GetName(NameFormat.Default), StringComparison.OrdinalIgnoreCase))
            {
                return Sql.SingleNameExpr("VALUE");
            }

            if (column is not SqlQualifiedNameExpr qualified)
            {
                return column;
            }

            // Both parts use the FormattedSpecific format, the same one used to collect the
            // FLATTEN aliases, so the lookup compares like with like.
            string qualifier = qualified.GetLeftPart()?.GetName(NameFormat.FormattedSpecific);
            string rightName = qualified.GetRightPart()?.GetName(NameFormat.FormattedSpecific);
            if (qualifier == null || rightName == null || !flattenAliases.Contains(qualifier))
            {
                return column;
            }

            var valueExpr = Sql.QualifiedNameExpr(Sql.SingleNameExpr(qualifier), Sql.SingleNameExpr("VALUE"));
            if (FlattenColumnValueName.Equals(rightName, StringComparison.OrdinalIgnoreCase))
            {
                return valueExpr;
            }

            // A column other than COLUMN_VALUE keeps its old name as alias, so consumers that read
            // t.x still find x.
            return Sql.ExprAlias(valueExpr, Sql.AsClause(Sql.SimpleName(rightName), aas: true));
        }

        /// <summary>
        /// Appends one key/value pair to OBJECT_CONSTRUCT's arguments. The key is the upper-cased
        /// fieldName, or the expression's name when fieldName is null. For a date-typed column the
        /// value becomes a cast text such as hire_date::&lt;TYPE&gt; built as a single name;
        /// otherwise the value is the column expression itself.
        /// </summary>
        private static void AddArgumentObjectConstruct(OraToSnowContext ctx, List<SqlArgumentBase> objectConstructArguments, SqlExpr originalColumn, string fieldName = null)
        {
            var columnName = CommonUtils.GetExprName(originalColumn, true) ?? string.Empty;
            bool isDate = OraDataTypesConversionUtils.IsColumnDateType(columnName, ctx, out var snowflakeDatatype);
            objectConstructArguments.Add(Sql.Argument(Sql.LiteralExpr((fieldName ?? columnName).ToUpper())));
            if (isDate && snowflakeDatatype != null)
            {
                objectConstructArguments.Add(Sql.Argument(Sql.SingleNameExpr(columnName + "::" + snowflakeDatatype.ToString().ToUpper())));
            }
            else
            {
                objectConstructArguments.Add(Sql.Argument(originalColumn));
            }
        }

        private void TransformNonAnsiOuterJoin(
            OraSelectBody node,
            OraToSnowContext ctx,
            ref SqlWhereClause whereValue,
            ref SqlFromClause fromValue)
        {
            // No outer join data for this context means no Oracle-style outer joins need
            // rewriting.
            JoinTablesData outerJoinData = SelectOuterJoinTransformationUtils.GetOuterJoinData(ctx);

            if (outerJoinData == null)
            {
                return;
            }

            bool shouldConvertToAnsi = outerJoinData.ShouldConvertJoinsToAnsiSyntax();
            // The rewrite runs only when the joins must become ANSI syntax and the source has a
            // WHERE clause, since that is where (+) predicates live.
            if (shouldConvertToAnsi && node.WhereClause != null)
            {
                SelectOuterJoinTransformationUtils.ObtainWhereFromValues(
                    node,
                    ctx,
                    ref whereValue,
                    ref fromValue
                );
            }
        }

        /// <summary>
        /// Reports built-in view or table use from two decorations: the unsupported name seen in
        /// the source and the name actually used. Mapped dictionary views in an unsupported shape
        /// replace the general issue with an alias issue.
        /// </summary>
        private void HandleBuiltInViewOrTableEwi(SqlSelectBody result, OraToSnowContext ctx)
        {
            var original = (OraSelectBody)ctx.OriginalNode;
            var originalBuiltInName = original.GetDecorationUnsupportedBuiltInViewOrTable(ctx.ItemInstance);
            var usedBuiltInName = original.GetDecorationUsedBuiltInViewOrTable(ctx.ItemInstance);
            // True only for a mapped tables-dictionary view queried with a star or over
            // USER_SEGMENTS; for these the general issue for the source name is suppressed.
            bool isUnsupportedTablesDictionaryView = !string.IsNullOrEmpty(usedBuiltInName)
                && OraSystemCatalogMapper.Instance.EquivalenceMapping.ContainsKey(usedBuiltInName)
                && OraSystemCatalogMapper.IsTablesDictionaryView(usedBuiltInName)
                && HasUnsupportedTablesDictionaryShape(original);

            if (!string.IsNullOrEmpty(originalBuiltInName) && !isUnsupportedTablesDictionaryView)
            {
                EwiProcessor.AddEwiDecoration(result, ctx,
                    SelectBuiltInViewOrTableIssue(originalBuiltInName),
                    args: originalBuiltInName);
            }

            // When no other name was used, or it equals the source name, the issue above already
            // covers it.
            if (string.IsNullOrEmpty(usedBuiltInName) || string.Equals(usedBuiltInName, originalBuiltInName, StringComparison.OrdinalIgnoreCase))
            {
                return;
            }

            // A mapped used name is reported only in the unsupported dictionary shape; an unmapped
            // name gets the issue chosen from its name.
            if (OraSystemCatalogMapper.Instance.EquivalenceMapping.ContainsKey(usedBuiltInName))
            {
                if (isUnsupportedTablesDictionaryView)
                {
                    EwiProcessor.AddEwiDecoration(result, ctx,
                        IssueName.BuiltInViewOrTableAlias,
                        args: usedBuiltInName);
                }
            }
            else
            {
                EwiProcessor.AddEwiDecoration(result, ctx,
                    SelectBuiltInViewOrTableIssue(usedBuiltInName),
                    args: usedBuiltInName);
            }
        }

        private static bool HasUnsupportedTablesDictionaryShape(OraSelectBody original)
        {
            // Any star, bare or qualified, or a reference to USER_SEGMENTS makes the dictionary
            // translation unsupported.
            return original.Columns.Any(column => column is ISqlSelectAllColumns all && all.HasAsterisk)
                || QueriesUserSegments(original);
        }

        private static bool QueriesUserSegments(OraSelectBody original)
        {
            return original.FromClause.Tables.Any(ReferencesUserSegments);
        }

        private static bool ReferencesUserSegments(SqlFromElement element)
        {
            // Recurses through joins: a plain name reference is compared with delimiters stripped,
            // a joined table checks its first reference, and the second reference is checked only
            // for natural qualified joins that have one. Any other element counts as no match.
            return element switch
            {
                OraNameObjectReference objectReference => CommonUtils.StripIdentifierDelimiters(
                    objectReference.Name.GetName(NameFormat.FormattedSpecific)).Equals(UserSegmentsView, StringComparison.OrdinalIgnoreCase),
                SqlJoinedTable { Join: var join } joinedTable
                    =>  ReferencesUserSegments(joinedTable.TableReference)
                        || join is SqlNaturalQualifiedJoin { TableReference2.HasValue: true, TableReference2.Value: var joinedReference } && ReferencesUserSegments(joinedReference),
                _ => false,
            };
        }

        /// <summary>
        /// For a tables-dictionary view, restricts rows to TABLE_TYPE = 'BASE TABLE'; for
        /// USER_TABLES it also adds TABLE_SCHEMA equal to the schema from
        /// BuildUserTablesSchemaValue. Other queries keep their WHERE clause.
        /// </summary>
        private static SqlWhereClause ApplyTablesDictionaryFilters(OraSelectBody original, SqlWhereClause whereClause, OraToSnowContext ctx)
        {
            var usedBuiltInName = original.GetDecorationUsedBuiltInViewOrTable(ctx.ItemInstance);
            if (string.IsNullOrEmpty(usedBuiltInName)
                || !OraSystemCatalogMapper.IsTablesDictionaryView(usedBuiltInName))
            {
                return whereClause;
            }

            var baseTableOnlyPredicate = Sql.Eql(
                Sql.SingleNameExpr("TABLE_TYPE"),
                Sql.LiteralExpr("BASE TABLE")
            );
            // The existing WHERE, which may be null, is merged with the base-table predicate
            // before the schema predicate is added with AND.
            SqlExpr predicate = WhereClauseMerger.MergeCondition(whereClause, baseTableOnlyPredicate);
            if (usedBuiltInName.Equals(UserTablesView, StringComparison.OrdinalIgnoreCase))
            {
                predicate = Sql.And(predicate, BuildCurrentSchemaPredicate(original, ctx));
            }

            return Sql.WhereClause(predicate);
        }

        internal static SqlExpr BuildCurrentSchemaPredicate(OraSelectBody original, OraToSnowContext ctx)
        {
            return Sql.Eql(
                Sql.SingleNameExpr("TABLE_SCHEMA"),
                BuildUserTablesSchemaValue(original, ctx)
            );
        }

        /// <summary>
        /// A schema known at conversion time becomes a string literal; otherwise CURRENT_SCHEMA()
        /// lets Snowflake decide at run time.
        /// </summary>
        private static SqlExpr BuildUserTablesSchemaValue(OraSelectBody original, OraToSnowContext ctx)
        {
            if (TryGetEnclosingSchema(original, ctx, out string schema))
            {
                return Sql.LiteralExpr(schema);
            }

            return Sql.FunctionExpr(Sql.SingleNameExpr("CURRENT_SCHEMA"));
        }

        private static bool TryGetEnclosingSchema(OraSelectBody original, OraToSnowContext ctx, out string schema)
        {
            // Sources are tried in order: the view's enclosing-schema decoration, then the
            // context's implicit schema, each canonicalized before the empty test.
            schema = original?.GetBuiltInViewEnclosingSchema(ctx.ItemInstance) ?? string.Empty;
            if (string.IsNullOrEmpty(schema))
            {
                schema = ctx.CurrentImplicitSchema;
            }

            schema = SnowflakeIdentifierComparer.Canonicalize(schema);
            if (!string.IsNullOrEmpty(schema))
            {
                return true;
            }

            // Falls back to the enclosing routine, checking a CREATE FUNCTION before a CREATE
            // PROCEDURE. Only a dotted name yields a schema, so CREATE PROCEDURE hr.p gives hr
            // while an unqualified p gives none.
            SqlName routineName = ctx.GetParents().FirstOfType<SqlCreateFunction>(ctx)?.SchemaQualifiedRoutineName
                ?? ctx.GetParents().FirstOfType<SqlCreateProcedure>(ctx)?.SchemaQualifiedRoutineName;
            if (routineName is not SqlDotName qualifiedName)
            {
                return false;
            }

            schema = SnowflakeIdentifierComparer.Canonicalize(qualifiedName.Left.GetName(NameFormat.Default));
            return !string.IsNullOrEmpty(schema);
        }

        /// <summary>
        /// Picks the issue for a built-in view by priority: tables-dictionary views first, then
        /// partition metadata, then scheduler metadata, else the general issue. ALL_TAB_PARTITIONS
        /// and USER_TAB_SUBPARTITIONS match the partition check, and DBA_SCHEDULER_JOBS the
        /// scheduler check.
        /// </summary>
        internal static IssueName SelectBuiltInViewOrTableIssue(string name)
        {
            // Delimiters are stripped and the name upper-cased first, so "user_tables" and
            // USER_TABLES map to the same issue.
            string normalized = CommonUtils.StripIdentifierDelimiters(name ?? string.Empty).ToUpperInvariant();
            if (OraSystemCatalogMapper.IsTablesDictionaryView(normalized))
            {
                return IssueName.ViewTablesDictionaryViewPartiallyApproximated;
            }

            if (normalized.Contains(TabPartitionFragment) || normalized.Contains(TabSubpartitionFragment))
            {
                return IssueName.ViewPartitionMetadataUnsupported;
            }

            if (normalized.Contains(SchedulerFragment))
            {
                return IssueName.ViewSchedulerMetadataUnsupported;
            }

            return IssueName.BuiltInViewOrTableUsed;
        }

        private bool TryBuildVTimerTranslation(
            OraToSnowContext ctx,
            out Sequence<SqlExpr, SqlComma> columns,
            out SqlFromClause dualFrom)
        {
            // Both outputs are null whenever the method returns false.
            columns = null;
            dualFrom = null;

            var original = (OraSelectBody)ctx.OriginalNode;
            var builtInView = original.GetDecorationUsedBuiltInViewOrTable(ctx.ItemInstance);
            // The used view must be V$TIMER after delimiter stripping, compared
            // case-insensitively.
            if (string.IsNullOrEmpty(builtInView)
                || !CommonUtils.StripIdentifierDelimiters(builtInView).Equals(VTimerView, StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            var sourceColumns = original.Columns;
            // Exactly one projected column, HSECS optionally aliased, over a bare V$TIMER source;
            // anything else keeps the normal conversion path.
            if (sourceColumns.Count != 1
                || !TryGetHsecsAlias(sourceColumns[0], out var columnAlias)
                || !IsBareVTimerProjection(original))
            {
                return false;
            }

            var epochMillis = BuildHsecsCentisecondsExpr();

            SqlExpr translated = epochMillis;
            // An alias from the source projection is kept; without one the expression is emitted
            // unaliased.
            if (columnAlias != null)
            {
                translated = Sql.ExprAlias(translated, columnAlias);
            }

            columns = new List<SqlExpr> { translated };
            // DUAL replaces the view, since the value now comes only from CURRENT_TIMESTAMP.
            dualFrom = Sql.FromClause(true, Sequence.Create<SqlFromElement, SqlComma>(
                Sql.TableOrQueryFactor(Sql.SimpleName(DualTable)))
            );
            return true;
        }

        /// <summary>
        /// Returns true for HSECS with or without an alias; alias stays null when none is given.
        /// SELECT hsecs t yields alias t.
        /// </summary>
        private static bool TryGetHsecsAlias(SqlExpr column, out SqlAsClause alias)
        {
            alias = null;
            SqlExpr expr = column;
            if (column is SqlExprAlias exprAlias && exprAlias.Alias.HasValue)
            {
                alias = exprAlias.Alias.Value;
                expr = exprAlias.Expr;
            }

            string columnName = CommonUtils.GetExprName(expr, true);
            return columnName != null
                && CommonUtils.StripIdentifierDelimiters(columnName).Equals(HsecsColumn, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Requires a single non-join FROM element and no WHERE, GROUP BY, HAVING, hierarchical,
        /// MODEL or ORDER BY clause; INTO is not tested, so SELECT hsecs INTO v still qualifies.
        /// </summary>
        private static bool IsBareVTimerProjection(OraSelectBody node)
        {
            var from = node.FromClause;
            return from?.Tables is { Count: 1 }
                && from.Tables[0] is not SqlJoinedTable
                && node.WhereClause == null
                && node.GroupByClause == null
                && node.HavingClause == null
                && node.HierarchicalClause == null
                && node.ModelClause == null
                && node.OrderByClause == null;
        }

        /// <summary>
        /// Produces FLOOR(DATE_PART(EPOCH_MILLISECOND, CURRENT_TIMESTAMP()) / 10). For 123457 ms
        /// this is 12345.7, floored to 12345 hundredths of a second.
        /// </summary>
        private static SqlExpr BuildHsecsCentisecondsExpr()
        {
            var elapsedMillis = Sql.FunctionExpr(
                Sql.SingleNameExpr("DATE_PART"),
                Sql.ArgumentList(new List<SqlArgumentBase>
                {
                    Sql.Argument(Sql.SingleNameExpr("EPOCH_MILLISECOND")),
                    Sql.Argument(Sql.FunctionExpr(Sql.SingleNameExpr("CURRENT_TIMESTAMP")))
                })
            );
            var elapsedCentiseconds = Sql.Div(
                elapsedMillis,
                Sql.SignedNumericLiteral(CentisecondsPerMillisecond)
            );

            return Sql.FunctionExpr(
                Sql.SingleNameExpr("FLOOR"),
                Sql.ArgumentList(new List<SqlArgumentBase> { Sql.Argument(elapsedCentiseconds) })
            );
        }

        /// <summary>
        /// Only top-level table-or-query factors are resolved through the symbol table; erroneous
        /// elements are skipped and factors inside joins are not inspected.
        /// </summary>
        private bool RefersTableWithCustomType(OraSelectBody node, OraToSnowContext ctx)
        {
            var fromClause = node.FromClause;
            
            if (fromClause?.Tables == null) return false;

            foreach (var fromElement in fromClause.Tables)
            {
                if (fromElement.IsError) continue;

                if (fromElement is SqlTableOrQueryFactor tableFactor &&
                    ctx.SymbolResolver.GetSymbol<ISqlQualifiedSymbol>(tableFactor.TableOrQuery.GetName(NameFormat.Default)) is ITableSymbol tableSymbol)
                {
                    // Check if table has custom type columns
                    if (OraCustomTypeUsageTransformationUtils.IsTableWithCustomType(tableSymbol))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        private Sequence<SqlExpr, SqlComma> ProcessColumnsWithCustomTypes(
            OraSelectBody node, 
            OraToSnowContext ctx)
        {
            var columns = new List<SqlExpr>();
            // With an INTO clause, custom-type columns stay whole instead of being expanded into
            // their attributes.
            bool isIntoColumn = node.IntoClause != null;
            
            // Replaced columns are paired with the original ones, since some of the columns can be replaced
            var originalColumns = (ctx.OriginalNode is OraSelectBody originalNode)?
                originalNode.Columns : node.Columns;

            foreach (var columnPair in node.Columns.Zip(originalColumns, (replaced, original) => new 
                {
                    Replaced = replaced,
                    Original = original
                }))
            {
                if (TryBuildAdtAttributeColumn(
                        columnPair.Replaced, columnPair.Original, ctx, out var attributeColumn))
                {
                    // A projection of a navigated ADT attribute (e.g. dept.address.city) reads the
                    // attribute instead of expanding the type's columns.
                    columns.Add(attributeColumn);
                    continue;
                }

                // Only plain name columns are candidates for expansion; any other expression is
                // emitted unchanged.
                if (columnPair.Replaced is SqlExprName exprName)
                {
                    var symbol = ctx.SymbolResolver.GetSymbol(
                        SqlSymbolKeyFactory.Instance.CreateKey(exprName.GetName(NameFormat.Default))
                    );
                    var expandedColumns = new List<SqlExpr>();
                    ExtractColumnsFromSymbol(
                        ctx, expandedColumns, columnPair.Replaced, columnPair.Original, exprName, symbol, isIntoColumn);

                    // An empty expansion happens when the name resolves to a symbol other than a
                    // column; the column is then kept and annotated instead of disappearing.
                    if (expandedColumns.Count == 0)
                    {
                        EwiProcessor.AddEwiDecoration(
                            columnPair.Replaced,
                            columnPair.Original,
                            ctx,
                            IssueName.SelectCustomTypeColumnNoExpansion,
                            CommentPos.After,
                            args: exprName.GetName(NameFormat.Default)
                        );
                        expandedColumns.Add(columnPair.Replaced);
                    }

                    columns.AddRange(expandedColumns);
                }
                else
                {
                    columns.Add(columnPair.Replaced);
                }
            }

            return Sequence.Create<SqlExpr, SqlComma>(columns);
        }

        // A dotted projection resolving to an ADT attribute (h.info.visual.color,
        // dept.address.city) reads the attribute instead of the expanded type columns.
        private static bool TryBuildAdtAttributeColumn(
            SqlExpr replaced, SqlExpr original, OraToSnowContext ctx, out SqlExpr attributeColumn)
        {
            // The out value defaults to the replaced column, so callers always receive a usable
            // expression.
            attributeColumn = replaced;
            // Aliases are peeled from both forms, and both must be member access chains for an
            // attribute read to apply.
            SqlExpr replacedExpr = replaced is SqlExprAlias replacedAlias ? replacedAlias.Expr : replaced;
            SqlExpr originalExpr = original is SqlExprAlias originalAlias ? originalAlias.Expr : original;
            if (replacedExpr is not SqlMemberAccessExpr replacedMemberAccess
                || originalExpr is not SqlMemberAccessExpr originalMemberAccess)
            {
                return false;
            }

            if (!OraCustomTypeUsageTransformationUtils.TryBuildAdtColumnAttributeRead(
                    replacedMemberAccess, originalMemberAccess, ctx, out SqlExpr builtColumn)
                || builtColumn == null)
            {
                return false;
            }

            // Keep the projection's alias.
            attributeColumn = replaced is SqlExprAlias projAlias && projAlias.Alias.HasValue
                ? Sql.ExprAlias(builtColumn, projAlias.Alias.Value)
                : builtColumn;
            return true;
        }

        /// <summary>
        /// Outcomes by symbol: none gives a SelectSymbolNotFound issue and keeps the column; a
        /// column of user-defined type is expanded into its type's columns unless kept whole; any
        /// other column symbol is kept; any other symbol adds nothing.
        /// </summary>
        private void ExtractColumnsFromSymbol(OraToSnowContext ctx, List<SqlExpr> columnExpressions, SqlExpr column, SqlExpr originalColumn, SqlExprName exprName, ISymbol expressionSymbol, bool keepCustomTypeColumnsWhole = false)
        {
            if (expressionSymbol == null)
            {
                EwiProcessor.AddEwiDecoration(column, originalColumn, ctx, IssueName.SelectSymbolNotFound);
                columnExpressions.Add(column);
                return;
            }

            if (expressionSymbol is ColumnSymbol columnSymbol)
            {
                if (columnSymbol.Type is SqlUserDefinedSymbolType adtColumn
                    && !keepCustomTypeColumnsWhole)
                {
                    OraCustomTypeUsageTransformationUtils.AddColumnsFromType(ctx, EwiProcessor, columnExpressions, adtColumn.Name, exprName, exprName);
                }
                else
                {
                    columnExpressions.Add(column);
                }
            }
        }

        /// <summary>
        /// Applies at most one strategy, in priority order: cursor record for the outermost cursor
        /// FOR loop query, custom-type expansion, aliases for computed columns, then a record or
        /// %ROWTYPE INTO target. Otherwise the columns stay as they are. All three tests are
        /// evaluated before the choice.
        /// </summary>
        private Sequence<SqlExpr, SqlComma> ProcessColumns(OraSelectBody node, OraToSnowContext ctx)
        {
            bool usesCustomType = RefersTableWithCustomType(node, ctx);

            bool isTargetingRecordOrRowType = IsTargetRecordOrRowType(node.IntoClause, ctx, out ISqlSymbolType targetSymbol);

            // The alias decoration is read from the source node when it is an ICompound, else from
            // the current node.
            bool hasNoColumnAliases = OraDecorations.ShouldAnalyzeColumnsAliases(ctx.OriginalNode as ICompound ?? node, ctx.ItemInstance);

            if (ctx.IsInCursorForLoop && selectCount == 0)
            {
                return ProcessColumnsWithObjectConstruct(node, ctx);
            }
            if (usesCustomType)
            {
                return ProcessColumnsWithCustomTypes(node, ctx);
            }
            if (hasNoColumnAliases)
            {
                return ProcessColumnsWithNoColumnAliases(node, ctx);
            }
            if (isTargetingRecordOrRowType)
            {
                return ProcessColumnsWithStructuredTypeTarget(node, ctx, targetSymbol);
            }

            return node.Columns;
        }

        private bool IsTargetRecordOrRowType(SqlInto intoClause, OraToSnowContext ctx, out ISqlSymbolType targetSymbol)
        {
            // Only a single INTO target can be a record; SELECT a, b INTO x, y targets scalars.
            if (intoClause != null && intoClause.Arguments?.Count == 1)
            {
                return OraRecordsUtils.IsExprRecordOrRowType(intoClause.Arguments[0], ctx.SymbolResolver, out targetSymbol);
            }

            targetSymbol = null;
            return false;
        }

        /// <summary>
        /// Collapses the projection into one OBJECT_CONSTRUCT column aliased sc_cursor_record.
        /// SELECT id, name becomes OBJECT_CONSTRUCT('ID', id, 'NAME', name) AS sc_cursor_record,
        /// and a key conflict is reported on the expression.
        /// </summary>
        private Sequence<SqlExpr, SqlComma> ProcessColumnsWithObjectConstruct(OraSelectBody node,
            OraToSnowContext ctx)
        {
            var columnsArgument = this.BuildColumnsStructured(node, ctx, isForCursorLoop: true, out var hasRecordKeyConflict);

            var objectConstructExpression = Sql.FunctionExpr(
                Sql.SingleNameExpr("OBJECT_CONSTRUCT"),
                Sql.ArgumentList(columnsArgument)
            );

            if (hasRecordKeyConflict)
            {
                EwiProcessor.AddEwiDecoration(objectConstructExpression, ctx, IssueName.RecordModeKeyConflict);
            }

            var columnExpressionAlias = Sql.ExprAlias(
                objectConstructExpression,
                Sql.AsClause(Sql.SimpleName(CursorRecord))
            );

            return new List<SqlExpr> { columnExpressionAlias };
        }

        private Sequence<SqlExpr, SqlComma> ProcessColumnsWithStructuredTypeTarget(OraSelectBody node,
            OraToSnowContext ctx, ISqlSymbolType symbol)
        {
            // Keys come from the target record's fields; the result carries no alias, unlike the
            // cursor record form.
            var structuredColumnsArgument = this.BuildColumnsStructured(node, ctx, isForCursorLoop: false, out _, symbol);
            
            var objectConstructExpression = Sql.FunctionExpr(
                Sql.SingleNameExpr("OBJECT_CONSTRUCT"),
                Sql.ArgumentList(structuredColumnsArgument)
            );

            return new List<SqlExpr> { objectConstructExpression };
        }

        // Builds the OBJECT_CONSTRUCT arguments for INTO-structured SELECTs: each value is preceded
        // by its key, taken from the cursor record field names in a cursor FOR loop and from the
        // target record's field names otherwise.
        private List<SqlArgumentBase> BuildColumnsStructured(OraSelectBody node, OraToSnowContext ctx,
            bool isForCursorLoop, out bool hasRecordKeyConflict, ISqlSymbolType symbol = null)
        {
            // These are the node's current, possibly rewritten columns, despite the variable name.
            var originalColumns = node.Columns;
            var structuredColumnsArgument = new List<SqlArgumentBase>();
            hasRecordKeyConflict = false;

            // Optimization: if the columns are a single * (Star), directly return it without iterating over fields / record members
            if (originalColumns.Count == 1 && originalColumns[0] is SqlSingleNameExpr sqlSingleNameExpr && sqlSingleNameExpr.GetName(NameFormat.Default) == "*")
            {
                // The star is passed through alone, so OBJECT_CONSTRUCT(*) builds its keys from
                // the row itself.
                structuredColumnsArgument.Add(Sql.Argument(sqlSingleNameExpr));
            }
            // Likewise, a cursor FOR loop selecting 'alias.*' as its single item passes it through.
            else if (isForCursorLoop && originalColumns.Count == 1
                && originalColumns[0] is SqlQualifiedAsterisk qualifiedAsterisk)
            {
                structuredColumnsArgument.Add(Sql.Argument(qualifiedAsterisk));
            }
            else
            {
                int index = 0;
                if (isForCursorLoop)
                {
                    // fieldNames may be null, in which case each key falls back to the
                    // expression's own name inside AddArgumentObjectConstruct.
                    var fieldNames = GetCursorRecordFieldNames(originalColumns, ctx, out hasRecordKeyConflict);

                    for (; index < originalColumns.Count; index++)
                    {
                        var originalColumnExpr = GetOriginalColumnExpression(originalColumns, index, ctx);
                        AddArgumentObjectConstruct(ctx, structuredColumnsArgument, originalColumnExpr, fieldNames?[index]);
                    }
                }
                else
                {
                    // Pairs record fields with columns by position; fields beyond the projection
                    // get NULL. Record (a, b, c) with SELECT x, y gives 'A', x, 'B', y, 'C', NULL.
                    var recordFieldNames = OraRecordsUtils.GetRecordFieldNames(symbol, ctx.SymbolResolver, ctx.CurrentImplicitSchema);
                    foreach (var recordFieldNameStr in recordFieldNames)
                    {
                        var originalColumnExpr = GetOriginalColumnExpression(originalColumns, index++, ctx);
                        structuredColumnsArgument.Add(Sql.Argument(Sql.LiteralExpr(recordFieldNameStr.ToUpper())));
                        structuredColumnsArgument.Add(Sql.Argument(originalColumnExpr));
                    }
                }
            }

            return structuredColumnsArgument;
        }

        // Field names for the cursor record: the names of the original projection, or the declared
        // record field names when they are consistent with it. Returns null when no names apply and
        // reports a conflict when the declared names cannot be used.
        private static System.Collections.Generic.IReadOnlyList<string> GetCursorRecordFieldNames(
            Sequence<SqlExpr, SqlComma> columns, OraToSnowContext ctx, out bool hasConflict)
        {
            // Names are taken from the source columns when the counts match, so they reflect the
            // text as written before earlier rewrites.
            hasConflict = false;
            var originalColumns = columns;
            if (ctx.OriginalNode is OraSelectBody originalNode
                && originalNode.Columns.Count == columns.Count)
            {
                originalColumns = originalNode.Columns;
            }
            var actual = originalColumns
                .Select(column => GetCursorRecordFieldName(column, ctx))
                .ToList();

            var declared = ctx.CursorFetchRecordFieldNames;
            // Without declared record fields, the projection's own names are the keys.
            if (declared == null)
            {
                return actual;
            }

            OraCursorFetchRecordFlags flags = ctx.CursorFetchRecordFlags;
            // A cursor loop record that has no parameter symbols is reported as a conflict and
            // falls back to expression names.
            if (flags.HasFlag(OraCursorFetchRecordFlags.CursorLoop)
                && (ctx.ParameterSymbols == null || ctx.ParameterSymbols.Count <= 0))
            {
                hasConflict = true;
                return null;
            }

            // Unresolved declarations give no names but no conflict either.
            if (flags.HasFlag(OraCursorFetchRecordFlags.Unresolved))
            {
                return null;
            }

            // Declared names are used only when their count equals the column count, no conflict
            // flag is set, and for cursor-shaped records the keys match the projection's.
            if (declared.Count != columns.Count || flags.HasFlag(OraCursorFetchRecordFlags.Conflict) ||
                (flags.HasFlag(OraCursorFetchRecordFlags.CursorShape) && !OraRecordsUtils.HaveSameRecordFieldKeys(actual, declared)))
            {
                hasConflict = true;
                return null;
            }

            return declared;
        }

        /// <summary>
        /// Stars have no field name and return null. Otherwise the alias or expression name is
        /// used, with double quotes trimmed. Unnamed expressions use their printed text with all
        /// whitespace removed, so sal * 12 becomes sal*12.
        /// </summary>
        private static string GetCursorRecordFieldName(SqlExpr sourceColumn, OraToSnowContext ctx)
        {
            if (sourceColumn is ISqlSelectAllColumns all && all.HasAsterisk)
            {
                return null;
            }

            var fieldName = sourceColumn is SqlExprAlias aliased && aliased.Alias.HasValue
                ? aliased.Alias.Value.Name.GetName(NameFormat.FormattedSpecific)
                : CommonUtils.GetExprName(sourceColumn, true);
            if (!string.IsNullOrEmpty(fieldName))
            {
                return fieldName.Trim('"');
            }

            string text = CommonUtils.PrettyPrint(sourceColumn, ctx.CurrentFileLocator);
            return WhitespaceRegex.Replace(text, string.Empty);
        }

        private SqlExpr GetOriginalColumnExpression(Sequence<SqlExpr, SqlComma> originalColumns, int index, OraToSnowContext ctx)
        {
            // An index past the projection yields a NULL literal, which lets record fields
            // outnumber the selected columns.
            if (index >= originalColumns.Count)
            {
                return Sql.LiteralExpr(Sql.Literal(LiteralValue.Null));
            }

            // The alias is dropped because OBJECT_CONSTRUCT receives the key separately.
            if (originalColumns[index] is SqlExprAlias exprAlias && exprAlias.Alias.HasValue)
            {
                return exprAlias.Expr;
            }

            return originalColumns[index];
        }

        /// <summary>
        /// Gives each unaliased computed column a quoted alias equal to its source text, so sal + 1
        /// becomes the rewritten expression AS "sal + 1". A missing source node or a column count
        /// mismatch leaves the columns unchanged.
        /// </summary>
        private Sequence<SqlExpr, SqlComma> ProcessColumnsWithNoColumnAliases(OraSelectBody node, OraToSnowContext ctx)
        {
            if (!(ctx.OriginalNode is OraSelectBody originalNode))
            {
                return node.Columns;
            }

            var originalColumns = originalNode.Columns;
            var columns = node.Columns;

            if (columns.Count != originalColumns.Count)
            {
                return node.Columns;
            }

            var modifiedColumns = new List<SqlExpr>();
            for (int i = 0; i < originalColumns.Count; i++)
            {
                if (HasCalculationOperation(originalColumns[i]) && !(originalColumns[i] is SqlExprAlias))
                {
                    string columnText = CommonUtils.PrettyPrint(originalColumns[i], ctx.CurrentFileLocator);
                    columnText = "\"" + columnText + "\"";
                    var modifiedColumn = Sql.ExprAlias(columns[i], Sql.AsClause(Sql.SimpleName(columnText)));
                    modifiedColumns.Add(modifiedColumn);
                }
                else
                {
                    modifiedColumns.Add(columns[i]);
                }
            }

            return modifiedColumns;
        }

        private bool HasCalculationOperation(SqlExpr expr)
        {
            // Parentheses are unwrapped through their first inner expression, so (a + b) counts
            // like a + b.
            if (expr is SqlParenthesizedExpr sqlParenthesizedExpr)
            {
                return HasCalculationOperation(sqlParenthesizedExpr.Expr.First);
            }

            // Arithmetic, concatenation and any function call count as computed; plain names and
            // literals do not.
            return expr is SqlPlus || expr is SqlMinus || expr is SqlMult || expr is SqlDiv
                || expr is SqlFunctionExpr || expr is SqlConcatenation;
        }

        /// <summary>
        /// Shared compiled pattern used to remove every whitespace run from printed column text in
        /// GetCursorRecordFieldName.
        /// </summary>
        private static readonly System.Text.RegularExpressions.Regex WhitespaceRegex = new(@"\s+", RegexOptions.Compiled);
    }
}
