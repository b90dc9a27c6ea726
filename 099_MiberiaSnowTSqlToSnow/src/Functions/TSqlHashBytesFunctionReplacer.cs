/*
 * Converts a T-SQL HASHBYTES(algorithm, input) call into a Snowflake digest call: either a
 * one-argument function such as MD5_BINARY, or SHA2_BINARY with a bit length. Derived classes
 * choose the target through BuildSingleArgumentDigest or BuildSha2Digest. Both builders get their
 * input from TryGetRewrittenInput. That method pairs the original node from the context with the
 * converted node, sorts the original input into a content family, and rewrites the literals whose
 * bytes differ between the platforms. If an input cannot be classified or matched, the call is
 * left unchanged with a conversion issue attached. Runtime text gets a separate encoding issue.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.Utils;
using static Miberia.Snow.Common.FunctionArgumentUtils;
using Atom = Zenletia.Common.AST.Atom;

namespace Miberia.Snow.TSqlToSnow.Functions
{
    /// <summary>
    /// Derived classes call one of the two protected builders. Each builder returns either a new
    /// Snowflake call or the untouched node carrying a conversion issue, so the result is always a
    /// SqlFunctionExpr.
    /// </summary>
    public abstract class TSqlHashBytesFunctionReplacer : TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, TSqlToSnowContext>
    {
        /// <summary>
        /// Algorithm names are upper-cased or compared case-insensitively, so 'sha2_256' matches
        /// SHA2_256. SHA and SHA1 both name the 20-byte digest.
        /// </summary>
        protected const string Md5Algorithm    = "MD5";
        protected const string ShaAlgorithm    = "SHA";
        protected const string Sha1Algorithm   = "SHA1";
        protected const string Sha2_256Algorithm = "SHA2_256";
        protected const string Sha2_512Algorithm = "SHA2_512";
        internal const string HexFormat = "HEX";
        /// <summary>
        /// These are digest sizes in bytes, returned by TryGetAlgorithmByteWidth: 16 for MD5, 20
        /// for SHA and SHA1, and 32 and 64 for the two SHA2 variants.
        /// </summary>
        internal const int Md5ByteWidth = 16;
        internal const int Sha1ByteWidth = 20;
        private const int Sha2_256ByteWidth = 32;
        private const int Sha2_512ByteWidth = 64;

        /// <summary>
        /// The content family of a HASHBYTES input decides whether the input can be carried over
        /// and whether the encoding issue is reported. Binary covers hex literals, N literals
        /// (rebuilt from their UTF-16 bytes), typed NULL binaries, nested digests and COALESCE of
        /// these. AsciiText covers text proven to be ASCII. RuntimeText covers columns, and text
        /// mixed with them.
        /// </summary>
        private enum HashBytesInputFamily
        {
            Unsupported,
            AsciiText,
            Binary,
            RuntimeText
        }

        public override PriorityLevel SCPriority => PriorityLevel.FunctionFix;

        protected override object SelectionKey => "HASHBYTES";

        /// <summary>
        /// Builds functionName(input) by copying the converted argument with only its expression
        /// replaced by the rewritten input.
        /// </summary>
        protected SqlFunctionExpr BuildSingleArgumentDigest(SqlFunctionExpr node, TSqlToSnowContext ctx, string functionName)
        {
            var rewritten = TryGetRewrittenInput(node, ctx);
            // No path proved the input, so the HASHBYTES call stays as it is and carries the
            // conversion issue added by Refuse.
            if (rewritten is null) return Refuse(node, ctx);
            var (argument, input, encodingMayDiffer) = rewritten.Value;
            var result = node.Copy(
                Sql.SingleNameExpr(functionName),
                Sql.ArgumentList(new List<SqlArgumentBase> { argument.Copy(expr: input, trackerTokenSource: ctx) }),
                trackerTokenSource: ctx);
            // The encoding issue is attached to the new call, not to node.
            ReportVarcharRuntimeEncoding(result, ctx, encodingMayDiffer);
            return result;
        }

        /// <summary>
        /// Builds SHA2_BINARY(input, bitLength). bitLength is emitted as given, as a numeric
        /// literal, and is not checked against the algorithm here.
        /// </summary>
        protected SqlFunctionExpr BuildSha2Digest(SqlFunctionExpr node, TSqlToSnowContext ctx, int bitLength)
        {
            var rewritten = TryGetRewrittenInput(node, ctx);
            if (rewritten is null) return Refuse(node, ctx);
            var (argument, input, encodingMayDiffer) = rewritten.Value;
            var result = node.Copy(
                Sql.SingleNameExpr("SHA2_BINARY"),
                Sql.ArgumentList(new List<SqlArgumentBase>
                {
                    argument.Copy(expr: input, trackerTokenSource: ctx),
                    Sql.Argument(Sql.SignedNumericLiteral(bitLength, null)),
                }),
                trackerTokenSource: ctx);
            ReportVarcharRuntimeEncoding(result, ctx, encodingMayDiffer);
            return result;
        }

        /// <summary>
        /// Returns the converted argument at position 1, the expression to hash in its place, and
        /// whether the target may encode its text differently; null means neither path proved the
        /// input. The first path needs the original node and matches it piece by piece against the
        /// converted one. The second path accepts the converted input alone, and only when it is
        /// ASCII text.
        /// </summary>
        private (SqlArgument Argument, SqlExpr Input, bool EncodingMayDiffer)? TryGetRewrittenInput(SqlFunctionExpr node, TSqlToSnowContext ctx)
        {
            // Position 1 holds the input; position 0 holds the algorithm name.
            if (FunctionArgumentUtils.GetArgumentAt<SqlArgument>(node, 1) is not { } argument)
                return null;

            // The engine passes the converted node, while the guards must see the original input.
            var original = ctx.OriginalNode as SqlFunctionExpr;
            // The guards must pass in order. The original must be a supported HASHBYTES,
            // TSqlHashBytesSourceWidth must accept its input, every part of the original input
            // must match the converted input, and TSqlHashBytesTargetLiteral must be able to
            // escape the rewritten result. The expression returned is escapedDirect, not direct.
            if (original is not null
                && IsSupportedHashBytes(original, ctx, out _, out _)
                && FunctionArgumentUtils.GetArgumentAt<SqlArgument>(original, 1) is { } originalArgument
                && TSqlHashBytesSourceWidth.RendersWithinSourceCap(originalArgument.Expr, ctx)
                && TryRewriteByteInput(originalArgument.Expr, argument.Expr, ctx, out var direct)
                && TSqlHashBytesTargetLiteral.TryEscapeLiterals(direct, ctx, out var escapedDirect))
            {
                // Only runtime text may be encoded differently by the target.
                bool encodingMayDiffer = TryClassifyByteInput(originalArgument.Expr, ctx, out var inputFamily)
                    && inputFamily == HashBytesInputFamily.RuntimeText;
                return (argument, escapedDirect, encodingMayDiffer);
            }

            // This fallback runs when there is no usable original node or the match failed. The
            // converted input must itself classify as ASCII text and pass the same width and
            // escaping checks, so it is hashed as converted and no encoding issue is raised.
            if (TryClassifyByteInput(argument.Expr, ctx, out var family)
                && family == HashBytesInputFamily.AsciiText
                && TSqlHashBytesSourceWidth.RendersWithinSourceCap(argument.Expr, ctx)
                && TSqlHashBytesTargetLiteral.TryEscapeLiterals(argument.Expr, ctx, out var escaped))
            {
                return (argument, escaped, false);
            }

            // Neither path proved the input, so the caller refuses the conversion.
            return null;
        }

        /// <summary>
        /// Binary and ASCII inputs leave result undecorated; otherwise HashBytesVarcharEwi is
        /// attached to the converted call.
        /// </summary>
        private void ReportVarcharRuntimeEncoding(SqlFunctionExpr result, TSqlToSnowContext ctx, bool encodingMayDiffer)
        {
            if (!encodingMayDiffer)
                return;
            EwiProcessor.AddEwiDecoration(result, ctx, IssueName.HashBytesVarcharEwi);
        }

        /// <summary>
        /// Decorates and returns the unconverted node, so the output is the T-SQL HASHBYTES call
        /// carrying a FunctionConversionEwi that names HASHBYTES.
        /// </summary>
        private SqlFunctionExpr Refuse(SqlFunctionExpr node, TSqlToSnowContext ctx)
        {
            EwiProcessor.AddEwiDecoration(node, ctx, IssueName.FunctionConversionEwi, default, "HASHBYTES");
            return node;
        }

        /// <summary>
        /// This overload is for derived classes that need only the resolved algorithm name; the
        /// input family is discarded.
        /// </summary>
        protected static bool IsSupportedHashBytes(SqlFunctionExpr node, TSqlToSnowContext ctx, out string algorithm)
            => IsSupportedHashBytes(node, ctx, out algorithm, out _);

        /// <summary>
        /// Reports the digest length in bytes without converting anything and without inspecting
        /// the input argument. For example, HASHBYTES('sha2_512', x) resolves 'sha2_512',
        /// upper-cases it to SHA2_512 and yields 64. An unknown name such as 'SHA3' maps to 0 and
        /// returns false.
        /// </summary>
        public static bool TryGetAlgorithmByteWidth(SqlFunctionExpr node, out int width)
        {
            width = 0;
            if (!TSqlFunctionIdentity.HasDirectAsciiName(node, "HASHBYTES"))
                return false;
            if (node.ArgumentList.Arguments.Count != 2)
                return false;
            // Any argument that is not a plain SqlArgument rejects the call.
            if (node.ArgumentList.Arguments.Any(argument => argument is not SqlArgument))
                return false;
            if (FunctionArgumentUtils.GetArgumentAt<SqlArgument>(node, 0) is not { } algorithmArgument)
                return false;
            if (!TryResolveAlgorithm(algorithmArgument.Expr, out var algorithm))
                return false;

            width = algorithm.ToUpperInvariant() switch
            {
                Md5Algorithm => Md5ByteWidth,
                ShaAlgorithm or Sha1Algorithm => Sha1ByteWidth,
                Sha2_256Algorithm => Sha2_256ByteWidth,
                Sha2_512Algorithm => Sha2_512ByteWidth,
                _ => 0
            };
            // width is positive only when true is returned; on every false return it is 0.
            return width > 0;
        }

        /// <summary>
        /// Full support check, used both for the call being converted and for nested HASHBYTES
        /// inputs. It requires the HASHBYTES name, exactly two plain arguments, a resolvable and
        /// supported algorithm, and an input whose family can be classified.
        /// </summary>
        private static bool IsSupportedHashBytes(SqlFunctionExpr node, TSqlToSnowContext ctx, out string algorithm, out HashBytesInputFamily inputFamily)
        {
            algorithm = string.Empty;
            inputFamily = HashBytesInputFamily.Unsupported;
            if (!TSqlFunctionIdentity.HasDirectAsciiName(node, "HASHBYTES"))
                return false;
            if (node.ArgumentList.Arguments.Count != 2)
                return false;
            if (node.ArgumentList.Arguments.Any(argument => argument is not SqlArgument))
                return false;
            if (FunctionArgumentUtils.GetArgumentAt<SqlArgument>(node, 0) is not { } algorithmArgument)
                return false;
            if (!TryResolveAlgorithm(algorithmArgument.Expr, out algorithm))
                return false;
            if (!IsSupportedAlgorithm(algorithm))
                return false;
            if (FunctionArgumentUtils.GetArgumentAt<SqlArgument>(node, 1) is not { } input)
                return false;
            // Classifying the input can call back into this method for a nested HASHBYTES. So
            // HASHBYTES('MD5', HASHBYTES('SHA1', 'a')) is supported whenever the inner call is.
            return TryClassifyByteInput(input.Expr, ctx, out inputFamily);
        }

        /// <summary>
        /// Folds the algorithm argument to a constant name. Anything else, such as a column
        /// reference, falls to default and returns false.
        /// </summary>
        private static bool TryResolveAlgorithm(SqlExpr expression, out string algorithm)
        {
            switch (expression)
            {
                case SqlLiteralExpr literal when TryGetQuotedLiteral(literal.Literal.Text, out var value):
                    // Trailing spaces are dropped, so 'MD5   ' resolves to MD5. Leading spaces are
                    // kept, which makes the name unsupported later.
                    algorithm = value.TrimEnd(' ');
                    return true;
                case SqlNLiteralExpr literal:
                    algorithm = literal.GetLiteral().TrimEnd(' ');
                    return true;
                // A CAST to VARCHAR(n) resolves only when n can hold the whole inner name, so the
                // cast cannot truncate it. CAST('SHA2_256' AS VARCHAR(8)) resolves, while
                // VARCHAR(4) would cut it to SHA2 and is rejected. A VARCHAR with no declared size
                // is rejected by CanHoldText.
                case SqlCastSpecification { Target: SqlCastTargetType { TypeTarget: SqlSimpleDataType target } } cast
                    when target.Value == SqlType.Varchar
                    && TryResolveAlgorithm(cast.CastOperand.Operand.Value1!, out algorithm)
                    && CanHoldText(target, algorithm.Length):
                    return true;
                // Only the searched form is folded; a simple CASE with an operand, such as CASE x
                // WHEN, falls to default.
                case SqlCaseExpr caseExpression when !caseExpression.Expr.HasValue:
                    return TryResolveCaseAlgorithm(caseExpression, out algorithm);
                default:
                    algorithm = string.Empty;
                    return false;
            }
        }

        // CASE WHEN 1 = 1 THEN 'MD5' ELSE 'SHA1' END: a searched CASE folds to the first branch
        // whose condition is decidably true; an undecidable condition stops the fold rather
        // than guessing a branch.
        private static bool TryResolveCaseAlgorithm(SqlCaseExpr caseExpression, out string algorithm)
        {
            // Options are visited in source order, so the first decidable WHEN wins.
            foreach (var option in caseExpression.CaseOption)
            {
                switch (option)
                {
                    case SqlCaseWhen when_:
                        if (!TryResolveBoolean(when_.Condition, out var takes))
                        {
                            algorithm = string.Empty;
                            return false;
                        }
                        if (!takes)
                            continue;
                        return TryResolveAlgorithm(when_.Expr, out algorithm);
                    case SqlCaseElse else_:
                        // An ELSE expression is resolved like any algorithm argument, so a nested
                        // CASE or CAST is allowed there.
                        return TryResolveAlgorithm(else_.Expr, out algorithm);
                }
            }
            // No branch was taken and there is no ELSE, so the CASE yields NULL rather than a
            // name.
            algorithm = string.Empty;
            return false;
        }

        // A reflexive constant equality (equal operands, non-NULL - `NULL = NULL` is UNKNOWN)
        // gates a CASE branch; anything else is not a decidable branch condition.
        private static bool TryResolveBoolean(SqlExpr expression, out bool value)
        {
            // Only the left operand's kind is checked; SEquals must then report the right operand
            // equal to it. So 1 = 1 and 'a' = 'a' decide true, while 1 = 2 and x = x are
            // undecidable rather than false.
            if (expression is SqlEql equality
                && equality.Left is SqlLiteralExpr or SqlNLiteralExpr
                && !IsNullLiteral(equality.Left)
                && equality.Left.SEquals(equality.Right))
            {
                value = true;
                return true;
            }
            value = false;
            return false;
        }

        /// <summary>
        /// Case-insensitive membership test over the five supported names. Any other resolved name
        /// is rejected.
        /// </summary>
        private static bool IsSupportedAlgorithm(string algorithm)
            => algorithm.Equals(Md5Algorithm, StringComparison.OrdinalIgnoreCase)
            || algorithm.Equals(ShaAlgorithm, StringComparison.OrdinalIgnoreCase)
            || algorithm.Equals(Sha1Algorithm, StringComparison.OrdinalIgnoreCase)
            || algorithm.Equals(Sha2_256Algorithm, StringComparison.OrdinalIgnoreCase)
            || algorithm.Equals(Sha2_512Algorithm, StringComparison.OrdinalIgnoreCase);

        /// <summary>
        /// The cases are tried in order and the first match decides. A quoted literal with any
        /// non-ASCII character, and any form not listed here, ends in default and makes the
        /// conversion refuse.
        /// </summary>
        private static bool TryClassifyByteInput(SqlExpr expression, TSqlToSnowContext ctx, out HashBytesInputFamily family)
        {
            switch (expression)
            {
                // An N'...' literal has its exact UTF-16 bytes built later with TO_BINARY, so it
                // counts as binary rather than text.
                case SqlNLiteralExpr:
                    family = HashBytesInputFamily.Binary;
                    return true;
                case SqlLiteralExpr literal when IsHexLiteral(literal):
                    family = HashBytesInputFamily.Binary;
                    return true;
                case SqlLiteralExpr literal when IsAsciiStringLiteral(literal):
                    family = HashBytesInputFamily.AsciiText;
                    return true;
                case SqlCastSpecification cast:
                    return TryClassifyCast(cast, ctx, out family);
                // A CHAR conversion takes the family of its unwrapped operand; the CHAR length is
                // not checked here.
                case SqlExplicitCast { DataType: { Value: SqlType.Char } } explicitCast
                    when UnwrapArgument(explicitCast.Expr) is { } inner
                    && TryClassifyByteInput(inner, ctx, out family):
                    return true;
                // Both + and concatenation go through TryClassifyComposition, so chains such as
                // 'a' + 'b' + col are classified level by level.
                case SqlPlus plus when TryClassifyComposition(plus.Left, plus.Right, ctx, out family):
                    return true;
                case SqlConcatenation concatenation when TryClassifyComposition(concatenation.Left, concatenation.Right, ctx, out family):
                    return true;
                // A nested digest returns bytes, so its output is binary input to the outer call.
                case SqlFunctionExpr function when IsSupportedHashBytes(function, ctx, out _, out _):
                    family = HashBytesInputFamily.Binary;
                    return true;
                case SqlFunctionExpr function when IsBinaryCoalesce(function, ctx):
                    family = HashBytesInputFamily.Binary;
                    return true;
                case SqlFunctionExpr function when IsEmptyStringCoalesce(function, ctx):
                    family = HashBytesInputFamily.AsciiText;
                    return true;
                case SqlFunctionExpr function when TryClassifyTextCoalesce(function, ctx, out var coalesced):
                    family = coalesced;
                    return true;
                case SqlFunctionExpr function when IsAsciiConcat(function, ctx):
                    family = HashBytesInputFamily.AsciiText;
                    return true;
                case SqlFunctionExpr function when IsAsciiReplicate(function, ctx):
                    family = HashBytesInputFamily.AsciiText;
                    return true;
                // A bare column is runtime text whose character encoding is not proven.
                case SqlExprName:
                    family = HashBytesInputFamily.RuntimeText;
                    return true;
                default:
                    family = HashBytesInputFamily.Unsupported;
                    return false;
            }
        }

        // Text joined with text is text; any other mixture has no single content family.
        private static bool TryClassifyComposition(SqlExpr left, SqlExpr right, TSqlToSnowContext ctx, out HashBytesInputFamily family)
        {
            family = HashBytesInputFamily.Unsupported;
            if (!TryClassifyByteInput(left, ctx, out var leftFamily)
                || !TryClassifyByteInput(right, ctx, out var rightFamily))
                return false;
            // Binary + Binary stays Binary, and ASCII + ASCII stays AsciiText. Binary mixed with
            // either text family has no case and fails, for example 0x41 + 'a'.
            if (leftFamily == rightFamily)
            {
                family = leftFamily;
                return true;
            }
            if (IsTextFamily(leftFamily) && IsTextFamily(rightFamily))
            {
                // ASCII text mixed with runtime text is runtime text.
                family = HashBytesInputFamily.RuntimeText;
                return true;
            }
            return false;
        }

        private static bool IsTextFamily(HashBytesInputFamily family)
            => family is HashBytesInputFamily.AsciiText or HashBytesInputFamily.RuntimeText;

        // COALESCE of text operands is text; it is runtime text when any operand is.
        private static bool TryClassifyTextCoalesce(SqlFunctionExpr function, TSqlToSnowContext ctx, out HashBytesInputFamily family)
        {
            // family starts as AsciiText and can only be raised to RuntimeText. So COALESCE('a',
            // col, 'b') ends as RuntimeText, and COALESCE('a', 'b') ends as AsciiText.
            family = HashBytesInputFamily.AsciiText;
            if (!TSqlFunctionIdentity.HasDirectConvertedName(function, "COALESCE") || function.ArgumentList.Arguments.Count < 2)
            {
                family = HashBytesInputFamily.Unsupported;
                return false;
            }
            // Every operand must be a plain argument of a text family. A Binary or unclassifiable
            // operand anywhere fails the whole COALESCE.
            foreach (var item in function.ArgumentList.Arguments)
            {
                if (item is not SqlArgument argument
                    || !TryClassifyByteInput(argument.Expr, ctx, out var itemFamily)
                    || !IsTextFamily(itemFamily))
                {
                    family = HashBytesInputFamily.Unsupported;
                    return false;
                }
                if (itemFamily == HashBytesInputFamily.RuntimeText)
                    family = HashBytesInputFamily.RuntimeText;
            }
            return true;
        }

        /// <summary>
        /// Peels an argument wrapper off an explicit cast's operand before classification; other
        /// expressions pass through unchanged.
        /// </summary>
        private static SqlExpr UnwrapArgument(SqlExpr expression)
            => expression is SqlArgumentBase argument ? FunctionArgumentUtils.GetExpression(argument) : expression;

        /// <summary>
        /// Three routes are tried in order. First, a literal or NULL cast to a VARCHAR wide enough
        /// to hold it. Second, a cast that TSqlHashBytesOperandProof accepts as proven text. Third,
        /// a NULL cast to BINARY or VARBINARY. For example, CAST(12345 AS VARCHAR(5)) is AsciiText,
        /// while VARCHAR(4) fails the first route and is rejected unless the proof accepts it.
        /// </summary>
        private static bool TryClassifyCast(SqlCastSpecification cast, TSqlToSnowContext ctx, out HashBytesInputFamily family)
        {
            var targetDataType = cast.Target.GetDataType();
            var operand = cast.CastOperand.Operand.Value1!;
            if (cast.Target is SqlCastTargetType { TypeTarget: SqlSimpleDataType target }
                && targetDataType == SqlType.Varchar
                && TryGetAsciiVarcharCastLength(operand, out var textLength)
                && CanHoldText(target, textLength))
            {
                family = HashBytesInputFamily.AsciiText;
                return true;
            }
            if (TSqlHashBytesOperandProof.RendersProvenText(cast, ctx))
            {
                family = HashBytesInputFamily.AsciiText;
                return true;
            }
            // Only a literal NULL qualifies here; a non-NULL cast to binary has no route and is
            // rejected.
            if (targetDataType is SqlType.BinaryType or SqlType.Varbinary
                && IsNullLiteral(operand))
            {
                family = HashBytesInputFamily.Binary;
                return true;
            }
            family = HashBytesInputFamily.Unsupported;
            return false;
        }

        /// <summary>
        /// Gives the number of characters the operand renders to when cast to VARCHAR, for the
        /// three operand kinds handled here; any other operand returns false.
        /// </summary>
        private static bool TryGetAsciiVarcharCastLength(SqlExpr expression, out int textLength)
        {
            if (IsNullLiteral(expression))
            {
                // A NULL operand needs no room in the target type.
                textLength = 0;
                return true;
            }
            if (expression is SqlLiteralExpr literal && IsDecimalIntegerLiteral(literal))
            {
                // An integer literal renders as its digits, one ASCII character each.
                textLength = literal.Literal.Text.Length;
                return true;
            }
            if (expression is SqlLiteralExpr text
                && TryGetQuotedLiteral(text.Literal.Text, out var value)
                && value.All(char.IsAscii))
            {
                // Doubled quotes are escapes. So 'it''s' has inner text it''s of length 5 but
                // renders as it's, length 4.
                textLength = value.Replace("''", "'", StringComparison.Ordinal).Length;
                return true;
            }
            textLength = 0;
            return false;
        }

        /// <summary>
        /// An explicit size is needed: VARCHAR without one returns false. MAX holds any length.
        /// Otherwise the size must parse as a plain unsigned decimal (NumberStyles.None) and be at
        /// least textLength, so VARCHAR(10) holds 10 characters but not 11.
        /// </summary>
        private static bool CanHoldText(SqlSimpleDataType targetType, int textLength)
        {
            if (!targetType.DataTypeSize.HasValue
                || !targetType.DataTypeSize.Value.Precision.HasValue)
                return false;
            var precision = targetType.DataTypeSize.Value.TypePrecision.GetPrecisionValue();
            return precision.Equals("MAX", StringComparison.OrdinalIgnoreCase)
                || (long.TryParse(precision, NumberStyles.None, CultureInfo.InvariantCulture, out var length)
                    && length >= textLength);
        }

        // COALESCE of binary operands is binary.
        private static bool IsBinaryCoalesce(SqlFunctionExpr function, TSqlToSnowContext ctx)
            => TSqlFunctionIdentity.HasDirectAsciiName(function, "COALESCE")
            && function.ArgumentList.Arguments.Count >= 2
            && function.ArgumentList.Arguments.All(argument =>
                argument is SqlArgument { Expr: { } expr }
                && TryClassifyByteInput(expr, ctx, out var family)
                && family == HashBytesInputFamily.Binary);

        // COALESCE(ASCII text, '') is ASCII text.
        private static bool IsEmptyStringCoalesce(SqlFunctionExpr function, TSqlToSnowContext ctx)
        {
            // Each clause short-circuits to false. Reaching the end proves the call is COALESCE(x,
            // '') with x classified as ASCII text.
            if (!TSqlFunctionIdentity.HasDirectConvertedName(function, "COALESCE")
                || function.ArgumentList.Arguments.Count != 2
                || FunctionArgumentUtils.GetArgumentAt<SqlArgument>(function, 0) is not { Expr: { } input }
                || !TryClassifyByteInput(input, ctx, out var family)
                || family != HashBytesInputFamily.AsciiText
                || FunctionArgumentUtils.GetArgumentAt<SqlArgument>(function, 1) is not { Expr: SqlLiteralExpr emptyLiteral }
                || !TryGetQuotedLiteral(emptyLiteral.Literal.Text, out var emptyText)
                || emptyText.Length != 0)
                return false;
            return true;
        }

        // CONCAT of ASCII-text operands is ASCII text.
        private static bool IsAsciiConcat(SqlFunctionExpr function, TSqlToSnowContext ctx)
            => TSqlFunctionIdentity.HasDirectConvertedName(function, "CONCAT")
            && function.ArgumentList.Arguments.Count >= 2
            && function.ArgumentList.Arguments.All(argument =>
                argument is SqlArgument { Expr: { } expr }
                && TryClassifyByteInput(expr, ctx, out var family)
                && family == HashBytesInputFamily.AsciiText);

        // REPLICATE of ASCII text by a literal count is ASCII text.
        private static bool IsAsciiReplicate(SqlFunctionExpr function, TSqlToSnowContext ctx)
            => TSqlFunctionIdentity.HasDirectAsciiName(function, "REPLICATE")
            && function.ArgumentList.Arguments.Count == 2
            && FunctionArgumentUtils.GetArgumentAt<SqlArgument>(function, 0) is { Expr: { } expr }
            && TryClassifyByteInput(expr, ctx, out var family)
            && family == HashBytesInputFamily.AsciiText
            && FunctionArgumentUtils.GetArgumentAt<SqlArgument>(function, 1) is { Expr: SqlLiteralExpr count }
            && IsDecimalIntegerLiteral(count);

        // Matches the original input against its converted form and rewrites the parts whose
        // bytes would otherwise differ in Snowflake.
        private static bool TryRewriteByteInput(SqlExpr source, SqlExpr target, TSqlToSnowContext ctx, out SqlExpr result)
        {
            // result defaults to the converted target, so each case that returns true without
            // assigning keeps the converted form unchanged. A false return means the two trees do
            // not line up, or the source has no case here, and TryGetRewrittenInput then tries its
            // fallback.
            result = target;
            switch (source)
            {
                // SqlPlus is matched before the runtime-text case, so 'a' + col is split. The
                // literal half is checked against its converted text, the column half keeps its
                // converted form, and the two halves are rejoined as a concatenation whatever
                // binary operator the target used.
                case SqlPlus plus:
                    if (target is not SqlBinaryOperation binary
                        || !TryRewriteByteInput(plus.Left, binary.Left, ctx, out var left)
                        || !TryRewriteByteInput(plus.Right, binary.Right, ctx, out var right))
                        return false;
                    result = Sql.Concatenation(left, right);
                    return true;
                case SqlExpr composed when TryClassifyByteInput(composed, ctx, out var composedFamily)
                    && composedFamily == HashBytesInputFamily.RuntimeText:
                    // Runtime text keeps its converted form.
                    return true;
                // N literal content, with doubled quotes collapsed, is encoded as UTF-16
                // little-endian and passed as uppercase hex. Content A gives bytes 41 00, which is
                // TO_BINARY with 4100 and the HEX format.
                case SqlNLiteralExpr literal:
                    result = BuildToBinary(Convert.ToHexString(Encoding.Unicode.GetBytes(
                        literal.GetLiteral().Replace("''", "'", StringComparison.Ordinal))));
                    return true;
                // The 0x prefix is dropped and the digits are passed unchanged, so 0x4142 becomes
                // TO_BINARY with 4142 and HEX.
                case SqlLiteralExpr literal when IsHexLiteral(literal):
                    result = BuildToBinary(literal.Literal.Text[2..]);
                    return true;
                // A typed NULL binary keeps the converted operand but is recast to VARBINARY with
                // the source's declared size, whether the source said BINARY or VARBINARY.
                case SqlCastSpecification cast
                    when cast.CastOperand.Operand.Value1 is { } castOperand
                    && cast.Target is SqlCastTargetType { TypeTarget: SqlSimpleDataType binaryTarget }
                    && binaryTarget.Value is SqlType.BinaryType or SqlType.Varbinary
                    && IsNullLiteral(castOperand)
                    && target is SqlCastSpecification typedNull:
                    result = Sql.CastSpecification(
                        typedNull.CastOperand,
                        Sql.CastTargetType(Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Varbinary), binaryTarget.DataTypeSize.Value)));
                    return true;
                // An ASCII-text cast is kept as converted as long as the target still casts to
                // VARCHAR.
                case SqlCastSpecification cast
                    when TryClassifyCast(cast, ctx, out var castFamily)
                    && castFamily == HashBytesInputFamily.AsciiText
                    && target is SqlCastSpecification targetCast
                    && targetCast.Target.GetDataType() == SqlType.Varchar:
                    return true;
                // A nested digest is accepted only when the converted call already uses the
                // matching Snowflake function name. Its arguments are not rewritten here, and the
                // converted call is kept as is.
                case SqlFunctionExpr function when IsSupportedHashBytes(function, ctx, out var sourceAlgorithm, out _):
                    return target is SqlFunctionExpr targetFunction
                        && TryGetSnowflakeFunctionName(sourceAlgorithm, out var functionName)
                        && HasDirectTargetName(targetFunction, functionName);
                // ASCII CONCAT is kept as converted once the target is CONCAT with the same number
                // of arguments; the arguments themselves are not compared.
                case SqlFunctionExpr function when IsAsciiConcat(function, ctx):
                    return target is SqlFunctionExpr { } concat
                        && HasDirectTargetName(concat, "CONCAT")
                        && function.ArgumentList.Arguments.Count == concat.ArgumentList.Arguments.Count;
                case SqlFunctionExpr function when IsBinaryCoalesce(function, ctx):
                    if (target is not SqlFunctionExpr targetCoalesce
                        || !HasDirectTargetName(targetCoalesce, "COALESCE")
                        || function.ArgumentList.Arguments.Count != targetCoalesce.ArgumentList.Arguments.Count)
                        return false;
                    // Source and target arguments are paired by position and each pair is
                    // rewritten recursively, so hex or N literals inside the COALESCE are rebuilt
                    // too. One unmatched pair fails the whole call.
                    var arguments = new List<SqlArgumentBase>();
                    for (var index = 0; index < function.ArgumentList.Arguments.Count; index++)
                    {
                        if (function.ArgumentList.Arguments[index] is not SqlArgument sourceArgument
                            || targetCoalesce.ArgumentList.Arguments[index] is not SqlArgument targetArgument
                            || !TryRewriteByteInput(sourceArgument.Expr, targetArgument.Expr, ctx, out var port))
                            return false;
                        arguments.Add(targetArgument.Copy(expr: port!, trackerTokenSource: ctx));
                    }
                    result = targetCoalesce.Copy(argumentList: Sql.ArgumentList(arguments), trackerTokenSource: ctx);
                    return true;
                case SqlFunctionExpr function when IsAsciiReplicate(function, ctx):
                    // REPLICATE is converted to REPEAT with the same literal count.
                    if (target is not SqlFunctionExpr repeat
                        || !HasDirectTargetName(repeat, "REPEAT")
                        || repeat.ArgumentList.Arguments.Count != 2
                        || FunctionArgumentUtils.GetArgumentAt<SqlArgument>(function, 0) is not { } replicated
                        || FunctionArgumentUtils.GetArgumentAt<SqlArgument>(repeat, 0) is not { } repeated
                        || FunctionArgumentUtils.GetArgumentAt<SqlArgument>(function, 1) is not { Expr: SqlLiteralExpr sourceCount }
                        || FunctionArgumentUtils.GetArgumentAt<SqlArgument>(repeat, 1) is not { Expr: SqlLiteralExpr targetCount } countArgument
                        || !sourceCount.Literal.Text.Equals(targetCount.Literal.Text, StringComparison.Ordinal)
                        || !TryRewriteByteInput(replicated.Expr, repeated.Expr, ctx, out var portedReplicated))
                        return false;
                    // The converted count argument is reused as is, since its text was just
                    // checked to equal the source count. Only the repeated text is replaced by its
                    // rewritten form.
                    result = repeat.Copy(argumentList: Sql.ArgumentList(new List<SqlArgumentBase>
                    {
                        repeated.Copy(expr: portedReplicated, trackerTokenSource: ctx),
                        countArgument,
                    }), trackerTokenSource: ctx);
                    return true;
                // A plain ASCII literal must appear in the converted tree with identical text,
                // quotes included; any change made by conversion fails the match.
                case SqlLiteralExpr literal when IsAsciiStringLiteral(literal)
                    && target is SqlLiteralExpr targetLiteral:
                    return literal.Literal.Text.Equals(targetLiteral.Literal.Text, StringComparison.Ordinal);
                default:
                    return false;
            }
        }

        /// <summary>
        /// Builds TO_BINARY with the hex digit string and HexFormat as its two arguments. The
        /// digits arrive without any 0x prefix.
        /// </summary>
        private static SqlFunctionExpr BuildToBinary(string hexadecimal)
            => Sql.FunctionExpr(
                Sql.SingleNameExpr("TO_BINARY"),
                Sql.ArgumentList(new List<SqlArgumentBase> { Sql.Argument(Sql.LiteralExpr(hexadecimal)), Sql.Argument(Sql.LiteralExpr(HexFormat)) }));

        // Maps a HASHBYTES algorithm to the Snowflake function its converted form calls.
        private static bool TryGetSnowflakeFunctionName(string algorithm, out string functionName)
        {
            // SHA2_256 and SHA2_512 both map to SHA2_BINARY; the bit length in the converted call
            // is not compared here.
            functionName = algorithm.ToUpperInvariant() switch
            {
                Md5Algorithm => "MD5_BINARY",
                ShaAlgorithm or Sha1Algorithm => "SHA1_BINARY",
                Sha2_256Algorithm or Sha2_512Algorithm => "SHA2_BINARY",
                _ => string.Empty,
            };
            return functionName.Length > 0;
        }

        /// <summary>
        /// Exact, case-sensitive comparison on a single-part name, so a qualified or differently
        /// cased converted name fails the match.
        /// </summary>
        private static bool HasDirectTargetName(SqlFunctionExpr function, string expectedName)
            => function.Name is SqlSingleNameExpr { Name: { } name }
                && name.Text.Equals(expectedName, StringComparison.Ordinal);

        /// <summary>
        /// The ASCII check covers the raw text between the quotes, doubled quotes included.
        /// </summary>
        private static bool IsAsciiStringLiteral(SqlLiteralExpr literal)
            => TryGetQuotedLiteral(literal.Literal.Text, out var value)
                && value.All(char.IsAscii);

        /// <summary>
        /// Only the outer quotes are stripped, so doubled inner quotes stay escaped. A single quote
        /// character on its own is too short to count.
        /// </summary>
        private static bool TryGetQuotedLiteral(string text, out string value)
        {
            if (text.Length >= 2 && text[0] == '\'' && text[^1] == '\'')
            {
                value = text[1..^1];
                return true;
            }
            value = string.Empty;
            return false;
        }

        /// <summary>
        /// Accepts 0x or 0X followed by an even number of hex digits, two per byte. So 0x4142
        /// qualifies but 0x414 does not.
        /// </summary>
        private static bool IsHexLiteral(SqlLiteralExpr literal)
        {
            var text = literal.Literal.Text;
            return text.StartsWith("0x", StringComparison.OrdinalIgnoreCase)
                && (text.Length - 2) % 2 == 0
                && text.AsSpan(2).IndexOfAnyExcept("0123456789abcdefABCDEF") < 0;
        }

        /// <summary>
        /// Only unsigned ASCII digits qualify: 42 passes, while -42, 4.2 and 1e3 do not.
        /// </summary>
        private static bool IsDecimalIntegerLiteral(SqlLiteralExpr literal)
            => literal.Literal.Text.Length > 0 && literal.Literal.Text.All(char.IsAsciiDigit);

        /// <summary>
        /// Recognises only a literal NULL token, not expressions that merely evaluate to NULL.
        /// </summary>
        private static bool IsNullLiteral(SqlExpr expression)
            => expression is SqlLiteralExpr { Literal.Kind: LiteralKind.Null };
    }
}
