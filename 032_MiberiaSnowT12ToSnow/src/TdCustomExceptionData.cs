using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// The data of a declared Snowflake exception: the procedure's next custom exception number
/// (CustomExceptionConsecutive, counting down from -20001) and the given message.
/// </summary>
public static class TdCustomExceptionData
{
    public static SfExceptionData Next(T12ToSnowReplacerContext ctx, SqlLiteral message)
        => SfEmit.Instance.ExceptionData(SqlEmit.Instance.Literal(ctx.CustomExceptionConsecutive--), message);
}
