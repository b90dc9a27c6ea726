using System.Collections.Generic;
using System.Text.Json;

using Snowflake.SnowConvert.Results;

using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Generation
{
    /// <summary>
    /// The requirement→slot allocation: generated column values, their indexes by name, the
    /// generation buffers, and the FK bindings the allocator produced.
    /// </summary>
    internal readonly record struct SlottedColumns(
        GenerationBuffers Buffers,
        Dictionary<string, object[]> ByName,
        Dictionary<string, int> IndexByName,
        IReadOnlyList<FkBinding> Bindings);
}
