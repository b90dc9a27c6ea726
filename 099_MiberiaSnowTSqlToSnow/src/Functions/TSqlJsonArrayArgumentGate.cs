using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;

namespace Miberia.Snow.TSqlToSnow.Functions;

public static class TSqlJsonArrayArgumentGate
{
    // The longest decimal spelling `JSON_ARRAY` can carry faithfully into VARIANT.
    private const int MaxIntegerLiteralDigits = 38;

    private static readonly IdentifierNameComparer NameComparer = new(TSqlSymbolKeyFactory.Instance);

    private enum ArgumentKind
    {
        /// <summary>
        /// The element cannot yet be proven one of the accepted shapes
        /// (e.g. a bare column that is neither textual nor derived).
        /// </summary>
        Unsupported = 0,

        /// <summary><c>NULL</c>, preserved as SQL NULL.</summary>
        Null = 1,

        /// <summary>A literal integer, convertible to <c>NUMBER</c>.</summary>
        Integer = 2,

        /// <summary>Textual content, replayed as a quoted Snowflake string.</summary>
        PlainString = 3,

        /// <summary>Another faithfully convertible <c>JSON_ARRAY</c>.</summary>
        Array = 4
    }

    /// <summary>
    /// Whether the element is a <c>JSON_ARRAY</c> call at all, regardless of whether
    /// its arguments are convertible.
    /// </summary>
    public static bool IsJsonArrayCall(SqlExpr expr)
    {
        return expr is SqlFunctionExpr call &&
               call.Name is ISqlSingleNameExpr name &&
               string.Equals(name.GetName(NameFormat.Unquoted), "JSON_ARRAY", StringComparison.OrdinalIgnoreCase);
    }

    public static bool IsConvertible(SqlFunctionExpr call, TSqlToSnowContext ctx)
    {
        if (!IsJsonArrayCall(call))
        {
            return false;
        }

        foreach (var argument in call.ArgumentList.Arguments)
        {
            var expr = argument.ToRegularArgument()?.Expr;
            // A named or otherwise non-regular argument has no expression and rejects the whole
            // call. A single Unsupported element does the same. An empty argument list is
            // convertible.
            if (expr is null || Classify(expr, ctx, true) == ArgumentKind.Unsupported)
            {
                return false;
            }
        }

        return true;
    }

    public static SqlFunctionExpr FindEnclosingCall(TSqlToSnowContext ctx)
    {
        foreach (var parent in ctx.GetParents())
        {
            // Argument and argument-list wrappers are skipped so the first real ancestor decides.
            // Any other node in between, such as a cast, means the expression is not a direct
            // element of a `JSON_ARRAY`.
            if (parent is SqlArgument or SqlArgumentList)
            {
                continue;
            }

            // Only the nearest non-argument ancestor is checked; the search never climbs past it.
            return parent is SqlFunctionExpr call && IsJsonArrayCall(call) ? call : null;
        }

        return null;
    }

    public static bool MayReachJsonModifyNewValue(TSqlToSnowContext ctx)
    {
        SqlArgument argument = null;
        ICompound columnScope = null;

        foreach (var parent in ctx.GetParents())
        {
            switch (parent)
            {
                case SqlArgument candidate:
                    argument = candidate;
                    break;

                // The argument seen just before this call is the one it was reached through, so
                // this matches only when that exact argument node is the third argument of
                // `JSON_MODIFY`, not merely somewhere inside the call.
                case SqlFunctionExpr call when argument is not null && ReferenceEquals(JsonModifyNewValue(call), argument):
                    return true;

                // Individual columns are resolved while the parent table or DML
                // continues to decide how names are expanded. Remember such an
                // enclosing DML so its own function-valued indexes can be
                // checked for this exact argument.
                case ISqlDml query:
                    columnScope = query;
                    break;

                // A view body and an inline table function are owned by their
                // CREATE node for the whole conversion, so a column reference
                // underneath is never safe merely because no DML was found below.
                case SqlCreateView:
                    return true;

                // Only an inline table function matches here: it returns a table type with no
                // column list. A multi-statement function with a declared table falls through.
                case SqlCreateFunction { ReturnsClause.Value.ReturnsType: TSqlReturnsTableType { TableElementList.HasValue: false } }:
                    return true;
            }
        }

        // With no DML above the reference and no owning CREATE node, the answer is false.
        return columnScope is not null && TSqlJsonModifyNewValueDecorations.HasJsonModifyNewValueReadingColumn(columnScope, ctx.ItemInstance);
    }

