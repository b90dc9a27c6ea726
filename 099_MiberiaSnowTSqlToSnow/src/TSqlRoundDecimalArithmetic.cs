using System;
using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Common;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow;

// Rewrites the decimal arithmetic that forms the value of a ROUND call. The Snowflake expression then carries the
// precision and scale that SQL Server derives for it. Add/Subtract give (max(s1,s2) + max(p1-s1,p2-s2) + 1,
// max(s1,s2)). Multiply gives (p1+p2+1, s1+s2). Divide gives scale max(6, s1+p2+1). All are capped at 38 digits.
// Where Snowflake's own scale rules differ, the operands are cast or the result is pinned.
public static class TSqlRoundDecimalArithmetic
{
    private const int MaxPrecision = 38;
    /// <summary>
    /// Snowflake caps the scale of a product at 12 digits unless an operand already has more, and
    /// widens a quotient's scale by 6 digits, also under this cap. SnowflakeProductScale and
    /// SnowflakeQuotientScale model exactly this.
    /// </summary>
    private const int SnowflakeScaleCap = 12;
    private const int QuotientScaleGrowth = 6;
    private const int ReducedIntegralDigitsLimit = 32;
    private const int DefaultDecimalPrecision = 18;
    private const int IntPrecision = 10;
    private const int BigintPrecision = 19;
    private const int SmallintPrecision = 5;
    private const int TinyintPrecision = 3;
    private static readonly SqlEmit Sql = SqlEmit.Instance;
    private static readonly SfEmit Sf = SfEmit.Instance;

    private enum NumericKind
    {
        Integer,
        Decimal,
        Approximate
    }

    // Value shape as SQL Server derives it.
    private readonly record struct NumericFacets(NumericKind Kind, int Precision, int Scale)
    {
        public int IntegralDigits => Precision - Scale;
    }

    // Emission rides beside the facets so callers splice the node without re-deriving it. Changed means the emission
    // differs from the plain conversion; ContainsDivision stops nested divisions from being modeled; NeedsParentheses
    // makes an enclosing operation wrap the emission.
    private sealed record Node(
        NumericFacets Facets,
        SqlExpr Emission,
        bool Changed,
        bool ContainsDivision,
        bool NeedsParentheses);

    /// <summary>
    /// True only when the expression currently being converted is the first argument of a ROUND
    /// call with 2 or 3 arguments. Parentheses between the two are allowed; any other expression in
    /// between gives false.
    /// </summary>
    public static bool IsRoundValue(TSqlToSnowContext ctx)
    {
        // Only the first argument of a two- or three-argument ROUND is the rounded value.
        SqlArgument outerArgument = null;

        foreach (var node in ctx.GetParents())
        {
            // The first SqlArgument ancestor is remembered. Only then is the enclosing function
            // looked for.
            if (outerArgument is null)
            {
                if (node is SqlArgument argument)
                {
                    outerArgument = argument;
                }
                else if (node is SqlExpr and not SqlParenthesizedExpr)
                {
                    return false;
                }

                continue;
            }

            if (node is SqlFunctionExpr function)
            {
                if (function.Name is SqlExprName name
                    && string.Equals(name.GetName(NameFormat.AnsiSql), "ROUND", System.StringComparison.OrdinalIgnoreCase)
                    && function.ArgumentList.Arguments.Count is 2 or 3)
                {
                    // A reference check: the argument must be argument 0 itself, not only equal to
                    // it.
                    return ReferenceEquals(FunctionArgumentUtils.GetArgumentAt(function, 0), outerArgument);
                }

                return false;
            }

            if (node is SqlExpr)
            {
                return false;
            }
        }

        return false;
    }

    public static bool TryRewrite(
        SqlCalculationOperation source,
        SqlCalculationOperation converted,
        TSqlToSnowContext ctx,
        out SqlExpr rewritten)
    {
        // On false, rewritten still holds the plain conversion, so callers can use it either way.
        rewritten = converted;
        var node = Model(source, converted, ctx);
        if (node is null || !node.Changed)
        {
            return false;
        }

        rewritten = node.Emission;
        return true;
    }

