namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
/// One <c>FOREIGN KEY</c> edge <see cref="FkDependencyGraph.GetTopologicalOrder"/> dropped to break a
/// cycle — rule <b>L4</b> in <c>sql_generator_foundation.md</c>. The generator seeds the child's
/// foreign key with NULL in its first row, reproducing the v1 <c>FirstRowNeedsNoParent</c> behaviour.
/// </summary>
/// <param name="Parent">The parent table the edge pointed at (original-case).</param>
/// <param name="Child">The child table whose edge was dropped (original-case).</param>
internal readonly record struct BrokenEdge(string Parent, string Child);
