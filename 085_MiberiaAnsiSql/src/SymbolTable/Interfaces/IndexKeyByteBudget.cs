namespace Miberia.AnsiSql.SymbolTable.Interfaces;

/// <summary>
/// Byte budgets for clustered and non-clustered index keys.
/// </summary>
public sealed record IndexKeyByteBudget(int ClusteredBytes, int NonClusteredBytes);
