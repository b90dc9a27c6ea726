/*
 * Holds read-only, name-keyed indexes over InfPc definitions: two transformation dictionaries
 * pairing each definition with a full name, sources, targets, and the names reported as
 * duplicates.
 */
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.Services;

public interface IPowrmartDefinitionIndex
{
    IReadOnlyDictionary<string, (InfPcTransformation Definition, string FullName)> Transformations { get; }

    IReadOnlyList<string> DuplicateTransformationNames { get; }

    IReadOnlyDictionary<string, (InfPcTransformation Definition, string FullName)> FolderTransformations { get; }

    IReadOnlyDictionary<string, InfPcSourceElement> Sources { get; }

    IReadOnlyDictionary<string, InfPcTarget> Targets { get; }
}
