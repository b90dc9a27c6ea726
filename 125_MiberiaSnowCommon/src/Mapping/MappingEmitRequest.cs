using Zenletia.Common.AST;
using Zenletia.Common.Tools.Transform;
using Miberia.Snow.Assessment;

namespace Miberia.Snow.Common.Mapping
{
    /// <summary>
    /// The per-file bundle of state the mapping emitter needs: the recorder bucket, the source
    /// and target paths, the item being transformed, and the live pre-transformation tree.
    /// </summary>
    internal sealed record MappingEmitRequest(
        RecorderBucket Bucket,
        string SourceFile,
        string TargetFile,
        string OutputPath,
        string EngineVersion,
        AstLocatorToken Locator,
        string SourceText,
        IDecorable ItemInstance,
        IAst LiveRoot,
        TransformationVisitors TransformationVisitors,
        IdentifierNameComparer IdentifierComparer);
}
