/*
 * Extension helpers for the T-SQL to Snow translation. They find an element's position in a
 * sequence, strip an alias or single-item parentheses from an expression, and rebuild table or
 * query names as name expressions. They also build the pattern key for a called function and
 * answer yes/no questions about null checks, OUT cursor parameters and FETCH orientation. The name
 * builders share the two static emitter instances below, and no method keeps state between calls.
 */
using System;
using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;

namespace Miberia.Snow.TSqlToSnow.Utils
{
    public static class Extensions
    {
        private static readonly TSqlEmit tsql = TSqlEmit.Instance;
        private static readonly SqlEmit sql = SqlEmit.Instance;

        /// <summary>
        /// The index is bumped before each comparison, so a match gives its zero-based position.
        /// With no match the index ends at count minus one, for example 2 for three items, and
        /// stays -1 for an empty sequence. A null element never matches.
        /// </summary>
        public static bool TryGetIndex<T>(this IEnumerable<T> collection, T element, out int index)
        {
            index = -1;
            foreach (var item in collection)
            {
                index++;

                if (element != null && element.Equals(item))
                    return true;
            }
            return false;
        }

        public static SqlExpr UnwrapAlias(this SqlExpr expression)
        {
            return expression is SqlExprAlias alias
                ? alias.Expr
                : expression;
        }

        /// <summary>
        /// Only parentheses around exactly one expression are peeled, repeatedly, so ((a)) becomes
        /// a, while (a, b) or a null inner list is returned as is.
        /// </summary>
        public static SqlExpr UnwrapParentheses(this SqlExpr expression)
        {
            SqlExpr current = expression;
            while (current is SqlParenthesizedExpr parenthesized
                && parenthesized.Expr is not null
                && parenthesized.Expr.Count == 1)
            {
                current = parenthesized.Expr[0];
            }

            return current;
        }

        /// <summary>
        /// A dotted name becomes a two-part qualified expression built from the Left and Right
        /// names. A simple name is passed straight to the ANSI emitter, and any other name kind
        /// gives null.
        /// </summary>
        public static SqlExprName GetExprName(this SqlName tableOrQuery)
        {
            return tableOrQuery is SqlDotName dotName
                    ? tsql.QualifiedNameExpr(
                        tsql.SingleNameExpr(tsql.Ident(dotName.Left.GetName())),
                        (TSqlDotDoubleDotPunctuator)DotDoubleDotOperator.Dot,
                        tsql.SingleNameExpr(tsql.Ident(dotName.Right.GetName())))
            : tableOrQuery is SqlSimpleName tableName
                    ? sql.SingleNameExpr(tableName.Name)
                    : null;
        }

        /// <summary>
        /// Unlike GetExprName, dotted names keep every part through the recursive helper, while a
        /// simple name is passed as is to the T-SQL emitter.
        /// </summary>
        public static SqlExprName GetQualifiedExprName(this SqlName tableOrQuery)
        {
            return tableOrQuery is SqlDotName dotName
                    ? GetQualifiedNamePart(dotName)
                    : tableOrQuery is SqlSimpleName tableName
                    ? (tsql.SingleNameExpr(tableName.Name))
                    : null;
        }

        /// <summary>
        /// Recurses down the left side and nests qualified expressions, so a.b.c becomes ((a).b).c.
        /// It gives null as soon as a right part is not a simple name or a part is neither kind.
        /// </summary>
        private static SqlExprName GetQualifiedNamePart(SqlName namePart)
        {
            return namePart is SqlDotName dotName
                   && dotName.Right is SqlSimpleName rightPart
                   && GetQualifiedNamePart(dotName.Left) is SqlExprName leftExpr
                   ? tsql.QualifiedNameExpr(
                        leftExpr,
                        (TSqlDotDoubleDotPunctuator)DotDoubleDotOperator.Dot,
                        tsql.SingleNameExpr(tsql.Ident(rightPart.GetName())))
                    : namePart is SqlSimpleName simpleName
                    ? tsql.SingleNameExpr(tsql.Ident(simpleName.GetName()))
                    : null;
        }

        /// <summary>
        /// The key a called function's pattern is stored under; a database-qualified key loses its
        /// database part (the same key TSqlUdfNotReplaced.GetDefinitionPatternKey, kept out, gives).
        /// </summary>
        public static Miberia.Common.SymbolTable.Interfaces.ISymbolKey GetDefinitionPatternKey(this SqlFunctionExpr node)
        {
            var key = Miberia.AnsiSql.SymbolTable.SqlSymbolKeyFactory.Instance.CreateKey(node);
            // Keys with one or two parts come back unchanged.
            return key is Miberia.Common.SymbolTable.Interfaces.IQualifiedSymbolKey { KeyCount: 3 } databaseQualified
                ? databaseQualified.PruneParent()
                : key;
        }

        /// <summary>
        /// IS NOT NULL: SqlNullPredicate answers itself, 123's TSqlIs by its NOT keyword.
        /// </summary>
        public static bool IsNegated(this ISqlNullCheck check)
            => check is SqlNullPredicate predicate ? predicate.IsNegated() : check is TSqlIs { Not.HasValue: true };

        public static bool IsOutputCursor(
            this IAnsiSymbolResolver resolver,
            ISqlName name)
        {
            // The name is looked up with a T-SQL key. The result is true only for a parameter
            // symbol declared OUT whose type is CURSOR, and a missing type gives false.
            return resolver.GetSymbol(
                TSqlSymbolKeyFactory.Instance.CreateKey(name.GetName())) is IParameterSymbol parameterSymbol
                && parameterSymbol.Mode == ParameterModeKind.Out
                && parameterSymbol.Type?.Value == SqlType.Cursor;
        }

        public static bool IsTableValuedParameter(this TSqlProcedureParameter parameter)
            => parameter.IsTableValuedParameter;

        /// <summary>
        /// A FETCH without an orientation counts as NEXT, which is the T-SQL default.
        /// </summary>
        public static bool IsFetchNext(this TSqlFetchStatement fetch)
            => fetch.OrientationFrom.HasValue && fetch.OrientationFrom.Value.Orientation.HasValue
            ? fetch.OrientationFrom.Value.Orientation.Value is SqlFetchNext
            : true;

        /// <summary>
        /// A FETCH without an orientation is not FIRST.
        /// </summary>
        public static bool IsFetchFirst(this TSqlFetchStatement fetch)
            => fetch.OrientationFrom.HasValue && fetch.OrientationFrom.Value.Orientation.HasValue
            ? fetch.OrientationFrom.Value.Orientation.Value is SqlFetchFirst
            : false;
    }
}