    // Whether an operand of the expression carries an approximate (floating-point) value.
    public static bool HasApproximateOperand(SqlExpr expression, TSqlToSnowContext ctx)
    {
        if (expression is SqlParenthesizedExpr { Expr.Count: 1 } parenthesized)
        {
            return HasApproximateOperand(parenthesized.Expr.First, ctx);
        }

        if (expression is SqlCalculationOperation calculation)
        {
            return HasApproximateOperand(calculation.Left, ctx)
                || HasApproximateOperand(calculation.Right, ctx);
        }

        return GetLeafFacets(expression, ctx) is { Kind: NumericKind.Approximate };
    }

    private static Node Model(SqlExpr source, SqlExpr converted, TSqlToSnowContext ctx)
    {
        if (source is SqlParenthesizedExpr parenthesized)
        {
            if (parenthesized.Expr.Count != 1
                || converted is not SqlParenthesizedExpr { Expr.Count: 1 } convertedParenthesized)
            {
                return null;
            }

            var node = Model(parenthesized.Expr.First, convertedParenthesized.Expr.First, ctx);
            if (node is null)
            {
                return null;
            }

            // An unchanged subtree keeps the converted parentheses node itself, so unchanged input
            // comes out unchanged. NeedsParentheses is cleared because the emission now has its
            // own parentheses.
            return node.Changed
                ? node with { Emission = Parenthesize(node.Emission), NeedsParentheses = false }
                : node with { Emission = converted, NeedsParentheses = false };
        }

        if (source is SqlCalculationOperation operationSource)
        {
            // The converted node must be the same operator type as the source. Otherwise the
            // converted operands would not pair with the source operands.
            return converted is SqlCalculationOperation operationConverted
                      && converted.GetType() == source.GetType()
                ? ModelOperation(operationSource, operationConverted, ctx)
                : null;
        }

        var facets = GetLeafFacets(source, ctx);
        // Approximate operands return null, so any float in the tree stops the whole rewrite.
        return facets is { Kind: not NumericKind.Approximate }
            ? new Node(facets.Value, converted, false, false, false)
            : null;
    }

    private static Node ModelOperation(
        SqlCalculationOperation source,
        SqlCalculationOperation converted,
        TSqlToSnowContext ctx)
    {
        // Divisions under ARITHABORT OFF and ANSI_WARNINGS OFF are left to their own conversion.
        if (source is SqlDiv overriddenDiv && TSqlDecorations.IsArithabortAnsiWarningsOffDiv(overriddenDiv, ctx.ItemInstance))
        {
            return null;
        }

        var left = Model(source.Left, converted.Left, ctx);
        var right = Model(source.Right, converted.Right, ctx);
        // Integer-only arithmetic needs no scale pinning.
        if (left is null || right is null
            || (left.Facets.Kind == NumericKind.Integer
                && right.Facets.Kind == NumericKind.Integer))
        {
            return null;
        }

        return source switch
        {
            SqlMult => Multiply(left, right, converted, ctx),
            SqlDiv => Divide(left, right, converted, ctx),
            SqlPlus or SqlMinus => Add(left, right, converted, ctx),
            _ => null
        };
    }

    private static Node Multiply(Node left, Node right, SqlCalculationOperation operation, TSqlToSnowContext ctx)
    {
        var scale = left.Facets.Scale + right.Facets.Scale;
        var precision = left.Facets.Precision + right.Facets.Precision + 1;
        var containsDivision = left.ContainsDivision || right.ContainsDivision;

        // Up to 38 digits, SQL Server keeps the full scale s1+s2. For DECIMAL(10,4) *
        // DECIMAL(10,10) that is (21, 14). Snowflake caps this scale at 12, so the left operand is
        // widened to 14 first.
        if (precision <= MaxPrecision)
        {
            // When Snowflake's product scale equals SQL Server's, the operation is copied as it is; otherwise the
            // left operand is cast to the product scale first.
            var facets = new NumericFacets(NumericKind.Decimal, precision, scale);
            if (SnowflakeProductScale(left.Facets.Scale, right.Facets.Scale) == scale)
            {
                var rewritten = operation.Copy(Operand(left), Operand(right), ctx);
                return new Node(facets, rewritten, left.Changed || right.Changed, containsDivision, false);
            }

            var carrier = operation.Copy(CastToScale(left.Emission, scale), Operand(right), ctx);
            return new Node(facets, carrier, true, containsDivision, false);
        }

        var integralDigits = precision - scale;
        // The reduced form is only modeled while the scale stays within Snowflake's cap and fewer
        // than 32 integral digits remain. Otherwise null leaves the expression to its plain
        // conversion.
        if (integralDigits >= ReducedIntegralDigitsLimit || scale > SnowflakeScaleCap)
        {
            return null;
        }

        // Products wider than 38 digits keep at most 38 - integral digits of scale, so the product is rounded to it.
        var roundScale = Math.Min(scale, MaxPrecision - integralDigits);
        var reducedFacets = new NumericFacets(NumericKind.Decimal, MaxPrecision, roundScale);
        var product = operation.Copy(Operand(left), Operand(right), ctx);
        var converted39 = Function("ROUND", product, Sql.SignedNumericLiteral(roundScale));
        return new Node(reducedFacets, converted39, true, containsDivision, false);
    }

