/*
 * Builds a Snowflake NUMBER data type with a fixed default precision and scale, using the shared
 * emitter instances to make the size node and then the type node.
 */
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.Common;

public static class NumberDataTypeUtilities
{
    private static readonly SqlEmit Sql = SqlEmit.Instance;
    private static readonly SfEmit Sf = SfEmit.Instance;

    /// <summary>
    /// With precision 38 and scale 4, a value keeps four digits after the decimal point and up to
    /// 34 before it.
    /// </summary>
    private const int DefaultPrecisionValue = 38;
    private const int DefaultScaleValue = 4;

    /// <summary>
    /// Returns a NUMBER data type with the default precision and scale
    /// </summary>
    public static SqlDataType GetNumberDataType()
    {
        var dataTypeSize = Sql.DataTypeSize(
            precision: Sql.LiteralPrecision(DefaultPrecisionValue),
            comma: true,
            scale: Sql.LiteralPrecision(DefaultScaleValue)
        );

        return Sf.NumberType(dataTypeSize);
    }
}
