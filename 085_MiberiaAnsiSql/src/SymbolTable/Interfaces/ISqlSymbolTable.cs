using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.AnsiSql.SymbolTable.Interfaces;

public interface ISqlSymbolTable : ISymbolTable
{
    /// <summary>
    /// Properties that control whether built-in symbols are loaded and serialized, and where
    /// user-provided symbols come from.
    /// </summary>
    bool IsValid { get; }
    string Language { get; }

    bool ShouldLoadBuiltInSymbols { get; set; }
    bool SerializeBuiltInSymbols { get; set; }
    string UserProvidedSymbolsPath { get; set; }

    void Serialize(string path);

    /// <summary>
    /// Called once loading of all symbols has finished.
    /// </summary>
    public void CompleteLoading()
    {
        // Default no-op.
    }
}