    private static Node Divide(Node left, Node right, SqlCalculationOperation operation, TSqlToSnowContext ctx)
    {
        // Nested divisions are not modeled.
        if (left.ContainsDivision || right.ContainsDivision)
        {
            return null;
        }

        // SQL Server quotient scale. For DECIMAL(10,2) / DECIMAL(5,3): scale = max(6, 2+5+1) = 8,
        // precision = (10-2) + 3 + 8 = 19.
        var scale = Math.Max(QuotientScaleGrowth, left.Facets.Scale + right.Facets.Precision + 1);
        var precision = left.Facets.IntegralDigits + right.Facets.Scale + scale;
        if (precision > MaxPrecision)
        {
            var integralDigits = precision - scale;
            if (integralDigits >= ReducedIntegralDigitsLimit)
            {
                return null;
            }

            // Past 38 digits the integral digits are kept and the scale gives way, so 30 integral
            // digits with scale 11 become (38, 8). At 32 or more integral digits the case is not
            // modeled at all.
            scale = Math.Min(scale, MaxPrecision - integralDigits);
            precision = MaxPrecision;
        }

        var reducedFacets = new NumericFacets(NumericKind.Decimal, precision, scale);
        // The quotient times the divisor has this scale in SQL Server terms. The overshoot check
        // below compares at this scale, so the product must not lose digits.
        var quotientScale = scale + right.Facets.Scale;
        // The check multiplies the quotient back by the divisor; when Snowflake would not give that product the
        // full scale, the quotient is cast to it first, which must still fit in 38 digits.
        var widensProduct = SnowflakeProductScale(scale, right.Facets.Scale) != quotientScale;
        if (widensProduct && left.Facets.IntegralDigits + right.Facets.Scale + quotientScale > MaxPrecision)
        {
            return null;
        }

        // A dividend whose Snowflake quotient scale falls short of the SQL Server scale is cast wider first.
        var dividend = Operand(left);
        // If Snowflake would already give the quotient at least the SQL Server scale, the dividend
        // is used as it is.
        if (SnowflakeQuotientScale(left.Facets.Scale) < scale)
        {
            var dividendScale = scale;
            // Up to the scale cap, Snowflake adds 6 to the dividend's scale, so a dividend scale
            // of scale - 6 is enough. For scale 8 and dividend scale 2 that is max(2, 2) = 2.
            // Above the cap the dividend must carry the whole scale itself.
            if (scale <= SnowflakeScaleCap)
            {
                dividendScale = Math.Max(left.Facets.Scale, scale - QuotientScaleGrowth);
            }

            dividend = CastToScale(left.Emission, dividendScale);
        }

        var divisor = Operand(right);
        var div = operation.Copy(dividend, divisor, ctx);

        // TRUNC, not ROUND, because SQL Server truncates the quotient to its scale. Snowflake's
        // extra digits are cut away here.
        var truncated = Function("TRUNC", div, Sql.SignedNumericLiteral(scale));
        var result = truncated;

        // The cast keeps the product in the check at quotientScale, so it is not cut to
        // Snowflake's capped product scale.
        if (widensProduct)
        {
            result = CastToScale(truncated, quotientScale);
        }

        // Snowflake rounds the quotient before TRUNC sees it; when that rounding crossed a step, the truncated value
        // times the divisor overshoots the dividend and one step is taken back.
        var remainderExceedsHalfStep = Sql.Gt(
            Function("ABS", Sql.Mult(result, divisor)),
            Function("ABS", left.Emission));
        // One step at the quotient's scale, carrying the quotient's sign. It is taken back only
        // when the check fires. A zero quotient gives a carry of 0.
        var carry = Sql.Mult(
            Function("SIGN", truncated),
            Unit(scale));
        var zeroWhenKept = Function(
            "IFF",
            remainderExceedsHalfStep,
            carry,
            Sql.SignedNumericLiteral(0));

        // The emission is a subtraction, so an enclosing product or sum must parenthesize it.
        // ContainsDivision is set so that an outer division declines.
        return new Node(
            reducedFacets,
            Sql.Minus(truncated, zeroWhenKept),
            true,
            true,
            true);
    }

