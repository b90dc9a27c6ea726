/*
 * Classifies T-SQL SELECT statements in which every column assigns a local variable and there is
 * no FROM or INTO. Each tier adds a check to the one before: plain `=` operators only, then no
 * body clauses or start options, then only integer literals that fit the target's declared type.
 * That last tier resolves the variable's type through the context's symbol resolver, maps it to an
 * inclusive BigInteger range and compares the parsed, possibly negated literal against it.
 * TryUnwrapSelect separately peels parentheses off a set query to reach an inner SqlSelect.
 */
using System.Diagnostics.CodeAnalysis;
using System.Numerics;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Utils;

public static class TSqlAssignmentSelectUtils
{
    private const int DefaultDecimalPrecision = 18;
    private const int MaxDecimalPrecision = 38;
    private const int TinyintLow = 0;
    private const int TinyintHigh = 255;
    private const string NegativeSign = "-";

    public static bool IsAssignmentOnlySelect(SqlSelect node)
    {
        SqlSelectBody selectBody = node.SelectBody;
        // An empty column list fails. `SELECT @a = 1, @b = 2` passes, while `SELECT @a = 1, 2`
        // fails on its second column.
        return selectBody.Columns.Count > 0
            && selectBody.Columns.All(static column => column is TSqlLocalVariableAssignExpression)
            && selectBody.FromClause is null
            && selectBody.IntoClause is null;
    }

    public static bool IsNonCompoundAssignmentOnlySelect(SqlSelect node)
    {
        if (!IsAssignmentOnlySelect(node)) return false;
        // Only operators whose Kind is Assignment pass, and one column with any other operator
        // kind rejects the whole select.
        return node.SelectBody.Columns.All(static column =>
            column is TSqlLocalVariableAssignExpression assign && assign.Operator.Kind == Transact.Sql.Ast.Operator.Assignment);
    }

    public static bool IsPlainAssignmentOnlySelect(SqlSelect node)
    {
        SqlSelectBody selectBody = node.SelectBody;
        return IsNonCompoundAssignmentOnlySelect(node)
            && selectBody.SelectBodyClauses.Count == 0
            && selectBody.StartOptions.Count == 0;
    }

    public static bool IsValuePreservingAssignmentOnlySelect(SqlSelect node, TSqlPreProcessContext ctx)
    {
        if (!IsPlainAssignmentOnlySelect(node)) return false;
        return node.SelectBody.Columns.All(column =>
            column is TSqlLocalVariableAssignExpression assign && IsValuePreservingAssignment(assign, ctx));
    }

    private static bool IsValuePreservingAssignment(TSqlLocalVariableAssignExpression assignExpression, TSqlPreProcessContext ctx)
    {
        // Returns false on any of three failures: the target is not an @name, the expression is
        // not an integer literal, or the declared type has no known integral range.
        if (assignExpression.Variable is not TSqlAtNameExpr variable
            || !TryGetAssignedInteger(assignExpression.Expression, out BigInteger value)
            || !TryGetIntegralRange(ResolveDeclaredType(variable, ctx), ctx, out IntegralRange range))
            return false;

        return range.Contains(value);
    }

    private static SqlSymbolType? ResolveDeclaredType(TSqlAtNameExpr variable, TSqlPreProcessContext ctx)
    {
        // Lookup uses the name without its prefix. A local variable wins over a parameter of the
        // same name, and a null result when neither exists is rejected later by IsIntegral.
        string variableName = variable.GetName(NameFormat.Default | NameFormat.WithoutPrefix);
        return ctx.SymbolResolver.GetSymbol<ILocalVariableSymbol>(variableName)?.Type
            ?? ctx.SymbolResolver.GetSymbol<IParameterSymbol>(variableName)?.Type;
    }

    private static bool IsIntegral(SqlSymbolType? type, TSqlPreProcessContext ctx)
    {
        if (type is null) return false;
        // Exact number types, plus Numeric and Tinyint named outright, pass this step. A nonzero
        // scale then rejects them, so DECIMAL(10,2) fails while DECIMAL(10,0) or DECIMAL(10)
        // passes.
        bool exact = ctx.TypeSolver.IsExactNumberType(type.Value);
        bool valid = type.Value is SqlType.Numeric or SqlType.Tinyint;
        if (!(exact || valid)) return false;
        var size = type.Size;
        return size is null || !size.HasScale || size.Scale == 0L;
    }

