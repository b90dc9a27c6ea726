/*
 * Rewrites a Teradata SETBIT call into Snowflake bitwise functions once the call's shape and types
 * allow it. IsApplicable checks the argument count and resolves a bit width for the target from
 * its literal value or declared integer type. It then runs the position check, the subclass
 * width-fit check and the subclass value check in turn. NewNode builds a one-bit mask by shifting
 * 1 left by the position, lets the subclass combine target and mask, and lets the subclass fit the
 * result to the width. Checks read the context's original node, while output is built from the
 * current node's arguments.
 */
using System.Globalization;
using System.Linq;
using System.Numerics;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Base delegate that replaces Teradata <c>SETBIT(target, position, newBit)</c>
/// with a Snowflake bitwise expression. Concrete subclasses pick the conversion
/// based on the <c>newBit</c> argument.
/// </summary>
public abstract class TdSetBitFunctionReplacerBase : TdSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, T12ToSnowReplacerContext>
{
    /// <summary>
    /// Index of the third argument, the new bit; it is protected so subclasses can read it from the
    /// node when building a CASE over it.
    /// </summary>
    protected const int ValueIndex = 2;

    private const int TargetIndex = 0;
    private const int PositionIndex = 1;
    /// <summary>
    /// Bit widths of the Teradata integer types; a width drives the position range, the sign-bit
    /// test and the wrap constants.
    /// </summary>
    private const int ByteIntWidth = 8;
    private const int SmallIntWidth = 16;
    private const int IntegerWidth = 32;
    private const int BigIntWidth = 64;

    public override Common.PriorityLevel SCPriority => Common.PriorityLevel._NotSpecified;

    protected override object SelectionKey => "SETBIT";

    protected override bool IsApplicable(SqlFunctionExpr node, T12ToSnowReplacerContext context)
    {
        if (!base.IsApplicable(node, context))
            return false;

        var typing = GetTypingNode(node, context);
        // Two arguments means no new bit was given, which IsSetValue treats as setting it; three
        // carries the bit. Both nodes must have the same count so that the same indexes address
        // both.
        if (typing.ArgumentList.Arguments.Count is not 2 and not ValueIndex + 1
            || node.ArgumentList.Arguments.Count != typing.ArgumentList.Arguments.Count)
            return false;

        // Fails when no width is known, for example for a DECIMAL column or a literal beyond the
        // INTEGER range.
        if (!TryGetTargetWidth(typing, context, out var width))
            return false;

        // The position is range-checked against the width before either subclass check runs.
        return IsPositionApplicable(typing, width, context) &&
               IsWidthFitApplicable(typing, width) &&
               IsValueApplicable(typing, context);
    }

    protected override SqlExpr NewNode(SqlFunctionExpr node, T12ToSnowReplacerContext ctx)
    {
        var typing = GetTypingNode(node, ctx);

        AssessmentDecorations.SetMigrationStatus(
                typing,
                ctx.ItemInstance,
                FunctionMigrationStatus.Pending);

        // IsApplicable already succeeded for this node, so the lookup is repeated only to get the
        // width and its result flag is ignored.
        TryGetTargetWidth(typing, ctx, out var width);

        var target = FunctionArgumentUtils.GetArgumentAt(node, TargetIndex).GetExpression();
        var position = FunctionArgumentUtils.GetArgumentAt(node, PositionIndex).GetExpression();
        // With position 3 the mask is BITSHIFTLEFT(1, 3) = 8, binary 1000.
        var mask = Function("BITSHIFTLEFT",
            Sql.LiteralExpr(Sql.Literal(1)),
            position);
        var update = BuildBitUpdate(node, target, mask);
        return FitToWidth(update, width);
    }

    /// <summary>
    /// The below-sign-bit and wrapped bases give opposite width-fit answers for the same call, so a
    /// call passes at most one of them.
    /// </summary>
    protected abstract bool IsWidthFitApplicable(SqlFunctionExpr typing, int width);
    protected abstract SqlExpr FitToWidth(SqlExpr update, int width);

    /// <summary>
    /// BITOR with the mask turns the masked bit on and leaves every other bit as it was.
    /// </summary>
    protected static SqlExpr SetBitExpression(SqlExpr target, SqlExpr mask)
    {
        return Function("BITOR", target, mask);
    }

    /// <summary>
    /// BITNOT inverts the mask, so BITAND keeps every bit but the masked one: target 13 (1101) with
    /// mask 4 gives 9 (1001).
    /// </summary>
    protected static SqlExpr ClearBitExpression(SqlExpr target, SqlExpr mask)
    {
        return Function("BITAND",
            target,
            Function("BITNOT", mask));
    }