    public static SqlArgumentBase JsonModifyNewValue(SqlFunctionExpr call)
    {
        // Only the three-argument form is recognised; the new value is the argument at index 2.
        return call is
               {
                   Name: ISqlSingleNameExpr name,
                   ArgumentList.Arguments: { Count: 3 } arguments
               } &&
               string.Equals(
                   name.GetName(NameFormat.Unquoted),
                   "JSON_MODIFY",
                   StringComparison.OrdinalIgnoreCase)
            ? arguments[2]
            : null;
    }

    private static ArgumentKind Classify(SqlExpr expr, TSqlToSnowContext ctx, bool resolveNames)
    {
        if (ExpressionUtils.IsNullExpression(expr))
        {
            return ArgumentKind.Null;
        }

        return expr switch
        {
            // `JSON_ARRAY` receives every literal, converted or not, as NVARCHAR.
            SqlNLiteralExpr => ArgumentKind.PlainString,

            // An unprefixed literal keeps its own shape, and only the integer
            // spelling converts faithfully into Snowflake `NUMBER`.
            SqlSignedNumericLiteral literal => IsIntegerLiteral(literal) ? ArgumentKind.Integer : ArgumentKind.Unsupported,
            SqlNegate { Expr: SqlSignedNumericLiteral literal } => IsIntegerLiteral(literal) ? ArgumentKind.Integer : ArgumentKind.Unsupported,
            SqlLiteralExpr literal => IsQuotedString(literal) ? ArgumentKind.PlainString : ArgumentKind.Unsupported,

            // Only a cast that reaches an accepted shape can be trusted: it
            // contributes textual content, or it is the integer `NUMBER` boundary.
            SqlCastSpecification cast => ClassifyCast(cast, ctx, resolveNames),

            // `a + b` of two strings is string concatenation. Every other
            // operator is `Unsupported` for the same reason any other expression
            // kind is.
            SqlPlus plus =>
                Classify(plus.Left, ctx, resolveNames) == ArgumentKind.PlainString &&
                Classify(plus.Right, ctx, resolveNames) == ArgumentKind.PlainString
                    ? ArgumentKind.PlainString
                    : ArgumentKind.Unsupported,

            SqlFunctionExpr call => ClassifyCall(call, ctx),
            TSqlAtNameExpr variable when resolveNames => ClassifyLocalVariable(variable, ctx),
            ISqlName name when resolveNames => ClassifyColumn(expr, name, ctx),
            _ => ArgumentKind.Unsupported
        };
    }

    private static bool IsIntegerLiteral(SqlSignedNumericLiteral literal)
    {
        // TrimStart removes every leading sign, so `+-5` would also count as digits `5`.
        var digits = literal.GetLiteral(LiteralFormat.Unquoted).TrimStart('+', '-');
        // The sign is removed before counting, so `-12` has two digits. Up to 38 digits are
        // accepted, while an empty string, a decimal point or an exponent is rejected.
        return digits.Length is > 0 and <= MaxIntegerLiteralDigits && digits.All(char.IsAsciiDigit);
    }

    private static bool IsQuotedString(SqlLiteralExpr literal)
    {
        // Only a literal spelled with a leading single quote is text; other unprefixed literals
        // such as binary or money are rejected.
        return literal.GetLiteral(LiteralFormat.Raw).StartsWith('\'');
    }

    private static ArgumentKind ClassifyCast(SqlCastSpecification cast, TSqlToSnowContext ctx, bool resolveNames)
    {
        // Without a first operand there is nothing to classify, so the cast cannot be proven.
        if (!cast.CastOperand.Operand.HasValue1)
        {
            return ArgumentKind.Unsupported;
        }

        var operandKind = Classify(cast.CastOperand.Operand.Value1, ctx, resolveNames);
        // Both the operand and the target type must agree. For example, `CAST(5 AS INT)` is
        // Integer, while `CAST('5' AS INT)` and `CAST(5 AS VARCHAR)` are Unsupported.
        return ClassifyType(ResolvedType(cast, ctx)) switch
        {
            ArgumentKind.Integer when operandKind == ArgumentKind.Integer => ArgumentKind.Integer,
            ArgumentKind.PlainString when operandKind == ArgumentKind.PlainString => ArgumentKind.PlainString,
            _ => ArgumentKind.Unsupported
        };
    }

