/*
 * Adds the source builder being produced and the parent file path to a search and AST-delegate
 * context; both are init-only, so they are set at construction.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;

namespace Snowflake.SnowConvert.EtlToDbt.Preprocess.Context;

public interface IEtlPreprocessContext : ISearchContext, IExtensibleAstDelegateContext
{
    AstSourceBuilder ItemInstance { get; init; }

    string ParentFilePath { get; init; }
}
