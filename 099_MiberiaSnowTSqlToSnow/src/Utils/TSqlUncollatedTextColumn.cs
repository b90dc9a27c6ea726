namespace Miberia.Snow.TSqlToSnow.Utils;

using Zenletia.Common.AST;
using AnsiAST = Miberia.AnsiSql.AST;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Transact.SymbolTable.Extensions;
using Symbols = Miberia.AnsiSql.SymbolTable.Interfaces;

/// <summary>
/// Detects T-SQL string comparisons applied to a character column that is
/// not declared with an explicit COLLATE.
/// </summary>
public static class TSqlUncollatedTextColumn
{
    // Each hop resolves one lazy column declaration; the cap guards alias cycles.
    private const int MaxHops = 16;

    // T-SQL local variables and system functions are spelled with an '@' prefix.
    private const char VariablePrefix = '@';

    public static bool IsUncollatedComparison(IAst node, TSqlToSnowContext ctx)
    {
        // IN checks only its left operand; a plain string comparison counts if either side is an
        // uncollated text column, but not inside a SET clause scope.
        return node is AnsiAST.SqlInPredicate inPredicate
            ? !HasExplicitCollation(inPredicate) && IsUncollatedTextColumn(inPredicate.GetLeftPart(), ctx)
            : node is AnsiAST.ISqlStringComparison stringComparison
                ? ctx.Parent is not AnsiAST.ISqlSetClauseScope
                    && !HasExplicitCollation(stringComparison)
                    && (IsUncollatedTextColumn(stringComparison.GetLeftPart(), ctx) || IsUncollatedTextColumn(stringComparison.GetRightPart(), ctx))
                : node is AnsiAST.SqlGroupingExpr grouping
                    ? IsUncollatedTextColumn(grouping.Expr, ctx)
                    : node is AnsiAST.SqlCompositeArgument compositeArgument
                        ? IsDistinctArgument(compositeArgument) && compositeArgument.Argument.Value is AnsiAST.SqlArgument { Expr: { } expr } && IsUncollatedTextColumn(expr, ctx)
                        : false;
    }

    private static bool HasExplicitCollation(AnsiAST.ISqlStringComparison comparison)
    {
        // A COLLATE on either side makes the whole comparison explicitly collated.
        return comparison.GetLeftPart().GetExpr() is AnsiAST.SqlExprCollate
            || comparison.GetRightPart().GetExpr() is AnsiAST.SqlExprCollate;
    }

    /// <summary>
    /// Checks whether a '=', '&lt;&gt;' or '!=' comparison or a LIKE predicate
    /// compares an uncollated text column against an empty string literal.
    /// For LIKE only an empty pattern on the right side counts.
    /// </summary>
    public static bool IsUncollatedEmptyStringEquality(IAst node, TSqlToSnowContext ctx)
    {
        var isEquality = node is AnsiAST.SqlEql
            || node is AnsiAST.SqlDifferent
            || node is AnsiAST.SqlNotEq
            || node is AnsiAST.SqlLikeExpression;
        // SqlLegacyDifferent is rejected even though it may also match one of the equality types
        // above.
        if (!isEquality || node is AnsiAST.SqlLegacyDifferent)
        {
            return false;
        }

        if (node is not AnsiAST.ISqlStringComparison stringComparison
            || ctx.Parent is AnsiAST.ISqlSetClauseScope
            || HasExplicitCollation(stringComparison))
        {
            return false;
        }

        var leftPart = stringComparison.GetLeftPart();
        var rightPart = stringComparison.GetRightPart();
        // For LIKE only the right side is the pattern, so an empty left literal does not count.
        if (node is AnsiAST.SqlLikeExpression)
        {
            return IsEmptyStringLiteral(rightPart)
                && IsUncollatedTextColumn(leftPart, ctx);
        }

        // For equality either side may be the empty literal; the other side must be the uncollated
        // column.
        return IsEmptyStringLiteral(rightPart)
                && IsUncollatedTextColumn(leftPart, ctx)
            || IsEmptyStringLiteral(leftPart)
                && IsUncollatedTextColumn(rightPart, ctx);
    }