    private static Node Add(Node left, Node right, SqlCalculationOperation operation, TSqlToSnowContext ctx)
    {
        // For DECIMAL(10,2) + DECIMAL(8,4): scale 4 and precision 4 + max(8,4) + 1 = 13. Snowflake
        // gives a sum the same scale, so no cast is needed.
        var scale = Math.Max(left.Facets.Scale, right.Facets.Scale);
        var precision = scale + Math.Max(left.Facets.IntegralDigits, right.Facets.IntegralDigits) + 1;
        if (precision > MaxPrecision)
        {
            // Sums wider than 38 digits are left unmodeled.
            return null;
        }

        var copied = operation.Copy(Operand(left), Operand(right), ctx);
        return new Node(
            new NumericFacets(NumericKind.Decimal, precision, scale),
            copied,
            left.Changed || right.Changed,
            left.ContainsDivision || right.ContainsDivision,
            false);
    }

    // Scale Snowflake gives a decimal product.
    private static int SnowflakeProductScale(int leftScale, int rightScale)
        => Math.Max(Math.Max(leftScale, rightScale), Math.Min(leftScale + rightScale, SnowflakeScaleCap));

    // Scale Snowflake gives a quotient for a dividend of the given scale.
    private static int SnowflakeQuotientScale(int dividendScale)
        => Math.Max(dividendScale, Math.Min(dividendScale + QuotientScaleGrowth, SnowflakeScaleCap));

    // Facets of a literal, negation, ISNULL call, name or cast; other expressions are not measured.
    private static NumericFacets? GetLeafFacets(SqlExpr expression, TSqlToSnowContext ctx)
    {
        if (expression is SqlNegate negate)
        {
            // A negated operation or parenthesized group is not measured as a leaf. Negation of a
            // leaf keeps that leaf's facets.
            return negate.Expr is SqlCalculationOperation or SqlParenthesizedExpr
                ? null
                : GetLeafFacets(negate.Expr, ctx);
        }

        // A literal with an exponent part is float in SQL Server.
        if (expression is TSqlSignedNumericELiteral eLiteral && eLiteral.E is not null)
        {
            return new NumericFacets(NumericKind.Approximate, 0, 0);
        }

        if (expression is SqlLiteralExpr literalExpr)
        {
            var literal = literalExpr.Literal;
            return literal is not null
                && literal.Kind is LiteralKind.Integer
                    or LiteralKind.Decimal
                    or LiteralKind.Real
                    or LiteralKind.Long
                ? GetNumericLiteralFacets(literal.Text)
                : null;
        }

        if (expression is SqlFunctionExpr function)
        {
            return GetIsNullFacets(function, ctx);
        }

        return expression is SqlExprName or SqlCastSpecification
            ? GetResolvedFacets(expression, ctx)
            : null;
    }

