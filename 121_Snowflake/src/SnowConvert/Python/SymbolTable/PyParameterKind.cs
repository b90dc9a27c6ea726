/*
 * Parameter kinds as tracked on the loader context's parameter kind stack.
 */
namespace Snowflake.SnowConvert.Python.SymbolTable;

public enum PyParameterKind : byte
{
    Single,
    Multiple,
    MultipleKeyword,
}
