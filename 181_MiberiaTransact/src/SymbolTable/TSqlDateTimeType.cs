/*
 * Date and time kinds with fixed explicit values, independent of member order.
 */
namespace Miberia.Transact.SymbolTable;

public enum TSqlDateTimeType
{
    Date = 138,
    Datetime2 = 703,
    Datetime = 139,
    Datetimeoffset = 704,
    Smalldatetime = 908,
    Time = 559
}
