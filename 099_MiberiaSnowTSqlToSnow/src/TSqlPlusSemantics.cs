using System;
using System.Runtime.InteropServices;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Extensions;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Assessment.AssessmentMode;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.AssessmentMode;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Interfaces;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Script.Ast;
using Miberia.Transact.Parser;
using Miberia.Transact.Script.Ast;
using Miberia.Transact.SymbolTable;
using Miberia.Transact.SymbolTable.Extensions;
using Miberia.Snow.TSqlToSnow.Utils;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// T-SQL <c>+</c> operand rules. Because T-SQL's <c>+</c> is both arithmetic
/// addition and character concatenation, the <c>+</c> and <c>+=</c> processors
/// use this class to pick <c>||</c> only when the operands' resolved types are
/// character; otherwise the addition is kept.
/// </summary>
public static class TSqlPlusSemantics
{
    private static SqlEmit Sql => SqlEmit.Instance;

    /// <summary>
    /// Decides whether a T-SQL <c>+</c> expression should be converted to SQL
    /// concatenation (<c>||</c>). A non-character side keeps <c>+</c> as
    /// arithmetic; at least one side must resolve to a character type. An
    /// operand that is a call of unknown return type (see
    /// <see cref="IsUntypedCall"/>) next to a character operand never makes
    /// the expression a concatenation.
    /// </summary>
    public static bool IsCharacterConcatenation(SqlExpr originalLeft, SqlExpr left, SqlExpr originalRight, SqlExpr right,
        TSqlToSnowContext ctx)
    {
        // The undecided check runs first because an untyped call classifies as Unresolved, and
        // with a character partner the rule below would otherwise return true and emit a
        // concatenation.
        if (IsUndecidedUnknownCall(originalLeft, left, originalRight, right, ctx))
        {
            return false;
        }

        var leftKind = ClassifyOperand(originalLeft, left, ctx);
        var rightKind = ClassifyOperand(originalRight, right, ctx);

        // One non-character side is enough to keep arithmetic, so a character beside a number
        // stays a plus.
        if (leftKind == TSqlPlusOperandKind.NonCharacter || rightKind == TSqlPlusOperandKind.NonCharacter)
        {
            return false;
        }

        // Two unresolved operands give false; one character beside one unresolved operand gives
        // true.
        return leftKind == TSqlPlusOperandKind.Character || rightKind == TSqlPlusOperandKind.Character;
    }

    /// <summary>
    /// Builds the addition of a compound assignment. When one operand is a call
    /// of unknown return type beside a character operand, the <c>+</c> is kept
    /// and an EWI is attached to it. When both operands make a character
    /// concatenation, <c>||</c> is emitted with any unary plus removed;
    /// otherwise the result is a plain <c>+</c>.
    /// </summary>
    public static SqlExpr BuildAddAssignment(SqlExpr originalTarget, SqlExpr target, SqlExpr originalExpression, SqlExpr expression, TSqlToSnowContext ctx,
        IEwiProcessor? ewiProcessor = null, bool isBackPropagatedExpression = false)
    {
        if (IsUndecidedUnknownCall(originalTarget, target, originalExpression, expression, ctx))
        {
            var add = Sql.Plus(target, expression);

            ewiProcessor?.AddEwiDecoration(
                add,
                ctx,
                IssueName.PlusOperandCallReturnTypeNotDetermined);

            return add;
        }

        // A null original operand skips concatenation entirely, so the result falls through to a
        // plain plus.
        if (originalTarget is not null
            && originalExpression is not null
            && IsCharacterConcatenation(originalTarget, target, originalExpression, expression, ctx))
        {
            // A unary plus has no meaning in a concatenation, and Snowflake
            // rejects the redundant operator.
            if (isBackPropagatedExpression)
            {
                // Only the target's unary plus is removed here.
                return Sql.Concatenation(StripUnaryPlus(target), expression);
            }

            return Sql.Concatenation(StripUnaryPlus(target), StripUnaryPlus(expression));
        }

        return Sql.Plus(target, expression);
    }

