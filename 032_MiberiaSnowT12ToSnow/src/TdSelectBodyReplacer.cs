/*
 * Rewrites each Teradata-dialect SELECT body in the tree into its Snowflake form. BeforeChildren
 * pushes a per-query context and fills it with facts about the FROM clause: source qualifiers, DBC
 * catalog references, the enclosing derived-table alias and SELECT INTO targets. NewNode then
 * either swaps an error-table read for a table-function lookup or runs a fixed chain of rewrites
 * over the body. That chain covers comma comments, case sensitivity, alias references, EXPAND ON,
 * RESET WHEN, and SAMPLE or TOP turned into LIMIT. NewNode pops the context on both of its return
 * paths, so the push and pop stay paired; AfterChildren separately clears the numeric literals
 * collected for the SELECT.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Enums;
using Miberia.Snow.Common.Utils;
using Miberia.Snow.Issues;
using Miberia.Snow.T12ToSnow.Utilities;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// Registered through MEF composition under this contract name as an IExtensibleAstDelegate, so
    /// instances come from the container with their helpers injected by the importing constructor.
    /// </summary>
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdSelectBodyReplacer : TdSingleReplaceAstDelegate<SqlSelectBody, SqlSelectBody, T12ToSnowReplacerContext>
    {
        /// <summary>
        /// Used per projected column in PreserveCommasComments, paired with the case sensitivity
        /// recorded for that column position.
        /// </summary>
        readonly Utilities.TdSessionModeHelpers.TdCaseSensitivityReplacerHelper caseSensitivityReplacerHelper;
        /// <summary>
        /// Decides whether a FROM table is an error table and, if so, which base table it belongs
        /// to.
        /// </summary>
        readonly ErrorTableNamesRegistry errorTableRegistry;
        /// <summary>
        /// Supplies the Snowflake LIMIT derived from a Teradata SAMPLE clause, including the
        /// variant that sits beside QUALIFY.
        /// </summary>
        readonly ISampleClause sampleClause;
        /// <summary>
        /// The helpers from here down are imported with AllowDefault, so composition leaves them
        /// null when no export matches; BeforeChildren and NewNode call into them without checking,
        /// so a working composition has to provide them.
        /// </summary>
        readonly internal IAddInformationToSelectColumnsHelper AddInformationToSelectColumnsHelper;
        readonly internal IExpandOnHelper ExpandOnHelper;
        readonly internal IKnownTableNamesHelper KnownTableNamesHelper;
        readonly internal IQueryColumnCollectionHelper QueryColumnHelper;
        readonly internal IResetWhenHelper ResetWhenHelper;
        readonly internal ISelectBodyEmitterHelper SelectBodyEmitterHelper;

        [ImportingConstructor]
        public TdSelectBodyReplacer(
            Utilities.TdSessionModeHelpers.TdCaseSensitivityReplacerHelper caseSensitivityReplacerHelper,
            ErrorTableNamesRegistry errorTableRegistry,
            ISampleClause sampleClause,
            [Import(AllowDefault = true)] IAddInformationToSelectColumnsHelper addInformationToSelectColumnsHelper,
            [Import(AllowDefault = true)] IExpandOnHelper expandOnHelper,
            [Import(AllowDefault = true)] IKnownTableNamesHelper knownTableNamesHelper,
            [Import(AllowDefault = true)] IQueryColumnCollectionHelper queryColumnHelper,
            [Import(AllowDefault = true)] IResetWhenHelper resetWhenHelper,
            [Import(AllowDefault = true)] ISelectBodyEmitterHelper selectBodyEmitterHelper)
        {
            this.caseSensitivityReplacerHelper = caseSensitivityReplacerHelper;
            this.errorTableRegistry = errorTableRegistry;
            this.sampleClause = sampleClause;
            this.AddInformationToSelectColumnsHelper = addInformationToSelectColumnsHelper;
            this.ExpandOnHelper = expandOnHelper;
            this.KnownTableNamesHelper = knownTableNamesHelper;
            QueryColumnHelper = queryColumnHelper;
            this.ResetWhenHelper = resetWhenHelper;
            SelectBodyEmitterHelper = selectBodyEmitterHelper;
        }

        /// <summary>
        /// Empties the per-SELECT numeric literal list so literals gathered for this body are not
        /// seen when the next SELECT body is handled with the same context.
        /// </summary>
        protected override void AfterChildren(SqlSelectBody node, T12ToSnowReplacerContext ctx)
        {
            ctx.NumericLiteralsInSelect.Clear();
        }

        protected override void BeforeChildren(SqlSelectBody node, T12ToSnowReplacerContext ctx)
        {
            // Capture dynamic SQL table targets before children are processed.
            NoteSelectIntoTargets(node, ctx);

            // Every following step writes through GetQueryContext(), so the push has to come
            // first; the matching PopCurrentQueryContext is in NewNode.
            ctx.AddCurrentQueryContext();
            ctx.GetQueryContext().SourceFromClause = node.FromClause;
            SetDbcReference(node, ctx);
            TdTablesCatalogViewDefinition.Collect(node, ctx);
            // Runs after the context push so the subquery flag and derived-table alias land on
            // this SELECT's own context.
            SetSubqueryContextValues(ctx);
            AddInformationToSelectColumnsHelper.CollectStrtokFunctionInformation(node, ctx);
            KnownTableNamesHelper.AddKnownTableNamesInFromClause(node.FromClause, ctx);
            TdImplicitVolatileFromReferenceCollector.Collect(node, ctx);
        }

        /// <summary>
        /// For each SELECT ... INTO argument that is a plain name, records its quoted name as a
        /// live dynamic SQL target; other argument forms and a missing INTO clause record nothing.
        /// </summary>
        private static void NoteSelectIntoTargets(SqlSelectBody node, T12ToSnowReplacerContext ctx)
        {
            SqlInto into = node.IntoClause;
            if (into == null)
            {
                return;
            }
            foreach (SqlArgumentBase argumentBase in into.Arguments)
            {
                if (argumentBase is SqlArgument arg && arg.Expr is ISqlName nameExpr)
                {
                    ctx.NoteLiveDynamicSqlWriter(nameExpr.GetName(NameFormat.Quotted));
                }
            }
        }

        protected override SqlSelectBody NewNode(SqlSelectBody node, T12ToSnowReplacerContext ctx)
        {
            // Both Try methods assign node to their out value before any check, so on failure the
            // chain below continues on the untouched original body.
            SqlSelectBody result = node;
            // An error-table read is fully rebuilt here and skips every later rewrite, so the
            // context must be popped on this path too.
            if (TryReplaceErrorTableSelect(node, ctx, out result))
            {
                ctx.PopCurrentQueryContext();
                return result;
            }

            if (TryFlattenAntiselectDerivedTable(node, ctx, out result))
            {
                // fall through with the rewritten SelectBody
            }

            // Comments and case sensitivity are only moved when there is at least one projected
            // column.
            result = result.Columns.Any() ? PreserveCommasComments(result, ctx) : result;
            result = TdRenderedNumericAliasSubstituter.Apply(result, ctx);
            result = QueryColumnHelper.ReplaceOutOfScopeAliasReferences(result, ctx);
            result = AddInformationToColumnsIfRequired(ctx, result);
            // The three Emit steps run in this fixed order; each one detects its feature on the
            // original node but builds on the result so far, so earlier rewrites are kept.
            result = EmitSfSelectBodyWithExpandOnFunctionalityIfRequired(node, ctx, result);
            result = EmitSfSelectBodyWithResetWhenFunctionalityIfRequired(node, ctx, result);
            result = EmitSfSelectBodyWithSfLimitIfRequired(node, ctx, result);

            // Runs on the final body, after all rewrites, and only for SELECTs still flagged as
            // subqueries.
            VisitPotentialAliasReferences(result, ctx);
            result = TdStatsVTableLevelRowCountReplacer.Apply(result, ctx, EwiProcessor);
            result = TdRegexpEnclosingSelectRewrites.Apply(result, ctx);
            ctx.PopCurrentQueryContext();
            return result;
        }

        /// <summary>
        /// Moves the comments attached to each comma onto the above-comments of the column at the
        /// same index, then applies that column's recorded case sensitivity, and rebuilds the
        /// column list.
        /// </summary>
        private SqlSelectBody PreserveCommasComments(SqlSelectBody node, T12ToSnowReplacerContext ctx)
        {
            List<SqlExpr> sqlColumns = node.Columns.ToList();
            List<IComment> commentsList = new List<IComment>();
            // caseSensitivities is indexed by column position, so when it is non-empty it must
            // hold an entry for every column.
            List<CaseSensitivityEnum> caseSensitivities = TdDecorations.GetCaseSensitivities(node, ctx.ItemInstance);
            for (int index = 0, count = sqlColumns.Count; index < count; index++)
            {
                // The two-argument indexer returns the comma that belongs to this position, or
                // null when there is none.
                SqlComma columnAfterComma = node.Columns[index, true];
                SqlExpr columnItem = node.Columns[index];

                if (columnAfterComma != null)
                {
                    SqlComma comma = columnAfterComma;
                    // Comments are flattened out of the comma's atoms so they can be reattached as
                    // a plain list.
                    commentsList = NodeCommentsUtils.GetFlatComments(CommentUtils.ExtractAtomComments(comma));
                }

                if (columnItem != null) {
                    columnItem = ProcessCommentsList(commentsList, columnItem, ctx);
                    // The list is reset after each use so a comma's comments go to exactly one
                    // column; when the next comma is null the column gets an empty list.
                    commentsList = new List<IComment>();
                    sqlColumns[index] = caseSensitivities.Count > 0
                        ? caseSensitivityReplacerHelper.ReplaceSingleExpr(columnItem, caseSensitivities[index], ctx)
                        : columnItem;
                }
            }

            // The edited columns are rejoined with commas through ToSeq before the body is copied.
            return node.Copy(startOptions: null, sqlColumns.ToSeq<SqlExpr, SqlComma>(), selectBodyClauses: null, ctx);
        }

        private static SqlExpr ProcessCommentsList(List<IComment> commentsList, SqlExpr item, T12ToSnowReplacerContext ctx)
        {
            // Appends the collected comments to the item's above-comments; an empty list leaves
            // the item's comments unchanged in content.
            return item.ApplyToComments(aboveComments => aboveComments.Add(commentsList), context: ctx);
        }

        /// <summary>
        /// Records every FROM element into the current query context; a body with no FROM clause or
        /// no tables records nothing and leaves every flag unset.
        /// </summary>
        private static void SetDbcReference(SqlSelectBody node, T12ToSnowReplacerContext ctx)
        {
            if (node.FromClause?.Tables == null)
            {
                return;
            }

            foreach (SqlFromElement tableDefinition in node.FromClause.Tables)
            {
                RecordFromElement(tableDefinition, ctx, reachedThroughJoin: false);
            }
        }

        // Visit every table reference in the FROM clause, unwrapping parenthesized
        // join groups and joined-table terms. reachedThroughJoin is true once we
        // have descended into a join.
        private static void RecordFromElement(SqlFromElement element, T12ToSnowReplacerContext ctx, bool reachedThroughJoin)
        {
            // Both sides of a join are visited with the flag set, so even the leftmost table of a
            // join counts as reached through a join.
            if (element is SqlJoinedTable joinedTable)
            {
                RecordFromElement(joinedTable.TableReference, ctx, reachedThroughJoin: true);
                if (joinedTable.Join?.TableReference2 is Option<SqlTableReference> rightReference && rightReference.HasValue)
                {
                    RecordFromElement(rightReference.Value, ctx, reachedThroughJoin: true);
                }
                return;
            }

            // Parentheses only wrap a group, so the incoming flag passes through unchanged.
            if (element is SqlParenthesizedJoinedTable parenthesizedGroup)
            {
                RecordFromElement(parenthesizedGroup.Element, ctx, reachedThroughJoin);
                return;
            }

            if (element == null)
            {
                return;
            }

            // An aliased derived table has no base table: its quoted alias joins SourceQualifiers,
            // and its stripped alias maps to null in QualifierTables.
            if (!element.IsError && element is SqlDerivedTableFactor derivedTable && derivedTable.HasOptionType<SqlAsCorrelationName>())
            {
                string sourceAlias = derivedTable.GetOption<SqlAsCorrelationName>().CorrelationName.Value.GetName(NameFormat.Quotted);
                ctx.GetQueryContext().SourceQualifiers.Add(sourceAlias);
                ctx.GetQueryContext().QualifierTables[CommonUtils.StripIdentifierDelimiters(sourceAlias)] = null;
                return;
            }

            // Error nodes and every other element kind, including unaliased derived tables, only
            // mark the query as having a source outside QualifierTables.
            if (element.IsError || element is not SqlTableOrQueryFactor factor)
            {
                ctx.GetQueryContext().HasSourceOutsideQualifierTables = true;
                return;
            }

            // QualifierTables is keyed by the stripped alias, or by the stripped name when there
            // is no alias, and maps to the last name part. For example FROM db.orders o gives
            // QualifierTables["o"] = "orders". A single-part name matching an enclosing WITH CTE
            // maps to null instead.
            string? objectName = factor.TableOrQuery.Names.LastOrDefault();
            if (objectName != null)
            {
                string lastName = CommonUtils.StripIdentifierDelimiters(objectName);
                string qualifierAlias = CommonUtils.StripIdentifierDelimiters(GetSourceQualifier(factor));
                if (factor.TableOrQuery.Names.Count() == 1 && IsEnclosingWithClauseName(lastName, ctx))
                {
                    ctx.GetQueryContext().QualifierTables[qualifierAlias] = null;
                }
                else
                {
                    ctx.GetQueryContext().QualifierTables[qualifierAlias] = lastName;
                }
            }

            string tableName = factor.TableOrQuery.GetName(NameFormat.SourceQuotedFullPath);
            // A case-insensitive prefix test on the full source path; paths that do not start with
            // it, and admitted partitioning-constraint views, are handled as ordinary tables and
            // stop here.
            if (!tableName.StartsWith("dbc", StringComparison.OrdinalIgnoreCase) ||
                TdPartitioningConstraintsCatalogView.IsAdmittedViewReference(factor, ctx.ItemInstance))
            {
                ctx.GetQueryContext().HasTableOutsideColumnsCatalog = true;
                ctx.GetQueryContext().SourceQualifiers.Add(GetSourceQualifier(factor));
                return;
            }

            ctx.GetQueryContext().HasDbcReference = true;
            // Every DBC reference sets HasDbcReference, but only objects outside the preserved
            // inventory count as translated.
            if (!T12DbcInventory.IsPreservedDbcObject(tableName))
            {
                ctx.GetQueryContext().HasTranslatedDbcReference = true;
            }

            // The object name is the second path part, so DBC.TablesV gives TablesV; a single-part
            // path leaves it empty, which skips the qualifier mapping and makes both catalog
            // checks below see an empty string.
            string[] parts = tableName.Split('.');
            string objectNameOnly = string.Empty;
            if (parts.Length >= 2)
            {
                objectNameOnly = parts[1];
            }
            string dbcSourceQualifier = GetSourceQualifier(factor);
            ctx.GetQueryContext().DbcReferenceNames.Add(dbcSourceQualifier);
            if (objectNameOnly.Length > 0)
            {
                // Both the qualifier and the bare object name map to the object, so later lookups
                // resolve by either spelling.
                ctx.GetQueryContext().DbcQualifierToObject[dbcSourceQualifier] = objectNameOnly;
                ctx.GetQueryContext().DbcQualifierToObject[objectNameOnly] = objectNameOnly;
            }

            // Preserved DBC objects reached through a join keep their qualifier and object name in
            // PreservedJoinQualifiers, except for a primary-index read of the indices view.
            if (reachedThroughJoin && T12DbcInventory.IsPreservedDbcObject(tableName) &&
                !TdDecorations.IsDbcIndicesVPrimaryIndexRead(factor, ctx.ItemInstance))
            {
                ctx.GetQueryContext().PreservedJoinQualifiers.Add(dbcSourceQualifier);
                if (objectNameOnly.Length > 0)
                {
                    ctx.GetQueryContext().PreservedJoinQualifiers.Add(objectNameOnly);
                }
            }

            // A DBC query is marked as mixing sources when any element falls outside the columns
            // catalog mapping.
            if (TdColumnsCatalogFieldMapping.IsColumnsCatalogObject(objectNameOnly))
            {
                ctx.GetQueryContext().HasColumnsCatalogObject = true;
            }
            else
            {
                ctx.GetQueryContext().HasTableOutsideColumnsCatalog = true;
            }

            // The databases-catalog flag and the translated-elsewhere flag are mutually exclusive
            // per element, and preserved objects set neither of them.
            if (TdDatabasesCatalogFieldMapping.IsDatabasesCatalogObject(objectNameOnly))
            {
                ctx.GetQueryContext().HasDatabasesCatalogObject = true;
            }
            else if (!T12DbcInventory.IsPreservedDbcObject(tableName))
            {
                ctx.GetQueryContext().HasTranslatedReferenceOutsideDatabasesCatalog = true;
            }
        }

        /// <summary>
        /// Returns the quoted correlation name when present, else the quoted table name; callers
        /// strip delimiters themselves where they need a bare key.
        /// </summary>
        private static string GetSourceQualifier(SqlTableOrQueryFactor factor)
        {
            if (factor.HasOptionType<SqlAsCorrelationName>())
            {
                return factor.GetOption<SqlAsCorrelationName>().CorrelationName.Value
                    .GetName(NameFormat.Quotted);
            }

            return factor.TableOrQuery.GetName(NameFormat.Quotted);
        }

        /// <summary>
        /// Walks the ancestors in the order GetParents yields them and stops one step after the
        /// first SqlSubQuery. For example, with ancestors [SqlSubQuery, SqlDerivedTableFactor AS
        /// t], the first step sets IsSelectSubQuery. The second step records "t" as
        /// CurrentDerivedTableAlias and clears the flag. Scalar and IN subqueries therefore stay
        /// flagged, while aliased FROM subqueries do not.
        /// </summary>
        private static void SetSubqueryContextValues(T12ToSnowReplacerContext ctx)
        {
            foreach (Compound parent in ctx.GetParents())
            {
                if (ctx.GetQueryContext().IsSelectSubQuery)
                {
                    if (parent is SqlDerivedTableFactor tableFactor && tableFactor.HasOptionType<SqlAsCorrelationName>())
                    {
                        ctx.GetQueryContext().CurrentDerivedTableAlias = tableFactor.GetOption<SqlAsCorrelationName>().CorrelationName.Value.GetName(NameFormat.SourceQuotedFullPath);
                        ctx.GetQueryContext().IsSelectSubQuery = false;
                    }

                    // The loop stops at the parent right after the subquery whether or not that
                    // parent is an aliased derived table.
                    break;
                }

                if (parent is SqlSubQuery)
                {
                    ctx.GetQueryContext().IsSelectSubQuery = true;
                }
            }
        }

        /// <summary>
        /// Only SELECTs still flagged by SetSubqueryContextValues, i.e. subqueries not used as an
        /// aliased derived table, get their potential alias references decorated.
        /// </summary>
        private static void VisitPotentialAliasReferences(SqlSelectBody node, T12ToSnowReplacerContext ctx)
        {
            if (ctx.GetQueryContext().IsSelectSubQuery)
            {
                SelectStatementAliasReferenceUtils.DecoratePotentialAliasReferences(node, ctx);
            }
        }

        private SqlSelectBody AddInformationToColumnsIfRequired(T12ToSnowReplacerContext ctx, SqlSelectBody result)
        {
            return AddInformationToSelectColumnsHelper.AddInformationToSelectColumns(result, ctx);
        }

        /// <summary>
        /// A fixed-interval plan read from the original node takes precedence, but only while the
        /// rebuilt body still holds a TdExpandOn clause. Otherwise the general EXPAND ON rewrite
        /// decides on the original node. It then rebuilds with the expansion CTE added to FROM and
        /// no limit.
        /// </summary>
        private SqlSelectBody EmitSfSelectBodyWithExpandOnFunctionalityIfRequired(SqlSelectBody node, T12ToSnowReplacerContext ctx, SqlSelectBody result)
        {
            if (ctx.OriginalNode is SqlSelectBody originalSelectBody &&
                TdFixedIntervalExpander.TryGetPlan(originalSelectBody, ctx, out TdFixedIntervalExpansionPlan? fixedIntervalPlan))
            {
                TdExpandOn? expandOn = result.SelectBodyClauses.OfType<TdExpandOn>().FirstOrDefault();
                if (expandOn != null)
                {
                    return TdFixedIntervalExpander.Build(result, expandOn, fixedIntervalPlan, ctx);
                }
            }

            if (!ExpandOnHelper.IsExpandOnTransformationRequired(node, ctx))
            {
                return result;
            }

            SqlSelectBody tempoResult = SelectBodyEmitterHelper.EmitSfSelectBody(
                result,
                ctx,
                limit: null,
                fromClause: ExpandOnHelper.AddExpandOnCteToFromClause(result));
            return tempoResult;
        }

        private SqlSelectBody EmitSfSelectBodyWithResetWhenFunctionalityIfRequired(SqlSelectBody node, T12ToSnowReplacerContext ctx, SqlSelectBody result)
        {
            // The position indexes come from the detection call and are only used when it returns
            // true, which the null-forgiving operator below relies on.
            if (!ResetWhenHelper.IsResetWhenTransformationRequired(node, ctx, out Dictionary<string, object>? resetWhenPositionIndexes))
            {
                return result;
            }

            SqlSelectBody tempoResult = SelectBodyEmitterHelper.EmitSfSelectBody(
                result,
                ctx,
                limit: null,
                fromClause: ResetWhenHelper.EmitSfFromClauseWithResetWhenFunctionality(result, resetWhenPositionIndexes!));
            return tempoResult;
        }

        /// <summary>
        /// Picks at most one LIMIT source, in priority order. CREATE TABLE AS WITH NO DATA gives
        /// LIMIT 0. Otherwise a SAMPLE beside QUALIFY gives a limit flagged with a behavior
        /// difference. Otherwise the plain SAMPLE of the original body is used.
        /// </summary>
        private SqlSelectBody EmitSfSelectBodyWithSfLimitIfRequired(SqlSelectBody node, T12ToSnowReplacerContext ctx, SqlSelectBody result)
        {
            SfLimit sampleLimit;

            bool sampleLimitIsPostFilterBehaviorDiff = false;
            if (Decorations.GetDecorationCTAWithNoData(node, ctx.ItemInstance))
            {
                sampleLimit = Sf.Limit(Sql.LiteralExpr((SqlLiteral)0));
            }
            else if (sampleClause.TryLimitBesideQualify(result, out SfLimit qualifiedSampleLimit))
            {
                sampleLimit = qualifiedSampleLimit;
                sampleLimitIsPostFilterBehaviorDiff = true;
            }
            else
            {
                // Read off the original body: the rebuilt one no longer holds the Teradata SAMPLE clause.
                sampleLimit = sampleClause.GetSfLimit(node);
            }
            // An integer TOP is only converted when no SAMPLE or no-data limit was found; the
            // TOP-free body is emitted with the TOP value as LIMIT.
            if (sampleLimit == null && TryIntegerTopLimit(result, ctx, out SfLimit topLimit, out SqlSelectBody withoutTop))
            {
                return SelectBodyEmitterHelper.EmitSfSelectBody(
                    withoutTop,
                    ctx,
                    limit: topLimit);
            }

            // The post-filter flag is passed to the emitter, and the same flag adds a
            // sampling-behavior issue decoration on the emitted body.
            SfSelectBody tempoResult = SelectBodyEmitterHelper.EmitSfSelectBody(result, ctx, sampleLimit, null, sampleLimitIsPostFilterBehaviorDiff);
            if (sampleLimitIsPostFilterBehaviorDiff)
            {
                EwiProcessor.AddEwiDecoration(tempoResult, ctx, IssueName.SamplingRowsBehaviorDifference);
            }

            return tempoResult;
        }

        // Teradata places TOP n as the very first modifier of a SELECT; on Snowflake the
        // same result is a postfix LIMIT n, which must come after ORDER BY.
        private static bool TryIntegerTopLimit(SqlSelectBody body, T12ToSnowReplacerContext ctx,
            out SfLimit? limit, out SqlSelectBody withoutTop)
        {
            limit = null;
            withoutTop = body;

            // TOP n PERCENT, a body that already has a LIMIT clause, and TOP ... WITH TIES are
            // left untouched, since a plain LIMIT reproduces none of them.
            TdTopSetQuantifier? top = body.StartOptions.OfType<TdTopSetQuantifier>().FirstOrDefault();
            if (top == null || top.Percent.HasValue || body.LimitClause != null)
            {
                return false;
            }

            if (body.StartOptions.OfType<SqlWithTies>().Any())
            {
                return false;
            }

            // Only an integer literal qualifies, and the ORDER BY must be placeable for Snowflake
            // null ordering. For example, SELECT TOP 10 a FROM t ORDER BY a loses TOP from its
            // start options, gets the placed ORDER BY, and returns LIMIT 10.
            if (top.Value is TdTopSetValueLiteralExpr literal &&
                literal.Value is SqlSignedNumericLiteral literalValue &&
                literalValue.Literal.Kind == Miberia.AnsiSql.AST.LiteralKind.Integer &&
                IntegerTopIsRowLimitOfThisSelect(body, ctx) &&
                TdOrderByNullPlacer.TryPlace(body.OrderByClause, ctx, out SqlOrderBy? placedOrderBy))
            {
                List<ISqlSelectBodyStartOption> startOptions = body.StartOptions
                    .Where(option => option is not TdTopSetQuantifier).ToList();
                withoutTop = CopyWithoutTop(body, startOptions.ToSeq(), placedOrderBy, ctx);
                limit = Sf.Limit(literalValue);
                return true;
            }

            return false;
        }

        /// <summary>
        /// A QUALIFY or SAMPLE clause, or being a direct operand of a set operation, means TOP
        /// cannot become this SELECT's own trailing LIMIT.
        /// </summary>
        private static bool IntegerTopIsRowLimitOfThisSelect(SqlSelectBody body, T12ToSnowReplacerContext ctx)
        {
            foreach (SqlSelectBodyClause clause in body.SelectBodyClauses)
            {
                if (clause is SqlQualify or ISqlSampleClause)
                {
                    return false;
                }
            }

            return !IsDirectSetOperationOperand(ctx);
        }

        /// <summary>
        /// True when any ancestor WITH clause defines a CTE with this name, compared
        /// case-insensitively after stripping identifier delimiters.
        /// </summary>
        private static bool IsEnclosingWithClauseName(string tableName, T12ToSnowReplacerContext ctx)
        {
            foreach (Compound parent in ctx.GetParents())
            {
                if (parent is SqlWithCte withCte &&
                    withCte.CTEs.OfType<SqlCommonTableExpression>().Any(cte =>
                        string.Equals(CommonUtils.StripIdentifierDelimiters(cte.QueryName.GetName(NameFormat.Quotted)), tableName, StringComparison.OrdinalIgnoreCase)))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Finds the first SqlSelect ancestor and checks only the ancestor right after it.
        /// Ancestors [SqlSelect, SqlSetOperationPart] give true, and [SqlSelect, SqlSubQuery,
        /// SqlSetOperation] give false. Having no SqlSelect ancestor, or none after it, gives
        /// false.
        /// </summary>
        private static bool IsDirectSetOperationOperand(T12ToSnowReplacerContext ctx)
        {
            bool sawSelectParent = false;

            foreach (Compound parent in ctx.GetParents())
            {
                if (!sawSelectParent)
                {
                    if (parent is SqlSelect)
                    {
                        sawSelectParent = true;
                    }

                    continue;
                }

                return parent is SqlSetOperation || parent is SqlSetOperationPart;
            }

            return false;
        }

        private static SqlSelectBody CopyWithoutTop(SqlSelectBody body,
            Sequence<ISqlSelectBodyStartOption> startOptions, SqlOrderBy? orderBy, T12ToSnowReplacerContext ctx)
        {
            // Without a placed ORDER BY only the start options change.
            if (orderBy == null)
            {
                return body.Copy(startOptions: startOptions, columns: null, selectBodyClauses: null, trackerTokenSource: ctx);
            }

            // Every existing SqlOrderBy clause is swapped for the placed one, while all other
            // clauses keep their position.
            List<SqlSelectBodyClause> clauses = new List<SqlSelectBodyClause>();
            foreach (SqlSelectBodyClause clause in body.SelectBodyClauses)
            {
                if (clause is SqlOrderBy)
                {
                    clauses.Add(orderBy);
                }
                else
                {
                    clauses.Add(clause);
                }
            }

            return body.Copy(startOptions, columns: null, clauses.ToSeq(), ctx);
        }

        // SELECT * FROM DBC.ErrorTable alias → Snowflake-compatible table result lookup.
        bool TryReplaceErrorTableSelect(SqlSelectBody node, T12ToSnowReplacerContext ctx, out SqlSelectBody result)
        {
            result = node;
            // Only a single FROM element qualifies; a missing FROM clause gives a null count,
            // which also fails this test.
            if (node.FromClause?.Tables?.Count != 1)
            {
                return false;
            }

            if (node.FromClause.Tables.FirstOrDefault() is not SqlTableOrQueryFactor tableFactor ||
                tableFactor.TableOrQuery == null)
            {
                return false;
            }

            string tableName = CommonUtils.StripIdentifierDelimiters(tableFactor.TableOrQuery.GetName(NameFormat.Quotted) ?? string.Empty);
            // An empty name skips the symbol lookup, and a missing resolver gives a null symbol;
            // the registry then decides from the name alone.
            IDdlSymbol? symbol = string.IsNullOrEmpty(tableName)
                ? null
                : ctx.SymbolResolver?.GetSymbol<IDdlSymbol>(tableName);
            if (!errorTableRegistry.TryGetBaseTable(symbol, tableName, out string? baseTableName) || baseTableName == null)
            {
                return false;
            }

            SqlAsCorrelationName? alias = tableFactor.HasOptionType<SqlAsCorrelationName>()
                ? tableFactor.GetOption<SqlAsCorrelationName>()
                : null;
            // The original alias is carried onto the table-function call, which becomes the only
            // FROM element.
            SqlTableValuedFunctionCall functionCall = ErrorTableSelectUtils.BuildErrorTableFunction(baseTableName, alias);
            SqlFromClause newFromClause = Sql.FromClause(
                true,
                new List<SqlFromElement> { functionCall });

            IEnumerable<SqlExpr> mapped = MapErrorTableColumns(node.Columns);
            result = SelectBodyEmitterHelper.EmitSqlSelectBody(node, ctx, mapped, newFromClause);
            return true;
        }

        static IEnumerable<SqlExpr> MapErrorTableColumns(Sequence<SqlExpr, SqlComma> columns)
        {
            List<SqlExpr> mapped = new List<SqlExpr>();
            foreach (SqlExpr col in columns)
            {
                mapped.Add(MapErrorTableColumn(col));
            }
            return mapped;
        }

        /// <summary>
        /// Maps one projected column of an error table. Plain names are looked up in the top-level
        /// field map first, then in the metadata map, and any other name becomes a payload field.
        /// Non-name expressions and `*` come back unchanged.
        /// </summary>
        static SqlExpr MapErrorTableColumn(SqlExpr col)
        {
            string? rawName = col is SqlSingleNameExpr single
                ? single.GetName(NameFormat.Quotted)
                : (col as SqlExprName)?.GetName(NameFormat.Quotted);

            if (rawName == null)
            {
                return col;
            }

            string canonical = CommonUtils.StripIdentifierDelimiters(rawName);
            if (canonical == "*")
            {
                return col;
            }

            if (TdErrorTableDetector.TdErrColumnToTopLevelField.TryGetValue(canonical, out string? topLevel))
            {
                return ErrorTableSelectUtils.BuildErrColumnTopLevelAlias(canonical, topLevel);
            }

            if (TdErrorTableDetector.TdErrColumnToMetadataField.TryGetValue(canonical, out string? metadataField))
            {
                return ErrorTableSelectUtils.BuildErrColumnMetadataAlias(canonical, metadataField);
            }

            return ErrorTableSelectUtils.BuildErrColumnPayloadAlias(canonical);
        }

        // Pull `SELECT * FROM (SELECT * FROM <X>) AS i1` flat to `SELECT * FROM <X> AS i1`.
        // Applied when both the outer and the inner SELECT project only an unqualified `*`
        // over a single FROM element, and the inner SELECT has no clause besides FROM.
        bool TryFlattenAntiselectDerivedTable(SqlSelectBody node, T12ToSnowReplacerContext ctx, out SqlSelectBody result)
        {
            result = node;

            if (!IsUnqualifiedAsteriskProjection(node.Columns) || node.FromClause?.Tables?.Count != 1)
                return false;

            // Requires the single FROM element to be a derived table over a subquery whose query
            // expression is a plain SELECT.
            if (node.FromClause.Tables.FirstOrDefault() is not SqlDerivedTableFactor { DerivedTable: SqlSubQuery innerSubQuery })
                return false;

            if (innerSubQuery.QueryExpression is not SqlSelect innerSelect) return false;
            SqlSelectBody inner = innerSelect.SelectBody;

            if (!IsUnqualifiedAsteriskProjection(inner.Columns) || inner.FromClause?.Tables?.Count != 1)
                return false;

            // This is the inner unqualified `*`, which becomes the only column of the flattened
            // body.
            SqlExpr innerProjection = inner.Columns.FirstOrDefault();
            // Any WHERE, GROUP BY or other clause besides FROM in the inner SELECT blocks
            // flattening.
            if (inner.SelectBodyClauses.Any(clause => clause is not SqlFromClause)) return false;

            // Preserve any alias on the outer derived table (e.g. `(...) AS i1`) by applying it
            // to the inner FROM element.
            SqlAsCorrelationName? outerAlias = node.FromClause.Tables.FirstOrDefault() is SqlDerivedTableFactor outerDerivedTable
                                            && outerDerivedTable.HasOptionType<SqlAsCorrelationName>()
                ? outerDerivedTable.GetOption<SqlAsCorrelationName>()
                : null;

            SqlFromElement? innerFrom = RebaseAlias(inner.FromClause.Tables.FirstOrDefault(), outerAlias);
            // A null from RebaseAlias means the alias cannot be moved, so the body is left as it
            // is.
            if (innerFrom == null)
            {
                return false;
            }

            SqlFromClause newFromClause = Sql.FromClause(
                true,
                new List<SqlFromElement> { innerFrom });

            result = SelectBodyEmitterHelper.EmitSqlSelectBody(
                node,
                ctx,
                newColumns: new List<SqlExpr> { innerProjection },
                fromClause: newFromClause);

            return true;
        }

        /// <summary>
        /// Exactly one column that is a bare `*` with no table prefix, so `t.*` or extra columns
        /// fail.
        /// </summary>
        static bool IsUnqualifiedAsteriskProjection(Sequence<SqlExpr, SqlComma> columns)
        {
            return columns != null
                && columns.Count == 1
                && columns.FirstOrDefault() is ISqlSelectAllColumns star
                && star.HasAsterisk
                && string.IsNullOrEmpty(star.ReferencedTable);
        }

        // Apply the outer alias to the inner FROM element.
        static SqlFromElement? RebaseAlias(SqlFromElement innerFrom, SqlAsCorrelationName? alias)
        {
            // With no outer alias the inner element is reused as it stands.
            if (innerFrom == null) return null;
            if (alias == null) return innerFrom;

            // Don't overwrite an existing alias on the inner element.
            if (innerFrom is SqlTableFactor innerTableFactor && innerTableFactor.HasOptionType<SqlAsCorrelationName>())
                return null;

            // Table and derived-table factors are rebuilt with an option sequence holding just the
            // outer alias; any other element kind, such as a join, returns null and aborts the
            // flatten.
            if (innerFrom is SqlTableOrQueryFactor tableOrQueryFactor)
            {
                return Sql.TableOrQueryFactor(
                    tableOrQueryFactor.TableOrQuery,
                    TableFactorOptionEmitter.CreateSequence(alias));
            }

            if (innerFrom is SqlDerivedTableFactor derivedTableFactor)
            {
                return Sql.DerivedTableFactor(
                    derivedTableFactor.DerivedTable,
                    TableFactorOptionEmitter.CreateSequence(alias));
            }

            return null;
        }
    }
}
