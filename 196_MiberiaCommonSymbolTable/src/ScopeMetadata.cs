/*
 * Reads and writes per-node AST decorations that drive scope handling: whether a compound node
 * opens a scope, the symbol key of that scope, and how many scopes were opened for it so that the
 * same number can be closed again.
 */
using Zenletia.Common.AST;

namespace Miberia.Common.SymbolTable;

/// <summary>
/// Provides typed access to AST decorations used for scope management.
/// </summary>
public class ScopeMetadata
{
    private const long ScopeSymbolKey = 638260390367452189L;

    private const long OpenedScopeKey = 739201560207532789L;

    private const long ScopeKey = 638260397257532189L;

    private readonly AstSourceBuilder astInstance;

    public ScopeMetadata(AstSourceBuilder astInstance)
    {
        this.astInstance = astInstance;
    }

    public Interfaces.ISymbolKey? GetScopeKey(ICompound node)
    {
        return this.GetScopeDecoration<Interfaces.ISymbolKey?>(node, ScopeSymbolKey, null);
    }

    public void MarkScopeStatus(ICompound node, int openTimes)
    {
        this.astInstance.GetDecoration<int>(OpenedScopeKey).Save(node, openTimes);
    }

    public bool ShouldOpenScope(ICompound node)
    {
        return this.GetScopeDecoration<bool>(node, ScopeKey, false);
    }

    public bool ShouldCloseScope(ICompound node, out int closeTimes)
    {
        closeTimes = this.GetScopeDecoration<int>(node, OpenedScopeKey, 0);
        return closeTimes > 0;
    }

    /// <summary>
    /// Returns the default when the AST has no decoration store for the key or the node has no
    /// value in it, so undecorated nodes open nothing and close nothing.
    /// </summary>
    private T GetScopeDecoration<T>(ICompound node, long decorationKey, T defaultValue)
    {
        if (this.astInstance.GetDecoration<T>(decorationKey) is { } decoration
            && decoration.TryGetValue(node, out var value))
        {
            return value;
        }
        return defaultValue;
    }
}