    /// <summary>
    /// Whether a <c>+=</c> has a character or numeric target and an expression
    /// whose category fits it.
    /// </summary>
    public static bool IsCharacterOrNumericAddAssignment(SqlExpr originalTarget, SqlExpr target,
        SqlExpr originalExpression, SqlExpr expression, SqlSelect originalSelect, TSqlToSnowContext ctx)
    {
        // Null (unresolved) and false both reject the target here; only a resolved character or
        // numeric target goes on.
        if (IsCharacterOrNumericOperand(originalTarget, target, ctx) != true)
        {
            return false;
        }

        var targetKind = ClassifyOperand(originalTarget, target, ctx);
        var isCharacterTarget = targetKind == TSqlPlusOperandKind.Character;
        var expressionCategory = IsCharacterOrNumericOperand(originalExpression, expression, ctx);

        if (expressionCategory is not null)
        {
            // A resolved expression must be character or numeric, and a character target further
            // needs a character expression, so a character target with a numeric expression is
            // rejected.
            return expressionCategory.Value
                && (!isCharacterTarget || IsCharacterOperand(originalExpression, expression, ctx));
        }

        if (!isCharacterTarget)
        {
            // A numeric target accepts an expression whose type is unresolved.
            return true;
        }

        // A character target with an unresolved expression relies on the
        // type the select projects for that expression.
        return IsDeclaredCharacterColumn(originalExpression, originalSelect, ctx);
    }

    /// <summary>
    /// Peels any leading sequence of T-SQL <c>+</c> (unary plus) operators off an
    /// operand. A unary plus never changes a value's type.
    /// </summary>
    public static SqlExpr StripUnaryPlus(SqlExpr operand)
    {
        while (operand is SqlPositive positive)
        {
            operand = positive.Expr;
        }

        return operand;
    }

    /// <summary>
    /// Determines whether an operand resolves to a character (string) type.
    /// When the operand has no resolved type the rule fails closed.
    /// </summary>
    public static bool IsCharacterOperand(SqlExpr originalOperand, SqlExpr operand, TSqlToSnowContext ctx)
        => ClassifyOperand(originalOperand, operand, ctx) == TSqlPlusOperandKind.Character;

    public static bool IsCharacterOperand(SqlExpr originalOperand, SqlExpr operand,
        IAnsiSymbolResolver symbolResolver, IDecorable instance)
        => ClassifyOperand(originalOperand, operand, symbolResolver, instance) == TSqlPlusOperandKind.Character;

    public static TSqlPlusOperandKind ClassifyOperand(SqlExpr originalOperand, SqlExpr operand,
        TSqlToSnowContext ctx)
        => ClassifyOperand(originalOperand, operand, ctx.SymbolResolver, ctx.ItemInstance);

    private static TSqlPlusOperandKind ClassifyOperand(SqlExpr originalOperand, SqlExpr operand,
        IAnsiSymbolResolver symbolResolver, IDecorable instance)
    {
        // The unary plus is stripped before resolving because the solver sees the wrapper
        // expression, while the type underneath is what matters.
        var strippedOperand = StripUnaryPlus(operand);
        // The original operand's type wins; the converted operand is only a fallback when the
        // original is null or resolves to nothing.
        var symbolType = ResolveType(StripUnaryPlusOrNull(originalOperand), symbolResolver) ??
                         ResolveType(strippedOperand, symbolResolver);

        if (symbolType is null)
        {
            return TSqlPlusOperandKind.Unresolved;
        }

        var canonicalType = CanonicalType(symbolType.Value, symbolType.Name, symbolResolver);

        // An unresolvable custom type yields a null canonical type and is treated as non-character
        // rather than unresolved.
        if (!canonicalType.HasValue || !IsCharacterType(canonicalType.Value))
        {
            return TSqlPlusOperandKind.NonCharacter;
        }

        // A computed column decoration can override a string symbol type, turning the operand
        // non-character.
        return IsDecoratedAsNonString(strippedOperand, instance)
            ? TSqlPlusOperandKind.NonCharacter
            : TSqlPlusOperandKind.Character;
    }

