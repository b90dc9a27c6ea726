/*
 * Counts CREATE PROCEDURE statements whose body is a C declaration as out-of-scope units, under
 * procedure-specific count and lines-of-code keys.
 */
using System.ComponentModel.Composition;
using Miberia.Ora.Sql.Ast;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common.PreConversionAssessment;

namespace Miberia.Snow.OraToSnow;

[Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
public class OraCLanguageProcedureCollector
    : OraUnsupportedLanguageRoutineCollector<SqlCreateProcedure>
{
    protected override bool IsApplicable(SqlCreateProcedure node, OraPreConversionAssessmentContext ctx)
    {
        // Procedures expose their body through RoutineBody, while functions use Body.Value, so the
        // pattern is checked on a different member here.
        return node.RoutineBody is OraPlRoutineBody { SourceBody: OraPlCDeclaration };
    }

    protected override string GetNumberOfCodeUnitsKey(
        SqlCreateProcedure node,
        OraPreConversionAssessmentContext context)
    {
        return "UnScopeCProceduresObjects";
    }

    protected override string GetLinesOfCodeKey(SqlCreateProcedure node, OraPreConversionAssessmentContext context)
    {
        return "UnScopeCProceduresLoC";
    }
}
