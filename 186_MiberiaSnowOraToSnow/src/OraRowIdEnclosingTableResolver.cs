/*
 * Locates ROWID references inside locator use scopes and registers their owning base table.
 * OraRowIdLocatorScan.TryRegister runs for each name node, using the context's RowIdLocator state
 * for scope and the current owning table. It resolves that table to a table symbol and flags it in
 * the registry. It then decorates the ROWID expression and asks OraRowIdLocatorTypeBinding to mark
 * the variables, parameters or columns that receive it. OraRowIdLocatorScope supplies the
 * predicates that decide which nodes open use, exclude and variable scopes and which table owns a
 * subtree.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils;

namespace Miberia.Snow.OraToSnow
{
    internal static class OraRowIdLocatorScan
    {
        public static void TryRegister(
            SqlExprName node,
            OraPreprocessContext ctx,
            RowIdLocatorTablesRegistry registry,
            OraConversionService conversionService)
        {
            if (!conversionService.EnableRowIdConversion)
            {
                return;
            }

            // Variable references are tracked before the scope checks, so tracking also happens
            // outside use scopes and inside excluded ones.
            ctx.RowIdLocator.TrackVariableReference(node, ctx);
            if (ctx.RowIdLocator.IsInsideExclude || !ctx.RowIdLocator.IsInsideUse)
            {
                return;
            }

            // A double-quoted "ROWID" is a user identifier, not the pseudo-column, so it is
            // skipped.
            if (IsQuotedUserRowId(node))
            {
                return;
            }

            // For a qualified reference such as t.ROWID, the parent member-access or
            // qualified-name node is treated as the ROWID expression instead of the bare name.
            var rowIdExpr = ResolveRowIdExpr(node, ctx);
            if (!OraRowIdTransformationUtils.IsRowIdExpr(rowIdExpr))
            {
                return;
            }

            var tableName = ctx.RowIdLocator.CurrentOwningTable;
            if (string.IsNullOrWhiteSpace(tableName))
            {
                return;
            }

            var sqlTableName = CommonUtils.EmitSqlName(tableName);
            // The table is looked up first by its emitted SQL name. If that fails and an implicit
            // schema is set, it is looked up again as schema.table. Tables that resolve to no
            // symbol are not registered.
            var symbol = ctx.SymbolResolver?.GetSymbol<ITableSymbol>(sqlTableName, false);
            var schema = ctx.CurrentImplicitSchema;
            if (symbol == null && !string.IsNullOrEmpty(schema))
            {
                symbol = ctx.SymbolResolver?.GetSymbol<ITableSymbol>(
                    schema + "." + tableName);
            }

            if (symbol == null)
            {
                return;
            }

            // Flagging, decorating and binding happen only after every check above passes. The
            // recorded target table is the unqualified owning name, not the schema-qualified one.
            registry.FlagBaseTable(symbol);
            OraDecorations.SetRowIdLocatorTargetTable(rowIdExpr, ctx.ItemInstance, tableName);
            OraRowIdLocatorTypeBinding.TryMark(rowIdExpr, ctx, tableName);
        }

        private static bool IsQuotedUserRowId(SqlExprName node)
        {
            var name = node.GetName(NameFormat.EscapeQuotes);
            return !string.IsNullOrEmpty(name)
                && CommonUtils.StartsAndEndsWithDoubleQuotes(name)
                && name.Trim('"').Equals("ROWID", StringComparison.OrdinalIgnoreCase);
        }

        private static SqlExpr ResolveRowIdExpr(SqlExprName node, OraPreprocessContext ctx)
        {
            return ctx.Parent is SqlMemberAccessExpr or SqlQualifiedNameExpr
                ? (SqlExpr)ctx.Parent
                : node;
        }
    }

    internal static class OraRowIdLocatorScope
    {
        /// <summary>
        /// A SELECT with an INTO clause counts as a use scope even without the marker interface.
        /// </summary>
        internal static bool IsUseScope(IAst node)
        {
            return node is ISqlRowLocatorUseScope
                || (node is SqlSelectBody selectBody && selectBody.IntoClause != null);
        }

        internal static bool IsExcludeScope(IAst node)
        {
            if (node is ISqlRowLocatorExcludeScope)
            {
                return true;
            }

            // Since && binds tighter than ||, only a DELETE needs the recognised dedup shape; any
            // aggregate set function or unsupported ROWID function is excluded on its own.
            return node is SqlDeleteStatement delete
                && OraDedupDeleteReplacer.IsRecognizedDedupShape(delete)
                || node is OraGeneralSetFunction or SqlGeneralSetFunctionAnsi
                || IsUnsupportedRowIdFunction(node);
        }

        internal static bool IsVariableScope(IAst node)
        {
            return node is SqlCreateProcedure
                or SqlCreateFunction
                or OraPlProcedureDefinition
                or OraPlFunctionDefinition
                or OraPlSqlBlock;
        }

        /// <summary>
        /// A SELECT body always yields a frame, with a null name when its FROM is not a single
        /// table. A compound statement yields one only when it has a non-blank DML target.
        /// </summary>
        internal static bool TryCreateOwningTableFrame(IAst node, out string tableName)
        {
            if (node is SqlSelectBody selectBody)
            {
                var singleTable = OraRowIdTransformationUtils.GetSingleTableName(selectBody.FromClause);
                tableName = singleTable == null
                    ? null
                    : NormalizeBaseTableName(singleTable.GetName(NameFormat.EscapeQuotes));
                return true;
            }

            if (node is ICompound compound)
            {
                var dmlTarget = OraLoggingErrorsHelper.GetDmlTargetTableName(compound);
                if (!string.IsNullOrWhiteSpace(dmlTarget))
                {
                    tableName = NormalizeBaseTableName(dmlTarget);
                    return true;
                }
            }

            tableName = null;
            return false;
        }

        /// <summary>
        /// Strips identifier delimiters, and returns null for blank input or a result that is blank
        /// once delimiters are removed.
        /// </summary>
        internal static string NormalizeBaseTableName(string tableName)
        {
            if (string.IsNullOrWhiteSpace(tableName))
            {
                return null;
            }

            var normalized = CommonUtils.StripIdentifierDelimiters(tableName);
            return string.IsNullOrWhiteSpace(normalized) ? null : normalized;
        }

        private static bool IsUnsupportedRowIdFunction(IAst node)
        {
            if (node is not SqlFunctionExpr function
                || function.Name is not ISqlName name)
            {
                return false;
            }

            var simpleName = name.GetName(NameFormat.Simple);
            var fullName = name.GetName(NameFormat.EscapeQuotes);
            // CHARTOROWID, MIN and MAX are matched on the simple name, while anything from
            // DBMS_ROWID is matched by substring on the escaped full name.
            return string.Equals(simpleName, "CHARTOROWID", StringComparison.OrdinalIgnoreCase)
                || string.Equals(simpleName, "MIN", StringComparison.OrdinalIgnoreCase)
                || string.Equals(simpleName, "MAX", StringComparison.OrdinalIgnoreCase)
                || (fullName?.Contains("DBMS_ROWID", StringComparison.OrdinalIgnoreCase) ?? false);
        }
    }
}
