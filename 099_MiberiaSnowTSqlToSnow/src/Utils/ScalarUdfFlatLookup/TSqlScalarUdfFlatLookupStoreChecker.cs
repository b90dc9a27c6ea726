/*
 * Decides whether a flattened scalar UDF body stores every assigned value without changing its
 * variable's declared type. StoresFaithfully walks the steps in order. It builds a ValueTyper with
 * no table for SET steps, or with the resolved table symbol for lookup steps, and returns false at
 * the first assignment it cannot vouch for. ValueTyper picks its check by declared type: integer
 * rank for integers, an exact-numeric value for NUMERIC/DECIMAL/MONEY, a bounded maximum length
 * for CHAR/NCHAR, and an exact type match otherwise. Each check recurses through NULL,
 * parentheses, ISNULL, COALESCE, MIN, MAX and a few operators, and an untypeable value declines.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;

namespace Miberia.Snow.TSqlToSnow.Utils.ScalarUdfFlatLookup;

public static partial class TSqlScalarUdfFlatLookupStoreChecker
{
    // Every assignment of the body keeps its variable's declared type: a SET
    // step is typed against the local declarations, a lookup step against the
    // looked-up table's columns as well. A step whose table cannot be
    // resolved, or a value that may type differently, declines.
    public static bool StoresFaithfully(
        TSqlScalarUdfFlatLookupBody body,
        IAnsiSymbolResolver symbolResolver)
    {
        // A null resolver declines the whole body, even one made only of SET steps.
        if (symbolResolver == null)
        {
            return false;
        }

        foreach (var step in body.Steps)
        {
            if (step.Kind == TSqlScalarUdfFlatLookupStepKind.Set)
            {
                // SET steps are typed with no table, so a bare column name in the value gets no
                // leaf type and declines.
                if (Keeps(step.Variable, step.Value, body, new ValueTyper(body.DeclaredTypes, null, symbolResolver)))
                {
                    continue;
                }

                return false;
            }

            // Every non-SET step is treated as a lookup: its source must be a named table factor
            // the resolver knows, otherwise the body declines.
            if (step.Table is not SqlTableOrQueryFactor tableName
                || symbolResolver.GetSymbol<ITableSymbol>(tableName.GetName()) is not { } table)
            {
                return false;
            }

            // One typer serves all of this lookup's assignments: bare names resolve to the table's
            // columns, while declared @-names still use the local declarations.
            var typer = new ValueTyper(body.DeclaredTypes, table, symbolResolver);
            if (!step.Assignments.All(assignment =>
                    Keeps(assignment.AssignedName(), assignment.Expression, body, typer)))
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// An assignment to a null name or an undeclared variable fails; otherwise the declared type is
    /// what the typer must preserve.
    /// </summary>
    private static bool Keeps(
        string variable,
        SqlExpr value,
        TSqlScalarUdfFlatLookupBody body,
        ValueTyper typer)
        => variable != null
           && body.DeclaredTypes.TryGetValue(variable, out var declaredType)
           && typer.Keeps(value, declaredType);

    private sealed partial class ValueTyper(
        Dictionary<string, SqlDataType> localTypes,
        ITableSymbol table,
        IAnsiSymbolResolver symbolResolver)
    {
        /// <summary>
        /// Marks a character leaf with no positive declared length; it spreads through
        /// concatenation and pass-through calls, and Keeps rejects it for CHAR and NCHAR targets.
        /// </summary>
        private const long Unbounded = -1L;

        // SQL Server's integer ranks: TINYINT is unsigned, so the narrowest
        // holds 0..255, where SMALLINT, INT, and BIGINT hold negatives as well.
        private const int TinyintRank = 1;
        /// <summary>
        /// Ranks grow with width, so Math.Max of two ranks picks the wider integer type.
        /// </summary>
        private const int SmallintRank = 2;
        private const int IntRank = 3;
        private const int BigintRank = 4;

        public bool Keeps(SqlExpr value, SqlDataType declaredType)
        {
            // A missing value or NULL fits any declared type.
            if (value == null || ExpressionUtils.IsNullExpression(value))
            {
                return true;
            }

            var type = declaredType.Value;
            if (IntegerRank(type) is { } rank)
            {
                // For example, a SMALLINT target (rank 2) accepts literal 300 (rank 2) but not
                // 40000 (rank 3).
                return IsInteger(value, rank);
            }

            if (type is SqlType.Numeric or SqlType.Decimal or SqlType.Money)
            {
                // The declared size must carry both a precision and a scale; the value then only
                // has to pass IsExactNumeric.
                return declaredType.GetSize() is { HasPrecision: true, HasScale: true } and var size
                       && IsExactNumeric(value);
            }

            if (type is SqlType.Char or SqlType.NChar)
            {
                // For example, 'ab' + @c with @c CHAR(3) delivers 5, which fits CHAR(5) but not
                // CHAR(4).
                return Length(declaredType.GetSize()) is { } length
                       && StringLength(value, type == SqlType.NChar) is { } delivered
                       && delivered != Unbounded
                       && delivered <= length;
            }

            // Every other declared type demands that the value's own type match it exactly.
            return HasType(value, declaredType);
        }

        /// <summary>
        /// A non-integer type gives null, which sends Keeps on to its other checks.
        /// </summary>
        private static int? IntegerRank(SqlType type) => type switch
        {
            SqlType.Int or SqlType.Integer => IntRank,
            SqlType.Smallint => SmallintRank,
            SqlType.Tinyint => TinyintRank,
            SqlType.Bigint => BigintRank,
            _ => null
        };

        /// <summary>
        /// The declared length of a character type is read from its precision; a missing or
        /// non-positive precision gives null.
        /// </summary>
        private static long? Length(ITypeSize size)
            => size is { HasPrecision: true, Precision: > 0L } and var declared ? declared.Precision : null;

        /// <summary>
        /// A CHAR leaf fits both targets; an NCHAR leaf fits only an NCHAR target.
        /// </summary>
        private static bool IsAdmittedStringType(SqlType type, bool allowsNational)
            => type switch
            {
                SqlType.Char => true,
                SqlType.NChar => allowsNational,
                _ => false
            };

        /// <summary>
        /// Scale zero counts as a real scale; when both sides give null, HasType treats the scales
        /// as equal.
        /// </summary>
        private static long? Scale(ITypeSize size)
            => size is { HasScale: true, Scale: >= 0L } and var declared ? declared.Scale : null;

        /// <summary>
        /// A literal counts as national by its kind or by an N or n prefix on its text.
        /// </summary>
        private static bool IsNationalLiteral(SqlLiteralExpr literal)
            => literal.Literal.Kind == LiteralKind.NationalString
                || literal.GetLiteral() is ['N' or 'n', ..];

        /// <summary>
        /// The text must parse as a whole long: 200 gives TINYINT, 300 SMALLINT, 40000 INT, and
        /// 3000000000 null, so no literal ranks BIGINT. A decimal such as 1.5 also gives null.
        /// </summary>
        private static int? LiteralRank(SqlLiteralExpr literal)
            => long.TryParse(literal.GetUnquotedLiteral(), out var integer)
                ? integer switch
                {
                    >= 0L and <= 255L => TinyintRank,
                    >= short.MinValue and <= short.MaxValue => SmallintRank,
                    >= int.MinValue and <= int.MaxValue => IntRank,
                    _ => null
                }
                : null;

        /// <summary>
        /// Function arguments may arrive wrapped in SqlArgument; unwrapping exposes the expression
        /// the checks match on.
        /// </summary>
        private static SqlExpr Unwrap(SqlExpr argument)
            => argument is SqlArgument
            {
                Expr: var expression
            }
                ? expression
                : argument;

        /// <summary>
        /// Only names the flat-lookup shape treats as built-ins qualify: an aggregate yields its
        /// single value expression, and a function call its unwrapped arguments.
        /// </summary>
        private static (string name, List<SqlExpr> arguments)? BuiltInCall(SqlExpr value)
        {
            if (TSqlScalarUdfFlatLookupShape.BuiltInName(value) is not { } name)
            {
                return null;
            }

            return value switch
            {
                SqlGeneralSetFunctionAnsi { ValueExpression: var argument } => (name, [argument]),
                SqlFunctionExpr function => (name, [.. function.GetArguments().Select(Unwrap)]),
                _ => null
            };
        }

        // COALESCE, MIN, and MAX deliver one of their own arguments.
        private static List<SqlExpr> PassedThrough(SqlExpr value)
            => BuiltInCall(value) is (var name, var arguments) && (name, arguments.Count)
                is ("COALESCE" or "MIN" or "MAX", > 0)
                    ? arguments
                    : null;

        // ISNULL delivers its first argument, or its second only when the
        // first is NULL.
        private static (SqlExpr, SqlExpr)? IsNullArguments(SqlExpr value)
            => BuiltInCall(value) is ("ISNULL", [var first, var second]) ? (first, second) : null;

        // SUM delivers at least an INT, or the wider integer of its argument.
        private static SqlExpr Summed(SqlExpr value)
            => BuiltInCall(value) is ("SUM", [var argument]) ? argument : null;

        // COUNT delivers an INT and COUNT_BIG a BIGINT.
        private static int? CountRank(SqlExpr value)
            => BuiltInCall(value) switch
            {
                ("COUNT", _) => IntRank,
                ("COUNT_BIG", _) => BigintRank,
                _ => null
            };

        // The expression is an integer no wider than the declared rank.
        private bool IsInteger(SqlExpr value, int rank)
            => IntegerRankOf(value) is var integerRank && integerRank <= rank;

        // The widest rank the expression can deliver, or null when it may
        // deliver something other than an integer: NULL counts as TINYINT, an
        // integer literal as its narrowest fitting rank, a plus sign as its
        // operand, and a negation or an addition, subtraction, or
        // multiplication as its widest operand but at least SMALLINT.
        private int? IntegerRankOf(SqlExpr value)
        {
            // Named built-ins are matched before general shapes, so COUNT(x) ranks INT whatever x
            // is.
            if (ExpressionUtils.IsNullExpression(value))
            {
                return TinyintRank;
            }

            if (CountRank(value) is { } count)
            {
                return count;
            }

            if (Summed(value) is { } summed)
            {
                // For example, SUM of a TINYINT column ranks max(1, 3) = INT, and SUM of a BIGINT
                // column ranks BIGINT.
                return IntegerRankOf(summed) is { } summedRank ? Math.Max(summedRank, IntRank) : null;
            }

            if (IsNullArguments(value) is (var first and not null, var second and not null))
            {
                // The fallback must fit the first argument's rank: ISNULL(@t, 300) with @t TINYINT
                // declines, because 300 ranks SMALLINT.
                return IntegerRankOf(first) is { } firstRank && IsInteger(second, firstRank) ? firstRank : null;
            }

            if (PassedThrough(value) is { } passed)
            {
                // For example, COALESCE(@s, 1) with @s SMALLINT ranks SMALLINT; one non-integer
                // argument makes the result null.
                return WidestRank(passed);
            }

            // For example, -5 ranks max(TINYINT, SMALLINT) = SMALLINT, since negation leaves
            // 0..255, and @i + 1 with @i INT ranks INT.
            return value switch
            {
                SqlLiteralExpr { Literal.Kind: LiteralKind.Integer or LiteralKind.Decimal } literal
                    => LiteralRank(literal),
                SqlParenthesizedExpr { Expr.Count: 1 } parenthesized
                    => IntegerRankOf(parenthesized.Expr[0]),
                SqlUnaryExpr { Expr: var inner }
                    when value is SqlNegate or SqlPositive
                    => value is SqlNegate && IntegerRankOf(inner) is { } innerRank
                        ? Math.Max(innerRank, SmallintRank)
                        : IntegerRankOf(inner),
                SqlBinaryOperation { Left: var left, Right: var right }
                    when value is SqlPlus or SqlMinus or SqlMult
                    => WidestRank([left, right]) is { } widestRank
                        ? Math.Max(widestRank, SmallintRank)
                        : null,
                _ => LeafIntegerRank(value)
            };
        }

        /// <summary>
        /// Whether the value delivers an exact number: an integer the typer can rank, a decimal
        /// literal, or a leaf typed NUMERIC, DECIMAL or MONEY (written from its caller in Keeps).
        /// </summary>
        private bool IsExactNumeric(SqlExpr value)
            => IntegerRankOf(value) is not null
               || value is SqlLiteralExpr { Literal.Kind: LiteralKind.Decimal }
               || LeafType(value) is { Value: SqlType.Numeric or SqlType.Decimal or SqlType.Money };

        /// <summary>
        /// A leaf ranks only when its type is one of the four integer types.
        /// </summary>
        private int? LeafIntegerRank(SqlExpr value)
            => LeafType(value) is { } leaf ? IntegerRank(leaf.Value) : null;

        private int? WidestRank(List<SqlExpr> values)
        {
            // Starting at TINYINT keeps the narrowest rank when every value is NULL or a small
            // literal.
            var widest = TinyintRank;
            foreach (var value in values)
            {
                // One value that cannot be ranked makes the whole list unrankable.
                if (IntegerRankOf(value) is not { } rank)
                {
                    return null;
                }

                widest = Math.Max(widest, rank);
            }

            return widest;
        }

        private long? StringLength(SqlExpr value, bool allowsNational)
        {
            if (ExpressionUtils.IsNullExpression(value))
            {
                // NULL delivers no characters, so it fits any length.
                return 0L;
            }

            if (IsNullArguments(value) is (var first and not null, var second and not null))
            {
                // The fallback must be NULL or a non-national literal no longer than the first
                // length. For example, ISNULL(@c, 'xy') with @c CHAR(3) gives 3, while 'wxyz'
                // declines.
                return StringLength(first, allowsNational) is { } firstLength
                    && second is SqlLiteralExpr fallbackLiteral
                    && (ExpressionUtils.IsNullExpression(fallbackLiteral)
                        || (!IsNationalLiteral(fallbackLiteral) && StringLength(fallbackLiteral, false) is { } fallback
                            && (firstLength == Unbounded || fallback <= firstLength)))
                    ? firstLength
                    : null;
            }

            if (PassedThrough(value) is { } passed)
            {
                // The widest argument decides the length; any unknown argument gives null.
                var widest = 0L;
                foreach (var argument in passed)
                {
                    if (StringLength(argument, allowsNational) is not { } length)
                    {
                        return null;
                    }

                    if (length == Unbounded)
                    {
                        return Unbounded;
                    }

                    widest = Math.Max(widest, length);
                }

                return widest;
            }

            if (value is SqlLiteralExpr
                {
                    Literal.Kind:
                        LiteralKind.QuotedString
                        or LiteralKind.NationalString
                } literal)
            {
                // A national literal counts only toward an NCHAR target; a plain literal's length
                // is its unquoted character count.
                return allowsNational || !IsNationalLiteral(literal)
                    ? literal.GetUnquotedLiteral().Length
                    : null;
            }

            if (value is SqlParenthesizedExpr { Expr.Count: 1 } parenthesized)
            {
                return StringLength(parenthesized.Expr[0], allowsNational);
            }

            if (value is SqlPlus { Left: var left, Right: var right })
            {
                // Plus is read as concatenation: known lengths add, and either side being
                // unbounded makes the result unbounded.
                return StringLength(left, allowsNational) is not { } lengthBefore
                       || StringLength(right, allowsNational) is not { } lengthAfter
                    ? null
                    : lengthBefore == Unbounded || lengthAfter == Unbounded
                        ? Unbounded
                        : lengthBefore + lengthAfter;
            }

            // Anything left must be an admitted character leaf; a leaf without a declared length
            // delivers Unbounded.
            return LeafType(value) is not { } leaf || !IsAdmittedStringType(leaf.Value, allowsNational)
                ? null
                : Length(leaf.Size) ?? Unbounded;
        }

        private bool HasType(SqlExpr value, SqlDataType declaredType)
        {
            if (ExpressionUtils.IsNullExpression(value))
            {
                return true;
            }

            if (IsNullArguments(value) is (var first and not null, var second and not null))
            {
                // Each branch of ISNULL and each pass-through argument must match the declared
                // type on its own.
                return HasType(first, declaredType) && HasType(second, declaredType);
            }

            if (PassedThrough(value) is { } passed)
            {
                return passed.All(argument => HasType(argument, declaredType));
            }

            if (value is SqlParenthesizedExpr { Expr.Count: 1 } parenthesized)
            {
                return HasType(parenthesized.Expr[0], declaredType);
            }

            if (LeafType(value) is not { } leaf)
            {
                return false;
            }

            var size = declaredType.GetSize();
            // Type, length and scale must all equal the declaration, and a SQL_VARIANT target
            // never matches.
            return declaredType.Value != (SqlType)TSqlType.Sql_variant
                   && leaf.Value == declaredType.Value
                   && Length(leaf.Size) == Length(size)
                   && Scale(leaf.Size) == Scale(size);
        }

        /// <summary>
        /// Declared @-names take their declared type first; other @-names and function calls go to
        /// the type solver; a bare name must be a column of the lookup table, so with no table it
        /// gives null.
        /// </summary>
        private TypedLeaf LeafType(SqlExpr value)
            => value switch
            {
                TSqlAtNameExpr variable when localTypes.TryGetValue(
                    variable.GetName(NameFormat.Source),
                    out var declaredType)
                    => new TypedLeaf(declaredType.Value, declaredType.GetSize()),
                TSqlAtNameExpr => ResolvedLeaf(value),
                TSqlSingleNameExpr name
                    => table?.GetSymbol(TSqlTypeSolver.Instance
                        .KeyFactory
                        .CreateKey(name.GetName(NameFormat.Source))) is IColumnSymbol and ISqlTypeSymbol { Type: { } type }
                        ? new TypedLeaf(type.Value, type.GetSize())
                        : null,
                SqlFunctionExpr => ResolvedLeaf(value),
                _ => null
            };

        /// <summary>
        /// The solver looks symbols up through the typer's resolver; a null type gives null.
        /// </summary>
        private TypedLeaf ResolvedLeaf(SqlExpr value)
            => TSqlTypeSolver.Instance.GetType(value, key => symbolResolver.GetSymbol(key), null, true) is { } type
                ? new TypedLeaf(type.Value, type.GetSize())
                : null;
    }

    /// <summary>
    /// Holds a leaf's base type and size for comparison against the declared type.
    /// </summary>
    private sealed record TypedLeaf(SqlType Value, ITypeSize Size);
}