    /// <summary>
    /// Builds CASE value WHEN 1 THEN set WHEN 0 THEN clear END; with no ELSE branch, any other bit
    /// value yields NULL.
    /// </summary>
    protected static SqlExpr SetOrClearBitExpression(SqlExpr value,
        SqlExpr target,
        SqlExpr mask)
    {
        return Sql.CaseExpr(value,
            Sequence.Create<SqlCaseOption>(Sql.CaseWhen(Sql.LiteralExpr(Sql.Literal(1)),
                    SetBitExpression(target, mask)),
                Sql.CaseWhen(Sql.LiteralExpr(Sql.Literal(0)),
                    ClearBitExpression(target, mask))));
    }

    protected static bool IsSetValue(SqlFunctionExpr typing)
    {
        // A two-argument call sets the bit, the same as an explicit literal 1.
        return typing.ArgumentList.Arguments.Count == 2 || IsValueLiteral(typing, 1);
    }

    protected static bool IsClearValue(SqlFunctionExpr typing)
    {
        return IsValueLiteral(typing, 0);
    }

    protected static bool IsValueExpression(SqlFunctionExpr typing, T12ToSnowReplacerContext context)
    {
        // Only a non-literal value with a Teradata integer type qualifies. Literals 0 and 1 stay
        // with the clear and set replacers, and a literal such as 2 matches none of them.
        if (typing.ArgumentList.Arguments.Count != ValueIndex + 1)
            return false;

        var value = FunctionArgumentUtils.GetArgumentAt(typing, ValueIndex)?
            .GetExpression();
        return !TryGetIntegerLiteral(value, out _)
               && HasIntegerOperandType(value, context);
    }

    protected abstract bool IsValueApplicable(SqlFunctionExpr typing, T12ToSnowReplacerContext context);

    protected abstract SqlExpr BuildBitUpdate(SqlFunctionExpr node, SqlExpr target, SqlExpr mask);

    /// <summary>
    /// Prefers the context's original node, falling back to the node itself when there is none.
    /// </summary>
    private static SqlFunctionExpr GetTypingNode(SqlFunctionExpr node, T12ToSnowReplacerContext context)
    {
        return context.OriginalNode as SqlFunctionExpr ?? node;
    }

    private static bool TryGetTargetWidth(SqlFunctionExpr typing, T12ToSnowReplacerContext context, out int width)
    {
        width = default;
        var target = FunctionArgumentUtils.GetArgumentAt(typing, TargetIndex)?
            .GetExpression();
        // Literal targets take the width of the smallest type that holds them. Names must be
        // single or qualified names with a declared symbol, and their resolved type picks the
        // width. The assignment inside the expression sets width, and the default 0 for any other
        // type makes the check fail.
        return TryGetIntegerLiteral(target, out var literal)
            ? TryGetLiteralWidth(literal, out width)
            : target is SqlExprName name &&
              name is (SqlSingleNameExpr or SqlQualifiedNameExpr) &&
              HasDeclaredType(name, context) &&
              (width = GetOriginalType(target, context) switch
              {
                  SqlType.Byteint => ByteIntWidth,
                  SqlType.Smallint => SmallIntWidth,
                  SqlType.Integer or SqlType.Int => IntegerWidth,
                  SqlType.Bigint => BigIntWidth,
                  _ => default
              }) != default;
    }

    private static bool HasDeclaredType(SqlExprName name, T12ToSnowReplacerContext context)
    {
        var symbolKey = context.TypeSolver.KeyFactory.CreateKey(
            name.GetName(NameFormat.ExpandedIdentifiers));
        // Switch arms match in order, so a lazy column is rejected before the column arm can
        // accept it. Only table columns, local variables and parameters count as declared.
        return context.SymbolResolver.GetSymbol(symbolKey) switch
        {
            Miberia.AnsiSql.SymbolTable.Interfaces.ILazyColumn => false,
            Miberia.AnsiSql.SymbolTable.Interfaces.IColumnSymbol { Parent: Miberia.AnsiSql.SymbolTable.Interfaces.ITableSymbol }
                => true,
            Miberia.AnsiSql.SymbolTable.Interfaces.ILocalVariableSymbol or
                Miberia.AnsiSql.SymbolTable.Interfaces.IParameterSymbol => true,
            _ => false
        };
    }

    private static bool TryGetLiteralWidth(long literal, out int width)
    {
        // For example, 127 gives 8, 200 gives 16, -40000 gives 32, and 3000000000 gives 0, so the
        // call fails. Literal targets never get width 64.
        width = literal switch
        {
            >= sbyte.MinValue and <= sbyte.MaxValue => ByteIntWidth,
            >= short.MinValue and <= short.MaxValue => SmallIntWidth,
            >= int.MinValue and <= int.MaxValue => IntegerWidth,
            _ => default
        };
        return width != default;
    }

