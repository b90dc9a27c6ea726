using Miberia.Snow.Assessment.MidwayMapping;

namespace Miberia.Snow.Common.MidwayMapping;

/// <summary>
/// Builds the File-Scope Midway Mapping (§2). Given the conversion outcomes -- the emission artifacts -- builds one MidwayMappingPair per source-target output pair (§1.2).
/// </summary>
public interface IMidwayMatchingService
{
    /// <summary>
    /// Produces the eager mapping for the given conversion outcomes.
    /// </summary>
    /// <remarks>
    /// Every routing path -- per-source-file emission results as well as dialect-level aggregates -- derives from CompileArtifact at this point; the mapping may be composed and serialized at any later time, off the conversion loop's critical path.
    /// </remarks>
    /// <param name="input">The compilation artifacts plus run context.</param>
    /// <returns>The eager file-scope mapping (§2).</returns>
    MidwayMappingFile GenerateMapping(MidwayMatchingInput input);
}
