/*
 * Builds rewrite frames for PL/SQL cursor FOR loops whose query reads ROWID or is declared FOR
 * UPDATE, and supplies checks on UPDATE and DELETE statements against a frame's table.
 * TryCreateFrame finds the loop's SELECT, either inline or through a cursor declaration held in
 * the walk state. It accepts only single-table queries and records the locator column alias, the
 * escaped table name and whether a locator column must be added to the projection. The frame's
 * settable SelectPrimaryKeyPlan and HasRewrite members are filled in after creation.
 */
using System;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Snow.OraToSnow
{
    public static class OraRowIdCursorRewrite
    {
        /// <summary>
        /// Returns null unless the loop resolves to a SELECT over exactly one table. The query must
        /// also either project ROWID or carry FOR UPDATE with no primary-key plan. A named cursor
        /// can only be resolved when walkState is supplied.
        /// </summary>
        public static OraRowIdCursorRewriteFrame TryCreateFrame(
            OraPlCursorForLoop node,
            OraRowIdPrimaryKeyRewritePlan primaryKeyPlan,
            OraRowIdLocatorWalkState walkState = null)
        {
            if (node.IsError
                || !TryGetCursorSelect(node, walkState, out var cursorSelect, out var cursorName)
                || cursorSelect == null)
            {
                return null;
            }

            var selectBody = cursorSelect.SelectBody;
            var hasRowIdItem = OraRowIdTransformationUtils.TryGetRowIdSelectItem(
                selectBody,
                out _,
                out var locatorAlias,
                out _);
            var hasForUpdate = HasForUpdate(cursorSelect);
            if (!hasRowIdItem)
            {
                // Without a ROWID item, only a FOR UPDATE cursor with no primary-key plan still
                // gets a frame, and a locator column under this fixed alias has to be projected.
                if (!hasForUpdate || primaryKeyPlan != null)
                {
                    return null;
                }
                locatorAlias = "SC_ROW_UID";
            }

            var tableName = OraRowIdTransformationUtils.GetSingleTableName(selectBody.FromClause);
            var cursorDeclaredName = node.CursorName.GetName(NameFormat.Simple);
            if (tableName == null || string.IsNullOrEmpty(cursorDeclaredName))
            {
                return null;
            }

            // The loop's own CursorName goes into the frame's CursorName. The declared cursor's
            // name from TryGetCursorSelect goes into DeclaredCursorName, which stays null when the
            // loop runs over an inline SELECT.
            return new OraRowIdCursorRewriteFrame(
                node,
                cursorDeclaredName,
                locatorAlias,
                tableName.GetName(NameFormat.EscapeQuotes),
                primaryKeyPlan,
                cursorName,
                hasForUpdate,
                needsLocatorProjection: !hasRowIdItem,
                selectBody);
        }

        /// <summary>
        /// Matches only a single named UPDATE target, comparing the escaped-quote name
        /// case-insensitively. Multi-target or non-name targets give false.
        /// </summary>
        public static bool TargetsUpdate(SqlUpdateStatement update, string tableFullName)
        {
            if (update.TargetTable.Count == 1
                && update.TargetTable.First is SqlUpdateTargetName target)
            {
                return target.NameTarget.GetName(NameFormat.EscapeQuotes)
                    .Equals(tableFullName, StringComparison.OrdinalIgnoreCase);
            }

            return false;
        }

        public static bool TargetsDelete(SqlDeleteStatement delete, string tableFullName)
        {
            var deleteTarget = OraLoggingErrorsHelper.GetDmlTargetTableName(delete);
            return deleteTarget != null
                && deleteTarget.Equals(tableFullName, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Recognises the whole-row form, a single SET element whose left side is the bare name
        /// ROW, such as SET ROW = rec. Any other shape or additional SET elements give false.
        /// </summary>
        public static bool IsSetRowUpdate(SqlUpdateStatement update)
        {
            return update.SetClause.SetClauseList.Count == 1
                && update.SetClause.SetClauseList[0] is SqlUpdateSetExprElement setElement
                && setElement.Expr is SqlEql eql
                && eql.Left is SqlSingleNameExpr left
                && left.GetName(NameFormat.EscapeQuotes).Equals(
                    EnumValues.ToText(Miberia.AnsiSql.AST.Keyword.Row),
                    StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Only an Oracle SELECT can carry a FOR UPDATE clause, so any other SqlSelect gives false.
        /// </summary>
        public static bool HasForUpdate(SqlSelect select)
        {
            return select is OraSelect oraSelect && oraSelect.ForUpdateClause.HasValue;
        }

        /// <summary>
        /// The loop source holds either a cursor reference (Value1) or an inline query (Value2).
        /// The inline case is tried first and leaves declaredCursorName null.
        /// </summary>
        private static bool TryGetCursorSelect(
            OraPlCursorForLoop node,
            OraRowIdLocatorWalkState walkState,
            out SqlSelect select,
            out string declaredCursorName)
        {
            select = null;
            declaredCursorName = null;

            if (node.CursorOrSelect.HasValue2)
            {
                var querySelect = OraRowIdTransformationUtils.FindSelect(node.CursorOrSelect.Value2);
                if (querySelect == null)
                {
                    return false;
                }

                select = querySelect;
                return true;
            }

            // A named cursor can only be resolved through the walk state's registered cursors, so
            // a missing walkState means failure.
            if (!node.CursorOrSelect.HasValue1 || walkState == null)
            {
                return false;
            }

            declaredCursorName = node.CursorOrSelect.Value1.CursorName.GetName(NameFormat.Simple);
            if (string.IsNullOrEmpty(declaredCursorName)
                || !walkState.TryGetCursor(declaredCursorName, out var cursor)
                || cursor == null)
            {
                return false;
            }

            var cursorSelect = OraRowIdTransformationUtils.FindSelect(cursor.SelectQuery.QueryExpression);
            if (cursorSelect == null)
            {
                return false;
            }

            select = cursorSelect;
            return true;
        }
    }

    /// <summary>
    /// Holds the per-loop data shared by the ROWID cursor rewrite. All members are fixed at
    /// construction except SelectPrimaryKeyPlan and HasRewrite.
    /// </summary>
    public sealed class OraRowIdCursorRewriteFrame
    {
        public OraRowIdCursorRewriteFrame(
            OraPlCursorForLoop loop,
            string cursorName,
            string locatorAlias,
            string tableFullName,
            OraRowIdPrimaryKeyRewritePlan primaryKeyPlan,
            string declaredCursorName,
            bool hasForUpdate,
            bool needsLocatorProjection,
            SqlSelectBody selectBody)
        {
            Loop = loop;
            CursorName = cursorName;
            LocatorAlias = locatorAlias;
            TableFullName = tableFullName;
            PrimaryKeyPlan = primaryKeyPlan;
            DeclaredCursorName = declaredCursorName;
            HasForUpdate = hasForUpdate;
            NeedsLocatorProjection = needsLocatorProjection;
            SelectBody = selectBody;
        }

        public OraPlCursorForLoop Loop { get; }

        public string CursorName { get; }

        public string LocatorAlias { get; }

        public string TableFullName { get; }

        public OraRowIdPrimaryKeyRewritePlan PrimaryKeyPlan { get; }

        public string DeclaredCursorName { get; }

        public bool HasForUpdate { get; }

        /// <summary>
        /// True when the cursor query had no ROWID item and the SC_ROW_UID locator column has to be
        /// added.
        /// </summary>
        public bool NeedsLocatorProjection { get; }

        public SqlSelectBody SelectBody { get; }

        public OraRowIdPrimaryKeyRewritePlan SelectPrimaryKeyPlan { get; set; }

        public bool HasRewrite { get; set; }
    }
}
