/*
 * Ordered loader phases; numbering starts at 1, so the default value 0 names no phase.
 */
namespace Snowflake.SnowConvert.Python.SymbolTable;

public enum PyLoaderPhase
{
    Visit_1 = 1,
    Visit_2,
    Visit_3,
    Visit_4,
    Final_Visit
}