    /// <summary>
    /// Wraps the non-empty operand of a comparison against an empty literal
    /// in <c>RTRIM</c>, leaving the empty literal untouched. Only LIKE,
    /// <see cref="AnsiAST.SqlEql" />, <see cref="AnsiAST.SqlNotEq" /> and
    /// <see cref="AnsiAST.SqlDifferent" /> are rewritten; any other node is
    /// returned unchanged.
    /// </summary>
    public static Compound TrimNonEmptyOperand(Compound comparison, TSqlToSnowContext ctx)
    {
        if (comparison is AnsiAST.SqlLikeExpression likeExpression)
        {
            // An empty literal on the left of LIKE is left unchanged; otherwise the left side, not
            // the pattern, is trimmed.
            if (IsEmptyStringLiteral(likeExpression.Left))
            {
                return likeExpression;
            }

            return likeExpression.Copy(Rtrim(likeExpression.Left), trackerTokenSource: ctx);
        }

        // Comparisons missing either operand are returned unchanged.
        if (comparison is not AnsiAST.SqlComparisonOperation { Left: { } left, Right: { } right } predicate)
        {
            return comparison;
        }

        var leftIsEmpty = IsEmptyStringLiteral(left);
        switch (predicate)
        {
            case AnsiAST.SqlEql eql:
                // When the left is the empty literal the right operand is trimmed; otherwise the
                // left is, even if neither side is empty.
                return leftIsEmpty ? eql.Copy(right: Rtrim(right), trackerTokenSource: ctx) : eql.Copy(Rtrim(left), trackerTokenSource: ctx);
            case AnsiAST.SqlNotEq notEq:
                return leftIsEmpty ? notEq.Copy(right: Rtrim(right), trackerTokenSource: ctx) : notEq.Copy(Rtrim(left), trackerTokenSource: ctx);
            case AnsiAST.SqlDifferent different:
                return leftIsEmpty ? different.Copy(right: Rtrim(right), trackerTokenSource: ctx) : different.Copy(Rtrim(left), trackerTokenSource: ctx);
            default:
                return comparison;
        }
    }

    // Builds the function call RTRIM(operand).
    private static AnsiAST.SqlFunctionExpr Rtrim(AnsiAST.SqlExpr operand)
    {
        List<AnsiAST.SqlArgumentBase> args = [SqlEmit.Argument(operand)];
        return SqlEmit.FunctionExpr(SqlEmit.SingleNameExpr("RTRIM"), SqlEmit.ArgumentList(args));
    }

    private static bool IsEmptyStringLiteral(AnsiAST.SqlExpr operand)
    {
        return TSqlStringLiteral.TryGetValue(operand.GetExpr(), out var value) && value.Length == 0;
    }

    // Checks whether the argument carries the DISTINCT keyword. DISTINCT
    // parses as a SqlCompositeArgument wrapping the inner argument: the
    // pre-arguments hold the keyword, Argument the operand.
    private static bool IsDistinctArgument(AnsiAST.SqlCompositeArgument argument)
    {
        // Argument must have a value, otherwise the caller's Argument.Value access is not reached.
        return argument.Argument.HasValue
            && argument.PreArguments.Any(keyword => keyword is AnsiAST.SqlSetQuantifierDistinct);
    }

    // Resolves the column declaration an operand refers to. Null for non-name
    // expressions, variables, and names that do not resolve to a column symbol.
    public static Symbols.IColumnSymbol? ResolveOperandColumn(AnsiAST.SqlExpr operand, TSqlToSnowContext ctx)
    {
        if (operand.GetExpr() is not AnsiAST.ISqlName name)
        {
            return null;
        }

        var text = name.GetName(AnsiAST.NameFormat.TranslatedNormalized);
        // Names starting with '@' are variables, not columns, so they never resolve.
        if (string.IsNullOrEmpty(text) || text[0] == VariablePrefix)
        {
            return null;
        }

        var keyFactory = ctx.SymbolResolver.KeyFactory;
        return ResolveDeclaredColumn(ctx.SymbolResolver.GetSymbol(keyFactory.CreateKey(text)), keyFactory);
    }

    // Checks whether the operand resolves to a text column with no
    // COLLATE constraint.
    public static bool IsUncollatedTextColumn(AnsiAST.SqlExpr operand, TSqlToSnowContext ctx)
    {
        // The is var pattern always matches; the null test is what rejects unresolved operands.
        return ResolveOperandColumn(operand, ctx) is var uncollatedTextColumn && uncollatedTextColumn is not null && IsUncollatedText(uncollatedTextColumn);
    }

    // Checks whether the operand is a bare, non-variable name that resolves
    // neither to a column symbol nor to a declaration expression.
    public static bool IsUndeclaredName(AnsiAST.SqlExpr operand, TSqlToSnowContext ctx)
    {
        if (operand.GetExpr() is not AnsiAST.ISqlName name || IsVariableName(name))
        {
            return false;
        }

        var text = name.GetName(AnsiAST.NameFormat.TranslatedNormalized);
        if (string.IsNullOrEmpty(text))
        {
            return false;
        }

        var keyFactory = ctx.SymbolResolver.KeyFactory;
        // Undeclared means no column was found and no non-COLLATE definition was reported; a
        // COLLATE-bound or cyclic name also counts as undeclared here.
        return ResolveDeclaredColumn(ctx.SymbolResolver.GetSymbol(keyFactory.CreateKey(text)), keyFactory, out var definition) is null
            && definition is null;
    }

