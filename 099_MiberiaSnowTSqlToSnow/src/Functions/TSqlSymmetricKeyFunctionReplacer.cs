/*
 * Decides whether a T-SQL DECRYPTBYKEY or ENCRYPTBYKEY call has argument counts and argument types
 * this replacer accepts, and for accepted calls attaches an SSC_EWI_0073 decoration and returns a
 * copy of the call. IsApplicable picks a validator by function name. Each validator reads
 * arguments through TryGetArgumentExpression and classifies them with predicates backed by
 * TSqlTypeSolver and the context's symbol resolver. For ENCRYPTBYKEY plaintext, a second chain
 * measures a static length from literals, casts, parentheses, concatenation and REPLICATE, works
 * out the encoding, and compares the byte count with the 8,000-byte cap. An argument that cannot
 * be read or classified makes the call not applicable.
 */
using System.Collections.Concurrent;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Transact.SymbolTable;
using Miberia.Transact.SymbolTable.Extensions;

namespace Miberia.Snow.TSqlToSnow.Functions;

/// <summary>
/// Handles SQL Server's symmetric-key cryptography functions DecryptByKey and EncryptByKey.
/// Calls whose arguments have supported types are kept as they are and marked with an EWI.
/// </summary>
/// <remarks>
/// The conversion does not populate the converted node's migration status.
/// </remarks>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public sealed class TSqlSymmetricKeyFunctionReplacer
    : TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, TSqlToSnowContext>
{
    /// <summary>
    /// Inclusive argument-count bounds: DECRYPTBYKEY takes 1 to 3 arguments and ENCRYPTBYKEY 2 to
    /// 4, and any other count makes IsApplicable false.
    /// </summary>
    private const int DecryptMinimumArguments = 1;
    private const int DecryptMaximumArguments = 3;
    private const int EncryptMinimumArguments = 2;
    private const int EncryptMaximumArguments = 4;
    /// <summary>
    /// Divided by the bytes per character, so Unicode plaintext may hold at most 8,000 / 2 = 4,000
    /// characters.
    /// </summary>
    private const int MaximumPlaintextBytes = 8_000;

    /// <summary>
    /// IsApplicable compares the node name case-insensitively against these same two strings.
    /// </summary>
    protected override object[] GetSelectionKeys() => [
        "DECRYPTBYKEY",
        "ENCRYPTBYKEY"
    ];

    protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext context)
    {
        // Validation prefers the original node held by the context, so argument types are resolved
        // against the call before conversion. It falls back to the visited node when there is no
        // original node or the original is not a function call.
        var sourceNode = context.OriginalNode as SqlFunctionExpr ?? node;
        var functionName = sourceNode.GetNodeName();
        var isSupportedCall = false;

        if (functionName.Equals("DECRYPTBYKEY", StringComparison.OrdinalIgnoreCase))
        {
            isSupportedCall = IsSupportedDecryptCall(sourceNode, context);
        }
        else if (functionName.Equals("ENCRYPTBYKEY", StringComparison.OrdinalIgnoreCase))
        {
            isSupportedCall = IsSupportedEncryptCall(sourceNode, context);
        }

        // Any other function name leaves the result false.
        return isSupportedCall;
    }

    protected override void BeforeChildren(SqlFunctionExpr node, TSqlToSnowContext ctx)
    {
        // Children are not skipped, so argument expressions inside an accepted call are still
        // traversed.
        ctx.Visitor.SkipChildren(false);
        base.BeforeChildren(node, ctx);
    }

    protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
    {
        // The EWI carries the function name as written in the call, formatted with
        // NameFormat.None.
        EwiProcessor.AddEwiDecoration(
            node,
            ctx,
            IssueName.SSC_EWI_0073,
            CommentPos.Ignore,
            FunctionArgumentUtils.GetFunctionName(node, NameFormat.None));
        return node.Copy(null, null, ctx);
    }

    /// <summary>
    /// Example: DECRYPTBYKEY(EncryptedCol, 1, N'auth') passes because the first argument is a name,
    /// the second resolves to a numeric type, and the third is a string.
    /// </summary>
    private static bool IsSupportedDecryptCall(SqlFunctionExpr node, TSqlToSnowContext context)
    {
        var arguments = node.ArgumentList.Arguments;
        if (
            arguments.Count < DecryptMinimumArguments
            || arguments.Count > DecryptMaximumArguments
            || !TryGetArgumentExpression(node, 0, out var ciphertext)
            || !IsDecryptCiphertext(ciphertext, context)
        )
        {
            return false;
        }

        // Optional arguments are checked only when present. A second argument whose type is
        // unresolved or not numeric rejects the call.
        if (
            arguments.Count >= 2
            && (
                !TryGetArgumentExpression(node, 1, out var keyId)
                || !IsNumeric(keyId, context)
            )
        )
        {
            return false;
        }

        // A third argument, when present, must be a string or a NULL expression.
        return arguments.Count < 3
            || (
                TryGetArgumentExpression(node, 2, out var decryptor)
                && IsStringOrNull(decryptor, context)
            );
    }

    /// <summary>
    /// Example: ENCRYPTBYKEY(KEY_GUID('MyKey'), N'secret') passes: the key is a one-argument
    /// KEY_GUID call over a string, and the plaintext is a 6-character N-literal, well under the
    /// 4,000-character Unicode limit.
    /// </summary>
    private static bool IsSupportedEncryptCall(SqlFunctionExpr node, TSqlToSnowContext context)
    {
        var arguments = node.ArgumentList.Arguments;
        if (
            arguments.Count < EncryptMinimumArguments
            || arguments.Count > EncryptMaximumArguments
            || !TryGetArgumentExpression(node, 0, out var keyGuid)
            || !IsUniqueIdentifier(keyGuid, context)
            || !TryGetArgumentExpression(node, 1, out var plaintext)
            || !IsStringOrBinary(plaintext, context)
            || !IsWithinPlaintextLimit(plaintext, context)
        )
        {
            return false;
        }

        // A third argument, the key id, must resolve to a numeric type, the same rule DECRYPTBYKEY
        // applies to its second argument.
        if (
            arguments.Count >= 3
            && (
                !TryGetArgumentExpression(node, 2, out var keyId)
                || !IsNumeric(keyId, context)
            )
        )
        {
            return false;
        }

        // A fourth argument, when present, must be a string or a NULL expression.
        return arguments.Count < 4
            || (
                TryGetArgumentExpression(node, 3, out var authenticator)
                && IsStringOrNull(authenticator, context)
            );
    }

    private static bool TryGetArgumentExpression(
        SqlFunctionExpr node,
        int index,
        [NotNullWhen(true)] out SqlExpr? expression
    )
    {
        // The result is null when the argument is absent or is not a regular argument, and callers
        // treat that position as unsupported.
        expression = FunctionArgumentUtils
            .GetArgumentAt(node, index)
            ?.ToRegularArgument()
            ?.Expr;
        return expression is not null;
    }

    private static bool IsBinary(
        SqlExpr expression,
        TSqlToSnowContext context
    )
    {
        // A literal whose text starts with 0x counts as binary before type resolution is tried.
        if (IsBinaryLiteral(expression))
        {
            return true;
        }

        var type = GetType(expression, context);
        return type is not null && type.Value.IsBinary();
    }

    /// <summary>
    /// DecryptByKey ciphertext is accepted when it is a name or a binary expression.
    /// </summary>
    private static bool IsDecryptCiphertext(
        SqlExpr expression,
        TSqlToSnowContext context
    )
    {
        // Any name expression is accepted as ciphertext without checking its type.
        return expression is SqlExprName || IsBinary(expression, context);
    }

    private static bool IsBinaryLiteral(SqlExpr expression)
    {
        // Only the text prefix of the literal is checked, not its kind.
        return expression is SqlLiteralExpr literal
            && literal.Literal.Text.StartsWith("0x", StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Accepts string literals, a <c>REPLICATE</c> over a string, and expressions whose
    /// resolved type or cast target type is a string.
    /// </summary>
    private static bool IsString(
        SqlExpr expression,
        TSqlToSnowContext context
    )
    {
        // N-prefixed literals and string-kind literals are accepted without type resolution.
        if (
            expression is SqlNLiteralExpr
            or SqlLiteralExpr
            {
                Literal.Kind: LiteralKind.String or LiteralKind.NString
            }
        )
        {
            return true;
        }

        // REPLICATE with exactly two arguments is a string when its first argument is. The check
        // recurses, so REPLICATE(REPLICATE('a', 2), 3) is accepted.
        if (
            expression is SqlFunctionExpr function
            && function.GetNodeName().Equals("REPLICATE", StringComparison.OrdinalIgnoreCase)
            && function.ArgumentList.Arguments.Count == 2
            && TryGetArgumentExpression(function, 0, out var source)
        )
        {
            return IsString(source, context);
        }

        // When resolution fails or yields a non-string type, an explicit cast or CAST
        // specification whose target type is a string is still accepted.
        var type = GetType(expression, context);
        if (type is null || !type.Value.IsString())
        {
            var castType = GetCastTargetType(expression);
            return castType.HasValue && castType.Value.IsString();
        }

        return true;
    }

    private static bool IsStringOrBinary(
        SqlExpr expression,
        TSqlToSnowContext context
    )
    {
        return IsString(expression, context) || IsBinary(expression, context);
    }

    private static bool IsStringOrNull(
        SqlExpr expression,
        TSqlToSnowContext context
    )
    {
        // NULL is accepted before any type check.
        return expression.IsNullExpression() || IsString(expression, context);
    }

    private static bool IsNumeric(
        SqlExpr expression,
        TSqlToSnowContext context
    )
    {
        var type = GetType(expression, context);
        // An unresolved type counts as not numeric.
        return type is not null && type.Value.IsIsNumeric();
    }

    private static bool IsUniqueIdentifier(
        SqlExpr expression,
        TSqlToSnowContext context
    )
    {
        // Four routes are tried in order: the resolved type, the resolved cast target type, a cast
        // target written with the name UniqueIdentifier, and a KEY_GUID call with one string
        // argument.
        var type = GetType(expression, context);
        if (
            type is not null
            && type.Value == SqlType.UNIQUEIDENTIFIER
        )
        {
            return true;
        }

        if (
            GetCastTargetType(expression) == SqlType.UNIQUEIDENTIFIER
            || IsUniqueIdentifierCast(expression)
        )
        {
            return true;
        }

        return expression is SqlFunctionExpr function
            && function.GetNodeName().Equals("KEY_GUID", StringComparison.OrdinalIgnoreCase)
            && function.ArgumentList.Arguments.Count == 1
            && TryGetArgumentExpression(function, 0, out var guid)
            && IsString(guid, context);
    }

    private static SqlType? GetCastTargetType(SqlExpr expression)
    {
        // Anything that is not a cast gives null, so comparisons of the result against a type fail
        // for other expressions.
        return expression switch
        {
            SqlExplicitCast cast => cast.DataType.Value,
            SqlCastSpecification cast => cast.Target.GetDataType(),
            _ => null
        };
    }

    private static bool IsUniqueIdentifierCast(SqlExpr expression)
    {
        var targetType = expression switch
        {
            SqlExplicitCast cast => cast.DataType,
            SqlCastSpecification { Target: SqlCastTargetType target } => target.TypeTarget,
            _ => null
        };

        // Catches casts whose target is written by name rather than resolved to
        // SqlType.UNIQUEIDENTIFIER.
        if (
            targetType?.GetName(NameFormat.None)
                .Equals("UniqueIdentifier", StringComparison.OrdinalIgnoreCase)
                == true
        )
        {
            return true;
        }

        // This covers a target parsed as a user-defined type whose name, formatted with
        // UseSubscriptionName, reads UniqueIdentifier.
        if (
            targetType is SqlUserDefinedType { TypeName: var typeName }
            && typeName
                .GetName(NameFormat.UseSubscriptionName)
                .Equals("UniqueIdentifier", StringComparison.OrdinalIgnoreCase)
        )
        {
            return true;
        }

        // This covers a CAST specification whose target is a domain name that reads
        // UniqueIdentifier.
        return expression is SqlCastSpecification { Target: SqlCastTargetDomainName domainName }
            && domainName.DomainName.GetName(NameFormat.UseSubscriptionName)
                .Equals("UniqueIdentifier", StringComparison.OrdinalIgnoreCase);
    }

    private static SqlSymbolType? GetType(
        SqlExpr expression,
        TSqlToSnowContext context
    )
    {
        // Names inside the expression are looked up through the context's symbol resolver. A null
        // result means the type could not be determined.
        return TSqlTypeSolver.Instance.GetType(
            expression,
            key => context.SymbolResolver.GetSymbol(key)
        );
    }

    /// <summary>
    /// SQL Server caps <c>EncryptByKey</c> plaintext at 8,000 bytes. Plaintext whose length
    /// can be computed statically is checked against that limit; other expressions are accepted.
    /// </summary>
    private static bool IsWithinPlaintextLimit(
        SqlExpr expression,
        TSqlToSnowContext context
    )
    {
        // Plaintext of unknown length passes, so only plaintext that can be measured statically is
        // bounded.
        if (!TryGetStaticUnitLength(expression, out var length))
        {
            return true;
        }

        // If the length is known but the encoding cannot be determined, the call is rejected
        // rather than treated as single-byte.
        if (!TryIsUnicode(expression, context, out var isUnicode))
        {
            return false;
        }

        var bytesPerUnit = 1;
        if (isUnicode)
        {
            bytesPerUnit = 2;
        }

        // Example: an N-literal of 4,001 characters gives bytesPerUnit 2 and a limit of 8,000 / 2
        // = 4,000, so it fails. REPLICATE('a', 8000) gives 8,000 <= 8,000, so it passes.
        return length <= MaximumPlaintextBytes / bytesPerUnit;
    }

    private static bool TryIsUnicode(
        SqlExpr expression,
        TSqlToSnowContext context,
        out bool isUnicode
    )
    {
        // Covers the same expression shapes as TryGetStaticUnitLength. Shapes that match no case,
        // and cases whose guard fails, fall through to type resolution below.
        switch (expression)
        {
            case SqlNLiteralExpr:
                isUnicode = true;
                return true;

            case SqlLiteralExpr literal:
                // Plain literals, including 0x binary literals, are reported as known and
                // non-Unicode unless their kind is NString or UnicodeString.
                isUnicode = literal.Literal.Kind is LiteralKind.NString or LiteralKind.UnicodeString;
                return true;

            case SqlExplicitCast cast:
                return TryGetTypeUnicode(cast.DataType.Value, out isUnicode);

            case SqlCastSpecification castSpecification
            when castSpecification.Target.GetDataType() is { } dataType:
                return TryGetTypeUnicode(dataType, out isUnicode);

            case SqlParenthesizedExpr { Expr.Count: 1 } parenthesized:
                return TryIsUnicode(parenthesized.Expr.First, context, out isUnicode);

            // A concatenation is Unicode when either side is, so 'a' + N'b' is Unicode. If either
            // side is undetermined, the guard fails and the resolved type of the whole expression
            // is used instead.
            case SqlPlus concatenation
            when TryIsUnicode(concatenation.Left, context, out var left)
                && TryIsUnicode(concatenation.Right, context, out var right):
                isUnicode = left || right;
                return true;

            case SqlFunctionExpr function
            when function.GetNodeName().Equals("REPLICATE", StringComparison.OrdinalIgnoreCase)
                && TryGetArgumentExpression(function, 0, out var source):
                return TryIsUnicode(source, context, out isUnicode);
        }

        // Only string or binary types give an answer. Other resolved types and unresolved
        // expressions report failure with isUnicode false.
        var type = GetType(expression, context)?.Value;
        if (
            type is not null
            && (type.Value.IsString() || type.Value.IsBinary())
        )
        {
            isUnicode = type.Value.IsUnicode();
            return true;
        }

        isUnicode = false;
        return false;
    }

    /// <summary>
    /// Applies the same string-or-binary rule as the fallback in TryIsUnicode to a cast's declared
    /// type.
    /// </summary>
    private static bool TryGetTypeUnicode(SqlType type, out bool isUnicode)
    {
        if (type.IsString() || type.IsBinary())
        {
            isUnicode = type.IsUnicode();
            return true;
        }

        isUnicode = false;
        return false;
    }

    /// <summary>
    /// The length is in characters for string literals and in bytes for 0x literals.
    /// IsWithinPlaintextLimit converts it to bytes using the encoding from TryIsUnicode.
    /// </summary>
    private static bool TryGetStaticUnitLength(
        SqlExpr expression,
        out long length
    )
    {
        switch (expression)
        {
            case SqlNLiteralExpr nliteral:
                // Doubled quotes are collapsed before counting, so N'it''s' measures 4 characters.
                length = UnescapeSqlString(
                    nliteral.GetLiteral(LiteralFormat.Unquoted)
                ).Length;
                return true;

            case SqlLiteralExpr { Literal.Text: var text }
            when text.StartsWith("0x", StringComparison.OrdinalIgnoreCase):
                length = Math.Max(0, (text.Length - 2) / 2);
                return true;

            case SqlLiteralExpr { Literal.Kind: LiteralKind.String or LiteralKind.NString or LiteralKind.UnicodeString } literal:
                length = UnescapeSqlString(
                    literal.GetLiteral(LiteralFormat.Unquoted)
                ).Length;
                return true;

            // A cast is measured by its operand, not by the declared length of its target, so
            // CAST('abc' AS VARCHAR(10)) measures 3.
            case SqlExplicitCast cast:
                return TryGetStaticUnitLength(cast.Expr, out length);

            case SqlCastSpecification
            {
                CastOperand.Operand: { HasValue1: true } castOperand
            }:
                return TryGetStaticUnitLength(castOperand.Value1, out length);

            case SqlParenthesizedExpr { Expr.Count: 1 } parenthesized:
                return TryGetStaticUnitLength(parenthesized.Expr.First, out length);

            // Both sides must be measurable. Otherwise the whole concatenation is unmeasured and
            // passes the limit check.
            case SqlPlus concatenation:
                return TryAddStaticLengths(
                    concatenation.Left,
                    concatenation.Right,
                    out length
                );

            case SqlFunctionExpr function
            when function.GetNodeName().Equals("REPLICATE", StringComparison.OrdinalIgnoreCase):
                return TryGetReplicatedLength(function, out length);

            default:
                length = 0;
                return false;
        }
    }

    private static bool TryAddStaticLengths(
        SqlExpr left,
        SqlExpr right,
        out long length
    )
    {
        if (
            !TryGetStaticUnitLength(left, out var leftLength)
            || !TryGetStaticUnitLength(right, out var rightLength)
        )
        {
            length = 0;
            return false;
        }

        // A sum that would overflow is clamped to long.MaxValue, which still exceeds the limit.
        length = leftLength > long.MaxValue - rightLength
            ? long.MaxValue
            : leftLength + rightLength;
        return true;
    }

    private static bool TryGetReplicatedLength(
        SqlFunctionExpr function,
        out long length
    )
    {
        // The count must be a literal that parses as an invariant-culture integer. A variable or
        // computed count leaves the length unknown.
        if (
            function.ArgumentList.Arguments.Count != 2
            || !TryGetArgumentExpression(function, 0, out var source)
            || !TryGetStaticUnitLength(source, out var sourceLength)
            || !TryGetArgumentExpression(function, 1, out var count)
            || count is not ISqlLiteral countLiteral
            || !long.TryParse(
                countLiteral.GetLiteral(LiteralFormat.Unquoted),
                NumberStyles.Integer,
                CultureInfo.InvariantCulture,
                out var repetitions
            )
        )
        {
            length = 0;
            return false;
        }

        // A zero or negative count, or an empty source, measures 0.
        if (repetitions <= 0 || sourceLength == 0)
        {
            length = 0;
            return true;
        }

        // Example: REPLICATE(N'ab', 3000) gives 2 * 3000 = 6,000 characters, which is over the
        // 4,000-character Unicode limit. A product that would overflow is clamped to
        // long.MaxValue.
        length = sourceLength > long.MaxValue / repetitions
            ? long.MaxValue
            : sourceLength * repetitions;
        return true;
    }

    private static string UnescapeSqlString(string value)
    {
        // Only doubled single quotes are collapsed, and no other escapes are interpreted.
        return value.Replace("''", "'", StringComparison.Ordinal);
    }
}