    // ISNULL(value, substitute) takes the first argument's facets when the substitute fits inside them.
    private static NumericFacets? GetIsNullFacets(SqlFunctionExpr function, TSqlToSnowContext ctx)
    {
        if (function.Name is SqlExprName name
            && string.Equals(name.GetName(NameFormat.AnsiSql), "ISNULL", System.StringComparison.OrdinalIgnoreCase)
            && function.ArgumentList.Arguments.Count == 2
            && FunctionArgumentUtils.GetArgumentAt(function, 0) is SqlArgument { Expr: var first }
            && FunctionArgumentUtils.GetArgumentAt(function, 1) is SqlArgument { Expr: var second })
        {
            var firstFacets = GetLeafFacets(first, ctx);
            if (firstFacets is { Kind: NumericKind.Approximate })
            {
                // A float first operand keeps the function on float arithmetic.
                return firstFacets;
            }

            var secondFacets = GetLeafFacets(second, ctx);
            // The substitute must fit in the first argument's type by both scale and integral
            // digits. Only then is the result type the first argument's.
            return firstFacets is { } head
                && secondFacets is { } tail
                && tail is { Kind: not NumericKind.Approximate, Scale: var tailScale, IntegralDigits: var tailIntegral }
                && tailScale <= head.Scale
                && tailIntegral <= head.IntegralDigits
                    ? head
                    : null;
        }

        return null;
    }

    private static NumericFacets? GetResolvedFacets(SqlExpr expression, TSqlToSnowContext ctx)
    {
        // Values read through parameters are not modeled.
        var readsParameter = false;
        Miberia.AnsiSql.SymbolTable.Interfaces.IColumnSymbol column = null;
        var type = ctx.TypeSolver.GetType(
            expression,
            key =>
            {
                var symbol = ctx.SymbolResolver.GetSymbol(key);
                readsParameter |= symbol is Miberia.AnsiSql.SymbolTable.Interfaces.IParameterSymbol;
                column ??= symbol as Miberia.AnsiSql.SymbolTable.Interfaces.IColumnSymbol;
                return symbol;
            },
            null,
            true);
        // Unresolved types and parameter-derived values give null, which stops the rewrite.
        if (readsParameter || type is null)
        {
            return null;
        }

        // A bare column name is only trusted when it was resolved in the sole FROM table of its own query.
        if (expression is SqlExprName && column is not null && !ReadsOwnSingleTable(column, ctx))
        {
            return null;
        }

        return type.Value switch
        {
            SqlType.Decimal or SqlType.Numeric => DecimalFacets(type),
            SqlType.Int or SqlType.Integer => new NumericFacets(NumericKind.Integer, IntPrecision, 0),
            SqlType.Bigint => new NumericFacets(NumericKind.Integer, BigintPrecision, 0),
            SqlType.Smallint => new NumericFacets(NumericKind.Integer, SmallintPrecision, 0),
            SqlType.Tinyint => new NumericFacets(NumericKind.Integer, TinyintPrecision, 0),
            SqlType.AproxNumeric or SqlType.Double or SqlType.DoublePrecision
                or SqlType.Float or SqlType.Float4 or SqlType.Float8 or SqlType.Real
                => new NumericFacets(NumericKind.Approximate, 0, 0),
            _ => null
        };
    }

    // True when the single FROM table of the enclosing SELECT is the very table the column was resolved in. A common
    // table expression of that name, a table with altered columns or a temporary table rule it out.
    private static bool ReadsOwnSingleTable(Miberia.AnsiSql.SymbolTable.Interfaces.IColumnSymbol column, TSqlToSnowContext ctx)
    {
        var singleSource = ctx.GetParents().FirstOfType<SqlSelectBody>(ctx)?.FromClause?.SingleTableSource as SqlTableOrQueryFactor;
        if (singleSource is null
            || column.Parent is not Miberia.AnsiSql.SymbolTable.Interfaces.IDdlSymbol columnTable
            || SystemColumnSourceScope.FindCommonTableExpression(singleSource, ctx) is not null)
        {
            return false;
        }

        var name = singleSource.GetName()?.GetName(NameFormat.AnsiSql);
        if (string.IsNullOrEmpty(name)
            || ctx.SymbolResolver.GetSymbol<Miberia.AnsiSql.SymbolTable.Interfaces.IDdlSymbol>(name)
               is not { } sourceTable)
        {
            return false;
        }

        // Table keys are matched ignoring case.
        return sourceTable is not Miberia.AnsiSql.SymbolTable.Interfaces.ITableSymbol { HasAlteredColumns: true }
            && !ctx.SymbolResolver.IsTemporaryTable(sourceTable.ObjectName)
            && string.Equals(sourceTable.Key?.Key, columnTable.Key?.Key, System.StringComparison.OrdinalIgnoreCase);
    }

