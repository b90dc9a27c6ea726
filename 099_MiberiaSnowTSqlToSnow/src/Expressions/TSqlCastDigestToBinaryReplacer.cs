using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Functions;
using Miberia.Snow.TSqlToSnow.Utils;
using ArgumentCollection = System.Collections.Generic.List<Miberia.AnsiSql.AST.SqlArgumentBase>;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow.Expressions
{
    /// <summary>
    /// Replaces Snowflake digest-to-BINARY casts when the requested T-SQL length does not match the
    /// digest's natural width. <c>SqlHashBytes</c> emits binary digest bytes; T-SQL casts can shorten
    /// those bytes or pad a fixed-length target with trailing zero bytes. Character target casts are
    /// intentionally left to their existing compatibility path.
    /// </summary>
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlCastDigestToBinaryReplacer : TSqlSingleReplaceAstDelegate<SqlCastSpecification, SqlExpr, TSqlToSnowContext, TSqlCastDigestToBinaryLocalContext>
    {
        /// <summary>
        /// A CAST to BINARY or VARBINARY with no length is treated as 30 bytes, so a longer digest
        /// gets cut to 30 bytes.
        /// </summary>
        private const int UnsizedBinaryLength = 30;
        private const int HexCharactersPerByte = 2;
        private const string ZeroHexDigit = "0";

        public override PriorityLevel SCPriority => PriorityLevel.Default;

        protected override bool IsApplicable(SqlCastSpecification node, TSqlToSnowContext context, out TSqlCastDigestToBinaryLocalContext localCtx)
        {
            localCtx = default;

            // Declines when the target is not BINARY, VARBINARY or IMAGE, when no positive length
            // resolves, or when the operand is not a recognized digest. A fixed length equal to
            // long.MaxValue is refused because it cannot be narrowed to int for padding.
            if (node.Target is not SqlCastTargetType target
                || target.TypeTarget is not SqlSimpleDataType binaryType
                || !TryGetFixedLength(binaryType, out var isFixedLength)
                || !TSqlDataTypeSizeUtils.TryGetDeclaredLength(binaryType, UnsizedBinaryLength, out var rawTargetLength)
                || rawTargetLength <= 0
                || (isFixedLength && rawTargetLength == long.MaxValue)
                || !node.CastOperand.Operand.HasValue1
                || !TryGetDigestByteWidth(node.CastOperand.Operand.Value1, out var digestByteWidth))
            {
                return false;
            }

            localCtx.DigestByteWidth = digestByteWidth;
            localCtx.TargetByteLength = rawTargetLength;
            localCtx.IsFixedLength = isFixedLength;

            return true;
        }

        protected override SqlExpr NewNode(SqlCastSpecification node, TSqlToSnowContext ctx, ref TSqlCastDigestToBinaryLocalContext localCtx)
        {
            SqlExpr expression = node.CastOperand.Operand.Value1;
            // Example: SHA2_256 gives 32 bytes. BINARY(16) keeps the first 16 bytes, and
            // BINARY(40) adds 8 zero bytes.
            if (localCtx.TargetByteLength < localCtx.DigestByteWidth)
            {
                // The int narrowing is in range because TargetByteLength is below DigestByteWidth,
                // which is an int.
                return TSqlCastToBinaryExpressionBuilder.BuildTruncation(expression, (int)localCtx.TargetByteLength);
            }

            // Only fixed-length BINARY pads. VARBINARY keeps the digest's own width even when the
            // declared length is larger.
            if (localCtx.IsFixedLength && localCtx.TargetByteLength > localCtx.DigestByteWidth)
            {
                return BuildZeroPad(expression, (int)localCtx.TargetByteLength);
            }

            // If the length equals the digest width, or a variable-length target is longer, the
            // CAST is dropped and the digest is returned as is.
            return expression;
        }

        /// <summary>
        /// Classifies BINARY as fixed-length and VARBINARY/IMAGE as variable-length for ZeroPad decisions.
        /// </summary>
        private static bool TryGetFixedLength(SqlSimpleDataType targetType, out bool isFixedLength)
        {
            // IMAGE counts as variable-length, so it is never padded.
            isFixedLength = ((SqlDataType)targetType).Value == SqlType.Binary;
            return isFixedLength
                || ((SqlDataType)targetType).Value is SqlType.Varbinary or SqlType.Image;
        }

        /// <summary>
        /// Resolves the natural byte width returned by <c>SqlHashBytes</c> before the CAST target is applied.
        /// </summary>
        private static bool TryGetDigestByteWidth(SqlExpr operand, out int width)
        {
            width = 0;

            if (operand.GetExpr() is not SqlFunctionExpr fn)
            {
                return false;
            }

            // Algorithm-based widths are tried first. The emitted-digest form is accepted only for
            // a call with a plain single-part name.
            return TSqlHashBytesFunctionReplacer.TryGetAlgorithmByteWidth(fn, out width)
                || (fn.Name is SqlSingleNameExpr
                    && TSqlHashBytesConvertHexText.TryGetEmittedDigestByteWidth(fn, out width));
        }

        /// <summary>
        /// Builds <c>TO_BINARY(RPAD(HEX_ENCODE(operand), byteLength * 2, '0'), 'HEX')</c>.
        /// </summary>
        /// <remarks>
        /// RPAD is used on hex text, then TO_BINARY with the 'HEX' format restores a BINARY value.
        /// </remarks>
        private static SqlExpr BuildZeroPad(SqlExpr digest, int byteLength)
        {
            var innerHex = Sql.FunctionExpr(
                Sql.SingleNameExpr("HEX_ENCODE"),
                Sql.ArgumentList(new ArgumentCollection {
                    Sql.Argument(digest) }));
            // Padding counts hex characters, so the target length is doubled. For example, 20
            // bytes become 40 characters and a 16-byte digest gets 8 characters of '0', which is 4
            // zero bytes.
            var paddedHex = Sql.FunctionExpr(
                Sql.SingleNameExpr("RPAD"),
                Sql.ArgumentList(new ArgumentCollection {
                    Sql.Argument(innerHex),
                    Sql.Argument(Sql.LiteralExpr(byteLength * HexCharactersPerByte)),
                    Sql.Argument(Sql.LiteralExpr(ZeroHexDigit)) }));
            return Sql.FunctionExpr(
                Sql.SingleNameExpr("TO_BINARY"),
                Sql.ArgumentList(new ArgumentCollection {
                    Sql.Argument(paddedHex),
                    Sql.Argument(Sql.LiteralExpr("HEX")) }));
        }
    }
}
