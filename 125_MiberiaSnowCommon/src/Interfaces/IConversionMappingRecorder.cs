/*
 * Per-file recorder buckets: a file's source root is registered by name, probed with HasBucket and
 * taken out with DrainBucket.
 */
using Zenletia.Common.AST;
using Miberia.Snow.Common.Mapping;

namespace Miberia.Snow.Common.Interfaces;

internal interface IConversionMappingRecorder
{
    void RegisterSourceRoot(string fileName, IAst sourceRoot);
    bool HasBucket(string fileName);
    RecorderBucket DrainBucket(string fileName);
}
