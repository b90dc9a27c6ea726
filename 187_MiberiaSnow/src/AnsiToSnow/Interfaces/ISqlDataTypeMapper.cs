using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.AnsiToSnow.Interfaces;

public interface ISqlDataTypeMapper
{
    /// <summary>
    /// Maps a SQL data type to its equivalent Snowflake data type.
    /// </summary>
    /// <param name="type">The SQL data type to map</param>
    /// <param name="ctx">The Snowflake transformation context</param>
    /// <returns>The equivalent Snowflake data type</returns>
    SqlDataType Transform(IType type, ToSnowContext ctx, bool removeSize = false);

    /// <summary>
    /// Tells whether the mapper has a mapping for the type.
    /// </summary>
    bool ShouldBeTransformed(IType type);
}
