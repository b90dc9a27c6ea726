/*
 * Name and alias pair, both empty by default; HasAlias means the alias is non-empty.
 */
namespace Miberia.AnsiSql.SymbolTable;

public class ScopeSymbolInfo
{
    public string Name { get; set; } = string.Empty;
    public string Alias { get; set; } = string.Empty;

    internal bool HasAlias => !string.IsNullOrEmpty(Alias);
}
