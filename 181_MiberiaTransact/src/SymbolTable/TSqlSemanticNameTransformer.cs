/*
 * Supplies the reserved-word test for TSqlNameTransformer's bracket handling from a TSqlMappings
 * word list, through one shared instance created on first access.
 */
using Miberia.Transact.SymbolTable.Extensions;

namespace Miberia.Transact.SymbolTable;

internal class TSqlSemanticNameTransformer : TSqlNameTransformer
{
    private static TSqlSemanticNameTransformer instance;
    private TSqlMappings mappings = new();

    private TSqlSemanticNameTransformer(){}

    public static TSqlSemanticNameTransformer Instance => instance ?? (instance = new TSqlSemanticNameTransformer());
    
    protected override bool IsReservedWord(string word) => mappings.ReservedWords.Contains(word);
}
