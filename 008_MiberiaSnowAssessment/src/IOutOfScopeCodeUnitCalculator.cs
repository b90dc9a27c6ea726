using Zenletia.Common.AST;

namespace Miberia.Snow.Assessment;

/// <summary>
/// Represents a calculator for out of scope code units.
/// </summary>
public interface IOutOfScopeCodeUnitCalculator
{
    /// <summary>
    /// Count of out-of-scope lines under the default counting rule, kept apart from the code-only
    /// and with-comments totals below.
    /// </summary>
    int TotalOutOfScopeLinesOfCode { get; }

    int TotalOutOfScopeCodeOnlyLines { get; }

    int TotalOutOfScopeLinesIncludingComments { get; }

    /// <summary>
    /// The locator token may be null, so implementations must handle nodes that have no file
    /// locator.
    /// </summary>
    void AddOutOfScopeLinesOfCode(ICompound node, AstLocatorToken? locatorToken);
}