    private static ArgumentKind ClassifyCall(SqlFunctionExpr call, TSqlToSnowContext ctx)
    {
        if (call.Name is not ISqlSingleNameExpr name)
        {
            return ArgumentKind.Unsupported;
        }

        var functionName = name.GetName(NameFormat.Unquoted);

        if (string.Equals(functionName, "CONCAT", StringComparison.OrdinalIgnoreCase) ||
            string.Equals(functionName, "CONCAT_WS", StringComparison.OrdinalIgnoreCase))
        {
            return ArgumentKind.PlainString;
        }

        if (string.Equals(functionName, "CHAR", StringComparison.OrdinalIgnoreCase) ||
            string.Equals(functionName, "NCHAR", StringComparison.OrdinalIgnoreCase))
        {
            // Only the single-argument form is accepted; any other arity is left to the generic
            // path.
            return call.ArgumentList.Arguments.Count == 1 ? ArgumentKind.PlainString : ArgumentKind.Unsupported;
        }

        // Nested arrays are converted recursively.
        return string.Equals(functionName, "JSON_ARRAY", StringComparison.OrdinalIgnoreCase) &&
               IsConvertible(call, ctx)
            ? ArgumentKind.Array
            : ArgumentKind.Unsupported;
    }

    private static ArgumentKind ClassifyLocalVariable(TSqlAtNameExpr variable, TSqlToSnowContext ctx)
    {
        var key = ctx.SymbolResolver.KeyFactory.CreateKey(variable.GetName());
        // Parameters also resolve as local variables, so they are excluded explicitly.
        return ctx.SymbolResolver.GetSymbol(key) is ILocalVariableSymbol and not IParameterSymbol
            ? ClassifyType(ResolvedType(variable, ctx))
            // A parameter is valid for JSON conversion only once its own typed,
            // preservable declaration is rendered.
            : ArgumentKind.Unsupported;
    }

    private static ArgumentKind ClassifyColumn(SqlExpr expr, ISqlName name, TSqlToSnowContext ctx)
    {
        switch (ctx.SymbolResolver.GetSymbol(ctx.SymbolResolver.KeyFactory.CreateKey(name.GetName())))
        {
            // The expansion lives on the column reference while the context is
            // printing, so it cannot be looked up again from the symbol alone.
            case ILazyColumnExpressionSymbol:
                return ClassifyDerivedColumn(name, ctx);

            // A base table column is classified by its resolved type.
            case IColumnSymbol { Parent: ITableSymbol } symbol when symbol is not ILazyColumn:
                return ClassifyType(ResolvedType(expr, ctx));

            // Any other symbol is not resolved further.
            default:
                return ArgumentKind.Unsupported;
        }
    }

    private static ArgumentKind ClassifyDerivedColumn(ISqlName name, TSqlToSnowContext ctx)
    {
        var projections = FindDerivedProjections(name, ctx);
        if (projections is null)
        {
            return ArgumentKind.Unsupported;
        }

        // Projections are classified with name resolution off, so a projected variable or column
        // always comes back Unsupported rather than being resolved in the wrong scope.
        var branches = projections
            .Select(projection => Classify(projection, ctx, false))
            .Where(kind => kind != ArgumentKind.Null)
            .Distinct()
            .ToList();
        // Null branches are dropped first, so a projection that is NULL in one branch and text in
        // another still counts as text. Only a single remaining kind, text or integer, is
        // accepted; mixed kinds or a nested array from a derived column are rejected.
        return branches is [] ? ArgumentKind.Null : branches is [ArgumentKind.PlainString or ArgumentKind.Integer] ? branches[0] : ArgumentKind.Unsupported;
    }

