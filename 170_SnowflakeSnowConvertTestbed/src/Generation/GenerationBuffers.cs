namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
/// Raw-valued tuple pools for the tuples of a group, together with flags that mark which cells
/// are bound by a foreign key group or by the group's branch key run.
/// </summary>
/// <param name="Cells">The per-tuple raw value pools, one array each.</param>
/// <param name="FkBound">For each tuple, which columns a foreign key group binds or pins.</param>
/// <param name="BranchBound">For each tuple, which columns belong to the group's branch key run.</param>
/// <param name="FkColumn">In declaration order, which columns a foreign key group covers.</param>
internal sealed record GenerationBuffers(
    object[][] Cells,
    bool[][] FkBound,
    bool[][] BranchBound,
    bool[] FkColumn);