    /// <summary>
    /// Whether a resolved SQL type is a character (string) type for the purpose
    /// of choosing between concatenation and arithmetic operators. Built-in
    /// strings, the text family and Transact <c>sysname</c> count.
    /// </summary>
    public static bool IsCharacterType(SqlType type)
        => type == TSqlPredefinedTypes.Sysname
            || type == SqlType.NText
            || type == SqlType.Text
            || type == SqlType.Image
            || (type.IsString() && !type.IsBinary());

    /// <summary>
    /// Whether a declared T-SQL data type is the built-in <c>sysname</c> user
    /// type.
    /// </summary>
    public static bool IsSysname(SqlDataType dataType)
        => dataType is SqlUserDefinedType userDefinedType
           && IsSysnameTypeName(userDefinedType.TypeName.GetName(NameFormat.AsWritten));

    /// <summary>
    /// Whether a resolved symbol type is <c>sysname</c>, either as the
    /// predefined type or as a custom top-level type named <c>sysname</c>.
    /// </summary>
    public static bool IsSysname(SqlSymbolType type)
        => type is not null
           && (type.Value == TSqlPredefinedTypes.Sysname.Value
               || (type.Value == SqlType.UserDefined && IsSysnameTypeName(type.Name)));

    /// <summary>
    /// Whether a type name refers to the built-in <c>sysname</c> user type,
    /// ignoring delimiters and case.
    /// </summary>
    private static bool IsSysnameTypeName(string? typeName)
        => typeName is not null
           && string.Equals(
               CommonUtils.StripIdentifierDelimiters(typeName),
               TSqlPredefinedTypes.Sysname.Name,
               StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// An "undecided" call is a function call whose return type is not
    /// resolved, placed beside an operand that resolves to a character type.
    /// </summary>
    public static bool IsUndecidedUnknownCall(SqlExpr originalLeft, SqlExpr left,
        SqlExpr originalRight, SqlExpr right, TSqlToSnowContext ctx)
    {
        var leftIsCall = IsUntypedCall(originalLeft, left, ctx);
        var rightIsCall = IsUntypedCall(originalRight, right, ctx);

        if (!leftIsCall && !rightIsCall)
        {
            return false;
        }

        // The category of the other operand decides: only a character
        // operand makes the call undecided.
        var knownKind = leftIsCall
            ? ClassifyOperand(originalRight, right, ctx)
            : ClassifyOperand(originalLeft, left, ctx);

        // An untyped call beside an unresolved or non-character operand is not undecided; when
        // both sides are untyped calls the right is classified, which is Unresolved, so the result
        // is false.
        return knownKind == TSqlPlusOperandKind.Character;
    }

    private static bool? IsCharacterOrNumericOperand(SqlExpr originalOperand, SqlExpr operand, TSqlToSnowContext ctx)
    {
        var kind = ClassifyOperand(originalOperand, operand, ctx);

        if (kind == TSqlPlusOperandKind.Character)
        {
            return true;
        }

        if (kind == TSqlPlusOperandKind.Unresolved)
        {
            return null;
        }

        // The type is resolved again here, stripping the unary plus as in
        // ClassifyOperand.
        var symbolType = ResolveType(StripUnaryPlusOrNull(originalOperand), ctx.SymbolResolver) ??
                         ResolveType(StripUnaryPlus(operand), ctx.SymbolResolver);

        if (symbolType is null)
        {
            return false;
        }

        var canonicalType = CanonicalType(symbolType.Value, symbolType.Name, ctx.SymbolResolver);

        return canonicalType.HasValue && IsNumberType(canonicalType.Value);
    }

    /// <summary>
    /// Whether the type the select projects for the expression is a character
    /// type.
    /// </summary>
    private static bool IsDeclaredCharacterColumn(SqlExpr originalExpression, SqlSelect originalSelect, TSqlToSnowContext ctx)
    {
        // Without an original expression or select there is no projection to consult, so the
        // character target is rejected.
        if (originalExpression is null || originalSelect is null)
        {
            return false;
        }

        var projectedType = TSqlBitCharacterRendering.ResolveProjectedType(originalExpression, originalSelect, ctx);

        if (projectedType is null)
        {
            return false;
        }

        var canonicalType = CanonicalType(projectedType.Value, projectedType.Name, ctx.SymbolResolver);

        return canonicalType.HasValue && IsCharacterType(canonicalType.Value);
    }

    /// <summary>
    /// Real is excluded even though the numeric check would accept it.
    /// </summary>
    private static bool IsNumberType(SqlType type)
        // `float` and `bit` count as numbers; `real` does not.
        => type == SqlType.Float
           || type == SqlType.Bit
           || (type != SqlType.Real && type.IsIsNumeric());

    /// <summary>
    /// Resolves the symbol type of an expression through the T-SQL type solver.
    /// </summary>
    private static SqlSymbolType? ResolveType(SqlExpr? expr, IAnsiSymbolResolver symbolResolver)
    {
        return expr is null
            ? null
            : TSqlTypeSolver.Instance.GetType(expr, key => symbolResolver.GetSymbol(key));
    }

    /// <summary>
    /// Maps a resolved symbol type to its canonical SQL type: the text family
    /// to <see cref="SqlType.Varchar"/> and <c>image</c> to
    /// <see cref="SqlType.Varbinary"/>. A custom top-level type is resolved
    /// further to its underlying type. Returns <c>null</c> for a custom type
    /// that cannot be resolved.
    /// </summary>
    private static SqlType? CanonicalType(SqlType type, string? typeName, IAnsiSymbolResolver symbolResolver)
    {
        // A custom type is followed one level only; a custom type whose kind is again custom gives
        // null instead of looping.
        if (type == SqlType.UserDefined)
        {
            if (string.IsNullOrWhiteSpace(typeName))
            {
                return null;
            }

            var customType = symbolResolver.GetSymbol<SqlTopLevelCustomTypeSymbol>(typeName);

            // A missing symbol, a symbol without kind, or a kind that is still custom all yield
            // null.
            if (customType?.Kind is null || customType.Kind.Value == SqlType.UserDefined)
            {
                return null;
            }

            type = customType.Kind.Value;
        }

        // After this mapping text and ntext read as varchar and image as varbinary, so image is no
        // longer a character type at the callers.
        return type switch
        {
            SqlType.Text or SqlType.NText => SqlType.Varchar,
            SqlType.Image => SqlType.Varbinary,
            _ => type
        };
    }

    /// <summary>
    /// An operand whose type is unresolved and which is a function call.
    /// </summary>
    private static bool IsUntypedCall(SqlExpr originalOperand, SqlExpr operand, TSqlToSnowContext ctx)
    {
        if (ClassifyOperand(originalOperand, operand, ctx) != TSqlPlusOperandKind.Unresolved)
        {
            return false;
        }

        // The original operand is tested when present, so a call rewritten to another node shape
        // still counts as a call.
        return (StripUnaryPlusOrNull(originalOperand) ?? StripUnaryPlus(operand)) is SqlFunctionExpr;
    }

    private static SqlExpr? StripUnaryPlusOrNull(SqlExpr? operand)
        => operand is null ? null : StripUnaryPlus(operand);

    private static bool IsDecoratedAsNonString(SqlExpr operand, IDecorable instance)
    {
        var computedType = TSqlDecorations.GetComputedColumnType(operand, instance);

        if (computedType is not SqlSimpleDataType simpleDataType)
        {
            return false;
        }

        // Only a simple data type decoration is considered; any other decoration leaves the
        // operand as character.
        return !((SqlType)simpleDataType.TypeAlias.Kind).IsString();
    }
}
