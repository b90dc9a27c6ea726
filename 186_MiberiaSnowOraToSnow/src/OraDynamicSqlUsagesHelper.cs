/*
 * Flags AST nodes that may run dynamic SQL; the EWI processor and the optional migration data
 * service come in through MEF and pass straight to the DynamicSqlUsagesHelper base. A node counts
 * only inside a procedural object, and then only if it is an EXECUTE, an OPEN FOR over an
 * expression, or a DBMS_SQL.PARSE call.
 */
using System;

using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Zenletia.Common.AST;
using System.ComponentModel.Composition;
using Miberia.Snow.OraToSnow;

namespace Miberia.Snow.OraToSnow;

[Export(typeof(IOraDynamicSqlUsagesHelper))]
public class OraDynamicSqlUsagesHelper : DynamicSqlUsagesHelper, IOraDynamicSqlUsagesHelper
{
    [ImportingConstructor]
    public OraDynamicSqlUsagesHelper(IEwiProcessor ewiProcessor, [Import(typeof(IMigrationDataService), AllowDefault = true)] IMigrationDataService? migrationDataService)
        : base(ewiProcessor, migrationDataService)
    {
    }

    protected override bool IsPossibleDynamicSqlUsage(ICompound node, PreProcessContext context)
    {
        bool result = context.IsInsideProceduralObject();
        if (result)
        {
            result = node switch
            {
                OraPlOpenForStatement openFor => IsOpenForWithDynamicSql(openFor),
                SqlExecute => true,
                OraPlProcedureCall procedureCall => IsProcedureCallWithDynamicSql(procedureCall),
                _ => false,
            };
        }
        return result;
    }

    private static bool IsOpenForWithDynamicSql(OraPlOpenForStatement openForStatement)
    {
        Choice<SqlQuery, SqlExpr> forValue = openForStatement.ForValue;
        // A query alternative is static SQL, so the cursor counts as dynamic only when ForValue
        // holds something else, such as a string variable.
        return !forValue.HasValue1;
    }

    private static bool IsProcedureCallWithDynamicSql(OraPlProcedureCall procedureCall)
    {
        // The full original name is compared case-insensitively, so dbms_sql.parse matches but a
        // bare PARSE does not.
        return string.Equals(procedureCall.Name.GetName(NameFormat.FULL_ORIGINAL), "DBMS_SQL.PARSE", StringComparison.OrdinalIgnoreCase);
    }
}
