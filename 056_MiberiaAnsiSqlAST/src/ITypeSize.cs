// Added: the first commit uses this type (in this part and its callers) but does not hold it; written
// from its callers.
namespace Miberia.AnsiSql.AST;

/// <summary>The size of a data type: precision and scale, -1 when not given.</summary>
public interface ITypeSize
{
    long Precision { get; }
    long Scale { get; }
    bool HasPrecision { get; }
    bool HasScale { get; }
}
