/*
 * Lists the kinds of bound a type parameter can carry, starting with none, which is also the
 * default value.
 */
namespace Snowflake.SnowConvert.Scala.SymbolTable;

public enum SclTypeParamBoundary
{
    UnBound,
    UpperBound,
    LowerBound,
    ViewBound,
    ContextBound
}
