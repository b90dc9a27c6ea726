using System.Collections.Generic;

namespace Miberia.Snow.Common.Mapping
{
    /// <summary>
    /// One emitted mapping artifact: its header fields, the mapping pairs and the coverable nodes.
    /// SchemaVersion identifies the artifact contract version.
    /// </summary>
    internal sealed record EmittedArtifact(
        string SchemaVersion,
        string SourceSystem,
        string EngineVersion,
        string SourceFile,
        string SourceChecksum,
        IEnumerable<TranslationMappingPair> Pairs,
        IReadOnlyList<CoverableNode> Nodes);
}
