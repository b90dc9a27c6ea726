/*
 * Exports the shared CREATE VIEW visitor for Oracle pre-conversion assessment, adding no logic of
 * its own.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.PreConversionAssessment;

namespace Miberia.Snow.OraToSnow;

[Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
public class OraViewVisitor : SqlBaseCreateViewVisitor<OraPreConversionAssessmentContext>
{
}
