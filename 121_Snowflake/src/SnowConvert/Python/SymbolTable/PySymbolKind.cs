namespace Snowflake.SnowConvert.Python.SymbolTable;

/// <summary>
/// Stored as a byte. Imported covers symbols such as the aliases made by global statements.
/// </summary>
public enum PySymbolKind : byte
{
    Type,
    Variable,
    Parameter,
    Function,
    Module,
    Class,
    Imported,
    Statement,
    TypeParameter,
    // The fields of an entity class, as the Python collectors (111) name them.
    Field
}