    // Checks whether the operand reads the default collation outside a
    // column: a variable, a name declared by a non-COLLATE expression, or any
    // other expression that is not COLLATE-wrapped.
    public static bool ReadsDefaultCollationOutsideColumn(AnsiAST.SqlExpr operand, TSqlToSnowContext ctx)
    {
        var expr = operand.GetExpr();
        if (expr is not AnsiAST.ISqlName name)
        {
            // Any non-name expression reads the default collation unless it is COLLATE-wrapped.
            return expr is not AnsiAST.SqlExprCollate;
        }

        if (IsVariableName(name))
        {
            return true;
        }

        var text = name.GetName(AnsiAST.NameFormat.TranslatedNormalized);
        if (string.IsNullOrEmpty(text))
        {
            // An empty name is not treated as a default-collation read.
            return false;
        }

        var keyFactory = ctx.SymbolResolver.KeyFactory;
        ResolveDeclaredColumn(ctx.SymbolResolver.GetSymbol(keyFactory.CreateKey(text)), keyFactory, out var declarationDefinition);
        // Only a name bound to a non-COLLATE declaration expression counts; a resolved real column
        // does not.
        return declarationDefinition is not null;
    }

    // Chases lazy column declarations until a concrete column symbol or a
    // non-name declaration is reached, so a column alias still resolves to
    // the source column it aliases. The definition out-parameter carries the
    // chased declaration; SqlExprCollate bindings and unbound declarations
    // carry none.
    private static Symbols.IColumnSymbol? ResolveDeclaredColumn(
        Miberia.Common.SymbolTable.Interfaces.ISymbol? symbol,
        Miberia.AnsiSql.SymbolTable.SqlSymbolKeyFactory keyFactory)
    {
        return ResolveDeclaredColumn(symbol, keyFactory, out _);
    }

    private static Symbols.IColumnSymbol? ResolveDeclaredColumn(
        Miberia.Common.SymbolTable.Interfaces.ISymbol? symbol,
        Miberia.AnsiSql.SymbolTable.SqlSymbolKeyFactory keyFactory,
        out AnsiAST.SqlExpr? definition)
    {
        definition = null;
        var visited = new HashSet<Miberia.Common.SymbolTable.Interfaces.ISymbol>(ReferenceEqualityComparer.Instance);
        var current = symbol;
        // Hitting MaxHops without reaching a column also yields null, so a very long but acyclic
        // alias chain reads as unresolved.
        for (var hops = 0; hops < MaxHops && current is not null; hops++)
        {
            // A symbol seen twice means the alias chain loops; resolution gives up with no column
            // and no definition rather than spinning until the hop cap.
            if (!visited.Add(current))
            {
                return null;
            }

            switch (current)
            {
                case Symbols.ILazyColumnNameSymbol { } aliased:
                    current = aliased.GetReferencedColumn();
                    break;

                case Symbols.ILazyColumnExpressionSymbol expressionSymbol:
                    if (expressionSymbol.NodeReference is not AnsiAST.SqlExpr declaration)
                    {
                        return null;
                    }

                    // A declaration that is itself a plain non-variable name is looked up again in
                    // the parent scope, so an alias of an alias reaches the source column.
                    if (expressionSymbol.Parent is { } parent
                        && declaration.GetExpr() is AnsiAST.ISqlName declarationName
                        && !IsVariableName(declarationName))
                    {
                        current = parent.GetSymbol(keyFactory.CreateKey(declarationName.GetName(AnsiAST.NameFormat.TranslatedNormalized)));
                        continue;
                    }

                    // Only a non-COLLATE declaration reports a definition; a COLLATE-wrapped one
                    // returns null with no definition, so callers treat it as neither a column nor
                    // a default-collation read.
                    if (declaration.GetExpr() is not AnsiAST.SqlExprCollate)
                    {
                        definition = declaration;
                        return null;
                    }
                    return null;

                case Symbols.ILazyColumn:
                    return null;

                case Symbols.IColumnSymbol column:
                    return column;

                default:
                    return null;
            }
        }

        return null;
    }

    private static bool IsVariableName(AnsiAST.ISqlName name)
    {
        var text = name.GetName(AnsiAST.NameFormat.TranslatedNormalized);
        // An empty or null name is never a variable.
        return !string.IsNullOrEmpty(text) && text[0] == VariablePrefix;
    }

    // Checks whether the column is declared with a character or Unicode text
    // type and carries no COLLATE constraint.
    private static bool IsUncollatedText(Symbols.IColumnSymbol column)
    {
        // A column with no constraint list is not reported, even if its type is text.
        return column.ColumnConstraintTypes is { } constraints
            && column.Type?.Value is { } sqlType
            && (sqlType.IsCharacter() || sqlType.IsUnicode())
            && !constraints.Contains(CollateOptionTypeName);
    }

    private static readonly AnsiAST.SqlEmit SqlEmit = AnsiAST.SqlEmit.Instance;

    // Column constraint types are keyed by the COLLATE node's full type name.
    private static readonly string CollateOptionTypeName = typeof(AnsiAST.SqlCollate).FullName ?? string.Empty;
}