    private static NumericFacets? DecimalFacets(SqlSymbolType type)
    {
        // DECIMAL without a precision is DECIMAL(18,0).
        var precision = DefaultDecimalPrecision;
        var scale = 0;
        if (type.Size is { HasPrecision: true } size)
        {
            precision = (int)size.Precision;
            if (size.HasScale)
            {
                scale = (int)size.Scale;
            }
        }

        // Sizes outside 1..38 or a scale above the precision are not modeled.
        return precision is >= 1 and <= MaxPrecision && scale >= 0 && scale <= precision
            ? new NumericFacets(NumericKind.Decimal, precision, scale)
            : null;
    }

    // "8.50" -> (Decimal, 3, 2), "25" -> (Integer, 2, 0), "1E+5" -> approximate. Only a plain integer literal whose
    // value fits 32 bits is Integer; literals wider than 38 digits are not measured.
    private static NumericFacets? GetNumericLiteralFacets(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return null;
        }

        if (text.Contains('e', System.StringComparison.OrdinalIgnoreCase))
        {
            return new NumericFacets(NumericKind.Approximate, 0, 0);
        }

        var dotIndex = text.IndexOf('.');
        var integral = dotIndex < 0 ? text : text[..dotIndex];
        var fractional = dotIndex < 0 ? string.Empty : text[(dotIndex + 1)..];
        if (!IsDigits(integral) || !IsDigits(fractional))
        {
            return null;
        }

        // Leading zeros do not count: "007.5" gives (2, 1). "0" and "0.00" give integral length 0,
        // and precision is then at least 1, so "0.00" is (2, 2).
        var integralLiteralDigits = integral.TrimStart('0').Length;
        var precision = Math.Max(integralLiteralDigits + fractional.Length, 1);
        if (precision > MaxPrecision)
        {
            return null; // SQL Server rejects constants wider than 38 digits
        }

        var kind = NumericKind.Decimal;
        // Integer literals above int.MaxValue are DECIMAL in SQL Server, so "3000000000" is
        // (Decimal, 10, 0).
        if (dotIndex < 0 && integralLiteralDigits <= IntPrecision && long.TryParse(integral, out var integralValue) && integralValue <= int.MaxValue)
        {
            kind = NumericKind.Integer;
        }

        return new NumericFacets(kind, precision, fractional.Length);
    }

    private static bool IsDigits(string text)
    {
        for (int i = 0; i < text.Length; i++)
        {
            // IsAsciiDigit, not IsDigit: the latter answers True for Arabic-Indic and other non-ASCII numerals.
            if (!char.IsAsciiDigit(text[i]))
            {
                return false;
            }
        }

        return true;
    }

    private static SqlExpr Operand(Node node)
        => node.NeedsParentheses ? Parenthesize(node.Emission) : node.Emission;

    private static SqlExpr Parenthesize(SqlExpr expr) =>
        Sql.ParenthesizedExpr(new List<SqlExpr> { expr });

    // CAST(expr AS NUMBER(38,n)).
    private static SqlExpr CastToScale(SqlExpr expr, int scale) =>
        Sql.CastSpecification(
            Sql.CastOperand(expr),
            Sql.CastTargetType(Sf.NumberType(Sql.DataTypeSize(
                Sql.LiteralPrecision(MaxPrecision),
                true,
                Sql.LiteralPrecision(scale)))));

    private static SqlExpr Unit(int scale) =>
        scale == 0
            ? Sql.SignedNumericLiteral(1)
            : Sql.LiteralExpr(Sql.Literal("0." + new string('0', scale - 1) + "1", LiteralKind.Decimal));

    private static SqlExpr Function(string name, params SqlExpr[] arguments)
    {
        var list = new List<SqlArgumentBase>();
        foreach (var argument in arguments)
        {
            list.Add(Sql.Argument(argument));
        }

        return Sql.FunctionExpr(
            Sql.SingleNameExpr(name),
            Sql.ArgumentList(list));
    }
}