    // Finds the projections, one per set-operation branch, that a reference
    // resolving to a lazy column expands to. The projection is named by position,
    // so a query with no select branch is rejected.
    //
    // A derived projection may deliberately reuse its own table alias, e.g.
    // `FROM ( SELECT substring ...) AS substring`. A qualified
    // reference pairs with the derivation that carries the same qualifier; only
    // a bare reference over a single source can be unambiguous at all.
    private static List<SqlExpr> FindDerivedProjections(ISqlName name, TSqlToSnowContext ctx)
    {
        // Only the nearest enclosing select body is searched, so an outer query's FROM clause is
        // never consulted.
        var fromClause = ctx.GetParents().FirstOfType<SqlSelectBody>(ctx)?.FromClause;
        var sources = fromClause?.Tables;
        if (sources is null || sources.Count == 0)
        {
            return null;
        }

        string columnName;
        SqlDerivedTableFactor derivation;
        switch (name)
        {
            // A bare name is resolved only when there is exactly one source. If that source is not
            // a derived table, the lookup below fails.
            case ISqlSingleNameExpr when sources.Count == 1:
                columnName = name.GetName(NameFormat.Unquoted);
                derivation = sources[0] as SqlDerivedTableFactor;
                break;

            case SqlQualifiedNameExprBase quality:
                if (quality.GetLeftPart() is not ISqlSingleNameExpr qualifier)
                {
                    return null;
                }

                columnName = quality.GetRightPart().GetName(NameFormat.Unquoted);
                // The first derived table whose alias matches the qualifier wins. A qualifier that
                // names a base table finds nothing.
                derivation = sources.OfType<SqlDerivedTableFactor>().FirstOrDefault(factor => SameIdentifier(factor.GetName()?.GetName(NameFormat.Unquoted), qualifier.GetName(NameFormat.Unquoted)));
                break;

            default:
                return null;
        }

        if (derivation is null ||
            derivation.HasOptionType<SqlColumnNameList>() ||
            derivation.DerivedTable is not SqlSubQuery { QueryExpression: { } query } ||
            Branches(query) is not { } branches)
        {
            return null;
        }

        // Every set-operation branch projects different expressions, but the
        // result shape is the left (first) branch, so a reference resolving to
        // a lazy column of a derived table by a name that the first branch
        // does not project cannot legitimately arise.
        var position = ProjectedPosition(branches[0], columnName);
        // Every branch must have a column at that position, otherwise a shorter branch would throw
        // on indexing.
        if (position < 0 || branches.Any(branch => branch.SelectBody.Columns.Count <= position))
        {
            return null;
        }

        return branches.Select(branch => ProjectedExpression(branch.SelectBody.Columns[position])).ToList();
    }

    private static SqlExpr ProjectedExpression(SqlExpr column)
    {
        // An aliased column yields its underlying expression; an unaliased one is classified as it
        // stands.
        return column is ISqlColumnAlias aliased ? aliased.GetExpression() : column;
    }

    // A query with no select branch (e.g. `VALUES`) and a set operation with a
    // nested or non-select part are not resolved.
    private static List<SqlSelect> Branches(ISqlQuery query)
    {
        switch (query)
        {
            case SqlSelect select:
                return [select];

            // Only a set operation whose left side is itself a plain select is expanded.
            case SqlSetOperation { Left: SqlSelect first } setOperation:
                var branches = new List<SqlSelect> { first };
                foreach (var part in setOperation.Parts)
                {
                    if (part is not SqlSetOperationPart { Query: SqlSelect branch })
                    {
                        // A nested set operation, VALUES or another ISqlQuery kind
                        // is not resolved further.
                        return null;
                    }

                    branches.Add(branch);
                }

                return branches;

            default:
                return null;
        }
    }

    // Positional projection lookup over the first (left) branch.
    private static int ProjectedPosition(SqlSelect first, string columnName)
    {
        var columns = first.SelectBody.Columns;
        for (var index = 0; index < columns.Count; index++)
        {
            // A column that is neither aliased nor a name, such as `1 + 2` with no alias, has no
            // name and can never match.
            var projected = columns[index] switch
            {
                ISqlColumnAlias alias => alias.GetAliasName(),
                ISqlName name => name.GetName(NameFormat.Unquoted),
                _ => null
            };
            if (SameIdentifier(projected, columnName))
            {
                return index;
            }
        }

        return -1;
    }

    private static bool SameIdentifier(string left, string right)
    {
        // Empty or missing names never match, even each other, so an unnamed derived table pairs
        // with nothing.
        return !string.IsNullOrEmpty(left) && !string.IsNullOrEmpty(right) && NameComparer.Equals(left, right);
    }

    private static SqlSymbolType ResolvedType(SqlExpr expr, TSqlToSnowContext ctx)
    {
        // A null type from the solver leads ClassifyType to Unsupported.
        return ctx.TypeSolver.GetType(expr, key => ctx.SymbolResolver.GetSymbol(key), null, true);
    }

    private static ArgumentKind ClassifyType(SqlSymbolType type)
    {
        // Exact numeric types other than these integers, such as DECIMAL, are not accepted.
        // Fixed-length CHAR and NCHAR types are not accepted either.
        return type?.Value switch
        {
            SqlType.Bigint or SqlType.IntType or SqlType.Integer or
                SqlType.Smallint or SqlType.Tinyint => ArgumentKind.Integer,

            SqlType.Varchar or SqlType.NVarchar => ArgumentKind.PlainString,

            _ => ArgumentKind.Unsupported
        };
    }
}
