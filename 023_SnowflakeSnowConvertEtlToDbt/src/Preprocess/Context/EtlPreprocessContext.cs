namespace Snowflake.SnowConvert.EtlToDbt.Preprocess.Context;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Transform;

/// <summary>
/// Shared state for preprocess traversals; both properties must be set when the context is created.
/// </summary>
public abstract class EtlPreprocessContext(ExceptionHandler exceptionHandler) : SearchContext(exceptionHandler), IEtlPreprocessContext
{
    /// <summary>
    /// The AST source builder being preprocessed.
    /// </summary>
    public required AstSourceBuilder ItemInstance { get; init; }

    /// <summary>
    /// Repository path of the parent file.
    /// </summary>
    public required string ParentFilePath { get; init; }
}
