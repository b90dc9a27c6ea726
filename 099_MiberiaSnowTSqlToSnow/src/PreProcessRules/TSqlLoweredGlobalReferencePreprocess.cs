/*
 * Flags @@SPID and @@VERSION references for replacement unless their value ends up in a target too
 * narrow to hold a textual replacement. For each reference the context does not report as a
 * declared variable, the ancestor chain is walked. Casts, CONVERT calls, narrow variable
 * assignments, declarations, cursor queries and INSERT or UPDATE columns are each tested against a
 * minimum width. DeliversValue decides whether the reference's value really flows into a
 * candidate, following only nodes on that ancestor chain. A reference that reaches no narrow
 * target is decorated as a convertible global reference.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Functions;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TSqlLoweredGlobalReferencePreprocess :
         BaseSearchAstDelegate<TSqlAtNameExpr, TSqlPreProcessContext>
    {
        /// <summary>
        /// CONVERT takes its data type as the first argument, so IsNarrowConvert looks for it at
        /// position 0.
        /// </summary>
        private const int ConvertTypeArgumentIndex = 0;

        protected override bool IsApplicable(TSqlAtNameExpr node, TSqlPreProcessContext ctx)
        {
            return TSqlToSSAtNameBinding.IsSpid(node) || IsVersion(node);
        }

        protected override void EnterNodeLogic(TSqlAtNameExpr node, TSqlPreProcessContext ctx)
        {
            // Only references the context does not report as declared variables go on to the
            // narrow-target test; the rest stay undecorated.
            if (ctx.IsDeclaredVariable(node))
            {
                return;
            }

            // A reference whose value lands in a too-narrow target is left undecorated; only the
            // others reach the marking below.
            if (LandsInNarrowTarget(node, ctx, GetMinimumWidth(node)))
            {
                return;
            }

            TSqlDecorations.MarkAsConvertibleGlobalReference(node, ctx.ItemInstance);
        }

        private static long GetMinimumWidth(TSqlAtNameExpr node)
        {
            return TSqlToSSAtNameBinding.IsSpid(node) ? 16L : 64L;
        }

        private static bool IsVersion(TSqlAtNameExpr node)
        {
            return TSqlToSSAtNameBinding.IsGlobal(node, "@@VERSION");
        }

        /// <summary>
        /// Whether the reference's value is delivered to a target that cannot hold a
        /// textual replacement. Candidates are recognised structurally and the value
        /// is traced directly to the use, so unrelated preceding values are not part
        /// of the recognised shape.
        /// </summary>
        private static bool LandsInNarrowTarget(TSqlAtNameExpr node, TSqlPreProcessContext ctx, long minimumWidth)
        {
            // Ancestors are compared by reference, so DeliversValue stays inside subtrees on the
            // path to this exact reference even when another node would compare equal.
            var ancestors = new HashSet<object>(ReferenceEqualityComparer.Instance);
            ancestors.UnionWith(ctx.GetParents());

            // Becomes true once a FROM clause or WITH element has been passed in the walk. After
            // that, an enclosing SELECT or CTE matches if it assigns a narrow variable, and cursor
            // queries are accepted without inspecting their select list.
            var inSelectList = false;
            foreach (var compound in ctx.GetParents())
            {
                switch (compound)
                {
                    case SqlFromClause:
                    case SqlWithElement:
                        inSelectList = true;
                        continue;
                    // With the flag set, a SELECT, or a CTE whose statement is a SELECT, matches
                    // when any select-list column assigns a narrow local variable; the assigned
                    // value itself is not traced.
                    case SqlSelect:
                    case SqlWithCte:
                        if (inSelectList && AssignsNarrowVariable(compound, ctx, minimumWidth))
                        {
                            return true;
                        }
                        continue;
                    // A CAST to a too-narrow declared type matches without tracing the operand,
                    // since the reference lies somewhere beneath the cast.
                    case SqlCastSpecification cast when cast.Target is SqlCastTargetType { TypeTarget: { } type } &&
                        TSqlTargetWidth.IsTooNarrow(type, minimumWidth):
                        return true;
                    case SqlFunctionExpr function when IsNarrowConvert(function, minimumWidth):
                        return true;
                    // SET and SELECT assignments match only when the variable is narrow and the
                    // assigned expression delivers the value. For example, in SET @small =
                    // IIF(@@SPID > 0, 1, 2) the reference is only in the IIF condition, so it does
                    // not match.
                    case TSqlSetLocalVariableStatement { Expr: { HasValue: true, Value: { } value } } setVariable
                        when ctx.IsNarrowVariable(setVariable.VariableName, minimumWidth) &&
                        DeliversValue(value, node, ancestors):
                        return true;
                    case TSqlLocalVariableAssignExpression { Variable: ISqlName variable, Expression: { } value }
                        when ctx.IsNarrowVariable(variable, minimumWidth) && DeliversValue(value, node, ancestors):
                        return true;
                    // DECLARE matches when its data type is too narrow and any of its assigned
                    // values delivers the reference.
                    case TSqlLocalVariableDeclare { DataType: { HasValue: true, Value: SqlDataTypeAttribute { } attribute } } declare
                        when TSqlTargetWidth.IsTooNarrow(attribute.DataType, minimumWidth) &&
                        declare.GetAssignedValues().Any(value => DeliversValue(value, node, ancestors)):
                        return true;
                    // Both cursor cases apply only to @@VERSION and need the cursor's query to be
                    // present and to pass CursorQueryDeliversValue with the row-source flag.
                    case SqlCursorDeclare
                    {
                        SetQueryOrName: { HasValue: true }
                    } cursorDeclare when IsVersion(node) &&
                        cursorDeclare.getExpr() is Choice<ISqlQuery,SqlName> { HasValue1: true, Value1: { } cursorQuery } &&
                        CursorQueryDeliversValue(cursorQuery, node, ancestors, inSelectList):
                        return true;
                    case TSqlSetCursor { Expr: Choice<SqlSetQuery,SqlName>
                        {
                            HasValue1: true,
                            Value1: { } cursorQuery
                        } } setCursor when IsVersion(node) &&
                        CursorQueryDeliversValue(cursorQuery, node, ancestors, inSelectList):
                        return true;
                    // The first INSERT or UPDATE ancestor ends the walk with its own verdict, so
                    // statements further out are not examined even when that verdict is false.
                    case TSqlInsertIntoBodyStatement insert:
                        return IsNarrowInsertedValue(insert, node, ancestors, ctx, minimumWidth);
                    case TSqlUpdateStatement update:
                        return IsNarrowUpdatedValue(update, node, ancestors, ctx, minimumWidth);
                }
            }

            return false;
        }

        /// <summary>
        /// True when the operand, unwrapped by GetExpr, equals the reference node; a null operand
        /// gives false.
        /// </summary>
        private static bool IsOperand(SqlExpr? operand, TSqlAtNameExpr node)
        {
            return operand != null && operand.GetExpr() == node;
        }

        /// <summary>
        /// Accepts a SELECT or a CTE wrapping a SELECT; any other query yields false.
        /// </summary>
        private static bool AssignsNarrowVariable(object query, TSqlPreProcessContext ctx, long minimumWidth)
        {
            var select = query switch
            {
                SqlSelect directSelect => directSelect,
                SqlWithCte { Statement: SqlSelect statementSelect } => statementSelect,
                _ => null
            };

            return select != null && select.SelectBody.Columns.Any(column =>
                column is TSqlLocalVariableAssignExpression { Variable: ISqlName variable } &&
                ctx.IsNarrowVariable(variable, minimumWidth));
        }

        /// <summary>
        /// Whether the cursor query can deliver the reference's value. Outside a row
        /// source only a select list is inspected; any other query counts.
        /// </summary>
        private static bool CursorQueryDeliversValue(
            object query,
            TSqlAtNameExpr node,
            HashSet<object> ancestors,
            bool inRowSource)
        {
            return inRowSource
                || query is not SqlSelect select
                || select.SelectBody.Columns.Any(column => DeliversValue(column, node, ancestors));
        }

        /// <summary>
        /// Whether the reference's value appears in the expression, descending
        /// only into subtrees the search reached.
        /// </summary>
        private static bool DeliversValue(SqlExpr? expr, TSqlAtNameExpr node, HashSet<object> ancestors)
        {
            // Checked before the ancestor test, so a direct operand matches whether or not it is
            // in the ancestor set.
            if (IsOperand(expr, node))
            {
                return true;
            }

            // An expression off the ancestor path cannot contain the reference. This keeps
            // siblings, such as the other side of a binary operation, from being explored.
            if (expr == null || !ancestors.Contains(expr))
            {
                return false;
            }

            switch (expr.GetExpr())
            {
                // An alias delivers whatever its aliased expression delivers.
                case SqlExprAliasBase aliased:
                    return DeliversValue(aliased.GetExpression(), node, ancestors);
                // A scalar subquery passes the value through only when it selects exactly one
                // column and that column lies on the path.
                case SqlSubQuery
                {
                    QueryExpression: SqlSelect { SelectBody.Columns.Count: 1 } subquery
                } when ancestors.Contains(subquery.SelectBody.Columns[0]):
                    return DeliversValue(subquery.SelectBody.Columns[0], node, ancestors);
                // For CASE, only the Expr of each WHEN and ELSE option is followed; options of
                // other types contribute nothing.
                case SqlCaseExpr caseExpr:
                    foreach (var option in caseExpr.CaseOption)
                    {
                        var deliver = option switch
                        {
                            SqlCaseWhen whenOption => whenOption.Expr,
                            SqlCaseElse { } @else => @else.Expr,
                            _ => null
                        };
                        if (DeliversValue(deliver, node, ancestors))
                        {
                            return true;
                        }
                    }

                    return false;
                // A CAST whose operand is an expression forwards the test to it; any other operand
                // form delivers nothing.
                case SqlCastSpecification
                {
                    CastOperand.Operand: Choice<SqlExpr,SqlImplicitlyTypedValueSpecification> { HasValue1: true, Value1: { } operand }
                    }:
                    return DeliversValue(operand, node, ancestors);
                case SqlCastSpecification:
                    return false;
                case SqlBinaryOperation binary:
                    return DeliversValue(binary.Left, node, ancestors) || DeliversValue(binary.Right, node, ancestors);
                // Arguments are checked in order and the first delivering argument returns true;
                // for IIF, position 0 is skipped.
                case SqlFunctionExpr function:
                    // IIF's condition is evaluated and discarded, only the two
                    // result arguments can carry the reference's value through.
                    bool isIif = TSqlFunctionIdentity.HasDirectAsciiName(function, "IIF");
                    int argumentPosition = 0;
                    foreach (var argument in function.GetArguments())
                    {
                        if (!isIif || argumentPosition != 0)
                        {
                            if (DeliversValue(argument, node, ancestors))
                            {
                                return true;
                            }
                        }

                        argumentPosition++;
                    }

                    return false;
                // Any other expression type on the path is taken to deliver the value.
                default:
                    return true;
            }
        }

        /// <summary>
        /// Whether the function is a CONVERT to a type that cannot hold a
        /// textual replacement.
        /// </summary>
        private static bool IsNarrowConvert(SqlFunctionExpr function, long minimumWidth)
        {
            // Matches only a function named directly CONVERT whose first argument is a data type
            // argument. For example, CONVERT(VARCHAR(10), @@VERSION) is narrow if IsTooNarrow
            // reports VARCHAR(10) for width 64.
            if (TSqlFunctionIdentity.HasDirectAsciiName(function, "CONVERT") &&
                FunctionArgumentUtils.GetArgumentAt<TSqlDataTypeArgument>(function, ConvertTypeArgumentIndex) is { } dataTypeArgument)
            {
                return TSqlTargetWidth.IsTooNarrow(dataTypeArgument.DataType, minimumWidth);
            }

            return false;
        }

        /// <summary>
        /// Whether the use writes the inserted value to a narrow target, found by
        /// pairing it with its column and, for native values, its select list
        /// position.
        /// </summary>
        private static bool IsNarrowInsertedValue(
            TSqlInsertIntoBodyStatement insert,
            TSqlAtNameExpr node,
            HashSet<object> ancestors,
            TSqlPreProcessContext ctx,
            long minimumWidth)
        {
            // Without a named target, an explicit column list and a body there is no column to
            // pair with, so the insert is not treated as narrow.
            if (insert.InsertionTarget is not SqlInsertionTargetName { } target ||
                insert.ColumnList is not { HasValue: true, Value.Expr: var columns } ||
                insert.InsertBody is not { HasValue: true })
            {
                return false;
            }

            int position;
            // For VALUES, the position is the reference's index in the first row that holds it as
            // a direct item. For INSERT ... SELECT, it is the first select-list column that
            // delivers it. Other sources give -1.
            if (insert.InsertBody.Value is TSqlInsertIntoValues
                {
                    } values)
            {
                position = GetRowPosition(values, node);
            }
            else if (insert.GetInsertSourceQuery() is SqlSelect query)
            {
                position = GetSelectPosition(query, node, ancestors);
            }
            else
            {
                position = -1;
            }

            // A missing position, or one at or past the column count, names no column. For
            // example, index 2 with two listed columns gives false.
            if (position < 0 || position >= columns.Count)
            {
                return false;
            }

            // Example: INSERT INTO t (a, b) VALUES (1, @@SPID) gives position 1, so column b of t
            // is checked against width 16.
            return IsNarrowNamedColumn(target.InsertionTarget.GetName(NameFormat.Tsql),
                Miberia.Snow.Common.CommonUtils.GetExprName(columns[position]), ctx, minimumWidth);
        }

        /// <summary>
        /// Whether the use writes to a narrow target, found by pairing the value
        /// with its SET element.
        /// </summary>
        private static bool IsNarrowUpdatedValue(
            TSqlUpdateStatement update,
            TSqlAtNameExpr node,
            HashSet<object> ancestors,
            TSqlPreProcessContext ctx,
            long minimumWidth)
        {
            // Only the first update target is considered, and only when it is a plain name.
            if (update.TargetTable.First is not SqlUpdateTargetName { NameTarget: { } targetName })
            {
                return false;
            }

            var qualifiedName = targetName.GetName(NameFormat.Tsql);
            // Each expression SET element is checked, and the first one that both delivers the
            // reference and names a narrow column gives true.
            foreach (var element in update.SetClause.SetClauseList)
            {
                if (element is TSqlUpdateSetExprElement expressionElement &&
                    DeliversValue(expressionElement.GetAssignedValue(), node, ancestors) &&
                    IsNarrowNamedColumn(qualifiedName, expressionElement.Name.GetName(NameFormat.Unquoted), ctx, minimumWidth))
                {
                    return true;
                }
            }

            return false;
        }

        private static bool IsNarrowNamedColumn(
            string? fullTableName,
            string? columnName,
            TSqlPreProcessContext ctx,
            long minimumWidth)
        {
            // An unusable table name or an empty column name leaves nothing to look up, so the
            // column is not narrow.
            if (TSqlDotNameUtilities.CreateNewTableName(fullTableName) is not { } tableName || string.IsNullOrEmpty(columnName))
            {
                return false;
            }

            // Builds table.column as a dotted name and resolves its type through the context's
            // symbol resolver before the width test.
            var columnRef = SqlEmit.Instance.DotName(tableName, SqlEmit.Instance.SimpleName(TSqlEmit.Instance.Ident(columnName)));
            var columnType = TSqlTypeSolver.Instance.GetTypeByName(columnRef, key => ctx.SymbolResolver.GetSymbol(key), null, true);
            return TSqlTargetWidth.IsTooNarrow(columnType, minimumWidth);
        }

        private static int GetSelectPosition(SqlSelect select, TSqlAtNameExpr node, HashSet<object> ancestors)
        {
            var columns = select.SelectBody.Columns;
            // Returns the index of the first column that delivers the reference, or -1 if none
            // does.
            for (int i = 0; i < columns.Count; i++)
            {
                if (DeliversValue(columns[i], node, ancestors))
                {
                    return i;
                }
            }

            return -1;
        }

        private static int GetRowPosition(TSqlInsertIntoValues values, TSqlAtNameExpr node)
        {
            foreach (var row in values.RowList)
            {
                if (row is SqlParenthesizedExpr { } rowExpression)
                {
                    for (int i = 0; i < rowExpression.Expr.Count; i++)
                    {
                        if (IsOperand(rowExpression.Expr[i], node))
                        {
                            return i;
                        }
                    }
                }
            }

            return -1;
        }
    }
}
