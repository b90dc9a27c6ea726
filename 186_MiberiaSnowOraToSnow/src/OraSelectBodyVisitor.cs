/*
 * Exports the inherited scope assessment for SqlSelect nodes, adding no logic of its own.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.PreConversionAssessment;

namespace Miberia.Snow.OraToSnow;

[Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
public class OraSelectBodyVisitor : OraBaseScopeAssessmentVisitor<SqlSelect>
{
}
