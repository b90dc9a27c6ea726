/*
 * Assessment context combining the search and AST delegate contracts; the source builder and
 * parent path are init-only, so they are fixed after construction.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Context;

public interface IEtlPreConversionAssessmentContext
    : ISearchContext,
        IExtensibleAstDelegateContext
{
    AstSourceBuilder ItemInstance { get; init; }
    string ParentFilePath { get; init; }
}
