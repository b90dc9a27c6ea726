/*
 * Converts a TIMESTAMP-to-string cast when the operand has a format. After edge blanks are
 * trimmed, a format that has function mappings is handed whole to TimestampFormatConvertUtils to
 * build the expression. Any other format is translated, or replaced by the context's default
 * timestamp format if trimming left it empty, and passed with the operand to TO_VARCHAR or
 * TO_CHAR. Both paths then go through the string-length step and the format-comment check, and
 * register as SqlType.Varchar.
 */
using System;
using Miberia.T12Data.Sql.Ast;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.AnsiSql.AST;
using System.Collections.Generic;
using Miberia.Snow.Common.Utils.FormatTransformer;
using Miberia.Snow.Issues;
using Miberia.Snow.T12ToSnow.Utilities;

namespace Miberia.Snow.T12ToSnow;
public static class CastTimestampWithFormatToString
{
    public static bool IsCastTimeStampWithFormatToString(SqlCast node, SqlType type, T12ToSnowReplacerContext ctx)
    {
        return CastSpecificationUtils.IsTypeTimeStamp(type) &&
                CastSpecificationUtils.IsTargetString(node) &&
                !String.IsNullOrEmpty(CastSpecificationUtils.GetOperandFormat(node, ctx));
    }

    public static SqlExpr TransformCastTimestampWithFormatToString(SqlCast node, T12ToSnowReplacerContext ctx)
    {
        SqlEmit emit = SqlEmit.Instance;
        var type = CastSpecificationUtils.GetTargetDataType(node);
        // An exact, case-sensitive VARCHAR name picks TO_VARCHAR. A null type or any other name
        // picks TO_CHAR.
        var functionName = type != null && type.GetName(NameFormat.Multipart).Equals("VARCHAR")
        ? "TO_VARCHAR"
        : "TO_CHAR";
        SqlExpr convertedNode = null;
        SqlExpr expr = CastSpecificationUtils.ObtainCastOperandExpr(node);
        // Trimming happens before every test below, so a format made only of edge blank separators
        // can end up empty and take the default branch.
        string operandFormat = TdColumnFormatHelper.TrimEdgeBlankSeparators(CastSpecificationUtils.GetOperandFormat(node, ctx));

        // When mappings exist, one format-string call is not used, and the helper builds the whole
        // expression from the format and operand.
        if (FormatTransformer.HasFunctionMappings(operandFormat, new TdToCharDatetimeFormatInformationProvider()))
        {
            convertedNode = TimestampFormatConvertUtils.Instance.GetExpressionWithUnsupportedFormats(operandFormat, expr, ctx);
        }
        else
        {
            // Reached when the trimmed format is empty; the context's default timestamp format is
            // used instead of translating nothing.
            if (string.IsNullOrEmpty(operandFormat))
            {
                operandFormat = ctx.CastTransformationObject.DefaultTimestampFormat;
            }
            else
            {
                operandFormat = TimestampFormatConvertUtils.Instance.ConvertTeradataTimestampFormatForOutput(operandFormat);
            }

            var sqlArgumentBases = new List<SqlArgumentBase>
            {
                emit.Argument(expr),
                emit.Argument(emit.LiteralExpr(operandFormat)),
            };
            convertedNode = emit.FunctionExpr(
                emit.SingleNameExpr(functionName),
                emit.ArgumentList(sqlArgumentBases)
            );
        }

        convertedNode = CastSpecificationUtils.GetStringCastToLeftOrRpad(node, convertedNode, ctx);
        convertedNode = CastSpecificationUtils.CheckIfFormatCommentIsNeeded(node, convertedNode, ctx);
        ctx.AddTransformedNode(convertedNode, SqlType.Varchar);
        return convertedNode;
    }

}
