/*
 * Rewrites a select carrying a normalize start option with no ON OVERLAPS value into a WITH query
 * over a common table expression named NormalizeCTE. TransformSelectWithNormalizeToWithQuery first
 * builds the derived table. That step runs the subclass hook to name the columns and fill the
 * shared local context, appends a group-start column, drops the normalize option and wraps the
 * body as subquery T1. The CTE then selects T1.* plus a group id column, and the outer select
 * reads NormalizeCTE grouped by the collected columns and GroupID. The order is required because
 * the CTE and outer select read names the first step writes into the context.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;
using Miberia.Snow.Issues;
using Zenletia.Common.AST;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.Snow.Assessment;

namespace Miberia.Snow.T12ToSnow
{
    public abstract class SelectWithNormalizeBaseHelper : ISelectWithNormalizeHelper
    {
        /// <summary>
        /// One shared emitter builds every SQL node created by this class and its subclasses.
        /// </summary>
        protected static readonly SqlEmit Sql = SqlEmit.Instance;
        private readonly NormalizeTransformationUtils NormalizeTransformationUtils;

        /// <summary>
        /// The subclass must fill ColumnNameExpressionList, PeriodBeginName, PeriodEndName and
        /// FoundPeriodColumn in the context, because the group-start, group-id and period columns
        /// are all built from those values afterwards.
        /// </summary>
        protected abstract void ProcessSelectWithNormalizeColumns(SqlSelectBody.Builder builder, ref SelectWithNormalizeLocalContext selectInformation, T12ToSnowReplacerContext ctx);

        [ImportingConstructor]
        protected SelectWithNormalizeBaseHelper([Import(AllowDefault = true)] NormalizeTransformationUtils normalizeTransformationUtils)
        {
            NormalizeTransformationUtils = normalizeTransformationUtils;
        }

        /// <summary>
        /// A null StartOptions gives a null normalize, so the result is false; the rewrite is also
        /// refused when period types are kept or split, or when ON OVERLAPS has a value.
        /// </summary>
        public bool IsSelectWithNormalize(SqlSelect node, T12ToSnowReplacerContext ctx)
        {
            var normalize = node.SelectBody.StartOptions?.OfType<TdNormalizeSetQuantifier>().FirstOrDefault();
            return !ctx.UsePeriodDatatype
                && !ctx.PeriodDataTypeShouldBeSplitted
                && normalize != null
                && !normalize.OnOverlaps.HasValue;
        }

        public SqlQuery TransformSelectWithNormalizeToWithQuery(SqlSelect originalSelect, T12ToSnowReplacerContext ctx, IEwiProcessor ewiProcessor)
        {
            // The list is created here because the subclass hook appends each non-period column
            // name to it.
            var normalizeContext = new SelectWithNormalizeLocalContext()
            {
                ColumnNameExpressionList = new List<SqlExpr>()
            };

            // This call must come first, since it fills normalizeContext, which the CTE and the
            // outer select read.
            var derivedTableFactor = TransformSelectWithNormalizeToDerivedTableFactor(originalSelect, ctx, ref normalizeContext);

            var cteFactor = TransformSelectWithNormalizeToCte(derivedTableFactor, normalizeContext);

            var periodBeginName = Sql.SingleNameExpr(normalizeContext.PeriodBeginName);
            var periodEndName = Sql.SingleNameExpr(normalizeContext.PeriodEndName);

            // The outer select appends its period column to this same list object, so the context
            // list grows by one after this call.
            var originalQueryRewrite = EmitSelectWithReferenceToCte(periodBeginName, periodEndName, normalizeContext.ColumnNameExpressionList, ctx);

            var emittedSelect = Sql.WithCte(originalQueryRewrite, null, new List<SqlWithElement>() { cteFactor});

            // FoundPeriodColumn stays false when no select column was decorated as a period
            // column; the query is still returned, but it carries an issue decoration.
            if (!normalizeContext.FoundPeriodColumn)
            {
                ewiProcessor.AddEwiDecoration(emittedSelect, ctx, IssueName.NormalizeNotFoundPeriodColumn);
            }

            return emittedSelect;
        }

        /// <summary>
        /// Builds the T1.* select item; "T1" must match the alias given to the derived table in
        /// TransformSelectWithNormalizeToDerivedTableFactor.
        /// </summary>
        private static SqlQualifiedAsterisk EmitDerivedTableQualifiedAsteriskColumn()
        {
            var alias = Sql.AsteriskedIdentifier("T1");

            var identifierChainPeriodAsterisk = Sql.AsteriskedIdentifierChain(alias, null);

            var identifierChainAsterisk = Sql.IdentifierPeriodAsterisk(identifierChainPeriodAsterisk);

            return Sql.QualifiedAsterisk(identifierChainAsterisk);
        }

        /// <summary>
        /// With collected columns a and b, this yields SELECT a, b, &lt;period column&gt; FROM
        /// NormalizeCTE GROUP BY a, b, GroupID.
        /// </summary>
        private SqlSelect EmitSelectWithReferenceToCte(SqlSingleNameExpr periodBeginName, SqlSingleNameExpr periodEndName, List<SqlExpr> columnReferenceList, T12ToSnowReplacerContext ctx)
        {
            var cteTableFactor = Sql.TableOrQueryFactor(Sql.SimpleName("NormalizeCTE"), null);

            var fromClause = Sql.FromClause(true, new List<SqlFromElement>() { cteTableFactor });

            var selectGroupBy = new List<SqlGroupingElement>();

            foreach (var item in columnReferenceList)
            {
                selectGroupBy.Add(Sql.GroupingExpr(item));
            }

            // GroupID is referenced only by name, so the CTE's output must expose a column with
            // exactly that name.
            selectGroupBy.Add(Sql.GroupingExpr(Sql.SingleNameExpr("GroupID")));

            var groupByClause = Sql.GroupBy(selectGroupBy, null);

            // The period column is appended only after the grouping list is built, so it appears
            // in the select list but never in GROUP BY.
            columnReferenceList.Add(NormalizeTransformationUtils.EmitPeriodUdfFunctionWithMaxAndMinPeriodValuesColumn(periodBeginName, periodEndName, ctx));

            var selectBody = Sql.SelectBody(null, columnReferenceList, new List<SqlSelectBodyClause>() {
                fromClause,
                groupByClause
            });

            return Sql.Select(selectBody);
        }

        /// <summary>
        /// The name NormalizeCTE must stay identical to the table name the outer select reads in
        /// EmitSelectWithReferenceToCte.
        /// </summary>
        private SqlCommonTableExpression TransformSelectWithNormalizeToCte(SqlFromElement derivedTableFactor, SelectWithNormalizeLocalContext normalizeContext)
        {
            var derivedTableAllColumns = EmitDerivedTableQualifiedAsteriskColumn();

            var periodBeginAccess = Sql.SingleNameExpr(normalizeContext.PeriodBeginName);

            var groupIdColumn = NormalizeTransformationUtils.EmitGroupIdColumn(periodBeginAccess, Sql.SingleNameExpr(normalizeContext.PeriodEndName), normalizeContext.ColumnNameExpressionList);

            var selectColumns = new List<SqlExpr>() { derivedTableAllColumns, groupIdColumn };

            var fromClause = Sql.FromClause(true, new List<SqlFromElement>() { derivedTableFactor });

            var selectBody = Sql.SelectBody(null, selectColumns, new List<SqlSelectBodyClause>() {
                fromClause,
            });

            var selectInformation = Sql.Select(selectBody);

            return Sql.CommonTableExpression(Sql.SimpleName("NormalizeCTE"), selectInformation, null, null, true);
        }

        private SqlSelectBody ProcessSelectBodyWithNormalize(SqlSelectBody originalSelectBody, T12ToSnowReplacerContext ctx,
            ref SelectWithNormalizeLocalContext localCtx)
        {
            var builder = new SqlSelectBody.Builder(originalSelectBody);

            // The hook may rename columns in place and append period columns, so the group-start
            // column added next always follows them.
            ProcessSelectWithNormalizeColumns(builder, ref localCtx, ctx);

            var selectColumnGroupStart = NormalizeTransformationUtils.EmitGroupStartColumn(localCtx.PeriodBeginName, localCtx.PeriodEndName, localCtx.ColumnNameExpressionList);

            builder.ColumnsBuilder.Add(selectColumnGroupStart);

            // StartOptions is known to be non-null here when IsSelectWithNormalize returned true;
            // removing the normalize option keeps the inner query from carrying it again.
            builder.StartOptions = builder.StartOptions.Where(startOption => startOption is not TdNormalizeSetQuantifier).ToList();

            return builder.Build();
        }

        private SqlFromElement TransformSelectWithNormalizeToDerivedTableFactor(SqlSelect originalSelect, T12ToSnowReplacerContext ctx
            , ref SelectWithNormalizeLocalContext selectWithNormalize)
        {
            // Process select body first as local ctx and columns are sequential dependant
            var selectBody = ProcessSelectBodyWithNormalize(originalSelect.SelectBody, ctx, ref selectWithNormalize);

            // Only the body is replaced; the rest of the original select is carried over into the
            // copy.
            var modifiedSelect = originalSelect.Copy(selectBody);

            var subquery = Sql.SubQuery(modifiedSelect, true, true);

            var tableAlias = Sql.AsCorrelationName(null, Sql.SimpleName("T1"));

            return Sql.DerivedTableFactor(subquery, TableFactorOptionEmitter.CreateSequence(tableAlias));
        }
    }
}
