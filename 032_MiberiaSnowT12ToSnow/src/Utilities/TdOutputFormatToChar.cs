using Miberia.AnsiSql.AST;
using Miberia.Snow.Common.Utils.FormatTransformer;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Miberia.Snow.T12ToSnow.Utilities;

/// <summary>
/// Renders an operand by the Teradata output format it is printed with. A datetime format is
/// transformed to a Snowflake format and rendered with TO_CHAR; a numeric display picture is
/// rendered by TdNumericPictureEmitter.
/// </summary>
public static class TdOutputFormatToChar
{
    private static readonly TdDatetimeFormatInformationProvider DatetimeFormatProvider =
        new TdDatetimeFormatInformationProvider();

    /// <summary>
    /// Renders a datetime or numeric <paramref name="operand"/> by the output
    /// <paramref name="format"/>, or returns null when the pair cannot be converted.
    /// </summary>
    /// <param name="operand">The timestamp or numeric operand the Teradata output format renders.</param>
    /// <param name="format">The rewritten Teradata output format the operand is printed with.</param>
    /// <param name="operandType">The declared type of the operand.</param>
    public static SqlExpr TryCreate(SqlExpr operand, string format,
        SqlType operandType)
    {
        // A null or empty format has nothing to convert and returns null, the same result as any
        // other pair that cannot be converted.
        if (string.IsNullOrEmpty(format))
        {
            return null;
        }

        // A datetime format is transformed to its Snowflake counterpart.
        if (TdColumnFormatHelper.IsTransformableDatetimeFormat(operandType, format))
        {
            string temporalFormat = FormatTransformer.TransformFormat(format,
                DatetimeFormatProvider);
            return BuildToChar(operand, temporalFormat);
        }

        // A numeric operand renders through its picture.
        if (!CastSpecificationUtils.IsTypeNumeric(operandType))
        {
            return null;
        }

        TdNumericPicture numericPicture = TdNumericPicture.Parse(format);
        // Parse returns null for a format it cannot read as a picture, and that null is passed
        // back to the caller.
        if (numericPicture == null)
        {
            return null;
        }

        return TdNumericPictureEmitter.BuildToChar(operand, numericPicture);
    }

    /// <summary>
    /// Renders an <paramref name="operand"/> whose declared type is unresolved by the numeric
    /// display picture of its output <paramref name="format"/>. A format that is not a numeric
    /// display picture, or that carries a ':' mask, returns null.
    /// </summary>
    /// <param name="operand">The deferred-typed numeric operand the Teradata output format renders.</param>
    /// <param name="format">The rewritten Teradata output format the operand is printed with.</param>
    public static SqlExpr TryCreateForUnresolvedOperand(SqlExpr operand, string format)
    {
        // A format holding ':' is refused here before it is parsed, even when it counts as a
        // numeric display picture.
        if (format == null
            || !TdColumnFormatHelper.IsNumericDisplayPicture(format)
            || format.Contains(':'))
        {
            return null;
        }

        TdNumericPicture numericPicture = TdNumericPicture.Parse(format);
        if (numericPicture == null)
        {
            return null;
        }

        // A digits-only picture goes through the emitter's unresolved-operand path, which renders
        // any operand type; any other picture keeps the TO_CHAR path of a resolved numeric one.
        return TdNumericPictureEmitter.RendersAnyNumericOperand(numericPicture)
            ? TdNumericPictureEmitter.BuildForUnresolvedOperand(operand, numericPicture)
            : TdNumericPictureEmitter.BuildToChar(operand, numericPicture);
    }

    /// <summary>
    /// Builds a TO_CHAR(operand, picture) call, the Snowflake expression a successful
    /// datetime conversion lowers to.
    /// </summary>
    /// <param name="operand">The timestamp or numeric operand to format.</param>
    /// <param name="snowflakeFormat">The Snowflake picture to render the result with.</param>
    public static SqlExpr BuildToChar(SqlExpr operand, string snowflakeFormat)
    {
        return Sql.FunctionExpr(Sql.SingleNameExpr("TO_CHAR"),
            Sql.ArgumentList(new List<SqlArgumentBase>
            {
                Sql.Argument(operand),
                Sql.Argument(Sql.LiteralExpr(snowflakeFormat))
            }));
    }

    private static SqlEmit Sql => SqlEmit.Instance;
}
