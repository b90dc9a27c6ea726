/*
 * Binds write edges to real units in a project and returns an integer count; one overload takes
 * the units directly.
 */
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Services.CodeRegistry;

public interface IWriteEdgeRealUnitBindingService
{
    Result<int> Bind(string projectRoot);

    Result<int> Bind(string projectRoot, IReadOnlyList<CodeUnit> units);
}
