namespace Snowflake.SnowConvert.Python.SymbolTable;

/// <summary>
/// A placeholder symbol standing for a name or type that could not be resolved (see PySpecialErrorSymbol).
/// Written for the build: the first commit uses it without declaring it.
/// </summary>
public interface IPySpecialErrorSymbol : IPySymbol
{
}
