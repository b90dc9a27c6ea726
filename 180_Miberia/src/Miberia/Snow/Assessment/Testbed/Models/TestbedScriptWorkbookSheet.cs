/*
 * Immutable record naming a sheet's range, column bounds and start row, plus a query, its variable
 * and a name condition.
 */
namespace Miberia.Snow.Assessment.Testbed.Models;

public sealed record TestbedScriptWorkbookSheet(
    string Sheet,
    string Range,
    string FirstColumn,
    string LastColumn,
    int StartRow,
    string Query,
    string QueryVariable,
    TestbedScriptNameCondition When
);
