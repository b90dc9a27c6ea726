/*
 * Handles DEFAULT values inside ALTER TABLE with three delegates.
 * TSqlDefaultConstraintDefinitionReplacer resolves the target column from AlterTableTarget plus
 * the column name. It decorates the default value with the column's type name and the constraint
 * with its source column type, then records each constraint in ctx.DefaultConstraintValues.
 * TSqlDefaultClauseReplacer comments out, with an issue, any default clause inside ALTER TABLE
 * whose value it does not accept. Several of its checks read the column-type decoration, which the
 * constraint replacer adds in BeforeChildren. TSqlAlterColumnDefinitionReplacer rebuilds ALTER
 * COLUMN definitions that add or drop the masked option, using the ALTER keyword.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable.Extensions;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;

namespace Miberia.Snow.TSqlToSnow
{
    [Export("TSql->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    [Export("Sy->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class TSqlDefaultClauseReplacer : BaseCommentOutEwiReplacer<SqlDefaultClause, TSqlToSnowContext>
    {
        protected override bool IsApplicable(SqlDefaultClause node, TSqlToSnowContext context)
        {
            // A clause is commented out only inside ALTER TABLE and only when its value fails
            // IsValidDefaultOption; outside ALTER TABLE it is never touched here.
            return context.IsInsideAlterTable && !IsValidDefaultOption(node, context);
        }

        protected override IssueName IssueToApply(SqlDefaultClause node, TSqlToSnowContext ctx)
        {
            return IssueName.ALTER_COLUMN_DEFAULT_OPTIONS_TSQL_NOT_SUPPORTED;
        }

        private bool IsValidDefaultOption(SqlDefaultClause node, TSqlToSnowContext ctx)
        {
            // A clause without a default option counts as invalid and is therefore commented out.
            if (!node.DefaultOption.HasValue) return false;

            return node.DefaultOption.Value is SqlDefaultOptionExpression expression &&
                   HasLiteral(expression.ValueExpression, ctx);
        }

        /// <summary>
        /// Accepted values: literals that pass IsValidLiteralExpr; N-literals only for character
        /// columns; a parenthesized expression judged by its first inner expression; casts and
        /// negations always; function calls only when the direct parent is a default constraint
        /// definition; and calculations only as date-time day shifts. Everything else is rejected.
        /// </summary>
        private bool HasLiteral(SqlExpr expr, TSqlToSnowContext ctx) => expr switch
        {
            SqlLiteralExpr literal         => IsValidLiteralExpr(literal),
            SqlNLiteralExpr                => IsCharacterColumnDefault(ctx),
            SqlParenthesizedExpr parenExpr => HasLiteral(parenExpr.Expr.First, ctx),
            SqlExplicitCast                => true,
            SqlFunctionExpr                => ctx.Parent is Miberia.Transact.Sql.Ast.TSqlDefaultConstraintDefinition,
            SqlCalculationOperation calc   => IsFoldedDayShift(calc, ctx),
            SqlNegate                      => true,
            _                              => false
        };

        private bool IsCharacterColumnDefault(TSqlToSnowContext ctx)
        {
            // For a default constraint, the column type comes from the decoration added in
            // BeforeChildren; without that decoration the answer is false.
            if (ctx.Parent is TSqlDefaultConstraintDefinition defaultConstraint)
            {
                var columnType = TSqlDecorations.GetDefaultConstraintColumnType(defaultConstraint, ctx.ItemInstance);
                return columnType.HasValue && TSqlPlusSemantics.IsCharacterType(columnType.Value);
            }

            // Otherwise the nearest enclosing column definition is used, and a sysname column also
            // counts as character.
            var columnDefinition = ctx.GetParents().FirstOfType<SqlColumnDefinition>(ctx);
            return columnDefinition?.ColumnType.HasValue == true &&
                   (TSqlPlusSemantics.IsCharacterType(columnDefinition.ColumnType.Value.Value) ||
                    TSqlPlusSemantics.IsSysname(columnDefinition.ColumnType.Value));
        }

        private bool IsFoldedDayShift(SqlCalculationOperation operation, TSqlToSnowContext ctx)
        {
            // Day-shift arithmetic is accepted only directly under a default constraint whose
            // decorated column type is date-time.
            if (ctx.Parent is not TSqlDefaultConstraintDefinition defaultConstraint)
                return false;

            var columnType = TSqlDecorations.GetDefaultConstraintColumnType(defaultConstraint, ctx.ItemInstance);
            if (!columnType.HasValue || !columnType.Value.IsDateTime())
                return false;

            // Both operands must themselves be acceptable defaults, checked recursively, before
            // the day-shift test runs.
            return HasLiteral(operation.Left, ctx) &&
                   HasLiteral(operation.Right, ctx) &&
                   TSqlDatetimeDayArithmetic.IsDayShift(operation, ctx, out _);
        }

        /// <summary>
        /// NULL is matched ignoring case, so a literal written as "null" is accepted.
        /// </summary>
        private bool IsValidLiteralExpr(SqlLiteralExpr option) =>
            option is SqlSignedNumericLiteral ||
            option.Literal is SqlNlString     ||
            string.Equals(option.Literal.Text, "NULL", StringComparison.OrdinalIgnoreCase);
    }

    [Export("TSql->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    [Export("Sy->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class TSqlDefaultConstraintDefinitionReplacer : TSqlSingleReplaceAstDelegate<TSqlDefaultConstraintDefinition, TSqlDefaultConstraintDefinition, TSqlToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Top;

        protected override bool IsApplicable(TSqlDefaultConstraintDefinition node, TSqlToSnowContext context)
        {
            return context.IsInsideAlterTable || base.IsApplicable(node, context);
        }

        protected override void BeforeChildren(TSqlDefaultConstraintDefinition node, TSqlToSnowContext ctx)
        {
            var columnSymbol = ResolveColumnSymbol(node, ctx);
            // If the column cannot be resolved, no decorations are added, and the clause checks
            // that need the column type then reject the value.
            if (columnSymbol == null)
                return;

            var dateTimeType = node.DefaultClause.DefaultOption.Value;
            if (dateTimeType != null) 
            {
                // The type name passed here is null when the symbol has no type.
                TSqlDecorations.AddDatetimeType(dateTimeType, columnSymbol.Type?.Name, ctx.ItemInstance);
            }

            if (columnSymbol.Type != null)
            {
                // Sysname columns are recorded as SqlType.SysName; all other columns by their
                // underlying type value.
                TSqlDecorations.AddDefaultConstraintColumnType(node, GetSourceColumnType(columnSymbol.Type), ctx.ItemInstance);
            }
        }

        private static SqlType GetSourceColumnType(SqlSymbolType columnType)
            => TSqlPlusSemantics.IsSysname(columnType) ? SqlType.SysName : columnType.Value;

        protected override TSqlDefaultConstraintDefinition NewNode(TSqlDefaultConstraintDefinition node, TSqlToSnowContext ctx)
        {
            // Each constraint is recorded in the context and returned unchanged.
            ctx.DefaultConstraintValues.Add(node);
            return node;
        }

        private IColumnSymbol ResolveColumnSymbol(TSqlDefaultConstraintDefinition node, TSqlToSnowContext ctx)
        {
            // For example, an AlterTableTarget of "dbo.T" and a column named "C" give the lookup
            // name "dbo.T.C".
            var qualifiedName = ctx.AlterTableTarget + "." + node.ColumnName.GetName(NameFormat.QualifiedName);
            return ctx.SymbolResolver.GetSymbol<IColumnSymbol>(qualifiedName);
        }
    }

    [Export("TSql->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    [Export("Sy->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class TSqlAlterColumnDefinitionReplacer : TSqlSingleReplaceAstDelegate<SqlAlterColumnDefinition, SqlAlterColumnDefinition, TSqlToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Medium;

        /// <summary>
        /// Only ALTER COLUMN actions that add or drop the masked option are rebuilt; all other
        /// actions are left alone.
        /// </summary>
        protected override bool IsApplicable(SqlAlterColumnDefinition node, TSqlToSnowContext context) =>
            node.AlterColumnAction is TSqlAlterColumnAddDropColumnMaskedOption;

        protected override SqlAlterColumnDefinition NewNode(SqlAlterColumnDefinition node, TSqlToSnowContext ctx) =>
            Sql.AlterColumnDefinition(
                Sql.AlterModifyKeyword(AlterModify.Alter),
                node.ColumnName,
                node.AlterColumnAction,
                true
            );
    }

}
