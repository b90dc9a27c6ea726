/*
 * Builds an IdentifierNameComparer from the ANSI resolver's key factory for the source language,
 * falling back to the shared SqlSymbolKeyFactory.
 */
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.Snow.Assessment;

public static class IdentifierNameComparerFactory
{
    public static IdentifierNameComparer Create(
        string? sourceLanguage,
        ISymbolTableProvider? symbolTableProvider)
    {
        if (!string.IsNullOrEmpty(sourceLanguage) &&
            symbolTableProvider?.GetSymbolTable(sourceLanguage) is { IsValid: true } symbolTable &&
            symbolTable.CreateSymbolResolver() is Miberia.AnsiSql.SymbolTable.Interfaces.IAnsiSymbolResolver ansiResolver)
        {
            return new IdentifierNameComparer(ansiResolver.KeyFactory);
        }

        // Reached on an empty language, a null provider, a missing or invalid table, or a non-ANSI
        // resolver.
        return new IdentifierNameComparer(SqlSymbolKeyFactory.Instance);
    }
}
