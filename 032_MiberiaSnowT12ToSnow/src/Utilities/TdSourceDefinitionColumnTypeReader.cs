/*
 * Finds the declared source type of a format cast's operand. It falls back to SqlType.Integer
 * whenever any step fails. Nested format-only casts are looked through first. The operand must
 * then be a two- or three-part column name, and its qualifier is resolved to a base table through
 * the visible query contexts. The column's type is read from the map returned by
 * AssessmentDecorations.GetEmbeddedLobColumnTypes. That type is kept only if it is numeric, the
 * cast target is numeric, and no character cast encloses the context.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Miberia.Snow.T12ToSnow.Utilities
{
    public static class TdSourceDefinitionColumnTypeReader
    {
        public static SqlType GetFormatCastOperandType(SqlCast cast, T12ToSnowReplacerContext ctx)
        {
            var operand = CastSpecificationUtils.ObtainCastOperandExpr(cast)?.GetExpr();
            // A cast with a format, no target data type and a non-datetime target is looked
            // through, so the type comes from its operand instead.
            if (operand is SqlCast innerCast && IsFormatOnlyCast(innerCast))
                return GetFormatCastOperandType(innerCast, ctx);

            if (CastSpecificationUtils.GetFormatAttribute(cast) == null || !(operand is SqlExprName columnName))
                return SqlType.Integer;

            var columnNames = columnName.Names
                .Select(CommonUtils.StripIdentifierDelimiters)
                .ToList();
            // Only qualified names pass: t.col gives 2 parts and db.t.col gives 3. A bare col, or
            // a four-part name, returns Integer.
            if (columnNames == null
                || columnNames.Count < 2
                || columnNames.Count > 3)
            {
                return SqlType.Integer;
            }

            // The part just before the column is the qualifier: "t" for both [t, col] and [db, t,
            // col].
            var qualifier = columnNames[^2];
            if (!(ctx.ItemInstance is AstSourceBuilder source)
                || AssessmentDecorations.GetEmbeddedLobColumnTypes(source.Root, source) is not { } tableColumnsToTypes
                || GetQualifiedBaseTableName(qualifier, ctx) is not { } tableName
                || !tableColumnsToTypes.TryGetValue(
                    GetDeclaredTypeKey(columnNames, tableName),
                    out var sqlType)
                || !IsFormatCastParityType((SqlType)sqlType, cast, ctx))
            {
                return SqlType.Integer;
            }

            return (SqlType)sqlType;
        }

        private static bool IsFormatCastParityType(SqlType type, SqlCast cast, T12ToSnowReplacerContext ctx)
        {
            return CastSpecificationUtils.IsTypeNumeric(type)
                   && CastSpecificationUtils.IsTargetNumeric(cast)
                   && !TdFormatCastConsumer.EnclosedByCharacterCast(ctx);
        }

        /// <summary>
        /// The qualifier is swapped for the resolved base table. With table orders, [db, t, col]
        /// becomes "db.orders.col" and [t, col] becomes "orders.col".
        /// </summary>
        private static string GetDeclaredTypeKey(List<string> columnNames, string tableName) =>
            columnNames.Count == 3
                ? $"{columnNames[0]}.{tableName}.{columnNames[2]}"
                : tableName + "." + columnNames[1];

        private static bool IsFormatOnlyCast(SqlCast cast) =>
            CastSpecificationUtils.GetFormatAttribute(cast) != null
            && CastSpecificationUtils.GetTargetDataType(cast) == null
            && !CastSpecificationUtils.IsTargetDateTime(cast);

        /// <summary>
        /// Scans contexts in the order given. The first context that maps the qualifier supplies
        /// the table. A context that has sources outside its qualifier map ends the scan with null,
        /// so outer contexts are not consulted.
        /// </summary>
        private static string GetQualifiedBaseTableName(string qualifier, T12ToSnowReplacerContext ctx)
        {
            if (!ctx.IsWithinQueryWithContext())
                return null;

            foreach (TdCurrentQueryContext queryContext in ctx.GetVisibleQueryContexts())
            {
                if (queryContext.QualifierTables.TryGetValue(qualifier, out var tableName))
                    return tableName;

                if (queryContext.HasSourceOutsideQualifierTables)
                    return null;
            }

            return null;
        }
    }
}
