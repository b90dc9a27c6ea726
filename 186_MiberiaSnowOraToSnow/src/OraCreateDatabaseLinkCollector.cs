/*
 * Reports every CREATE DATABASE LINK statement as an out-of-scope code unit, counting objects and
 * lines under link-specific keys.
 */
using System.ComponentModel.Composition;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Snow.OraToSnow;

[Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
public class OraCreateDatabaseLinkCollector : OraOutOfScopeCodeUnitCollector<OraCreateDatabaseLink>
{
    protected override string GetNumberOfCodeUnitsKey(OraCreateDatabaseLink node, OraPreConversionAssessmentContext context)
    {
        return "DatabaseLinks";
    }

    protected override string GetLinesOfCodeKey(OraCreateDatabaseLink node, OraPreConversionAssessmentContext context)
    {
        return "DatabaseLinkLinesOfCode";
    }
}
