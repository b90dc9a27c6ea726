/*
 * Base transform context combining search state, EWI processing, assessment, context item and
 * code-unit tracking, plus parsing error customization, location service, parent compound and
 * current file locator.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.Parser;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Snow.Assessment;

namespace Miberia.Snow.Common;

public interface ISqlTransformContext : ISearchState, IEwiProcessorContext, IAssessmentContext, IContextItem, ISqlCodeUnitTrackerContext
{
    ISqlParsingErrorMessageCustomizer ParsingErrorMessageCustomizer { get; }
    ILocationService LocationService { get; }
    Compound Parent { get; }
    AstLocatorToken CurrentFileLocator { get; }
}
