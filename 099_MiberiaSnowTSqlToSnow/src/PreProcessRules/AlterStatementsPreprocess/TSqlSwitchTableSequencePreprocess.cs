/*
 * Chooses how each switch-table flow in a T-SQL batch is rewritten. Visit scans the batch's
 * top-level statements in overlapping three-statement windows, and TryGetSwitchFlow keeps only
 * windows that TSqlSwitchTableFlow.TryMatch accepts. For each match, TrySelectRewrite resolves the
 * source and target tables into TableShape records, which hold the ordered column names and column
 * symbols. It refuses tables that carry partition, check, key, index or foreign-key metadata, and
 * columns that have anything beyond a type and NULL/NOT NULL. TryCompareShapes then yields Swap or
 * Copy, which is stored on the switch statement. When no kind is chosen, the flow's drop statement
 * is instead decorated to keep its syntax.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Transact.Script.Ast;
using Miberia.Transact.Sql.Ast;
using Miberia.Snow.TSqlToSnow.AlterTable;
using Snowflake.SnowConvert.Testbed.Contracts;
using Miberia.Snow.Assessment;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Transact.SymbolTable;
using SnowFlake.Common.Script.Ast;
using NameComparer = Miberia.Snow.Assessment.IdentifierNameComparer;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules.AlterStatementsPreprocess
{
    [Export("PreProcessContract",
        typeof(IExtensibleAstDelegate))]
    public class TSqlSwitchTableSequencePreprocess
        : BaseSearchAstDelegate<TSqlsBatch, TSqlPreProcessContext>
    {
        /// <summary>
        /// Compares column names position by position in TryCompareShapes, using the T-SQL symbol
        /// key factory for name matching.
        /// </summary>
        private static readonly NameComparer NameComparer =
            new(TSqlSymbolKeyFactory.Instance);
        /// <summary>
        /// The type-name string of SqlCollate is looked up in a column's ColumnConstraintTypes, so
        /// a collated column is refused.
        /// </summary>
        private static readonly string CollateOptionTypeName =
            typeof(SqlCollate).ToString();

        /// <summary>
        /// A column with any constraint flag outside these two is refused by TryResolveTableShape.
        /// </summary>
        private const SqlConstraintType SupportedConstraints =
            SqlConstraintType.Null | SqlConstraintType.NotNull;

        protected override void Visit(TSqlsBatch node, TSqlPreProcessContext ctx)
        {
            // The window bounds keep i - 1 and i + 1 in range; with 4 statements, i takes the
            // values 1 and 2.
            for (int i = 1; i < node.Statements.Count - 1; i++)
            {
                if (!TryGetSwitchFlow(
                    node.Statements[i - 1], node.Statements[i], node.Statements[i + 1],
                    out TSqlsStat? switchStatement,
                    out TSqlSwitchAlterTableAction? switchAction,
                    out SqlDropTableStatement? drop))
                {
                    continue;
                }

                // Once a rewrite kind is chosen, the switch statement is decorated and the drop is
                // left undecorated.
                if (TrySelectRewrite(switchStatement!, switchAction!, ctx, out TSqlSwitchTableRewriteKind rewriteKind))
                {
                    TSqlDecorations.SetSwitchTableRewriteKind(switchStatement!, ctx.ItemInstance, rewriteKind);
                    continue;
                }

                // This is reached only for a matched flow that has no admissible rewrite.
                TSqlDecorations.PreserveSwitchFlowDropSyntax(drop!, ctx.ItemInstance);
            }
        }

        private static bool TryGetSwitchFlow(
            IScriptStat previous, IScriptStat current, IScriptStat next,
            out TSqlsStat? switchStatement,
            out TSqlSwitchAlterTableAction? switchAction,
            out SqlDropTableStatement? drop)
        {
            // The out values are cleared first so that callers see nulls whenever false is
            // returned.
            switchStatement = null;
            switchAction = null;
            drop = null;

            if (previous is not TSqlsStat previousStat ||
                current is not TSqlsStat currentStat ||
                next is not TSqlsStat nextStat ||
                !TSqlSwitchTableFlow.TryMatch(
                    previousStat.Statement,
                    currentStat.Statement,
                    nextStat.Statement,
                    out TSqlSwitchAlterTableAction? matchedAction,
                    out SqlDropTableStatement? matchedDrop))
            {
                return false;
            }

            // The middle statement is the switch; the drop comes from the matcher rather than from
            // a fixed position.
            switchStatement = currentStat;
            switchAction = matchedAction;
            drop = matchedDrop;
            return true;
        }

        private static bool TrySelectRewrite(
            TSqlsStat switchStatement,
            TSqlSwitchAlterTableAction switchAction,
            TSqlPreProcessContext ctx,
            out TSqlSwitchTableRewriteKind kind)
        {
            kind = TSqlSwitchTableRewriteKind.None;

            // The source is the first name in the ALTER TABLE statement and the target comes from
            // the switch action; the lookup stops at the first failing condition.
            if (switchAction.SourcePartitionClause.HasValue ||
                switchAction.TargetPartitionClause.HasValue ||
                switchAction.WithLowPriority.HasValue ||
                switchStatement.Statement is not SqlAlterTableStatement alterTable ||
                !TryResolveTableShape(alterTable.TableName.First, ctx, out TableShape? source) ||
                !TryResolveTableShape(switchAction.TargetName, ctx, out TableShape? target))
            {
                return false;
            }

            // Both shapes are non-null here because both resolves returned true.
            return TryCompareShapes(source!, target!, out kind);
        }

        private static bool TryResolveTableShape(
            SqlName tableName,
            TSqlPreProcessContext ctx,
            out TableShape? shape)
        {
            shape = null;
            ITableSymbol? table = ctx.SymbolResolver.GetSymbol<ITableSymbol>(tableName, false);
            // The table is refused when it is unresolved, has a null or empty column list, or has
            // any table-level metadata.
            if (table is null || table.TypeElementNameList is null || table.TypeElementNameList.Count == 0 || HasAdditionalTableMetadata(table))
            {
                return false;
            }

            List<IColumnSymbol> columns = new List<IColumnSymbol>(table.TypeElementNameList.Count);
            foreach (string columnName in table.TypeElementNameList)
            {
                IColumnSymbol? column = TSqlSwitchTableFlow.ResolveColumn(
                    tableName, table, columnName, ctx.SymbolResolver);
                // One failing column refuses the whole table. Passing columns all have a non-null
                // Type, which TryCompareShapes relies on when it compares types.
                if (column is null ||
                    column is ILazyColumnExpressionSymbol ||
                    column.Type is null ||
                    (column.ConstraintTypes & ~SupportedConstraints) != 0 ||
                    column.CheckPredicate is not null ||
                    column.CheckDecomposition is not null ||
                    column.ForeignKeyReferencedTable is not null ||
                    column.ForeignKeyReferencedColumn is not null ||
                    column.EnumDomainValues is { Count: > 0 } ||
                    !string.IsNullOrEmpty(column.ColumnFormatValue) ||
                    (column.ColumnConstraintTypes?.Contains(CollateOptionTypeName)).GetValueOrDefault())
                {
                    return false;
                }

                columns.Add(column);
            }

            // Names and Columns are index-aligned, so entry k of each describes the same column.
            shape = new TableShape(table.TypeElementNameList, columns);
            return true;
        }

        private static bool HasAdditionalTableMetadata(ITableSymbol table)
        {
            // Any partition, check, primary-key, index or out-of-line foreign-key data counts as
            // extra metadata.
            return !string.IsNullOrEmpty(table.PartitionColumn)
                   || !string.IsNullOrEmpty(table.PartitionRange)
                   || table.PartitionBounds is not null
                   || table.TableChecks is { Count: > 0 }
                   || table.TableCheckDecompositions is { Count: > 0 }
                   || table.PrimaryKeyColumns is { Count: > 0 }
                   || table.Partitions is { Count: > 0 }
                   || table.Indexes is { Count: > 0 }
                   || table.IndexNames is { Count: > 0 }
                   || table.OutOfLineForeignKeys is { Count: > 0 }
                   || table.PrimaryIndexColumns is { Count: > 0 };
        }

        private static bool TryCompareShapes(
            TableShape source,
            TableShape target,
            out TSqlSwitchTableRewriteKind kind)
        {
            kind = TSqlSwitchTableRewriteKind.None;
            // Tables with different column counts never match.
            if (source.Names.Count != target.Names.Count)
            {
                return false;
            }

            bool swapAdmitted = true;
            bool copyAdmitted = false;
            for (int index = 0; index < source.Names.Count; index++)
            {
                IColumnSymbol sourceColumn = source.Columns[index];
                IColumnSymbol targetColumn = target.Columns[index];
                // Names, types and constraint flags must agree at each position. NotNull is masked
                // out of the flags before comparing, so a NotNull source column against a target
                // with no flags compares as 0 == 0 and passes.
                if (!NameComparer.Equals(source.Names[index], target.Names[index]) ||
                    !sourceColumn.Type!.Equals(targetColumn.Type!) ||
                    (sourceColumn.ConstraintTypes & ~SqlConstraintType.NotNull) !=
                    (targetColumn.ConstraintTypes & ~SqlConstraintType.NotNull))
                {
                    return false;
                }

                SqlExpr? sourceDefault = sourceColumn.DefaultExpressionValue;
                SqlExpr? targetDefault = targetColumn.DefaultExpressionValue;
                // A column with no default on either side stays compatible with Swap.
                if (sourceDefault is null && targetDefault is null)
                {
                    continue;
                }

                // A default on either side of any column rules out Swap.
                swapAdmitted = false;
                // A default that is not a literal, or that exists on only one side, refuses the
                // flow.
                if (sourceDefault is not SqlLiteralExpr sourceLiteral ||
                    targetDefault is not SqlLiteralExpr targetLiteral)
                {
                    return false;
                }

                // Literal defaults that differ in kind or in ordinal text make Copy admissible.
                // For example, defaults 0 and 1 give Copy, while identical literals in every
                // column give neither kind, and the method returns false.
                if (sourceLiteral.Literal.Kind != targetLiteral.Literal.Kind ||
                    !string.Equals(
                        sourceLiteral.Literal.Text,
                        targetLiteral.Literal.Text,
                        StringComparison.Ordinal))
                {
                    copyAdmitted = true;
                }
            }

            // Swap takes precedence, so it is chosen only when no column has a default on either
            // side.
            if (swapAdmitted)
            {
                kind = TSqlSwitchTableRewriteKind.Swap;
                return true;
            }

            if (copyAdmitted)
            {
                kind = TSqlSwitchTableRewriteKind.Copy;
                return true;
            }

            return false;
        }

        /// <summary>
        /// An ordered, index-aligned snapshot of a table's column names and resolved column
        /// symbols.
        /// </summary>
        private sealed record TableShape(
            IReadOnlyList<string> Names,
            IReadOnlyList<IColumnSymbol> Columns);
    }
}