    private static bool IsPositionApplicable(SqlFunctionExpr typing, int width, T12ToSnowReplacerContext context)
    {
        var position = FunctionArgumentUtils.GetArgumentAt(typing, PositionIndex)?
            .GetExpression();
        // Literal positions must lie between 0 and width minus 1, so 8 fails for a BYTEINT target.
        // A non-literal position only needs an integer type, BIGINT excluded.
        return TryGetIntegerLiteral(position, out var literal)
            ? literal >= 0 && literal < width
            : HasIntegerOperandType(position, context);
    }

    private static bool IsValueLiteral(SqlFunctionExpr typing, long expected)
    {
        var value = FunctionArgumentUtils.GetArgumentAt(typing, ValueIndex)?
            .GetExpression();
        return TryGetIntegerLiteral(value, out var literal) && literal == expected;
    }

    protected static bool IsLiteralPositionBelowSignBit(SqlFunctionExpr typing, int width)
    {
        var position = FunctionArgumentUtils.GetArgumentAt(typing, PositionIndex)?
            .GetExpression();
        // For width 8, literal positions 0 to 6 pass and 7 fails. A non-literal position also
        // fails, which sends it to the wrapped replacers.
        return TryGetIntegerLiteral(position, out var literal) && literal < width - 1;
    }

    /// <summary>
    /// Null when the solver gives no type.
    /// </summary>
    private static SqlType? GetOriginalType(SqlExpr expr, T12ToSnowReplacerContext context)
    {
        return context.TypeSolver.GetType(expr,
            key => context.SymbolResolver.GetSymbol(key), null, true)?.Value;
    }

    protected static SqlExpr WrapToWidth(SqlExpr result, int width)
    {
        // Result is ((result + 2^(w-1)) BITAND (2^w - 1)) - 2^(w-1), which folds a value back into
        // the signed w-bit range. For width 8, setting bit 7 of 0 gives 128; (128 + 128) BITAND
        // 255 = 0, minus 128 gives -128. An in-range result such as 5 gives (133 BITAND 255) - 128
        // = 5. BigInteger is used because the width-64 mask, 2^64 - 1, does not fit in a long.
        var signThreshold = BigInteger.One << (width - 1);
        var mask = (BigInteger.One << width) - BigInteger.One;
        return Sql.ParenthesizedExpr(Sequence.Create<SqlExpr, SqlComma>(Sql.Minus(
            Function("BITAND",
                Sql.Plus(result, NumberLiteral(signThreshold)),
                NumberLiteral(mask)),
            NumberLiteral(signThreshold))));
    }

    protected static bool TryGetIntegerLiteral(SqlExpr expr, out long value)
    {
        value = 0;
        // A negative literal such as -5 can arrive as a negation around the literal 5, so the sign
        // is applied here.
        if (expr is SqlNegate { Expr: SqlLiteralExpr negatedLiteral } &&
            TryParseIntegerLiteral(negatedLiteral, out var unsigned))
        {
            value = -unsigned;
            return true;
        }

        return expr is SqlLiteralExpr literal &&
               TryParseIntegerLiteral(literal, out value);
    }

    protected static bool HasIntegerOperandType(SqlExpr expr, T12ToSnowReplacerContext context)
    {
        // BIGINT is excluded here, unlike in the target width lookup; a null expression fails.
        return expr is not null &&
               GetOriginalType(expr, context)
                   is SqlType.Byteint
                   or SqlType.Smallint
                   or SqlType.Integer
                   or SqlType.Int;
    }

    private static bool TryParseIntegerLiteral(SqlLiteralExpr literal, out long value)
    {
        value = 0;
        // String literals are rejected even when their text is numeric, and decimal text such as
        // 1.5 fails long parsing.
        return literal.Literal.Kind != LiteralKind.StringLiteral &&
               long.TryParse(literal.Literal.Text, NumberStyles.AllowLeadingSign,
                   CultureInfo.InvariantCulture, out value);
    }

    private static SqlLiteralExpr NumberLiteral(BigInteger value)
    {
        // Emits the digits in invariant culture, so the constant text never carries
        // culture-specific formatting.
        return Sql.LiteralExpr(Sql.Literal(value.ToString(CultureInfo.InvariantCulture),
            LiteralKind.NumberLiteral));
    }

    private static SqlFunctionExpr Function(string name, params SqlExpr[] arguments)
    {
        // Builds name(arg1, arg2, ...) with the arguments separated by commas.
        return Sql.FunctionExpr(Sql.SingleNameExpr(name),
            Sql.ArgumentList(Sequence.Create<SqlArgumentBase, SqlComma>(arguments.Select(expr => Sql.Argument(expr)).ToArray())));
    }
}
