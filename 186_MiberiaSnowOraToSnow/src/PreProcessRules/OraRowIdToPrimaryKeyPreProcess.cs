/*
 * Rewrites Oracle cursor FOR loops whose query selects a ROWID so that rows can be addressed by
 * primary or unique key columns instead. On entering a loop, TryPushPrimaryKeyFrame checks the
 * loop's SELECT for a ROWID item and a single source table, resolves that table's key columns, and
 * pushes a frame onto ctx.RowIdLocator for rules visiting the loop body to read. On leaving the
 * same loop, AfterChildren attaches the frame's plans as decorations if a rewrite was recorded,
 * then pops it, so each push pairs with one pop on the same loop.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Ora.Script.Ast;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils;
using Miberia.Snow.OraToSnow.Utilities;
using Miberia.Snow.OraToSnow;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.OraToSnow.PreProcessRules
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class OraRowIdToPrimaryKeyPreProcess : BaseSearchAstDelegate<OraPlCursorForLoop, OraPreprocessContext>
    {
        private readonly OraConversionService conversionService;

        [ImportingConstructor]
        public OraRowIdToPrimaryKeyPreProcess(OraConversionService conversionService)
        {
            this.conversionService = conversionService;
        }

        public override PriorityLevel SCPriority => PriorityLevel.VeryHigh;

        protected override void BeforeChildren(OraPlCursorForLoop node, OraPreprocessContext ctx)
        {
            // The frame is pushed only when EnableRowIdConversion is false; otherwise no frame
            // exists for this loop and AfterChildren just calls the base handler.
            if (!conversionService.EnableRowIdConversion)
            {
                TryPushPrimaryKeyFrame(node, ctx);
            }

            base.BeforeChildren(node, ctx);
        }

        protected override void AfterChildren(OraPlCursorForLoop node, OraPreprocessContext ctx)
        {
            OraRowIdCursorRewriteFrame frame = ctx.RowIdLocator.CurrentCursorFrame;
            // Nested cursor loops that pushed no frame still see the enclosing loop's frame here;
            // the reference check keeps them from decorating or popping a frame they do not own.
            if (frame == null || !ReferenceEquals(frame.Loop, node))
            {
                base.AfterChildren(node, ctx);
                return;
            }

            OraRowIdPrimaryKeyRewritePlan plan = frame.PrimaryKeyPlan;
            if (plan == null)
            {
                base.AfterChildren(node, ctx);
                return;
            }

            // HasRewrite is read only after the children were visited, so whatever sets it during
            // the body's traversal decides whether any decoration is written. The loop gets the
            // cursor-name plan, and the cursor's SELECT body gets the plan keyed by the ROWID
            // alias.
            if (frame.HasRewrite)
            {
                OraDecorations.SetRowIdToPrimaryKeyRewrite(node, ctx.ItemInstance, plan);

                OraRowIdPrimaryKeyRewritePlan selectPlan = frame.SelectPrimaryKeyPlan;
                if (selectPlan != null &&
                    node.CursorOrSelect.HasValue2 &&
                    OraRowIdTransformationUtils.FindSelect(node.CursorOrSelect.Value2) is SqlSelect findedSelect)
                {
                    OraDecorations.SetRowIdToPrimaryKeyRewrite(findedSelect.SelectBody, ctx.ItemInstance, selectPlan);
                }
            }

            ctx.RowIdLocator.PopCursorFrame();
            base.AfterChildren(node, ctx);
        }

        private void TryPushPrimaryKeyFrame(OraPlCursorForLoop node, OraPreprocessContext ctx)
        {
            // Each early return below leaves the stack untouched, so AfterChildren for this loop
            // finds no frame, or an outer loop's frame, and leaves it alone.
            if (node.IsError)
            {
                return;
            }

            if (!node.CursorOrSelect.HasValue2)
            {
                return;
            }

            SqlSelect findedSelect = OraRowIdTransformationUtils.FindSelect(node.CursorOrSelect.Value2);
            if (findedSelect is null)
            {
                return;
            }

            // Yields the ROWID item's alias, the alias of the source it reads from and its
            // position in the select list; all three feed both plans.
            if (!OraRowIdTransformationUtils.TryGetRowIdSelectItem(findedSelect.SelectBody, out string rowIdAlias, out string rowIdSourceAlias, out int rowIdColumnIndex))
            {
                return;
            }

            // Key columns are looked up for this one table; without a table name no plan is built.
            SqlName tableName = OraRowIdTransformationUtils.GetSingleTableName(findedSelect.SelectBody.FromClause);
            if (tableName is null)
            {
                return;
            }

            IReadOnlyList<string> keyColumns = GetUniqueKeyColumns(tableName, ctx);
            // A table with neither a primary key nor a usable unique key gives nothing to replace
            // ROWID with, so no frame is pushed.
            if (keyColumns.Count == 0)
            {
                return;
            }

            // A ROWID item without an alias keys the select plan by the table's default name
            // instead.
            string rowIdAssignmentName = rowIdAlias;
            if (string.IsNullOrEmpty(rowIdAssignmentName))
            {
                rowIdAssignmentName = tableName.GetName(NameFormat.Default);
            }

            // The two plans differ only in their first value: this one uses the cursor name, the
            // select plan below the alias-or-table name.
            OraRowIdPrimaryKeyRewritePlan outerInsertPlan =
                new(node.CursorName.GetName(NameFormat.Default), rowIdSourceAlias, rowIdColumnIndex, keyColumns);
            OraRowIdCursorRewriteFrame frame = OraRowIdCursorRewrite.TryCreateFrame(node, outerInsertPlan);
            if (frame is null)
            {
                return;
            }
            else
            {
                frame.SelectPrimaryKeyPlan =
                new(rowIdAssignmentName, rowIdSourceAlias, rowIdColumnIndex, keyColumns);
            }

            ctx.RowIdLocator.PushCursorFrame(frame);
        }

        /// <summary>
        /// Lookup order is the symbol resolver by SqlName, then SymbolUtils by qualified SQL name,
        /// then by raw name, then CurrentImplicitSchema plus raw name; for raw name EMP and schema
        /// HR that last try is HR.EMP. A non-empty primary key wins, then the first unique index
        /// with columns, then keys declared in the CREATE TABLE found in the current item. All
        /// paths return an empty list rather than null when nothing is found.
        /// </summary>
        private static IReadOnlyList<string> GetUniqueKeyColumns(SqlName tableName, OraPreprocessContext ctx)
        {
            string rawName = tableName.GetName();
            ITableSymbol table = ctx.SymbolResolver?.GetSymbol<ITableSymbol>(tableName);
            if (table is null)
            {
                table = SymbolUtils.GetSymbol<ITableSymbol>(ctx, tableName.GetName(NameFormat.QualifiedSql));
                if (table is null)
                {
                    table = SymbolUtils.GetSymbol<ITableSymbol>(ctx, rawName);
                }
            }

            if (table is null && !string.IsNullOrEmpty(ctx.CurrentImplicitSchema))
            {
                table = SymbolUtils.GetSymbol<ITableSymbol>(
                    ctx,
                    $"{ctx.CurrentImplicitSchema}.{rawName}");
            }

            IReadOnlyList<string> symbolPrimaryKeyColumns = table?.PrimaryKeyColumns;
            if (symbolPrimaryKeyColumns is { Count: > 0 })
            {
                return symbolPrimaryKeyColumns;
            }

            SqlInlineIndexInfo preferredIndex = table?.Indexes?
                .FirstOrDefault(index => index.IsUnique && index.Columns.Count > 0);
            if (preferredIndex is not null)
            {
                return preferredIndex.Columns;
            }

            SqlCreateTable createTable = OraRowIdCreateTableIndex.Find(ctx.ItemInstance, tableName);
            return createTable is null ? Array.Empty<string>() : GetDeclaredUniqueKeyColumns(createTable);
        }

        /// <summary>
        /// Scans the elements in order: an inline column PRIMARY KEY or a PRIMARY KEY constraint
        /// returns at once, while only the first UNIQUE constraint is kept as a fallback. For
        /// elements UNIQUE (A), PRIMARY KEY (B) the result is [B]; for UNIQUE (A), UNIQUE (C) it is
        /// [A].
        /// </summary>
        private static IReadOnlyList<string> GetDeclaredUniqueKeyColumns(SqlCreateTable createTable)
        {
            if (createTable.TableContentsSource.Value is not SqlTableElementList tableElements)
            {
                return Array.Empty<string>();
            }

            IReadOnlyList<string> uniqueFallback = null;
            foreach (ISqlTableElement element in tableElements.TableElements)
            {
                if (TryGetColumnPrimaryKey(element, out string primaryKeyColumn))
                {
                    return new[] { primaryKeyColumn };
                }

                if (!TryGetTableConstraint(
                    element,
                    out SqlConstraintType constraintType,
                    out IReadOnlyList<string> constraintColumns) ||
                    constraintColumns.Count == 0)
                {
                    continue;
                }

                if (constraintType == SqlConstraintType.PrimaryKey)
                {
                    return constraintColumns;
                }

                if (constraintType == SqlConstraintType.Unique && uniqueFallback is null)
                {
                    uniqueFallback = constraintColumns;
                }
            }

            return uniqueFallback ?? Array.Empty<string>();
        }

        /// <summary>
        /// Accepts the three element shapes that carry an out-of-line constraint and returns its
        /// type and column names; any other element gives None and an empty list.
        /// </summary>
        private static bool TryGetTableConstraint(
            ISqlTableElement element,
            out SqlConstraintType type,
            out IReadOnlyList<string> columns)
        {
            SqlTableConstraintDefinition constraint = element switch
            {
                SqlTableConstraintDefinition tableConstraint => tableConstraint,
                OraOutOfLineConstraintProperty oraProperty => oraProperty.Item.Constraint,
                OraColumnOutOfLineConstraint columnConstraint => columnConstraint.Constraint,
                _ => null
            };

            if (constraint is null)
            {
                type = SqlConstraintType.None;
                columns = Array.Empty<string>();
                return false;
            }

            (type, IEnumerable<string> names) = constraint.TableConstraint.GetConstraintInfo();
            columns = names.ToList();
            return true;
        }

        /// <summary>
        /// Finds an inline PRIMARY KEY among the column's constraint sequences; a column whose name
        /// comes back empty is reported as not found.
        /// </summary>
        private static bool TryGetColumnPrimaryKey(ISqlTableElement element, out string columnName)
        {
            columnName = string.Empty;
            if (element is not SqlColumnDefinition column)
            {
                return false;
            }

            foreach (ISqlColumnDefinitionOption option in column.ColumnOptions)
            {
                if (option is not OraColumnConstraintSequence sequence)
                {
                    continue;
                }

                foreach (OraColumnInlineConstraint constraint in sequence.ColumnConstraint)
                {
                    // Only a unique-column constraint whose Unique part is SqlPrimaryKey counts;
                    // other variants are passed over.
                    if (constraint.ColumnConstraint is SqlUniqueColumnConstraint uniqueConstraint &&
                        uniqueConstraint.Unique is SqlPrimaryKey)
                    {
                        columnName = column.ColumnName.GetName();
                        return !string.IsNullOrEmpty(columnName);
                    }
                }
            }

            return false;
        }
    }
}
