/*
 * Enums for builtin symbol loading options and byte-sized symbol access modifiers.
 */
namespace Snowflake.SnowConvert.Scala.SymbolTable;

public enum BuiltinSymbolLoadingOptions { DoNotLoad, LoadFromScalaFiles, LoadFromPrecalculated };

[Flags]
public enum AccessModifier: byte
{
    None = 0,
    Public = 1,
    Protected = 2,
    Private = 3
}
