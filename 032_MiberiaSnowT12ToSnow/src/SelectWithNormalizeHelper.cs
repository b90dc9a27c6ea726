/*
 * Implements the column step of the normalize rewrite. It walks the select list, giving every
 * column without an alias or simple name a generated alias. Each non-period column name is
 * recorded in the shared context, and the name of the decorated period column is remembered.
 * Finally it appends begin and end columns computed by PUBLIC.PERIOD_BEGIN_UDF and
 * PUBLIC.PERIOD_END_UDF from that period column.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
    [Export(typeof(ISelectWithNormalizeHelper))]
    public class SelectWithNormalizeHelper : SelectWithNormalizeBaseHelper
    {
        /// <summary>
        /// This keeps its own reference to the same instance passed to the base constructor,
        /// because the base field is private.
        /// </summary>
        private readonly NormalizeTransformationUtils NormalizeTransformationUtils;

        [ImportingConstructor]
        public SelectWithNormalizeHelper([Import(AllowDefault = true)] NormalizeTransformationUtils normalizeTransformationUtils)
            : base(normalizeTransformationUtils)
        {
            NormalizeTransformationUtils = normalizeTransformationUtils;
        }

        protected override void ProcessSelectWithNormalizeColumns(SqlSelectBody.Builder builder, ref SelectWithNormalizeLocalContext selectInformation, T12ToSnowReplacerContext ctx)
        {
            const string nColumnNamePrefix = "NColumn_";
            // The counter advances only for unnamed non-period columns, so generated names run
            // NColumn_1, NColumn_2, and so on without gaps.
            var nColumnCounter = 1;
            // This default is used when no column is decorated as a period; otherwise it ends as
            // the name of the last decorated column seen.
            var originalPeriodName = "PeriodColumn";

            for (int selectColumnIndex = 0; selectColumnIndex < builder.Columns.Count; selectColumnIndex++)
            {
                var columnExpression = builder.Columns[selectColumnIndex];

                var isPeriodAlreadyDecorated = Decorations.GetDecorationFirstPeriodColumn(columnExpression, ctx.ItemInstance);

                var success = TryGetColumnName(columnExpression, out var columnName);

                if (!success)
                {
                    // For columns (a+1, x AS y, unnamed period, c+2), the names become NColumn_1,
                    // y, PeriodColumn, NColumn_2; an unnamed period column takes the current
                    // period name.
                    columnName = isPeriodAlreadyDecorated ? originalPeriodName : nColumnNamePrefix + nColumnCounter;
                    nColumnCounter += isPeriodAlreadyDecorated ? 0 : 1;
                    var periodColumnAsClause = Sql.AsClause(Sql.SimpleName(columnName));
                    // The column is aliased in place so that the CTE and the outer select can
                    // refer to it by name.
                    builder.ColumnsBuilder[selectColumnIndex] = Sql.ExprAlias(columnExpression, periodColumnAsClause);
                }

                // Period columns are left out of the name list, so they are never grouped; if
                // several are decorated, the last one's name wins.
                if (!isPeriodAlreadyDecorated)
                {
                    var columnAccess = Sql.SingleNameExpr(columnName);
                    selectInformation.ColumnNameExpressionList.Add(columnAccess);
                }
                else
                {
                    originalPeriodName = columnName;
                    selectInformation.FoundPeriodColumn = true;
                }
            }

            // For example, PeriodColumn gives PeriodColumn_begin and PeriodColumn_end, which
            // become the begin and end names used by the group-start, group-id and period columns.
            var periodColumPeriodIndexBegin = originalPeriodName + "_begin";
            var periodColumPeriodIndexEnd = originalPeriodName + "_end";

            selectInformation.PeriodBeginName = periodColumPeriodIndexBegin;
            selectInformation.PeriodEndName = periodColumPeriodIndexEnd;

            var originalPeriodColumn = Sql.SingleNameExpr(originalPeriodName);

            builder.ColumnsBuilder.AddRange(GetSplitedPeriodColumns(originalPeriodColumn, periodColumPeriodIndexBegin, periodColumPeriodIndexEnd, ctx));
        }

        private List<SqlExpr> GetSplitedPeriodColumns(SqlSingleNameExpr periodColumnName, string periodBeginAsName, string periodEndAsName,
            T12ToSnowReplacerContext ctx)
        {
            var selectColumns = new List<SqlExpr>();

            var periodBeginUdfName = "PERIOD_BEGIN_UDF";
            var periodEndUdfName = "PERIOD_END_UDF";

            selectColumns.Add(EmitPeriodSubValueUdfColumn(periodBeginUdfName, periodColumnName, periodBeginAsName, ctx));
            selectColumns.Add(EmitPeriodSubValueUdfColumn(periodEndUdfName, periodColumnName, periodEndAsName, ctx));

            return selectColumns;
        }

        private SqlExpr EmitPeriodSubValueUdfColumn(string udfName, SqlSingleNameExpr periodColumnName, string asClauseName
            , T12ToSnowReplacerContext ctx)
        {
            // Calls are emitted schema-qualified as PUBLIC.PERIOD_BEGIN_UDF or
            // PUBLIC.PERIOD_END_UDF; udfName without the prefix is passed on for issue handling.
            var udfFunction = NormalizeTransformationUtils.EmitFunctionExprWithColumnReference("PUBLIC." + udfName, periodColumnName);
            var selectColumnWithAsClause = NormalizeTransformationUtils.EmitAsClauseExpression(udfFunction, asClauseName);

            return NormalizeTransformationUtils.ProcessCustomUdfInsertedEwi(selectColumnWithAsClause, udfName, ctx);
        }

        private bool TryGetColumnName(SqlExpr expression, out string name)
        {
            // An empty name signals failure: an alias with a value wins, a plain name is used
            // next, and any other expression returns false.
            name = string.Empty;

            if (expression is SqlExprAlias exprAlias && exprAlias.Alias.HasValue)
            {
                name = exprAlias.Alias.Value.Name.GetName(NameFormat.Simple);
            }
            else if (expression is SqlExprName exprName)
            {
                name = exprName.GetName(NameFormat.SimpleName);
            }

            return !string.IsNullOrEmpty(name);
        }
    }
}
