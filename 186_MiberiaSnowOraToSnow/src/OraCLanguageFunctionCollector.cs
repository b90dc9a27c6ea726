/*
 * Counts CREATE FUNCTION statements whose body is a C declaration as out-of-scope units, under its
 * own object-count and lines-of-code keys.
 */
using System.ComponentModel.Composition;
using Miberia.Ora.Sql.Ast;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common.PreConversionAssessment;

namespace Miberia.Snow.OraToSnow;

[Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
public class OraCLanguageFunctionCollector
    : OraUnsupportedLanguageRoutineCollector<SqlCreateFunction>
{
    protected override bool IsApplicable(SqlCreateFunction node, OraPreConversionAssessmentContext ctx)
    {
        // Only an OraPlRoutineBody whose SourceBody is an OraPlCDeclaration matches; PL/SQL and
        // Java bodies fail this pattern.
        return node.Body.Value is OraPlRoutineBody { SourceBody: OraPlCDeclaration };
    }


    protected override string GetNumberOfCodeUnitsKey(
        SqlCreateFunction node,
        OraPreConversionAssessmentContext context)
    {
        return "UnScopeCFunctionsObjects";
    }

    protected override string GetLinesOfCodeKey(SqlCreateFunction node, OraPreConversionAssessmentContext context)
    {
        return "UnScopeCFunctionsLoC";
    }
}
