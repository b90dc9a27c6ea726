/*
 * Adds nothing to the inherited ANSI mappings, so Snowflake uses them unchanged.
 */
using Miberia.AnsiSql.SymbolTable;

namespace Miberia.SnowFlake.SymbolTable;

public class SfMappings : AnsiMappings
{
}