    private static bool TryGetIntegralRange(SqlSymbolType? type, TSqlPreProcessContext ctx, out IntegralRange range)
    {
        range = default;
        if (!IsIntegral(type, ctx)) return false;

        // IsIntegral has already ruled out null here. Exact types not listed below fall to default
        // and yield no range.
        switch (type!.Value)
        {
            case SqlType.Int:
            case SqlType.Integer:
                range = new IntegralRange(int.MinValue, int.MaxValue);
                return true;
            case SqlType.Bigint:
                range = new IntegralRange(long.MinValue, long.MaxValue);
                return true;
            case SqlType.Dec:
            case SqlType.Decimal:
            case SqlType.Numeric:
                return TryGetDecimalRange(type, out range);
            case SqlType.Smallint:
                range = new IntegralRange(short.MinValue, short.MaxValue);
                return true;
            case SqlType.Tinyint:
                range = new IntegralRange(TinyintLow, TinyintHigh);
                return true;
            default:
                return false;
        }
    }

    private static bool TryGetDecimalRange(SqlSymbolType type, out IntegralRange range)
    {
        range = default;
        // With no precision, 18 digits are assumed, and a precision outside 1..38 yields no range.
        // The range is symmetric: precision 3 gives high = 10^3 - 1 = 999, so -999..999.
        int digits = DefaultDecimalPrecision;
        var size = type.Size;
        if (size is not null && size.HasPrecision)
        {
            if (size.Precision < 1 || size.Precision > MaxDecimalPrecision) return false;
            digits = (int)size.Precision;
        }

        BigInteger high = BigInteger.Pow(10, digits) - BigInteger.One;
        range = new IntegralRange(-high, high);
        return true;
    }

    private static bool TryGetAssignedInteger(SqlExpr expression, out BigInteger value)
    {
        if (expression is SqlSignedNumericLiteral literal) return TryGetIntegerValue(literal, out value);
        // A unary minus over a literal negates its parsed value, so a literal that already carries
        // its own negative sign comes back positive.
        if (expression is SqlUnaryExpr { Operator.Text: NegativeSign, Expr: SqlSignedNumericLiteral unaryLiteral }
            && TryGetIntegerValue(unaryLiteral, out value))
        {
            value = -value;
            return true;
        }

        value = BigInteger.Zero;
        return false;
    }

    private static bool TryGetIntegerValue(SqlSignedNumericLiteral literal, out BigInteger value)
    {
        // Literal text with a decimal point or exponent does not parse as an integer, so such
        // values are never treated as value-preserving.
        if (!BigInteger.TryParse(literal.Literal.Text, out value))
        {
            value = BigInteger.Zero;
            return false;
        }

        // The literal's own sign is kept apart from its digits and is applied here.
        if (literal.Sign.HasValue && string.Equals(literal.Sign.Value.Operator.Text, NegativeSign, StringComparison.Ordinal))
            value = -value;
        return true;
    }

    public static bool TryUnwrapSelect(ISqlSetQuery query, [NotNullWhen(true)] out SqlSelect? select)
    {
        ISqlSetQuery current = query;
        while (current is TSqlParenthesizedSelect parenthesized)
        {
            // A layer carrying ORDER BY, OFFSET or FETCH ends the unwrap with false, even when the
            // query inside is a plain select.
            if (parenthesized.OrderBy.HasValue || parenthesized.ResultOffset.HasValue || parenthesized.FetchFirstClause.HasValue)
            {
                select = null;
                return false;
            }

            current = parenthesized.SetQuery;
        }

        // After peeling, anything other than an SqlSelect yields false.
        if (current is SqlSelect direct)
        {
            select = direct;
            return true;
        }

        select = null;
        return false;
    }

    /// <summary>
    /// Both bounds are inclusive.
    /// </summary>
    private readonly struct IntegralRange(BigInteger low, BigInteger high)
    {
        public bool Contains(BigInteger value) => value >= low && value <= high;
    }
}
