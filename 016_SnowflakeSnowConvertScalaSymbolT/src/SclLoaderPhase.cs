/*
 * Names the three loader passes: two visits, then a final visit.
 */
namespace Snowflake.SnowConvert.Scala.SymbolTable;

public enum SclLoaderPhase
{
    /// <summary>
    /// Numbering starts at one, so default(SclLoaderPhase) is zero and names no phase.
    /// </summary>
    Visit_1 = 1,
    Visit_2 = 2,
    Final_Visit = 3
}
