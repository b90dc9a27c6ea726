using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.Utils;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils;
using Miberia.Transact.Script.Ast;
using Miberia.Transact.Sql.Ast;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Snow.TSqlToSnow.Utilities;

/// <summary>
/// Determines whether a converted script needs an anonymous block. A script needs one when any
/// top-level statement carries procedural constructs (conditionals that are not unwrapped, labels,
/// gotos, local variable assignments, declarations, loops, exception handling) or an execute whose
/// procedure is given by a variable. A top-level <c>USE</c> sets the current database used by the
/// following checks.
/// </summary>
public static class TSqlAnonymousBlockNeedHelper
{
    public static bool IsNeeded(
        Sequence<IScriptStat> statements,
        IAnsiSymbolResolver resolver,
        ISystemCatalogMapper? systemCatalogMapper = null)
    {
        // Holds the database from the latest top-level USE and stays null until one is seen.
        string? currentDatabase = null;
        foreach (var statement in statements)
        {
            // Only T-SQL statements are inspected; any other script element never forces a block.
            if (statement is not TSqlsStat tSqlStat)
            {
                continue;
            }
            if (tSqlStat.Statement is TSqlUseStatement tSqlUse)
            {
                // The USE itself never needs a block; it only changes the database used for later
                // IF checks.
                currentDatabase = tSqlUse.Name.GetName(NameFormat.DescriptorObjectKeyCode);
                continue;
            }
            if (RequiresAnonymousBlock(tSqlStat.Statement, resolver, currentDatabase, systemCatalogMapper))
            {
                // Stops at the first statement that needs a block, so statements after it are not
                // examined.
                return true;
            }
        }
        return false;
    }

    private static bool RequiresAnonymousBlock(
        IScriptTopLevelElement statement,
        IAnsiSymbolResolver resolver,
        string? currentDatabase,
        ISystemCatalogMapper? systemCatalogMapper)
    {
        switch (statement)
        {
            case TSqlLabeledMultiStat or SqlGoto or TSqlSetLocalVariableStatement:
            case SqlDeclareStatement or SqlWhile or TSqlTryCatchStatement:
                return true;
            // An IF forces a block only when no rewrite will unwrap it into plain statements.
            case SqlBaseIf ifStat when WillBeUnwrapped(
                    ifStat,
                    resolver,
                    currentDatabase,
                    systemCatalogMapper) is false:
                return true;
            // An execute whose procedure name comes from a variable needs procedural code to build
            // the call.
            case SqlExecute execute when TSqlDynamicProcedureCallUtilities.IsVariableProcedureExecute(execute):
                return true;
            default:
                return false;
        }
    }

    /// <summary>
    /// Whether the IF statement is unwrapped into plain statements during conversion, in which case it
    /// does not force an anonymous block.
    /// </summary>
    private static bool WillBeUnwrapped(SqlBaseIf ifStat, IAnsiSymbolResolver resolver, string? currentDatabase, ISystemCatalogMapper? systemCatalogMapper)
        => TSqlObjectIdStatementHelper.WillUnwrapToCreateTable(ifStat, resolver, currentDatabase, true)
        || TSqlObjectIdStatementHelper.WillUnwrapToDropTable(ifStat, resolver, currentDatabase, true)
        || (systemCatalogMapper is not null
            && (TSqlAvailabilityReplicaStatesCatalog.ThenBodyIsOnlyAvailabilityReplicaStates(ifStat, resolver, systemCatalogMapper)
                || TSqlDatabaseMirroringIfExistsReplacer.IsUnwrappable(ifStat, resolver, systemCatalogMapper)
                || TSqlDatabaseRecoveryStatusIfExistsReplacer.IsUnwrappable(ifStat, resolver, systemCatalogMapper)));
}
