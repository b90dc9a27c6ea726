/*
 * Declares an analyzer that builds a FORALL pattern summary from a declare section body, a symbol
 * resolver and a decorable.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Snow.OraToSnow
{
    public interface IOraForAllPatternAnalyzer
    {
        ForAllPatternSummary Analyze(OraPlProcedureDeclareSectionBody node, IAnsiSymbolResolver resolver, IDecorable decorable);
    }
}
