/*
 * ANSI mappings changed only so that LIKE patterns use bracket character classes.
 */
using Miberia.AnsiSql.SymbolTable;
using Snowflake.SnowConvert.Testbed.Contracts;

namespace Miberia.Sybase.SymbolTable;

public class SyMappings : AnsiMappings
{
    public override LikePatternSyntax LikePatternSyntax => LikePatternSyntax.BracketCharacterClass;
}
