using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;
using Miberia.Snow.Common;
using AnsiKeyword = Miberia.AnsiSql.AST.Keyword;
using TransactKeyword = Miberia.Transact.Sql.Ast.Keyword;

namespace Miberia.Snow.TSqlToSnow.Functions
{

    /// <summary>
    /// This class handles the replacement and ewi generation for the CONVERT function.
    /// </summary>
    [System.ComponentModel.Composition.Export("Sy->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    [System.ComponentModel.Composition.Export("TSql->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class TSqlConvertFunctionReplacer : TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, TSqlToSnowContext>
    {
        private const int CharDefaultPrecision = 30;
        private const int FunctionArgCount = 2;
        private const int FunctionArgCountWithStyle = 3;

        protected override object SelectionKey => "CONVERT";

        protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext context)
            => node.ArgumentList.Arguments.Count >= FunctionArgCount && IsTargetType(node.ArgumentList.Arguments[0]);

        // TSQL syntax            : CONVERT ( data_type [ ( length ) ] , expression [ , style ] ) .
        protected override SqlExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
        {
            // CONVERT(CHAR, HASHBYTES(...)) renders the digest as hex text.
            if (TSqlHashBytesConvertHexText.IsCharConvertOverDigest(node, ctx))
                return ConvertDigestToText(node, ctx);

            // Binary values converted to hex text are rendered by a dedicated builder.
            if (TSqlBinaryConvertHexText.TryBuildHexText(node, ctx, out var hexText))
                return hexText;

            // Computed once because it is used twice: for the GETDATE replacement here and to
            // exclude GETDATE sources from the unresolved-style path below.
            var isGetDate = TSqlConvertGetDateUtility.IsApplicable(node, ctx);
            if (isGetDate && TSqlConvertGetDateUtility.TryGetTypedSourceStyle(node, ctx, out var getDateStyle))
                return TSqlConvertGetDateUtility.Replace(node, ctx, getDateStyle!);

            var targetType = node.ArgumentList.Arguments[0];
            var argValue = node.ArgumentList.Arguments[1];
            // A VARCHAR target with a style cannot keep the style in Snowflake; the value is cast
            // and marked with TSQL0001 rather than silently dropping the style.
            if (node.ArgumentList.Arguments.Count >= FunctionArgCountWithStyle
                && TSqlConvertGetDateUtility.IsVarchar(targetType))
            {
                // A source style that cannot be resolved is handled separately.
                if (!isGetDate && TSqlConvertGetDateUtility.TryGetUnresolvedSourceStyle(node, ctx, out var rawStyle))
                    return ConvertLiteralStyleSource(node, ctx, rawStyle!);

                var castOperand = Sql.CastOperand(argValue);
                var targetDataType = ResolveTargetType(targetType, node, ctx, ref castOperand);
                var castSpecification = Sql.CastSpecification(castOperand, targetDataType);
                // The cast is still returned so the output stays valid SQL; the decoration only
                // records that the style was lost.
                EwiProcessor.AddEwiDecoration(castSpecification, ctx, IssueName.TSQL0001_CONVERT_STYLE_NOT_SUPPORTED);
                return castSpecification;
            }

            // CONVERT(BINARY/VARBINARY, x, style) renders as Snowflake's built-in TO_BINARY(x, 'HEX').
            if (node.ArgumentList.Arguments.Count >= FunctionArgCountWithStyle
                && targetType is TSqlDataTypeArgument { DataType: SqlSimpleDataType sizedBinary }
                && ctx.Mappings?.BinaryTypes?.Contains(sizedBinary.Value) == true
                && !IsStyleZero(node.ArgumentList.Arguments[2]))
            {
                var txtArgs = new List<SqlArgumentBase> { argValue, Sql.Argument(Sql.LiteralExpr("HEX")) };
                var hexFunction = Sql.FunctionExpr(Sql.SingleNameExpr("TO_BINARY"), Sql.ArgumentList(txtArgs));

                // A sized target such as BINARY(16) keeps its length by casting the TO_BINARY
                // result; BINARY(MAX) or an unsized type returns TO_BINARY alone.
                if (HasSpecificLength(sizedBinary))
                    return Sql.CastSpecification(Sql.CastOperand(hexFunction), Sql.CastTargetType(sizedBinary));

                return hexFunction;
            }

            var hasUnresolvedDateStyle = false;
            // Only DATE and TIMESTAMP_NTZ-like targets are considered; other date/time types fall
            // through with no style warning.
            if (node.ArgumentList.Arguments.Count >= FunctionArgCountWithStyle
                && targetType is TSqlDataTypeArgument { DataType: var targetDataType4Dates }
                && GetDateTargetCategory(targetDataType4Dates) is var (isDateTarget, isTimestampTarget)
                && (isDateTarget || isTimestampTarget))
            {
                // A literal date style becomes TO_DATE/TO_TIMESTAMP with the matching format, but
                // only when the source operand is not numeric-valued; numeric sources fall through
                // to the plain cast path below.
                if (TSqlConvertGetDateUtility.TryGetDateStyle(node.ArgumentList.Arguments[2], out var literalStyle)
                    && TSqlNumericToDatetimeConversion.GetSourceOperand(ctx, 1) is var sourceOperand
                    && !(sourceOperand is not null && TSqlNumericToDatetimeConversion.IsNumericValuedOperand(sourceOperand, ctx)))
                {
                    var format = TSqlGetDateFormat.GetFormat(literalStyle!);
                    var toFunction = isDateTarget ? "TO_DATE" : "TO_TIMESTAMP";
                    // Replace the outer CONVERT call entirely so the per-type 2-arg rule below never fires.
                    var toArgs = new List<SqlArgumentBase> { argValue, Sql.Argument(Sql.LiteralExpr(Sql.Literal(format))) };
                    return Sql.FunctionExpr(Sql.SingleNameExpr(toFunction), Sql.ArgumentList(toArgs));
                }
                // A style that is neither resolvable nor a literal cannot be mapped, so the cast
                // is still emitted and flagged afterwards instead of failing.
                if (!TSqlConvertGetDateUtility.IsLiteralStyle(node.ArgumentList.Arguments[2]))
                    hasUnresolvedDateStyle = true;
            }

            // BuildCast may substitute the operand (digit rendering, LEFT truncation) before
            // TruncateFractionalOperand wraps it for integer targets, so the order of these two
            // calls matters.
            var castSpec = TruncateFractionalOperand(BuildCast(node, ctx), ctx);
            if (hasUnresolvedDateStyle)
                EwiProcessor.AddEwiDecoration(castSpec, ctx, IssueName.TSQL0001_CONVERT_STYLE_NOT_SUPPORTED);
            return castSpec;
        }

        /// <summary>
        /// Returns the cast target type for the given CONVERT call.
        /// </summary>
        protected static SqlCastTargetType ResolveTargetType(SqlFunctionExpr node, TSqlToSnowContext ctx)
        {
            // Public-facing overload: the operand built here may be replaced by ResolveTargetType,
            // but the caller only receives the target type.
            var castOperand = Sql.CastOperand(node.ArgumentList.Arguments[1]);
            return ResolveTargetType(node.ArgumentList.Arguments[0], node, ctx, ref castOperand);
        }

        private static SqlCastSpecification BuildCast(SqlFunctionExpr node, TSqlToSnowContext ctx)
        {
            // Runs before the operand is taken so a BIT source converted to text becomes '0' or
            // '1' instead of Snowflake's boolean text.
            node = RenderBitOperandAsDigit(node, ctx);

            var castOperand = Sql.CastOperand(node.ArgumentList.Arguments[1]);

            var targetDeclaration = node.ArgumentList.Arguments[0];

            var targetDataType = ResolveTargetType(targetDeclaration, node, ctx, ref castOperand);

            var cast = Sql.CastSpecification(castOperand, targetDataType);
            return cast;
        }

        /// <summary>
        /// Truncates the cast's numeric operand when the source is numeric and the target an integer type.
        /// </summary>
        private SqlCastSpecification TruncateFractionalOperand(SqlCastSpecification cast, TSqlToSnowContext ctx)
        {
            // Without the original CONVERT, a declared target type or a resolvable source operand,
            // the cast is returned unchanged.
            if (ctx.OriginalNode is not SqlFunctionExpr node
                || node.ArgumentList.Arguments[0] is not TSqlDataTypeArgument { DataType: { } targetDataType }
                || TSqlNumericToDatetimeConversion.GetSourceOperand(ctx, 1) is not { } source)
                return cast;

            return TSqlIntegerCastTruncator.TruncateOperand(cast, source, targetDataType, ctx, EwiProcessor);
        }

        /// <summary>
        /// Rewrites a BIT-valued operand of a CONVERT to a character type so that it renders
        /// as the digit 0 or 1. Table element definitions are left unchanged.
        /// </summary>
        private static SqlFunctionExpr RenderBitOperandAsDigit(SqlFunctionExpr node, TSqlToSnowContext ctx)
        {
            // Any missing condition leaves the node as is; table element definitions are excluded
            // because their expression is not rewritten to a digit.
            if (ctx.OriginalNode is not SqlFunctionExpr original
                || original.ArgumentList.Arguments[0] is not TSqlDataTypeArgument { DataType: { } targetDataType }
                || !TSqlBitCharacterRendering.IsCharacter(targetDataType)
                || ctx.GetParents().HasOfType<SqlTableElement>(ctx)
                || TSqlNumericToDatetimeConversion.GetSourceOperand(ctx, 1) is not { } source
                || !TSqlBitCharacterRendering.IsBitValued(source, ctx)
                || node.ArgumentList.Arguments[1] is not SqlArgument valueArgument)
                return node;

            // The argument list is copied so the original node is not modified; only the value
            // argument at index 1 is replaced.
            var argument = new List<SqlArgumentBase>(node.ArgumentList.Arguments);
            argument[1] = Sql.Argument(TSqlBitCharacterRendering.AsDigit(valueArgument.Expr));
            return node.Copy(null, Sql.ArgumentList(argument), ctx);
        }

        /// <summary>
        /// Handles a CONVERT whose style on the source operand cannot be resolved. When possible the
        /// value is rendered without the style; otherwise the style-based replacement is used.
        /// </summary>
        private SqlExpr ConvertLiteralStyleSource(SqlFunctionExpr node, TSqlToSnowContext ctx, string style)
        {
            // TryRenderWithoutStyle may still report an issue for the rendered value, which is
            // attached as a decoration when present.
            if (TSqlConvertStyleSource.TryRenderWithoutStyle(node, ctx, out var rendered, out var issue))
            {
                if (issue is { } issueName)
                    EwiProcessor.AddEwiDecoration(rendered, ctx, issueName);

                return rendered;
            }

            // Fallback keeps the style-based GETDATE-style replacement using the raw style string.
            return TSqlConvertGetDateUtility.Replace(node, ctx, style);
        }

        /// <summary>
        /// Replaces <c>CONVERT(CHAR|VARCHAR, HASHBYTES(...))</c> with a hex rendering of
        /// the digest on Snowflake.
        /// </summary>
        private SqlExpr ConvertDigestToText(SqlFunctionExpr node, TSqlToSnowContext ctx)
        {
            switch (TSqlHashBytesConvertHexText.TryBuildHexText(node, ctx, out var hexText))
            {
                case TSqlHashBytesConvertHexText.Outcome.HexText:
                    return hexText;
                // Refused means the hex rendering cannot be guaranteed, so a plain cast is emitted
                // and flagged as possibly not equivalent; any other outcome gets the plain cast
                // without a warning.
                case TSqlHashBytesConvertHexText.Outcome.Refused:
                    var cast = BuildCast(node, ctx);
                    EwiProcessor.AddEwiDecoration(cast, ctx, IssueName.TSQL1161_FUNCTION_TRANSLATION_MIGHT_NOT_BE_FUNCTIONALLY_EQUIVALENT, CommentPos.Right, "CONVERT");
                    return cast;
                default:
                    return BuildCast(node, ctx);
            }
        }

        /// <summary>
        /// Returns true if the 1st argument (arg0) references a target type
        /// </summary>        
        public static bool IsTargetType(SqlArgumentBase arg0)
            //CONVERT(tsql_datatype, value)
            //  This is the most accurate way to match the pattern
            => arg0 is TSqlDataTypeArgument ||
                //CONVERT(CUSTOM_DATATYPE, value)
                //  The parser lost the match and falls into most generic rule
                (arg0 is SqlArgument { Expr: TSqlSingleNameExpr });

        /// <summary>
        /// Returns the cast target type based on the specified argument list and source node
        /// </summary>
        private static SqlCastTargetType ResolveTargetType(SqlArgumentBase arg0, SqlFunctionExpr node, TSqlToSnowContext ctx, ref SqlCastOperand castOperand)
        {
            // A user-defined type name reaches here as a generic SqlArgument because the parser
            // did not match a data type; any other argument shape is rejected with an exception.
            return arg0 switch
            {
                TSqlDataTypeArgument datatype => Sql.CastTargetType(GetTargetDataType(node, datatype.DataType, ctx, ref castOperand)),
                SqlArgument { Expr: TSqlSingleNameExpr name } => Sql.CastTargetType(TSql.UserDefinedType((SqlSimpleName)name.Name)),
                _ => throw new InvalidOperationException($"Unexpected arg0 type: {arg0.GetType()}")
            };
        }

        /// <summary>
        /// Truncates the CONVERT source operand to the target character length when the source
        /// may exceed that length. The returned operand becomes the CAST source for the
        /// original target type.
        /// </summary>
        private static bool TryGetTruncatedCharacterOperand(SqlFunctionExpr node, SqlDataType dataType, TSqlToSnowContext ctx, [NotNullWhen(true)] out SqlExpr? truncatedOperand)
        {
            truncatedOperand = null;

            // Only two-argument calls qualify; a style argument means truncation is not applied
            // here. Table element definitions are also skipped.
            if (node.ArgumentList.Arguments.Count == 2
                && node.ArgumentList.Arguments[1] is SqlArgument { Expr: { } source }
                && TSqlCharacterStoreTruncation.CastLength(dataType) is { } targetLength
                && !ctx.GetParents().HasOfType<SqlTableElement>(ctx)
                && TSqlNumericToDatetimeConversion.GetSourceOperand(ctx, 1) is { } resolvedSource
                && TSqlCharacterStoreTruncation.MayExceed(resolvedSource, targetLength, ctx.GetParents().FirstOfType<SqlSelect>(ctx), ctx))
            {
                // For example CONVERT(VARCHAR(10), col) becomes LEFT(col, 10) cast to VARCHAR(10),
                // matching SQL Server's silent truncation when col may be longer.
                truncatedOperand = TSqlCharacterStoreTruncation.Left(source, targetLength);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Classifies a SQL data type as a target of CONVERT to DATE, or one to TIMESTAMP_NTZ.
        /// </summary>
        private static (bool IsDateTarget, bool IsTimestampTarget) GetDateTargetCategory(SqlDataType dataType)
            => dataType is not SqlDateTimeType dateTimeType
                ? (false, false)
                : dateTimeType.DateTime switch
                {
                    SqlDate => (true, false),
                    TSqlDateTimes t when t.Alias.Kind == TransactKeyword.Date => (true, false),
                    SqlTimestampNTZ => (false, true),
                    TSqlDateTimes t when t.Alias.Kind == TransactKeyword.Time || t.Alias.Kind == TransactKeyword.Timestamp => (false, true),
                    _ => (false, false),
                };

        /// <summary>
        /// Returns true if the style argument is the literal SQL Server style 0, i.e. CONVERT(x, x, 0)
        /// is the no-style conversion rather than one that reshapes the value.
        /// </summary>
        private static bool IsStyleZero(SqlArgumentBase styleArg)
            => styleArg is SqlArgument a && a.GetValue() == "0";

        /// <summary>
        /// Returns true if the data type carries an explicit length other than MAX.
        /// </summary>
        private static bool HasSpecificLength(SqlSimpleDataType dataType)
            => dataType.DataTypeSize.HasValue
               && dataType.DataTypeSize.Value.Precision.HasValue
               && !dataType.DataTypeSize.Value.Precision.Value.GetPrecisionValue().Equals("MAX", StringComparison.OrdinalIgnoreCase);

        /// <summary>
        /// For SqlFunctionExpr node CONVERT(char, value)/CONVERT(varchar, value) and given SqlDataType dataType substitute it by the one matching SQL Server behavior
        /// </summary>
        private static SqlDataType GetTargetDataType(SqlFunctionExpr node, SqlDataType dataType, TSqlToSnowContext ctx, ref SqlCastOperand castOperand)
        {
            // Truncation takes priority: when it applies, the target type is kept unchanged and
            // the CHAR default-length handling below is skipped.
            if (TryGetTruncatedCharacterOperand(node, dataType, ctx, out var truncatedOperand))
            {
                castOperand = Sql.CastOperand(truncatedOperand);
                return dataType;
            }

            if (dataType is SqlSimpleDataType sqlSimpleDataType
                && ((SqlKeyword)sqlSimpleDataType.TypeAlias).Kind is AnsiKeyword.Character or AnsiKeyword.Char)
            {
                // http://msdn.microsoft.com/en-us/library/ms176089.aspx
                // If n is not specified in a data definition or variable declaration statement,
                // the default length is 1. If n is not specified when using the CAST and CONVERT
                // functions, the default length is 30
                var precision = sqlSimpleDataType.DataTypeSize.HasValue && sqlSimpleDataType.DataTypeSize.Value.Precision.HasValue
                    ? sqlSimpleDataType.DataTypeSize.Value.Precision.Value
                    : Sql.LiteralPrecision(CharDefaultPrecision);

                // CHAR without a length defaults to 30 here, e.g. CONVERT(CHAR, x) becomes
                // CAST(LEFT(x, 30) AS CHAR(30)), so the result is cut to the same length as in SQL
                // Server.
                var leftArgs = new List<SqlArgumentBase> { node.ArgumentList.Arguments[1], Sql.Argument(Sql.SingleNameExpr(precision.GetPrecisionValue())) };
                var leftFunction = Sql.FunctionExpr(Sql.SingleNameExpr("LEFT"), Sql.ArgumentList(leftArgs));
                castOperand = Sql.CastOperand(leftFunction);

                // The copied type receives the explicit precision so the Snowflake CHAR does not
                // use its own default length.
                dataType = sqlSimpleDataType.Copy(null, Sql.DataTypeSize(precision), ctx);
            }
            return dataType;
        }
    }
}
