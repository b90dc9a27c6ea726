/*
 * Pairs IsSupportedCall, which tests an original procedure call, with BuildStatements, which takes
 * that call, a converted call and an EWI processor and returns statements.
 */
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.OraToSnow;

namespace Miberia.Snow.OraToSnow.Utilities.Interfaces
{
    public interface IOraToSSUdfDbmsOutputCallReplacer
    {
        bool IsSupportedCall(
            OraPlProcedureCall originalCall,
            OraToSnowContext context);
        SqlStat[] BuildStatements(
            OraPlProcedureCall originalCall,
            OraPlProcedureCall call,
            OraToSnowContext context,
            IEwiProcessor ewiProcessor);
    }
}
