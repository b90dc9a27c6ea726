/*
 * Lets OPEN FOR conversion read a cursor variable's name and flag an already-used cursor name on
 * its assignment.
 */
namespace Miberia.Snow.OraToSnow;

using Miberia.Ora.Sql.Ast;
using Miberia.SnowFlake.Sql.Ast;

public interface IOraOpenForStatementUtils
{
    string GetCursorVariableName(OraPlOpenForStatement openForStatement);

    SfStat AddAlreadyUsedCursorNameErrorMessage(OraPlOpenForStatement openForStatement, SfStat cursorAssignment, OraToSnowContext context);
}
