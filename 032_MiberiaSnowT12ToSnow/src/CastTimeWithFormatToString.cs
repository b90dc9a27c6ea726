/*
 * Converts a TIME-to-string cast when the operand has a format. The format is translated for
 * Snowflake output and passed with the operand to TO_VARCHAR or TO_CHAR. The call then goes
 * through the string-length step and the format-comment check, and is registered as
 * SqlType.Varchar.
 */
using System;
using Miberia.T12Data.Sql.Ast;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.AnsiSql.AST;
using System.Collections.Generic;
using Miberia.Snow.Common.Utils.FormatTransformer;
using Miberia.Snow.Issues;

namespace Miberia.Snow.T12ToSnow;

public static class CastTimeWithFormatToString
{
    public static bool IsCastTimeWithFormatToString(SqlCast node, SqlType type, T12ToSnowReplacerContext ctx)
    {
            return CastSpecificationUtils.IsTypeTime(type) &&
                CastSpecificationUtils.IsTargetString(node) &&
                !String.IsNullOrEmpty(CastSpecificationUtils.GetOperandFormat(node, ctx));
    }

    public static SqlExpr TransformCastTimeWithFormatToString(SqlCast node, T12ToSnowReplacerContext ctx)
    {
        SqlEmit emit = SqlEmit.Instance;
        var type = CastSpecificationUtils.GetTargetDataType(node);
        SqlExpr expr = CastSpecificationUtils.ObtainCastOperandExpr(node);
        string timeFormat = CastSpecificationUtils.GetOperandFormat(node, ctx);

        // ConvertTeradataTimeFormatForOutput rewrites the operand format before it becomes the
        // literal second argument of the call.
        timeFormat = TimeFormatConvertUtils.Instance.ConvertTeradataTimeFormatForOutput(timeFormat, true);

        var sqlArgumentBases = new List<SqlArgumentBase>
        {
            emit.Argument(expr),
            emit.Argument(emit.LiteralExpr(timeFormat)),
        };

        // TO_VARCHAR is chosen only when the target's multipart name equals VARCHAR exactly, with
        // case-sensitive Equals. A null type or any other name, such as CHAR, gives TO_CHAR.
        string convertedFunctionName = type != null && type.GetName(NameFormat.Multipart).Equals("VARCHAR")
        ? "TO_VARCHAR"
        : "TO_CHAR";

        SqlExpr convertedNode = emit.FunctionExpr(
            emit.SingleNameExpr(convertedFunctionName),
            emit.ArgumentList(sqlArgumentBases));

        // The string-length step runs before the comment check, so any comment attaches to the
        // adjusted expression and not the bare call.
        convertedNode = CastSpecificationUtils.GetStringCastToLeftOrRpad(node, convertedNode, ctx);
        convertedNode = CastSpecificationUtils.CheckIfFormatCommentIsNeeded(node, convertedNode, ctx);
        ctx.AddTransformedNode(convertedNode, SqlType.Varchar);
        return convertedNode;
    }

}
