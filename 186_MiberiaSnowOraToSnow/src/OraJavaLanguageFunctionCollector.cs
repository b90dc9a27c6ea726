/*
 * Counts CREATE FUNCTION statements whose body is a Java declaration as out-of-scope units, under
 * Java-function count and lines-of-code keys.
 */
using System.ComponentModel.Composition;
using Miberia.Ora.Sql.Ast;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common.PreConversionAssessment;

namespace Miberia.Snow.OraToSnow;

[Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
public class OraJavaLanguageFunctionCollector
    : OraUnsupportedLanguageRoutineCollector<SqlCreateFunction>
{
    protected override bool IsApplicable(SqlCreateFunction node, OraPreConversionAssessmentContext ctx)
    {
        // Only a routine body whose SourceBody is an OraPlJavaDeclaration matches; C and PL/SQL
        // bodies are left to other collectors.
        return node.Body.Value is OraPlRoutineBody { SourceBody: OraPlJavaDeclaration };
    }

    protected override string GetNumberOfCodeUnitsKey(
        SqlCreateFunction node,
        OraPreConversionAssessmentContext context)
    {
        return "UnScopeJavaFunctionsObjects";
    }

    protected override string GetLinesOfCodeKey(SqlCreateFunction node, OraPreConversionAssessmentContext context)
    {
        return "UnScopeJavaFunctionsLoC";
    }
}
