/*
 * Counts CREATE PROCEDURE statements whose body is a Java declaration as out-of-scope units, under
 * Java-procedure count and lines-of-code keys.
 */
using System.ComponentModel.Composition;
using Miberia.Ora.Sql.Ast;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common.PreConversionAssessment;

namespace Miberia.Snow.OraToSnow;

[Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
public class OraJavaLanguageProcedureCollector
    : OraUnsupportedLanguageRoutineCollector<SqlCreateProcedure>
{
    protected override bool IsApplicable(SqlCreateProcedure node, OraPreConversionAssessmentContext ctx)
    {
        // The body is read through RoutineBody, and only a Java declaration as SourceBody matches.
        return node.RoutineBody is OraPlRoutineBody { SourceBody: OraPlJavaDeclaration };
    }

    protected override string GetNumberOfCodeUnitsKey(
        SqlCreateProcedure node,
        OraPreConversionAssessmentContext context)
    {
        return "UnScopeJavaProceduresObjects";
    }

    protected override string GetLinesOfCodeKey(SqlCreateProcedure node, OraPreConversionAssessmentContext context)
    {
        return "UnScopeJavaProceduresLoC";
    }
}
