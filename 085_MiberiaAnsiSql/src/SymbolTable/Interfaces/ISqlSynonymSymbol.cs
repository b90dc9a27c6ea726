/*
 * Describes a DDL synonym that refers to another object by a synonym name.
 */
namespace Miberia.AnsiSql.SymbolTable.Interfaces;
public interface ISqlSynonymSymbol : IReferenceSymbol, IDdlSymbol
{
    string SynonymName { get; }
}
