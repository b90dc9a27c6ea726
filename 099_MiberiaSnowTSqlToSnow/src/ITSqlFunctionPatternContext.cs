/*
 * Context that also exposes the function pattern being converted.
 */
namespace Miberia.Snow.TSqlToSnow;

public interface ITSqlFunctionPatternContext : ITSqlToSnowContext
{
    FunctionPatternInfo FunctionPattern { get; }
}
