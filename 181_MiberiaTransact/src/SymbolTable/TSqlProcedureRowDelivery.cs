/*
 * Unproven has the value zero, so an unset field reads as Unproven.
 */
namespace Miberia.Transact.SymbolTable;

public enum TSqlProcedureRowDelivery
{
    Unproven,
    None,
    SingleResultSet
}
