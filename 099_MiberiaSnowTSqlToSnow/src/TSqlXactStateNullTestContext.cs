/*
 * Two flags: the call's position in the null test and the open-transaction state.
 */
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow;

public struct TSqlXactStateNullTestContext
{
    internal bool CallOnLeft;
    internal bool IsOpenTransaction;
}
