/*
 * Counts FETCH statements under the FetchStatement key, with no function or procedure restriction
 * here; applicability is left to BaseAssessmentCollector.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common.PreConversionAssessment;

using System.ComponentModel.Composition;

namespace Miberia.Snow.Common.Delegates.PreConversionAssessment;

[Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
public class SqlFetchCollector
    : BaseAssessmentCollector<SqlFetchStatement, PreConversionAssessmentContext>
{
    protected override string Key => "FetchStatement";
}
