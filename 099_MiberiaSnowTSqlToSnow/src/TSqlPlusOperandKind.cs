namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Operand family for one resolved SQL Server plus operand.
/// </summary>
public enum TSqlPlusOperandKind
{
    /// <summary>
    /// Unresolved operands are kept apart from NonCharacter ones.
    /// </summary>
    Unresolved,
    Character,
    NonCharacter
}
