/*
 * Classifies where the node being replaced (ctx.OriginalNode) sends its value by walking
 * ctx.GetParents() outward from index 0, skipping parenthesis wrappers to reach the first real
 * consumer. For a select-list cell it finds the owning select body and query and the cell's
 * position in the list. It then maps that position to an INTO variable, an INSERT...SELECT target
 * column, or, through a FROM derived table, the enclosing select's INSERT target. Types come from
 * symbol lookups via ctx.SymbolResolver and SymbolUtils, or from TdTypeSolver for expressions.
 * When any link of the chain fails to match, the public predicates return false.
 */
using System;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Collections.Generic;
using System.Linq;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.Collections;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow.Utilities
{
    /// <summary>
    /// Works out how the receiving side of a Teradata FORMAT expression reads its value. The receiver can be a
    /// select-list, INSERT...SELECT or derived-table column, an INTO variable, an assignment target, an UPDATE SET
    /// column, or the opposite operand of an arithmetic or comparison operation. Any other shape is unresolved.
    /// </summary>
    public static class TdFormatPictureReceiver
    {
        /// <summary>
        /// True only when a receiver type resolves (not SqlType.UnknownType) and the caller's predicate
        /// accepts it, so an unresolved receiver never satisfies the predicate.
        /// </summary>
        public static bool ReadsValueAs(T12ToSnowReplacerContext ctx, Func<SqlType, bool> isReceivingType)
        {
            SqlType receiverType = GetReceiverType(ctx);
            return receiverType != SqlType.UnknownType && isReceivingType(receiverType);
        }

        /// <summary>
        /// Numeric DISPLAY source: the picture is a numeric display picture and the receiver reads the value
        /// as a numeric type.
        /// </summary>
        public static bool ReadsNumericDisplayValue(T12ToSnowReplacerContext ctx, string format)
        {
            // The picture test runs first, so receiver resolution is skipped for pictures that are
            // not numeric display pictures.
            return TdColumnFormatHelper.IsNumericDisplayPicture(format)
                && ReadsValueAs(ctx, CastSpecificationUtils.IsTypeNumeric);
        }

        /// <summary>
        /// True when the value is a select-list cell of an INSERT...SELECT whose matching target
        /// column has a character type. The Columns kind leaves out INTO variables and the
        /// derived-table fallback, so a SELECT...INTO cell yields UnknownType here.
        /// </summary>
        public static bool StoresIntoCharacterColumn(T12ToSnowReplacerContext ctx)
        {
            int consumerIndex = NearestNonParenthesizedIndex(ctx);
            // The type test applies to the indexed parent only; SelectListReceiver then checks the
            // full select-body and query shape.
            if (consumerIndex >= 0 && ctx.GetParents()[consumerIndex] is SqlExprAliasBase or SqlSelectBody)
            {
                return TdColumnFormatHelper.IsCharacterType(
                    SelectListReceiverType(ctx, consumerIndex, SelectListReceiverKind.Columns));
            }
            return false;
        }

        /// <summary>
        /// True when the value lands in a select-list cell whose target column has a character type of at least
        /// <paramref name="minimumLength"/>, and the select body has no start options, GROUP BY or HAVING clause.
        /// </summary>
        public static bool StoresRowTextIntoCharacterColumn(T12ToSnowReplacerContext ctx, int minimumLength)
        {
            int consumerIndex = NearestNonParenthesizedIndex(ctx);
            if (consumerIndex < 0 || ctx.GetParents()[consumerIndex] is not (SqlExprAliasBase or SqlSelectBody))
            {
                return false;
            }

            // selectBody is set only once the cell's position in the select list has been found,
            // so a null selectBody means the shape did not match.
            ISqlTypeSymbol? column = SelectListReceiver(ctx, consumerIndex, SelectListReceiverKind.Columns,
                out SqlSelectBody? selectBody);
            SqlSymbolType? columnType = column?.Type;
            // The target needs a size with a precision. For example, a VARCHAR(20) column passes
            // for minimumLength 20 but fails for 21, and an unknown or non-character type fails
            // outright.
            if (selectBody == null || columnType == null || !TdColumnFormatHelper.IsCharacterType(columnType.Value)
                || columnType.Size is not {} columnSize || !columnSize.HasPrecision
                || columnSize.Precision < minimumLength)
            {
                return false;
            }

            // Start options, GROUP BY or HAVING make the result false even when the column fits.
            return !selectBody.StartOptions.Any() && selectBody.GroupByClause == null && selectBody.HavingClause == null;
        }

        /// <summary>
        /// Follows the same walk as StoresIntoCharacterColumn but with the Variables kind. Only a
        /// SELECT...INTO whose argument at the cell's position is a named variable counts, and
        /// INSERT targets are ignored.
        /// </summary>
        public static bool StoresIntoCharacterVariable(T12ToSnowReplacerContext ctx)
        {
            int consumerIndex = NearestNonParenthesizedIndex(ctx);
            if (consumerIndex >= 0 && ctx.GetParents()[consumerIndex] is SqlExprAliasBase or SqlSelectBody)
            {
                return TdColumnFormatHelper.IsCharacterType(
                    SelectListReceiverType(ctx, consumerIndex, SelectListReceiverKind.Variables));
            }
            return false;
        }

        /// <summary>
        /// Applies the character test to the SET target's type; false for any shape other than SET
        /// col = value.
        /// </summary>
        public static bool StoresIntoCharacterUpdateColumn(T12ToSnowReplacerContext ctx)
        {
            return TryGetUpdateSetColumnType(ctx, out SqlType columnType)
                   && TdColumnFormatHelper.IsCharacterType(columnType);
        }

        /// <summary>
        /// True only for the matched SET shape whose column type could not be determined; a shape
        /// that does not match returns false as well.
        /// </summary>
        public static bool StoresIntoUnresolvedUpdateColumn(T12ToSnowReplacerContext ctx)
        {
            return TryGetUpdateSetColumnType(ctx, out SqlType columnType) && columnType == SqlType.UnknownType;
        }

        /// <summary>
        /// Returns true only for the shape SET col = value with the value as the right side;
        /// columnType may still be SqlType.UnknownType when the column's type is unknown.
        /// </summary>
        private static bool TryGetUpdateSetColumnType(T12ToSnowReplacerContext ctx, out SqlType columnType)
        {
            columnType = SqlType.UnknownType;
            int consumerIndex = NearestNonParenthesizedIndex(ctx);
            ArrayList<Compound>.Array parents = ctx.GetParents();
            // The bound check guards the lookup one level above the SqlEql. That element's Expr
            // must be this same assignment, and the value must be the right-hand side, so a value
            // on the left of = does not match.
            if (consumerIndex >= 0 && consumerIndex + 1 < parents.Count
                && parents[consumerIndex] is SqlEql assignment
                && parents[consumerIndex + 1] is SqlUpdateSetExprElement updateSetElement
                && updateSetElement.Expr == assignment
                && CastSpecificationUtils.IsOriginalNode(assignment.Right, ctx))
            {
                // The solver may return UnknownType for the left-hand column, and the method still
                // reports a match.
                columnType = ExpressionType(assignment.Left, ctx);
                return true;
            }
            return false;
        }

        /// <summary>
        /// The first non-parenthesis parent decides the receiver kind; an empty or all-parenthesis
        /// parent chain yields SqlType.UnknownType.
        /// </summary>
        private static SqlType GetReceiverType(T12ToSnowReplacerContext ctx)
        {
            int consumerIndex = NearestNonParenthesizedIndex(ctx);
            if (consumerIndex < 0)
            {
                return SqlType.UnknownType;
            }

            Compound consumer = ctx.GetParents()[consumerIndex];
            switch (consumer)
            {
                // Only +, -, *, / and MOD take the other operand's type; other binary operators
                // fall through to SqlType.UnknownType.
                case SqlBinaryOperation operation when IsArithmetic(operation):
                    return OpposingOperandType(operation, ctx);
                case SqlComparisonOperation comparison:
                    return OpposingOperandType(comparison, ctx);
                // A TdAssignmentStat counts only when the value is its right side; the receiving
                // type is then the assigned variable's symbol type.
                case TdAssignmentStat assignment when CastSpecificationUtils.IsOriginalNode(assignment.Right, ctx):
                    return VariableType(assignment.Left, ctx);
                // Select-list cells use Any, so INTO variables, INSERT target columns and
                // derived-table columns are all tried.
                case SqlExprAliasBase or SqlSelectBody:
                    return SelectListReceiverType(ctx, consumerIndex, SelectListReceiverKind.Any);
                default:
                    return SqlType.UnknownType;
            }
        }

        private static bool IsArithmetic(SqlBinaryOperation operation)
        {
            // Only these five operator classes count as arithmetic; any other SqlBinaryOperation
            // subclass gives UnknownType in GetReceiverType.
            return operation is SqlPlus or SqlMinus or SqlMult or SqlDiv or SqlMod;
        }

        /// <summary>
        /// Whichever side holds the value, the type comes from the other side; if neither side is
        /// the value, the result is SqlType.UnknownType.
        /// </summary>
        private static SqlType OpposingOperandType(SqlBinaryOperation operation, T12ToSnowReplacerContext ctx)
        {
            // Example: in price + value, the value is the right operand, so the type is solved
            // from price.
            if (CastSpecificationUtils.IsOriginalNode(operation.Left, ctx))
            {
                return ExpressionType(operation.Right, ctx);
            }
            if (CastSpecificationUtils.IsOriginalNode(operation.Right, ctx))
            {
                return ExpressionType(operation.Left, ctx);
            }
            return SqlType.UnknownType;
        }

        /// <summary>
        /// Reduces SelectListReceiver to a type; a null symbol and a symbol without a type both
        /// give UnknownType.
        /// </summary>
        private static SqlType SelectListReceiverType(T12ToSnowReplacerContext ctx, int consumerIndex, SelectListReceiverKind kind)
        {
            return SelectListReceiver(ctx, consumerIndex, kind, out _)?.Type?.Value ?? SqlType.UnknownType;
        }

        private static ISqlTypeSymbol? SelectListReceiver(T12ToSnowReplacerContext ctx, int consumerIndex,
            SelectListReceiverKind kind, out SqlSelectBody? selectBody)
        {
            selectBody = null;
            ArrayList<Compound>.Array parents = ctx.GetParents();
            int bodyIndex = consumerIndex;
            // Skips alias and parenthesis layers so that a cell such as (value) AS x still reaches
            // its SqlSelectBody.
            while (bodyIndex < parents.Count && parents[bodyIndex] is SqlExprAliasBase or SqlParenthesizedExpr)
            {
                bodyIndex++;
            }
            // The select body must be directly followed by its query, and the bound check keeps
            // bodyIndex + 1 inside the list.
            if (bodyIndex + 1 >= parents.Count || parents[bodyIndex] is not SqlSelectBody body
                || parents[bodyIndex + 1] is not ISqlQuery query)
            {
                return null;
            }

            // The item one level below the body is searched in body.Columns. If it is not found,
            // the result is null and selectBody stays null.
            int position = IndexOfItem(body.Columns, ProjectedItem(ctx, bodyIndex));
            if (position < 0)
            {
                return null;
            }
            selectBody = body;

            // With an INTO clause the select feeds variables, so the Columns kind stops here.
            if (query is SqlSelect receiverSelect && receiverSelect.TryGetIntoClause(out SqlInto into))
            {
                return kind == SelectListReceiverKind.Columns
                    ? null
                    : IntoVariable(into, position, body.Columns.Count, ctx);
            }
            // Without INTO there is no variable for the Variables kind to find.
            if (kind == SelectListReceiverKind.Variables)
            {
                return null;
            }

            IColumnSymbol? insertColumn = InsertSourceColumn(ctx, bodyIndex, query, position,
                body.Columns.Count);
            // Only the Any kind falls back to the derived-table path, and only when no typed
            // INSERT column was found. The Columns kind returns the INSERT column even when its
            // type is unknown.
            if ((insertColumn?.Type?.Value ?? SqlType.UnknownType) == SqlType.UnknownType && kind == SelectListReceiverKind.Any)
            {
                return DerivedTableColumnReceiver(ctx, bodyIndex, body, position);
            }
            return insertColumn;
        }

        // The query at bodyIndex + 1 as the query arm of an INSERT...SELECT source; null when it is not one.
        private static IColumnSymbol? InsertSourceColumn(T12ToSnowReplacerContext ctx, int bodyIndex, ISqlQuery query,
            int position, int itemCount)
        {
            ArrayList<Compound>.Array parents = ctx.GetParents();
            // Starting at bodyIndex + 1 finds the query that owns the body, and it must be the
            // very query the caller passed.
            int querySource = NearestAncestorIndex<ISqlQuery>(parents, bodyIndex + 1);
            if (querySource < 0 || !ReferenceEquals(parents[querySource], query))
            {
                return null;
            }

            // The insert source above must use this query as its source query, so a select nested
            // deeper inside an INSERT, such as one in a subquery, is rejected.
            int insertSource = NearestAncestorIndex<ISqlInsertQuerySource>(parents, querySource + 1);
            if (insertSource < 0 || parents[insertSource] is not ISqlInsertQuerySource insert
                || insert.GetSourceQuery() != query)
            {
                return null;
            }

            // Only a target written as a plain table name is resolved.
            int body = NearestAncestorIndex<SqlInsertIntoBody>(parents, insertSource + 1);
            if (body < 0 || parents[body] is not SqlInsertIntoBody insertBody
                || insertBody.InsertionTarget is not SqlInsertionTargetName targetName)
            {
                return null;
            }

            // The table name uses the Original format; a missing name becomes empty, so
            // InsertTargetColumn returns null.
            return InsertTargetColumn(targetName.InsertionTarget?.GetName(NameFormat.Original) ?? string.Empty,
                insert.GetInsertColumns(), position, itemCount, ctx);
        }

        // The inner select list of a FROM derived table whose aliased cell is referenced by a bare column of the
        // enclosing select list; the receiver is then that enclosing cell's INSERT...SELECT target column.
        private static IColumnSymbol? DerivedTableColumnReceiver(T12ToSnowReplacerContext ctx, int bodyIndex,
            SqlSelectBody body, int position)
        {
            ArrayList<Compound>.Array parents = ctx.GetParents();
            // Going outward, the chain must be query, then SqlSubQuery, then
            // SqlDerivedTableFactor, with each node owning the one before it, so the select is the
            // body of a FROM-clause derived table.
            int outerQuery = NearestAncestorIndex<ISqlQuery>(parents, bodyIndex + 1);
            if (outerQuery < 0)
            {
                return null;
            }
            int subQuery = NearestAncestorIndex<SqlSubQuery>(parents, outerQuery + 1);
            if (subQuery < 0)
            {
                return null;
            }
            int derivedFactor = NearestAncestorIndex<SqlDerivedTableFactor>(parents, subQuery + 1);
            if (derivedFactor < 0 || parents[subQuery] is not SqlSubQuery derivedTable
                || derivedTable.QueryExpression != parents[outerQuery]
                || parents[derivedFactor] is not SqlDerivedTableFactor sqlDerivedTableFactor
                || sqlDerivedTableFactor.DerivedTable != derivedTable)
            {
                return null;
            }

            // The enclosing reference is matched by name, so both the derived table's correlation
            // name and the cell's alias must be non-empty.
            string? correlationName = sqlDerivedTableFactor.GetName()?.GetName(NameFormat.Normal);
            if (correlationName is not { Length: > 0 } name || body.Columns[position] is not SqlExprAliasBase columnCell
                || columnCell.GetAliasName() is not { Length: > 0 } columnName)
            {
                return null;
            }

            // Finds the select body whose FROM clause holds the derived table.
            int receiverBody = EnclosingQueryBodyIndex(parents, derivedFactor + 1);
            if (receiverBody < 0 || parents[receiverBody] is not SqlSelectBody receiverBodyNode)
            {
                return null;
            }

            int receiverQuery = NearestAncestorIndex<ISqlQuery>(parents, receiverBody + 1);
            // The enclosing query must be the SqlSelect that owns that body and must have no INTO
            // clause; only its INSERT...SELECT target is considered.
            if (receiverQuery < 0 || parents[receiverQuery] is not SqlSelect receiverSelect
                || receiverSelect.SelectBody != receiverBodyNode || receiverSelect.TryGetIntoClause(out _))
            {
                return null;
            }

            // Example: for INSERT INTO t SELECT d.c FROM (SELECT value AS c FROM s) d, the
            // recorded position is 0. If the outer item there is d.c or bare c, the receiver is
            // t's first target column. A negative or out-of-range position gives null.
            int columnPosition = TdDecorations.GetEnclosingQueryBareReferencePosition(columnCell, ctx.ItemInstance);
            return columnPosition >= 0 && columnPosition < receiverBodyNode.Columns.Count
                   && NamesDerivedColumn(receiverBodyNode.Columns[columnPosition], name, columnName)
                ? InsertSourceColumn(ctx, receiverBody, receiverSelect, columnPosition, receiverBodyNode.Columns.Count)
                : null;
        }

        private static int NearestAncestorIndex<T>(ArrayList<Compound>.Array parents, int startIndex) where T : class
        {
            // Scans outward from startIndex inclusive, and the first match wins, so nearer
            // ancestors take precedence over farther ones.
            for (int index = startIndex; index < parents.Count; index++)
            {
                if (parents[index] is T)
                {
                    return index;
                }
            }
            return -1;
        }

        // The SqlSelectBody that directly owns the first FROM clause at or after startIndex; the search stops at
        // the first query, select body or expression met before it.
        private static int EnclosingQueryBodyIndex(ArrayList<Compound>.Array parents, int startIndex)
        {
            for (int index = startIndex; index < parents.Count; index++)
            {
                if (parents[index] is SqlFromClause from)
                {
                    // A FROM clause that the next select body up does not own keeps the search
                    // going.
                    int ownerBody = OwnerBodyIndex(parents, index, from);
                    if (ownerBody >= 0)
                    {
                        return ownerBody;
                    }
                    continue;
                }
                // If a query, select body or expression comes before a matching FROM clause, the
                // derived table is not in a FROM of this scope, and the result is -1.
                if (parents[index] is ISqlQuery or SqlSelectBody or SqlExpr)
                {
                    break;
                }
            }
            return -1;
        }

        // The SqlSelectBody that directly owns the given FROM clause, or -1.
        private static int OwnerBodyIndex(ArrayList<Compound>.Array parents, int fromIndex, SqlFromClause from)
        {
            // The nearest select body above the FROM clause must hold this exact clause as its
            // FromClause.
            int selectBodyIndex = NearestAncestorIndex<SqlSelectBody>(parents, fromIndex + 1);
            return selectBodyIndex >= 0 && parents[selectBodyIndex] is SqlSelectBody owner && owner.FromClause == from
                   ? selectBodyIndex
                   : -1;
        }

        private static bool NamesDerivedColumn(SqlExpr item, string correlationName, string columnName)
        {
            // An unqualified reference matches on the column name alone, while a qualified one
            // must also name the derived table's correlation name. Anything TryGetBareReference
            // rejects does not match.
            return TdProjectedColumnReferenceScope.TryGetBareReference(item, out SqlSingleNameExpr? qualifier,
                       out SqlSingleNameExpr column)
                   && IsSameName(column, columnName)
                   && (qualifier == null || IsSameName(qualifier, correlationName));
        }

        private static bool IsSameName(SqlSingleNameExpr name, string expectedName)
        {
            // Both names go through ColumnNameKey and ColumnNameComparer, so matching follows that
            // scope's column-name rules rather than raw text equality.
            return TdProjectedColumnReferenceScope.ColumnNameComparer.Equals(
                TdProjectedColumnReferenceScope.ColumnNameKey(name.GetName(NameFormat.Normal)),
                TdProjectedColumnReferenceScope.ColumnNameKey(expectedName));
        }

        private static ISqlTypeSymbol? IntoVariable(SqlInto into, int position, int itemCount, T12ToSnowReplacerContext ctx)
        {
            // INTO must list exactly one target per select item. For example, SELECT a, value INTO
            // :x, :y maps position 1 to :y, while a count mismatch or a non-name argument gives
            // null.
            return into.Arguments.Count == itemCount && into.Arguments[position] is SqlArgument { Expr: SqlExprName name }
                ? Variable(name, ctx)
                : null;
        }

        private static IColumnSymbol? InsertTargetColumn(string tableName,
            Sequence<SqlExpr, SqlComma>? insertColumns, int position, int itemCount, T12ToSnowReplacerContext ctx)
        {
            // No lookup is made without a table name or a symbol resolver.
            return string.IsNullOrEmpty(tableName) || ctx.SymbolResolver == null
                ? null
                : InsertColumn(tableName, insertColumns, position, itemCount, ctx);
        }

        private static IColumnSymbol? InsertColumn(string tableName, Sequence<SqlExpr, SqlComma>? insertColumns,
            int position, int itemCount, T12ToSnowReplacerContext ctx)
        {
            if (insertColumns == null)
            {
                // Without an explicit column list, the table's column symbols in their listed
                // order stand for the insert order, and their count must equal the select item
                // count. For example, a three-column table fed by a two-item select gives null.
                List<IColumnSymbol>? columns = ctx.SymbolResolver.GetSymbol<ITableSymbol>(tableName)
                    ?.Symbols?.OfType<IColumnSymbol>().ToList();
                return columns != null && columns.Count == itemCount ? columns[position] : null;
            }
            // With an explicit list such as INSERT INTO t (c2, c1) SELECT x, value, position 1
            // maps to c1, which is then looked up by name in t.
            if (insertColumns.Count != itemCount)
            {
                return null;
            }
            string columnName = TdColumnFormatHelper.GetColumnNameText(insertColumns[position]);
            return string.IsNullOrEmpty(columnName)
                ? null
                : TdToSnowTransformationUtilities.FindColumnInTable(ctx.SymbolResolver, tableName, columnName);
        }

        private static SqlType VariableType(ISqlName name, T12ToSnowReplacerContext ctx)
        {
            return Variable(name, ctx)?.Type?.Value ?? SqlType.UnknownType;
        }

        private static ISqlTypeSymbol? Variable(ISqlName name, T12ToSnowReplacerContext ctx)
        {
            // Variable names use the Original format, and an empty name skips the lookup.
            string variableName = name.GetName(NameFormat.Original) ?? string.Empty;
            return string.IsNullOrEmpty(variableName)
                ? null
                : SymbolUtils.GetSymbol<ISqlTypeSymbol>(ctx, variableName);
        }

        private static SqlType ExpressionType(SqlExpr expr, T12ToSnowReplacerContext ctx)
        {
            // The lambda lets the solver resolve names through ctx.SymbolResolver; with no
            // resolver, every lookup yields null.
            SqlType? type = Miberia.T12Data.SymbolTable.TdTypeSolver.Instance.GetType(expr,
                    key => ctx.SymbolResolver?.GetSymbol(key))?.Value;
            return type ?? SqlType.UnknownType;
        }

        // The projected item one level below the select-list body: the node being replaced when the body is the
        // first parent, otherwise the body's direct child.
        private static object? ProjectedItem(T12ToSnowReplacerContext ctx, int bodyIndex)
        {
            return bodyIndex > 0 ? ctx.GetParents()[bodyIndex - 1] : ctx.OriginalNode;
        }

        private static int IndexOfItem(Sequence<SqlExpr, SqlComma> items, object? item)
        {
            for (int index = 0; index < items.Count; index++)
            {
                if (items[index] == item)
                {
                    return index;
                }
            }
            return -1;
        }

        private static int NearestNonParenthesizedIndex(T12ToSnowReplacerContext ctx)
        {
            // Index 0 is the closest parent, which ProjectedItem also relies on. The result is the
            // first non-parenthesis index, or -1 for an empty or all-parenthesis chain.
            ArrayList<Compound>.Array parents = ctx.GetParents();
            for (int index = 0; index < parents.Count; index++)
            {
                if (parents[index] is not SqlParenthesizedExpr)
                {
                    return index;
                }
            }
            return -1;
        }

        /// <summary>
        /// Columns accepts INSERT...SELECT target columns only, Variables accepts SELECT...INTO
        /// variables only, and Any accepts either plus the derived-table fallback.
        /// </summary>
        private enum SelectListReceiverKind
        {
            Columns,
            Variables,
            Any,
        }
    }
}
