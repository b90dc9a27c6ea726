// Added: the first commit uses this interface (058 SfIdentifierName implements it, 085's TopLevelScopeLoader
// tests it) but does not hold it; written from its callers.
namespace Miberia.AnsiSql.AST;

/// <summary>A name whose value may only be known when the code runs (IDENTIFIER($var) ...).</summary>
public interface ISqlRunTimeName : ISqlCompound
{
    /// <summary>True when the name is resolved at run time (not a literal known when the code is read).</summary>
    bool IsResolvedAtRunTime { get; }
}
